/*
 * Debug helper: each frame, every touch that has just begun casts a ray from the main camera
 * through the touch point and logs the object whose collider is hit first.
 */
using UnityEngine;

public class TouchScan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        TapSelect();
	}

    void TapSelect()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Camera.main needs a camera tagged MainCamera.
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit firstHit;

                if (Physics.Raycast(ray, out firstHit))
                {
                    print(firstHit.collider.gameObject);
                }
            }
        }
    }
}
