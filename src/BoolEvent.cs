/*
 * Bool-carrying event asset; Raise(value) first fires the parameterless base listeners, then
 * passes the value to the bool listeners.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Event/BoolEvent")]
public class BoolEvent : GameEvent
{
    public new event Action<bool> Event;

    public void Raise(bool value)
    {
        Raise();
        if (Event != null)
        {
            Event(value);
        }
    }
}
