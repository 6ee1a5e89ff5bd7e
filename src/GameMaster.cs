/*
 * Singleton that owns the background music and the button sound, and plays or pauses the music to
 * match SaveData's isMusicOn. While enabled, it listens through EventManager for
 * musicConfigurationChanged and gameSettingsLoaded, so settings that are toggled or loaded later
 * still take effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMaster : MonoBehaviour
{
	private static GameMaster Instance;

	public AudioSource music;
	public AudioSource buttonSfx;

	public GameObject btnExit;

	public GameMaster ()
	{
	}

	// Use this for initialization
	public void Awake ()
	{
		// The first GameMaster to wake becomes Instance, and any later copy destroys its own
		// GameObject.
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}

		// The exit button is hidden on iOS builds.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			this.btnExit.SetActive (false);
		}

	}

	public static GameMaster getInstance ()
	{
		return Instance;
	}

	void OnEnable ()
	{
		EventManager.StartListening (Events.musicConfigurationChanged, musicConfigurationChanged);
		EventManager.StartListening (Events.gameSettingsLoaded, gameSettingsLoaded);
		// SaveData may not exist yet, so music can instead start from gameSettingsLoaded once
		// settings are loaded.
		if (SaveData.Instance != null && SaveData.Instance.data.isMusicOn) {
			music.Play ();
		}
	}

	void OnDisable ()
	{
		EventManager.StopListening (Events.musicConfigurationChanged, musicConfigurationChanged);
		EventManager.StopListening (Events.gameSettingsLoaded, gameSettingsLoaded);
		music.Stop ();
	}

	public void musicConfigurationChanged ()
	{
		if (SaveData.Instance.data.isMusicOn) {
			music.Play ();
		} else {
			// Pause, not Stop, so switching music back on resumes from the same point.
			music.Pause ();
		}
	}

	public void setMusic (AudioSource music)
	{
		this.music = music;
	}

	public void gameSettingsLoaded ()
	{
		if (SaveData.Instance.data.isMusicOn) {
			music.Play ();
		}
	}

	public void stopMusic ()
	{
		music.Stop ();
	}

	public void buttonSound ()
	{
		
		buttonSfx.PlayOneShot (buttonSfx.clip);
	}
		
}
