/*
 * When a shared event is raised, sets every listed object active or inactive according to a shared
 * bool flag, which is read at that moment.
 */
using UnityEngine;

public class EnableOnEventCall : MonoBehaviour
{
    public GameEvent TriggerEvent;
    public BoolReference SetActive;
    public GameObject[] AffectedObjects;

    private void Awake()
    {
        TriggerEvent.Event += HandleTrigger;
    }

    private void OnDestroy()
    {
        TriggerEvent.Event -= HandleTrigger;
    }

    private void HandleTrigger()
    {
        for (int i = 0; i < AffectedObjects.Length; i++)
        {
            AffectedObjects[i].SetActive(SetActive);
        }
    }

    
}
