/*
 * Settings screen for vibration and sound. Start shows the saved SaveData flags on the yes/no
 * buttons and sets the global audio volume. Each switch method plays a feedback clip, flips its
 * flag, then updates the buttons and, for music, the volume. OnDisable saves the data when the
 * screen goes away. Turning music off sets AudioListener.volume to 0, which mutes all audio rather
 * than music alone.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {
    public GameObject btnVibrateSi;
    public GameObject btnVibrateNo;
    public GameObject btnMusicNo;
    public GameObject btnMusicSi;
    public AudioClip soundVibration;
    public AudioClip soundSound;
    void Start() {
        if (SaveData.getInstance().data.isVibrateOn) {
            TurnOnTheVibration();
        } else {
            TurnOffTheVibration();
        }
        if (SaveData.getInstance().data.isMusicOn) {
            TurnOnTheMusic();
        } else {
            TurnOffTheMusic();
        }
        // Adds an AudioSource when none exists, because PlayClip depends on one.
        if (!GetComponent<AudioSource>()) {
            gameObject.AddComponent<AudioSource>();
        }
    }


    void Update() {

    }

    // designed for advanced way to manage the options, restart one if ther is only one
    public bool switchVibrateOn() {
        // Returns whether anything changed: true only when vibration was off and is now on.
        if (!SaveData.getInstance().data.isVibrateOn) {
            switchVibrate();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// The mirror case: true only when vibration was on and is now off.
    /// </summary>
    public bool switchVibrateOff() {
        if (SaveData.getInstance().data.isVibrateOn) {
            switchVibrate();
            return true;
        } else
            return false;
    }


    void TurnOnTheVibration() {
        btnVibrateSi.SetActive(true);
        btnVibrateNo.SetActive(false);
    }

    void TurnOffTheVibration() {
        btnVibrateSi.SetActive(false);
        btnVibrateNo.SetActive(true);
    }
    /// <summary>
    /// The volume applies to the whole listener, so 0 silences every source in the scene, including
    /// effects.
    /// </summary>
    void TurnOnTheMusic() {
        btnMusicSi.SetActive(true);
        btnMusicNo.SetActive(false);
        AudioListener.volume = 1;
    }

    void TurnOffTheMusic() {
        btnMusicSi.SetActive(false);
        btnMusicNo.SetActive(true);
        AudioListener.volume = 0;
    }


    /// <summary>
    /// The feedback clip plays before the flag flips; turning vibration on also vibrates once, so
    /// the new setting can be felt.
    /// </summary>
    public void switchVibrate() {
        Debug.Log("switchVibrate");
        PlayClip(soundVibration);
        if (SaveData.getInstance().data.isVibrateOn) {
            SaveData.getInstance().data.isVibrateOn = false;
        } else {
            SaveData.getInstance().data.isVibrateOn = true;
            Handheld.Vibrate();
        }
        // The buttons follow the stored flag after the flip, which keeps them in step with
        // SaveData.
        if (SaveData.getInstance().data.isVibrateOn) {
            TurnOnTheVibration();
        } else {
            TurnOffTheVibration();
        }
    }

    public void switchMusic() {
        Debug.Log("switchMusic");
        PlayClip(soundSound);
        SaveData.getInstance().data.isMusicOn = !SaveData.getInstance().data.isMusicOn;
        if (SaveData.getInstance().data.isMusicOn) {
            TurnOnTheMusic();
        } else {
            TurnOffTheMusic();
        }

        //avisamos para que leean los cambios
        EventManager.TriggerEvent(Events.musicConfigurationChanged);
    }

    /// <summary>
    /// Changes are written here, when this object is disabled, rather than on each switch.
    /// </summary>
    void OnDisable() {
        SaveData.getInstance().Save();
    }

    void PlayClip(AudioClip clip) {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
