/*
 * Raises enter and exit events as colliders pass through this trigger, limited to a single tag
 * when a filter is set.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class GameEventOnTrigger : MonoBehaviour {

    public StringReference Filter;
    public GameEvent EnterEvent;
    public GameEvent ExitEvent;

	private void OnTriggerEnter (Collider other) {
        // An empty filter accepts every collider.
        if (string.IsNullOrEmpty(Filter))
        {
            EnterEvent.Raise();
        }else if (Filter == other.tag)
        {
            EnterEvent.Raise();
        }
	}

    private void OnTriggerExit(Collider other)
    {
        if (string.IsNullOrEmpty(Filter))
        {
            // The exit event may be left unset, while the enter event is raised without any check.
            if (ExitEvent != null)
            {
                ExitEvent.Raise();
            }
        }
        else if (Filter == other.tag)
        {
            if (ExitEvent != null)
            {
                ExitEvent.Raise();
            }
        }
    }

}
