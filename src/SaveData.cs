/*
 * Singleton that keeps settings and scores in PlayerPrefs and survives scene loads. GameData holds
 * the values and their defaults. The first SaveData to wake loads the values and fires
 * gameSettingsLoaded through EventManager, so listeners such as GameMaster can apply them. The
 * values are written back when the application quits.
 */
using System;
using UnityEngine;

public class SaveData : MonoBehaviour
{
	public static SaveData Instance;
	public GameData data;
	/// <summary>
	/// Static build version, copied into each new GameData and shown by
	/// UpdateTextWithVersionNumber.
	/// </summary>
	public static string buildVersion = "0.0.1";

	[Serializable]
	public class GameData
	{
		public bool isMusicOn;
		public bool isSoundOn;
		public bool isVibrateOn;
		public float soundVolume;
		public string buildVersion;
		public int bestScore;
		public int lastScore;

		public GameData ()
		{
			this.isMusicOn = true;
			this.isSoundOn = true;
			this.isVibrateOn = true;
			this.buildVersion = SaveData.buildVersion;
			this.soundVolume = 1f;
			this.bestScore = 0;
			this.lastScore = 0;
		}

		public void save ()
		{
			// Booleans are stored as 1 or 0 because PlayerPrefs has no bool type.
			PlayerPrefs.SetInt ("isMusicOn", this.isMusicOn ? 1 : 0);
			PlayerPrefs.SetInt ("isSoundOn", this.isSoundOn ? 1 : 0);
			PlayerPrefs.SetInt ("isVibrateOn", this.isVibrateOn ? 1 : 0);
			PlayerPrefs.SetString ("buildVersion", this.buildVersion);
			PlayerPrefs.SetFloat ("soundVolume", this.soundVolume);
			PlayerPrefs.SetInt ("bestScore", this.bestScore);
			PlayerPrefs.SetInt ("lastScore", this.lastScore);
			PlayerPrefs.Save ();
		}

		public void load ()
		{
			// Missing keys fall back to the given defaults, so a fresh install reads isMusicOn as
			// 1 and gets true.
			this.isMusicOn = PlayerPrefs.GetInt ("isMusicOn", 1) == 1 ? true : false;
			this.isSoundOn = PlayerPrefs.GetInt ("isSoundOn", 1) == 1 ? true : false;
			this.isVibrateOn = PlayerPrefs.GetInt ("isVibrateOn", 1) == 1 ? true : false;
			// A missing key yields "1.0.0", not the static buildVersion.
			this.buildVersion = PlayerPrefs.GetString ("buildVersion", "1.0.0");
			this.soundVolume = PlayerPrefs.GetFloat ("soundVolume", 1f);
			this.bestScore = PlayerPrefs.GetInt ("bestScore", 0);
			this.lastScore = PlayerPrefs.GetInt ("lastScore", 0);
		}
	}

	public void Awake ()
	{
		if (Instance == null) {
			// Passing the component still keeps its whole GameObject alive across scene loads.
			DontDestroyOnLoad (this);
			Instance = this;
			this.Load ();
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	public static SaveData getInstance ()
	{
		return Instance;
	}

	public void Save ()
	{
		// A failed save is only logged, and quitting continues.
		try {
			data.save ();
		} catch (Exception ed) {
			Debug.Log ("No se pudo guardar el archivo de conf: " + ed.ToString ());
		}
	}

	public void Load ()
	{
		data.load ();
		// The data loads before the event fires, so handlers read the new values.
		EventManager.TriggerEvent (Events.gameSettingsLoaded);
	}

	void OnApplicationQuit ()
	{
		Save ();
	}
}
