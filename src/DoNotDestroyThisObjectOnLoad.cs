using UnityEngine;

/// <summary>
/// Keeps the whole GameObject, not just this component, alive across scene loads.
/// </summary>
public class DoNotDestroyThisObjectOnLoad : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
}
