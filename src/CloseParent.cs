using UnityEngine;

/// <summary>
/// Esta clase es usada por la imagen del Jugador destapar y tapar para quitar su padre cuando se le de clic.
/// </summary>
public class CloseParent : MonoBehaviour {

	/// <summary>
	/// Cierra su objeto padre.
	/// </summary>
	public void CloseTheParent(){
		// Needs a tagged controller with a ScannerController; ExitPanel runs before this object's
		// parent is hidden.
		GameObject controller = GameObject.FindGameObjectWithTag(Tags.Controller.ToString());
		controller.GetComponent<ScannerController>().ExitPanel();
		transform.parent.gameObject.SetActive(false);
	}
}
