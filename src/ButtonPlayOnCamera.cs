/*
 * Plays clips through an AudioSource on the object tagged MainCamera. Start adds that AudioSource
 * when it is missing, and the first Update caches it for the play methods.
 */
using UnityEngine;

public class ButtonPlayOnCamera : MonoBehaviour {
	private GameObject Camera;
	private AudioSource cameraAudioSource;
	public AudioClip defaultClip;

	void Start () {
		Camera = GameObject.FindGameObjectWithTag("MainCamera");
		
		if (!Camera.GetComponent<AudioSource>()){
			Camera.AddComponent<AudioSource>();
		}
	}
	
	void Update () {
		if (cameraAudioSource == null){
			cameraAudioSource = Camera.GetComponent<AudioSource>();
		}
	}
	
	public void PlayOnCamera (GameObject container){
		// Plays the clip of the container's own AudioSource through the camera, so the container
		// needs an AudioSource.
		cameraAudioSource.PlayOneShot(container.GetComponent<AudioSource>().clip);
	}
	
	public void PlayOnCameraDefault (){
		cameraAudioSource.PlayOneShot(defaultClip);
	}
}
