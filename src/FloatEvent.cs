/*
 * Float-carrying event; Raise(value) fires the parameterless listeners before the float listeners.
 */
using System;
using UnityEngine;

public class FloatEvent : GameEvent
{
    public new event Action<float> Event;

    public void Raise(float value)
    {
        Raise();
        if (Event != null)
        {
            Event(value);
        }
    }
}
