/*
 * Deactivates or activates whichever GameObject is passed to hide or show.
 */
using UnityEngine;

public class ClosePopup : MonoBehaviour
{
	public void hide(GameObject go){
		go.SetActive (false);
	}

	public void show(GameObject go){
		go.SetActive (true);
	}
}
