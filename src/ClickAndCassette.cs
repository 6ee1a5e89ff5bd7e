/*
 * When the mouse is released over this object's collider, it silences the Controller's
 * MiniSoundManager and plays this object's Cassette clip.
 */
using UnityEngine;

public class ClickAndCassette : MonoBehaviour {
	
	private MiniSoundManager mini;
	
	void Awake () {
		mini = GameObject.FindGameObjectWithTag ("Controller").GetComponent<MiniSoundManager> ();	
	}
	
	void OnMouseUp (){
		if (mini != null && GetComponent<Cassette>().sound != null) {
			mini.StopAllSounds();
			mini.PlayCassette(gameObject);
		}
	}
}
