/*
 * Each frame, works out which face of each of two dice points up and writes their sum to a Text.
 * CalcSideUp tests the die's local forward, right and up axes in turn against world up, and maps
 * the first axis lying within about 8 degrees of straight up or straight down to a face value.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceResolver : MonoBehaviour {
    public GameObject dice1;
    public GameObject dice2;
    public Text txt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        txt.text = string.Format ("{0}" ,CalcSideUp (dice1)+ CalcSideUp(dice2));
	}

    /// <summary>
    /// A dot above 0.99 means the axis is nearly parallel to world up, and below −0.99 nearly
    /// opposite. If no axis aligns, as while tumbling or resting on an edge, it returns 0, so
    /// mid-roll the sum can show one die's value alone, e.g. 5 + 0 = 5.
    /// </summary>
    int CalcSideUp (GameObject go) {
        float temp;
        //FORWARD 
        temp = Vector3.Dot (go.transform.forward, Vector3.up);
        if (temp > 0.99f) return 5;
        if (temp < -0.99f) return 2;
        //RIGHT
        temp = Vector3.Dot(go.transform.right, Vector3.up);
        if (temp > 0.99f) return 4;
        if (temp < -0.99f) return 3;
       //UP
        temp = Vector3.Dot(go.transform.up, Vector3.up);
        if (temp > 0.99f) return 6;
        if (temp < -0.99f) return 1;
        return 0;
    }

}
