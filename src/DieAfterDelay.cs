/*
 * Destroys its object after a configurable delay and can spawn an effect where the object stood.
 */
using UnityEngine;

public class DieAfterDelay : MonoBehaviour {

    public GameObject FXOnDeath;
    public FloatReference Delay;

	// Use this for initialization
	void Start () {
        // Delay is in seconds, and Die is found by its name.
        Invoke("Die", Delay);
	}

    private void Die()
    {
        if (FXOnDeath != null)
        {
            Instantiate(FXOnDeath, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }

}
