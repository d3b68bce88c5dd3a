/*
 * Turns the object around an axis using an input axis each physics step, keeping the total turn
 * since start within plus or minus MaxConstraint degrees. When a required key is set, turning only
 * happens while that key is held, and not on the frame it is first pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateWithAxis : MonoBehaviour {

    public Vector3 Axis;
    public Space Space;
    public FloatReference Sensitivity, MaxConstraint;
    public StringReference AxisName;
    public KeyCode Requirement;

    public Rigidbody Rigidbody;

    private float rotatedAmount, startRot;

	private void OnEnable()
	{
	}

	IEnumerator GetStartRot()
    {
        yield return null;
        yield return null; 
    }

	void FixedUpdate () {
        if (Requirement != KeyCode.None)
        {
            if (!Input.GetKey(Requirement) || Input.GetKeyDown(Requirement))
            {
                return;
            }
        }

        float axisAmount = Time.deltaTime * Sensitivity * Input.GetAxis(AxisName);


        if (axisAmount < 0)
        {
            // The step is trimmed to land exactly on the limit. For example, at -28 with a limit
            // of 30, a -5 step becomes -2.
            if (axisAmount + rotatedAmount < -MaxConstraint)
            {
                axisAmount = -MaxConstraint - rotatedAmount;
            }
        } else if (axisAmount > 0)
        {
            if (axisAmount + rotatedAmount > MaxConstraint)
            {
                axisAmount = MaxConstraint - rotatedAmount;
            }
        }

        rotatedAmount += axisAmount;
        transform.Rotate(Axis, axisAmount, Space);
    }

}
