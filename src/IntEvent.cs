/*
 * Int-carrying event asset; Raise(value) fires the parameterless base listeners first, then passes
 * the value to the int listeners.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Event/IntEvent")]
public class IntEvent : GameEvent
{
    public new event Action<int> Event;

    public void Raise(int value)
    {
        Raise();
        if (Event != null)
        {
            Event(value);
        }
    }
}
