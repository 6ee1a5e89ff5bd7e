/*
 * Hides this panel on request, but only after it has been shown for at least delay seconds, and
 * returns the scanner to its pre-scan state.
 */
using UnityEngine;

public class TouchAndClosePanel : MonoBehaviour {
    public float delay;
    float lastTimeTouched;
    float time;
    bool canBeDisabled;
    // The wait counts from when the panel is shown.
    void OnEnable() {
        lastTimeTouched = Time.timeSinceLevelLoad;
        canBeDisabled = false;
    }
    void Update() {
        time = Time.timeSinceLevelLoad;
        // With delay 2 and the panel shown at 10 s, requests before 12 s are ignored.
        if (time - lastTimeTouched > delay) {
            canBeDisabled = true;
        }
    }

    //advanced
    public void DisableThisPanel() {
        // The flag is cleared at once, so a repeated request does nothing further.
        if (canBeDisabled) {
            canBeDisabled = false;
            // Requires a ScannerController on the object whose tag matches the name of
            // Tags.Controller.
            GameObject.FindGameObjectWithTag(Tags.Controller.ToString()).GetComponent<ScannerController>().ExitPanel();
            this.gameObject.SetActive(false);
        }
    }
}
