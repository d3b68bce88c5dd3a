/*
 * Event asset shared by scenes and other assets; Raise calls every subscriber and logs the asset
 * name, and does nothing when no one is subscribed.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Event/GameEvent")]
public class GameEvent : ScriptableObject
{
    public event Action Event;

    public void Raise()
    {
        if (Event != null)
        {
            Debug.Log(name + " rasied!");
            Event();
        }
    }
}
