/*
 * Asset holding one value of type T plus a default to reset to, and usable directly as T through
 * an implicit conversion.
 */
using System;
using UnityEngine;

public abstract class VariableObject<T> : FormattableObject
{
    public T Value;
    public T DefaultValue;

    public override string ToString(string format, IFormatProvider formatProvider)
    {
        // Values that are not formattable, such as strings or bools, ignore the format and use
        // plain ToString.
        if (Value is IFormattable)
        {
            return (Value as IFormattable).ToString(format, formatProvider);
        }
        return ToString();
    }

    public override string ToString()
    {
        return Value.ToString();
    }

    public static implicit operator T(VariableObject<T> scriptable)
    {
        return scriptable.Value;
    }

    public void ResetToDefault()
    {
        Value = DefaultValue;
    }
}
