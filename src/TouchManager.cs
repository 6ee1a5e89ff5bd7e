/*
 * Reports one swipe direction for each movement of the first touch through the static Swipe event,
 * and echoes the direction to a Text. The first moving frame records the position, and the next
 * moving frame compares against it and fires once. A frame with a still touch resets the state, so
 * the next movement can fire again.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
    public UnityEngine.UI.Text text;

    public static event System.Action<SwipeDirection> Swipe;

    public enum SwipeDirection { Up, Down, Right, Left };

    bool swiping = false;
    bool eventSent = false;
    Vector2 lastPosition;

    // Update is called once per frame
    void Update() {

        // With no touch, the state and the text are left as they were.
        if (Input.touchCount == 0)
            return;

        // A touch that is held still counts as no movement and resets the state below.
        if (Input.GetTouch(0).deltaPosition.sqrMagnitude != 0)
        {
            if (swiping == false)
            {
                swiping = true;
                lastPosition = Input.GetTouch(0).position;
            } else if (eventSent == false && Swipe != null)
            {
                
                // The direction comes from the movement since the first moving frame. The larger
                // axis wins and a tie goes to the vertical test: (30, −10) gives Right and (5, 5)
                // gives Up, since screen y grows upward.
                Vector2 delta = Input.GetTouch(0).position - lastPosition;
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                {
                    if (delta.x > 0)
                    {
                        Swipe(SwipeDirection.Right);
                        text.text = "Right";
                    }
                    else
                    {
                        Swipe(SwipeDirection.Left);
                        text.text = "Left";
                    }
                }
                else if (delta.y > 0)
                {
                    Swipe(SwipeDirection.Up);
                    text.text = "UP";
                }
                else
                {
                    Swipe(SwipeDirection.Down);
                    text.text = "Down";
                }

                // Blocks further events until the finger stops. With no subscribers nothing is
                // sent and the comparison repeats every frame.
                eventSent = true;
            }
        }
        else
        {
            // text must be assigned, because it is written here on every still frame.
            text.text = "Sin movimiento";
            swiping = false;
            eventSent = false;
        }
    }
}
