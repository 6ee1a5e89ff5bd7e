/*
 * Plays the attached AudioSource's own clip if one is present; otherwise plays sfx once at this
 * object's position.
 */
using UnityEngine;

public class PlaySoundFX : MonoBehaviour
{
	public Transform camerapos;
	public void playSound(AudioClip sfx){
		AudioSource audio = this.GetComponent<AudioSource> ();
		if (audio != null) {
			audio.Play ();	
		} else {
			AudioSource.PlayClipAtPoint (sfx, this.gameObject.transform.position);
		}
	}
}
