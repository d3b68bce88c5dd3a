/*
 * Float field backed by either a local value or a ScriptableFloat asset.
 */
using System;

[Serializable]
public class FloatReference : VariableReference<float, ScriptableFloat>
{

}
