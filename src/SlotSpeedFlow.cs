using UnityEngine;

/// <summary>
/// Scrolls the texture offset each frame to fake reel spin; it changes sharedMaterial, so every
/// renderer using that material scrolls too.
/// </summary>
public class SlotSpeedFlow : MonoBehaviour
{
	// this code moves the uv texture over the renderer so that it 
	// gets the illusion of rotation
	
	private Renderer ren;
	private GameObject obj;
	private string tex="_MainTex";
	private Vector2 uvCurrent=Vector2.zero;
	// animation direction, slowyly. Feel free to change this
	public Vector2 uvAnim=new Vector2(0f,10f);
	
	void OnEnable(){
		ren=GetComponent<Renderer>();
		obj=gameObject;
	}
	
	void LateUpdate () {
		if (obj.active){
		uvCurrent+=uvAnim*Time.deltaTime;
		ren.sharedMaterial.SetTextureOffset(tex,uvCurrent);
		}
	}
}
