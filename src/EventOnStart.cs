/*
 * Raises a shared game event once, when the object starts.
 */
using UnityEngine;

public class EventOnStart : MonoBehaviour {

    public GameEvent Event;

	private void Start()
	{
        Event.Raise();
	}
}
