/*
 * Initialize records a pose and Reset restores it, with position and rotation each restored only
 * when its flag is set. If a rigidbody is assigned, its kinematic state is recorded too, and Reset
 * restores it with velocity cleared. Initialize must run before Reset, or the fields' default
 * values are restored instead.
 */
using UnityEngine;

public class ResetPosition : MonoBehaviour {

	public Rigidbody Rigidbody;

    public BoolReference AffectPosition, AffectRotation;

    private Vector3 initialPosition;
    private Quaternion initialRotation;
    private bool initialIsKinematic;

    
	public void Initialize()
	{
        initialRotation = transform.rotation;
        initialPosition = transform.position;
        if (Rigidbody)
        {
			initialIsKinematic = Rigidbody.isKinematic;
        }
	}
	
	public void Reset()
    {
        if (AffectPosition)
        {
            transform.position = initialPosition;
        } 
        if (AffectRotation)
        {
            transform.rotation = initialRotation;
        }
        // Velocity and spin are cleared so the body does not keep moving or turning from the reset
        // pose.
        if (Rigidbody)
        {
            Rigidbody.velocity = Vector3.zero;
            Rigidbody.angularVelocity = Vector3.zero;
            Rigidbody.isKinematic = initialIsKinematic;
        }
	}
}
