/*
 * Spinning wheel: the first press spins it, plays its sound and, after timeToShowPanel seconds,
 * runs the waiting handler's DoAction. Later presses are ignored until reset is called or the
 * object is enabled again.
 */
using UnityEngine;

public class TurnWheel : MonoBehaviour {
    public bool touched;
    public PosadaHandler waitingObject;
    public float timeToShowPanel = 11f;
    // Use this for initialization

    void OnEnable() {
        touched = false;
    }

    // Update is called once per frame
    void Update () {
	
	}

    void OnMouseDown() {
        if (!touched) {
            touched = true;
            // Spins at 10 rad/s about world y; the Rigidbody's maxAngularVelocity can cap this
            // value.
            gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0,10f,0);
            gameObject.GetComponent<AudioSource>().Play();
            // Called by name; neither reset nor disabling cancels this pending call.
            Invoke("openWaitingTask", timeToShowPanel);
        }
    }

    public void openWaitingTask() {
        waitingObject.DoAction();
    }

    public void reset()
    {
        touched = false;
    }
}
