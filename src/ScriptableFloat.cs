/*
 * Float asset that formats through float's own format strings, such as "F2" for two decimals.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Variable/Float")]
public class ScriptableFloat : VariableObject<float>
{
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        return Value.ToString(format, formatProvider);
    }
}
