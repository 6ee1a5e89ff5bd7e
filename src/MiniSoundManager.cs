/*
 * Keeps two AudioSources on the Controller object: Player for one-shot effects and cassettes, and
 * musicPlayer for a looping track. Awake adds any missing source or AudioListener before the play
 * methods run. StopAllSounds halts both sources, so ButtonBack's clip starts on silence.
 */
using UnityEngine;

public class MiniSoundManager : MonoBehaviour {

	private AudioSource Player;
	/// <summary>
	/// Unity does not support creating an AudioSource with new; the object made here counts as
	/// null, so CheckComponents adds the music source in its place.
	/// </summary>
	private AudioSource musicPlayer=new AudioSource();

	public AudioClip buttonBack;

	//Propiedades
	public AudioSource MusicPlayer {
		get {
			return musicPlayer;
		}
		set {
			musicPlayer = value;
		}
	}

	void Awake () {
		CheckComponents ();
		Player = GetComponent<AudioSource>();
		// On Unity's 0 to 256 scale, 256 is the lowest priority, so these effects are the first to
		// give way when voices run short.
		Player.priority = 256;
	}
		
	public void PlaySound(GameObject Audio){
		Player.PlayOneShot(Audio.GetComponent<AudioSource>().clip);
	}

	public void PlaySound(AudioClip Clip){
		Player.PlayOneShot(Clip);
	}

	public void PlayCassette(GameObject Audio){
		Cassette casett = Audio.GetComponent<Cassette>();
		if (casett != null) {
			Player.PlayOneShot(casett.sound);
		}
	}

	public void PlayLoopCassette(GameObject Audio){
		Cassette casett = Audio.GetComponent<Cassette>();
		if (casett != null) {
			// Replacing the clip and then calling Play restarts the loop from its beginning.
			musicPlayer.clip = casett.sound;
			musicPlayer.loop = true;
			
			musicPlayer.Play();
		}
	}

	public void PlayMusic(bool ON){
		if(ON)
			musicPlayer.Play();
		else
			musicPlayer.Stop();
	}

	void CheckComponents(){
		if (Player == null)
			Player = gameObject.AddComponent<AudioSource> ();
		
		if (!GetComponent<AudioListener>())
			gameObject.AddComponent<AudioListener> ();
		
		if (musicPlayer == null )
			musicPlayer = gameObject.AddComponent<AudioSource> ();
	}

	public void StopAllSounds(){
		Player.Stop ();
		musicPlayer.Stop ();
	}

	//Usada en ButtonBack
	public void ButtonBack(){
		StopAllSounds ();
		Player.PlayOneShot (buttonBack);
	}
}
