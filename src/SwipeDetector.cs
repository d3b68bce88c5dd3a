/*
 * Turns a mouse-button press and release into swipe events. The release point is compared with the
 * press point, and a move that is fast and long enough raises the event for whichever axis it lies
 * within MaxAngleDiff degrees of. Positions are screen pixels, so MinDist is in pixels and
 * MinSpeed in pixels per second.
 */
using UnityEngine;
using static UnityEngine.Input;

public class SwipeDetector : MonoBehaviour
{
    public FloatReference MaxAngleDiff;
    public FloatReference MinDist;
    public FloatReference MinSpeed;

    public GameEvent SwipeUpEvent;
    public GameEvent SwipeDownEvent;
    public GameEvent SwipeLeftEvent;
    public GameEvent SwipeRightEvent;

    Vector2 m_startPos = Vector2.zero;

    float m_mouseDownTime;
    bool m_wasInitialized;
    void Update()
    {
        if (GetMouseButtonDown(0))
        {
            m_startPos = new Vector2(mousePosition.x, mousePosition.y);
            m_mouseDownTime = Time.time;
            // Records that a press happened, so a release with no press since start is ignored.
            m_wasInitialized = true;
        }
        else if (GetMouseButtonUp(0) && m_wasInitialized)
        {
            var currentPos = new Vector2(mousePosition.x, mousePosition.y);

            var diff = currentPos - m_startPos;

            var timeDiff = Time.time - m_mouseDownTime;

            var currentSpeed = diff.magnitude / timeDiff;

            //"Checking for minimum speed"
            if (currentSpeed > MinSpeed && diff.magnitude > MinDist)
            {
                diff.Normalize();

                //horizontal
                var angle = Mathf.Acos(Vector2.Dot(diff, Vector2.right)) * Mathf.Rad2Deg;
                // Angle from the right axis: near 0 is right and near 180 is left; for example,
                // direction (0.95, 0.31) is about 18 degrees, a right swipe when MaxAngleDiff is
                // 30.
                if (angle < MaxAngleDiff)
                {
                    SwipeRightEvent.Raise();
                }
                else if ((180 - angle) < MaxAngleDiff)
                {
                    SwipeLeftEvent.Raise();
                }
                else
                {
                    //vertical
                    angle = Mathf.Acos(Vector2.Dot(diff, Vector2.up)) * Mathf.Rad2Deg;
                    // A diagonal such as (0.71, 0.71) is 45 degrees from both axes, so with
                    // MaxAngleDiff under 45 it raises nothing.
                    if (angle < MaxAngleDiff)
                    {
                        SwipeUpEvent.Raise();
                    }
                    else if ((180 - angle) < MaxAngleDiff)
                    {
                        SwipeDownEvent.Raise();
                    }
                }
            }
        }
    }
}
