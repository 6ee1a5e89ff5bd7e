/*
 * Vibrates the device once on start if vibration is enabled.
 */
using UnityEngine;

public class Vibrate : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
		if (SaveData.getInstance ().data.isVibrateOn) {
			Handheld.Vibrate ();
		}
	}

	private void Update ()
	{
	}
}
