/*
 * Keeps this object beside a target by projecting the target onto a line running from StartOfLine
 * toward EndOfLine, then easing toward that point and looking along it. As the target's distance
 * from the start nears the segment length, an AnimationCurve blends the line's origin and
 * direction toward the next segment's, so the view turns smoothly between segments. When the
 * target passes the segment end, NEXTPLAT is raised once for that segment. It also runs in the
 * editor and expects a ResetPosition component on the same object.
 */
using UnityEngine;

[ExecuteInEditMode]

public class FollowTarget : MonoBehaviour
{

    public Transform Target, EndOfLine, DefaultStart, StartOfLine, DefaultEnd, NextEndOfLine, NextStartOfLine;

    public AnimationCurve Curve;

    public FloatReference TransitionLerp;

    public Vector2 PositionOffset = new Vector2(0, 0), LookOffset = new Vector2(0, 0);
    public bool DONOTHING, editReset;

    public GameEvent NEXTPLAT;

    private Vector3 initialOffset, lookAtPoint, Origin, Direction, NextOrigin, NextDirection;

    private Transform raisedForEndOfLine;
    private bool newTarget;
    private Transform oldEndOfLine;
    private Vector3 targPosForlerp;

    // Use this for initialization
    void Start()
    {
        GetComponent<ResetPosition>().Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // Missing ends fall back to the defaults before the DONOTHING check, so they are filled
        // even on frames that do nothing else.
        if (!EndOfLine)
        {
            EndOfLine = DefaultEnd;
        }

        if (!StartOfLine)
        {
            StartOfLine = DefaultStart;
        }

        if (DONOTHING)
        {
            return;
        }

        if (editReset)
        {
            GetComponent<ResetPosition>().Initialize();
        }

        Origin = StartOfLine.position;
        // With no next segment, the blend target is the current line, so blending changes nothing.
        NextOrigin = NextStartOfLine ? NextStartOfLine.position : Origin;

        Direction = (EndOfLine.position - StartOfLine.position).normalized;
        NextDirection = NextEndOfLine ? (NextEndOfLine.position - NextStartOfLine.position).normalized : Direction;


        float distSegment = Vector3.Distance(StartOfLine.position, EndOfLine.position);
        // This is straight-line distance from the start, not distance along the segment, so
        // sideways offset also counts as progress.
        float distTarget = Vector3.Distance(StartOfLine.position, Target.position);

        // Raised once per segment when the target passes the end; raisedForEndOfLine stops it
        // repeating every frame.
        if (distTarget / distSegment > 1 && raisedForEndOfLine != EndOfLine)
        {
            raisedForEndOfLine = EndOfLine;

            NEXTPLAT.Raise();
        }

        // The ratio is clamped to 0..1. For example, a target 6 units from the start of a 10-unit
        // segment evaluates the curve at 0.6.
        float multiplier = Curve.Evaluate(Mathf.Clamp01(distTarget / distSegment));

        Origin = (1 - multiplier) * Origin + multiplier * NextOrigin;
        // Normalized again, since the projection below needs a unit direction.
        Direction = ((1 - multiplier) * Direction + multiplier * NextDirection).normalized;

        Vector3 targ = GetNearestPointToLine(Target.position,true) + Vector3.up * PositionOffset.y;


        transform.position = Vector3.Lerp(transform.position, targ, TransitionLerp);

        targPosForlerp = Vector3.Lerp(targPosForlerp, GetNearestPointToLine(Target.position, false), 0.5f);
        transform.LookAt(targPosForlerp + Vector3.up * LookOffset.y);

        oldEndOfLine = EndOfLine;
    }

    public Vector3 GetNearestPointToLine(Vector3 point, bool isPosition)
    {
        Vector3 toOrigin = Origin - point;
        // Removing the component along Direction leaves the perpendicular vector from the point to
        // the line.
        Vector3 toLine = toOrigin - Vector3.Dot(toOrigin, Direction) * Direction;

        float offset = isPosition ? PositionOffset.x : LookOffset.x;

        // The result is the point's foot on the line, shifted back along the line by the chosen X
        // offset.
        return point + toLine - (Direction * offset);
    }
}
