/*
 * Flips a shared bool variable each time the bound button is pressed.
 */
using UnityEngine;

public class VariableToggle : MonoBehaviour
{
    public BoolReference Variable;
    public void OnPressed()
    {
        Variable.Value = !Variable.Value;
    }
}
