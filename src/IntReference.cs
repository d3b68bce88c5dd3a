/*
 * Int field backed by either a local value or a ScriptableInt asset.
 */
using System;

[Serializable]
public class IntReference : VariableReference<int, ScriptableInt>
{

}
