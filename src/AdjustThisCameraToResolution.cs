using UnityEngine;

/// <summary>
/// Picks the orthographic size from the screen aspect ratio, read once at start.
/// </summary>
public class AdjustThisCameraToResolution : MonoBehaviour {
	// this value will take one of the listed below depending on the display aspect
	public Vector2 targetResolution;
	public float targetSize;
	public Vector2 biggerResolution;
	public float biggertSize;
	private Camera cam;
	private Vector2 tempVec2=Vector2.zero;
 	void Start () {
		cam=GetComponent<Camera>();
		// assigns the current screen resolution to a temporal variable
		tempVec2.x=Screen.currentResolution.width;
		tempVec2.y=Screen.currentResolution.height;
		CheckResolution();
	}
	
	// choses between the given resolutions to choose from. I recommend using their aspect ratio since
	// there may be several resolutions but there are only a certain amount of aspects
	void CheckResolution(){
		// Screens as wide as biggerResolution's aspect or narrower get biggertSize; wider ones get
		// targetSize. For example 1080x1920 gives 0.5625.
		if (tempVec2.x/tempVec2.y<=biggerResolution.x/biggerResolution.y){
			cam.orthographicSize=biggertSize;
		}else{
			cam.orthographicSize=targetSize;
		}
	}
}
