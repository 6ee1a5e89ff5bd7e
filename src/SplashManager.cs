/*
 * Splash screen: caps the frame rate at 40, shows the app version, then after splashShowedTime
 * seconds (10 by default) starts loading nextScene in the background.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{
    public Text version;

    public float splashShowedTime = 10f;
    public string nextScene = "Game";
    public string versionCodePrefix = "Build Version: ";

    void Start()
    {
        // The frame-rate cap applies to the whole application, not only to this scene.
        Application.targetFrameRate = 40;
        version.text = versionCodePrefix + Application.version;

        StartCoroutine(LoadGame(splashShowedTime));
    }

    IEnumerator LoadGame(float secs)
    {
        yield return new WaitForSeconds(secs);
        SceneManager.LoadSceneAsync(nextScene);
    }

}
