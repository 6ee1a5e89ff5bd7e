/*
 * Replaces the cassette played on focus with a one-shot of this object's own AudioSource clip,
 * which plays timeToPlaySound seconds later.
 */
using UnityEngine;

public class FocusCheckerAudio : FocusChecker{
	private AudioSource Source;
	public float timeToPlaySound;

	public override void DoSomethingOnFocus(){
        if (!GetComponentInChildren<PosadaHandler>().panel.activeSelf && !preScanPanel.activeSelf)
        {
            Invoke("DoTheThing", timeToPlaySound);
        }
	}

	public void DoTheThing(){
        // The panels are checked again because one may have opened during the delay.
        if (!GetComponentInChildren<PosadaHandler>().panel.activeSelf && !preScanPanel.activeSelf)
        {
            Source = GetComponent<AudioSource>();
            if (Source != null)
            {
                Source.PlayOneShot(Source.clip);
            }
        }
	}
}
