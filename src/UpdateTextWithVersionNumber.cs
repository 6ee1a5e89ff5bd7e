/*
 * On Awake, sets the sibling Text component to the prefix followed by SaveData's static build
 * version.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextWithVersionNumber : MonoBehaviour
{
	private Text text;
	public string versionTagPrefix = "Build Version: ";

	// Use this for initialization
	private void Awake ()
	{
		this.text = this.GetComponent<Text> ();
		this.text.text = this.versionTagPrefix + SaveData.buildVersion;
	}
}
