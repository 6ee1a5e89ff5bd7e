/*
 * Logs and loads the scene named by levelName when the back key reaches this listener.
 */
using UnityEngine;

public class BackKeyLoadLevel : IBackKeyListeners
{
	public string levelName;

	public override void OnBackKeyPressed(){
		Debug.Log ("Loading Level: " + levelName);
		Application.LoadLevel (levelName);
	}
}
