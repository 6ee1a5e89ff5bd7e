/*
 * Plays an AudioSource on request, preferring one on the same GameObject over the
 * inspector-assigned one.
 */
using UnityEngine;

public class PlayPreloadedSoundFX : MonoBehaviour
{
	public AudioSource audio;

	// Use this for initialization
	void Start ()
	{
		AudioSource a = this.GetComponent<AudioSource>();
		if (a != null) {
			audio = a;
		}
	}

	public void playPreloadedSound(){
		if (audio != null) {
			audio.Play ();	
		}
	}
}
