/*
 * Each frame checks a list of keys and raises each key's optional down or up event on the frame
 * the key changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyCodeListener : MonoBehaviour
{
    [System.Serializable]
    public class KeyCodeEvent
    {
        public KeyCode key;
        public GameEvent OnDown, OnUp;

        public void Check()
        {
            // Down is checked first, so on a frame that reports both, only the down event is
            // raised.
            if (Input.GetKeyDown(key))
            {
                if (OnDown != null)
                {
                    OnDown.Raise();
                }
            }
            else if (Input.GetKeyUp(key))
            {
                if (OnUp != null)
                {
                    OnUp.Raise();
                }
            }
        }
    }

    public List<KeyCodeEvent> Events;

    void Update()
    {
        for (int i = 0; i < Events.Count; i++)
        {
            Events[i].Check();
        }
    }
}
