/*
 * On back key, hides this popup when it is showing; when it is already hidden, calls
 * KeyInputManager's unRegister instead.
 */
using UnityEngine;

public class BackKeyClosePopup : IBackKeyListeners {

	public override void OnBackKeyPressed(){
		Debug.Log ("Close Popup!");
		if (gameObject.activeSelf == true)
			gameObject.SetActive (false);
		else {
			Debug.Log (gameObject + "is not Active!!");
            KeyInputManager.Instance.unRegister();
		}
	}
}
