/*
 * Plays an AudioSource when a mouse press on this object's collider is released, preferring a
 * sibling AudioSource over the inspector-assigned one.
 */
using UnityEngine;

public class PlayPreloadedSoundFXOnClick : MonoBehaviour
{
	public AudioSource audio;

	// Use this for initialization
	void Start ()
	{
		AudioSource a = this.GetComponent<AudioSource>();
		if (a != null) {
			this.audio = a;
		}
	}
	
	void OnMouseUp ()
	{
		playPreloadedSound ();
	}

	public void playPreloadedSound(){
		if (audio != null) {
			audio.Play ();	
		}
	}


}
