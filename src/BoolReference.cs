/*
 * Bool field backed by either a local value or a ScriptableBool asset.
 */
using System;

[Serializable]
public class BoolReference : VariableReference<bool, ScriptableBool>
{

}
