/*
 * On a shared event, hands a kinematic rigidbody over to physics and gives it one impulse.
 */
using UnityEngine;

public class ImpulseEventListener : MonoBehaviour
{

    public GameEvent EnableMoveEvent;
    public Vector3 Impulse;
    public Rigidbody Rigidbody;

	private void Awake()
	{
        EnableMoveEvent.Event += EnableMove;
	}

	private void OnDestroy()
	{
        EnableMoveEvent.Event -= EnableMove;
	}

	private void EnableMove()
	{
        // Forces have no effect on a kinematic body, so that setting is turned off first.
        Rigidbody.isKinematic = false;
        Rigidbody.AddForce(Impulse, ForceMode.Impulse);
	}
}
