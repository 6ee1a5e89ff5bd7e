/*
 * Button handlers for loading scenes, quitting and toggling panels. btnPlay_click and LoadScene
 * show LoadingPanel before starting an asynchronous load, while LoadSceneByName loads without it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIEventHandler : MonoBehaviour
{
	public GameObject LoadingPanel;

	public void btnPlay_click (string nextScene)
	{
		Debug.Log ("Loading Scene " + nextScene);
		LoadingPanel.SetActive (true);
		SceneManager.LoadSceneAsync (nextScene);
	}

	public void LoadSceneByName (string name)
	{
		Debug.Log ("Loading Scene " + name);
		SceneManager.LoadSceneAsync (name);
	}

	public void LoadScene (string name)
	{
		LoadingPanel.SetActive (true);
		Debug.Log ("Loading Scene " + name);
		SceneManager.LoadSceneAsync (name);
	}

	public void btnExit_clicked ()
	{
		Debug.Log ("Exit Application btn clicked");
		Application.Quit ();
	}

	public void switchShowPanel (GameObject go)
	{
		// Flips the panel's own active flag, which stays set even when a parent keeps it hidden.
		if (go.activeSelf) {
			go.SetActive (false);
		} else {
			go.SetActive (true);
		}
	}										
}
