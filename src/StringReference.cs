/*
 * String field backed by either a local value or a ScriptableString asset.
 */
using System;

[Serializable]
public class StringReference : VariableReference<string, ScriptableString>
{

}
