/*
 * Shows a smoothed frame time and frame rate in the Text on the same object, updated every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    public Text text;
    void  Start()
    {
        text = GetComponent<Text>();

    }
    

    void Update()
    {
        // Each frame moves the average 10% toward the latest frame time, e.g. 0.020 + (0.030 −
        // 0.020) × 0.1 = 0.021 s, so one slow frame barely shifts the readout; because the average
        // starts at 0, the first frames read very high.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        text.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }
}
