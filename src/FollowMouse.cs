/*
 * Drags the object toward the mouse while the left button is held, easing it halfway there each
 * frame. In Screen mode it also keeps the object a margin away from the screen edges. A held
 * button only moves the object after this component has seen a press, so a button already down
 * before that does nothing. Positions come from Coords in the chosen coordinate space.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    /// <summary>
    /// Margin in pixels, used only in Screen mode, that keeps the object off the screen edges.
    /// </summary>
    public FloatReference playableAreaBuffer;

    public CoordinateType Coordinates = CoordinateType.World;
    private Vector3 lastPos, delta, initPos;
    private bool detectedMouseDown, canMove = true;

    private void Awake()
    {
        initPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        CheckInput();
    }

    void CheckInput()
    {
        if (!canMove)
        {
            return;
        }

        // The press frame only records the start point, and movement begins on later frames.
        if (Input.GetMouseButtonDown(0))
        {
            detectedMouseDown = true;
            lastPos = Coords.GetMousePosition(Coordinates);
        }else if (Input.GetMouseButton(0)&&detectedMouseDown)
        {
            //We have the initial mouse position
            delta = Coords.GetMousePosition(Coordinates) - lastPos;
            Move();

            lastPos = Coords.GetMousePosition(Coordinates);
        }
    }

    void Move()
    {
        // A lerp of 0.5 closes half the remaining gap each frame. For example, 100 units away
        // becomes 50, then 25.
        transform.position = Vector3.Lerp(transform.position,Coords.GetMousePosition(Coordinates), 0.5f);

        float x = transform.position.x;
        float y = transform.position.y ;

        // In World mode no clamping happens.
        if (Coordinates == CoordinateType.Screen)
        {
            if (transform.position.x < playableAreaBuffer)
            {
                x = playableAreaBuffer;
            }

            if (transform.position.x > Screen.width - playableAreaBuffer)
            {
                x = Screen.width - playableAreaBuffer;
            }

            if (transform.position.y < playableAreaBuffer)
            {
                y = playableAreaBuffer;
            }
            if (transform.position.y > Screen.height - playableAreaBuffer)
            {
                y = Screen.height - playableAreaBuffer;
            }
        }

        // Z is always set to 0 here, in either mode.
        transform.position = new Vector3(x, y, 0);
        
    }
}
