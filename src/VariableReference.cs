/*
 * Serializable field that reads and writes either its own inline value or a shared VariableObject
 * asset, depending on UseScriptable. Components use it as a plain T through the implicit
 * conversion.
 */
using System;
using UnityEngine;

public  abstract class VariableReference<T, T2> where T2 : VariableObject<T>
{
    public bool UseScriptable;
    [SerializeField]
    protected T variable;
    [SerializeField]
    protected T2 scriptable;

    public VariableReference()
    {
    }

    public VariableReference(T value)
    {
        UseScriptable = false;
        Value = value;
    }

    public T Value
    {
        get
        {
            return UseScriptable ? scriptable.Value : variable;
        }

        set
        {
            if (UseScriptable)
            {
                scriptable.Value = value;
            } else
            {
                variable = value;
            }
        }
    }

    /// <summary>
    /// Format strings only apply to IFormattable values, and anything else falls back to plain
    /// ToString.
    /// </summary>
    public string ToString(string format, IFormatProvider formatProvider)
    {
        if (Value is IFormattable)
        {
            return (Value as IFormattable).ToString(format, formatProvider);
        }
        return ToString();
    }

    public string ToString()
    {
        return Value.ToString();
    }

    public static implicit operator T(VariableReference<T, T2> reference)
    {
        return reference.Value;
    }

    /// <summary>
    /// Converting to FormattableObject moves an inline value into an asset, creating one if none is
    /// assigned, and switches the reference to use it. Later writes then go to that asset.
    /// </summary>
    public static implicit operator FormattableObject(VariableReference<T, T2> reference)
    {
        if (!reference.UseScriptable)
        {
            if (reference.scriptable == null)
            {
                reference.scriptable = ScriptableObject.CreateInstance<T2>();
            }
            reference.scriptable.Value = reference.Value;
            reference.UseScriptable = true;
        }
        return reference.scriptable;
    }
}
