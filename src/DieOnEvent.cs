/*
 * Destroys its object when a shared game event is raised, with an optional effect spawned at its
 * position.
 */
using UnityEngine;

public class DieOnEvent : MonoBehaviour {

	public GameEvent DeathEvent;

	public GameObject VFXOnDeath;

	private void Awake()
	{
		DeathEvent.Event += Die;
	}

	private void OnDestroy()
	{
		DeathEvent.Event -= Die;
	}

	private void Die()
	{
		if (VFXOnDeath != null) {
			Instantiate(VFXOnDeath, transform.position, Quaternion.identity);
		}
		Destroy (gameObject);
	}
}
