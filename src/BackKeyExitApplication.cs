/*
 * Logs and quits the application when the back key reaches this listener.
 */
using UnityEngine;

public class BackKeyExitApplication : IBackKeyListeners
{
	public override void OnBackKeyPressed(){
		Debug.Log ("Exit Application!");
		Application.Quit ();
	}
}
