/*
 * Detects a downward swipe of the first touch and raises the static OnSwiped event. The position
 * is recorded when the touch begins and compared when it ends, and only the vertical distance
 * counts. A swipe fires only when that distance exceeds minSwipeDistY.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {
    public float minSwipeDistY;
    public float minSwipeDistX;

    private Vector2 startPos;

    void Update() {
        if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];
            switch (touch.phase) {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                case TouchPhase.Ended:
                    // Only y differs between the two vectors, so this equals |end.y − start.y|; a
                    // start of 800 and an end of 500 give 300.
                    float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
                    if (swipeDistVertical > minSwipeDistY) {
                        float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
                        // Screen y grows upward, so a negative sign means the finger moved down;
                        // upward swipes fire nothing.
                        if (swipeValue < 0 && OnSwiped != null)
                            OnSwiped();
                    }
                    break;
            }
        }
    }
    public delegate void TouchEvent();
    /// <summary>
    /// The event is static, so subscribers hear swipes from any Swipe instance in the scene.
    /// </summary>
    public static event TouchEvent OnSwiped;
}
