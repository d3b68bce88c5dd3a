/*
 * Collectable that reports its value through an IntEvent when a collider enters its trigger, then
 * destroys itself, sometimes after playing audio and an animation. A KillEvent can also destroy it
 * directly.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Pickup : MonoBehaviour {

    public StringReference Filter;
    public IntEvent EnterEvent;
    public GameObject VFX;
    public IntReference Value, Points;
    public GameEvent KillEvent;
    public IntEvent ScoreEvent;
    public Animator anim;
    public AudioSource audioSource;

    private void Awake()
    {
        KillEvent.Event += Die;
    }

    private void OnDestroy()
    {
        KillEvent.Event -= Die;
    }

    private void OnTriggerEnter(Collider other)
    {
        // With no filter, every entering collider collects it.
        if (string.IsNullOrEmpty(Filter))
        {
            EnterEvent.Raise(Value);
            if (anim)
            {
                audioSource.Play();
                // The delay gives the audio and animation time to play. Disabling the collider
                // stops a second entry from collecting it again.
                Invoke("Die", 0.483f);
                GetComponent<BoxCollider>().enabled = false;
            } else
            {
                Die();
            }
        } else if (Filter == other.tag)
        {
            EnterEvent.Raise(Value);
            if (anim)
            {
                // PlayClipAtPoint plays on a temporary object, so the sound keeps playing after
                // this object is destroyed.
                AudioSource.PlayClipAtPoint(audioSource.clip, transform.position);
                anim.Play("collect");
                Invoke("Die", 0.483f);
                GetComponent<BoxCollider>().enabled = false;
                // Points is scored through the ScoringSystem asset; ScoreEvent is not used.
                ScriptableSingleton<ScoringSystem>.Instance.Score(Points);
            }
            else
            {
                Die();
            }
        }
    }

    private void Die()
    {
        if (VFX)
        {
            Instantiate(VFX, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
