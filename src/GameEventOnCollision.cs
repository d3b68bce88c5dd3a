/*
 * Raises a shared event when something collides with this object, or only when the colliding
 * GameObject has the filter tag if one is set.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class GameEventOnCollision : MonoBehaviour {

    public StringReference Filter;
    public GameEvent CollideEvent;

	private void OnCollisionEnter (Collision other) {
        if (string.IsNullOrEmpty(Filter))
        {
            CollideEvent.Raise();
        } else if (Filter == other.gameObject.tag)
        {
            CollideEvent.Raise();
        }
	}
}
