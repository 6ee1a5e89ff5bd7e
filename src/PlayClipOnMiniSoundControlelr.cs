/*
 * Plays Clip through the Controller's MiniSoundManager, either at Awake when playOnAwake is set or
 * on each PlayOnSoundController call.
 */
using UnityEngine;

public class PlayClipOnMiniSoundControlelr : MonoBehaviour {
	private MiniSoundManager Mini;

	public AudioClip Clip;
	public bool playOnAwake;

	void Start(){

	}

	void Awake () {
	if(Mini == null)
			Mini = GameObject.FindGameObjectWithTag("Controller").GetComponent<MiniSoundManager>();
	
		if(Mini != null && playOnAwake)
			Mini.PlaySound(Clip);
	}

	public void PlayOnSoundController(){
		Mini.PlaySound(Clip);
	}
}
