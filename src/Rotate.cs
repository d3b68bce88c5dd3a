/*
 * Spins the object each physics step at the given degrees per second around each axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 angularVelocity;

	private void FixedUpdate()
	{
        transform.Rotate(angularVelocity * Time.deltaTime);
	}
}
