/*
 * Base asset type that can be formatted through standard IFormattable format strings.
 */
using System;
using UnityEngine;

public abstract class FormattableObject : ScriptableObjectBase, IFormattable
{
    public abstract string ToString(string format, IFormatProvider formatProvider);
}
