/*
 * Holds this object at the offset from the target body that it had at Start, reapplying it every
 * frame.
 */
using UnityEngine;

public class FollowVelocity : MonoBehaviour
{
    public Rigidbody Target;
    public FloatReference LerpTime;

    Vector3 initialOffset;

    void Start()
    {
        initialOffset = transform.position - Target.position;
    }

    void Update()
    {
        transform.position = Target.position + initialOffset;
    } 
}
