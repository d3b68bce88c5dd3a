/*
 * Bool asset, created from the editor's asset menu and shared between components.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Variable/Boolean")]
public class ScriptableBool : VariableObject<bool>
{

}
