/*
 * Int asset, created from the editor's asset menu and shared between components.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Variable/Integer")]
public class ScriptableInt : VariableObject<int>
{

}
