/*
 * Delegate-based wrappers around Invoke and InvokeRepeating, plus a helper that destroys every
 * child of a transform.
 */
using System;
using UnityEngine;

public static class MonoBehaviourExtensions
{
    public static void InvokeSafe(this MonoBehaviour monoBehaviour,Action action,float delay = 0)
    {
        // Only the method's name reaches Invoke, so the action must be a method on monoBehaviour's
        // own class; its delegate target is not used.
        monoBehaviour.Invoke(action.Method.Name, delay);
    }

    public static void InvokeRepeatingSafe(this MonoBehaviour monoBehaviour, Action action, float delay = 0,float repeat = 1)
    {
        monoBehaviour.InvokeRepeating(action.Method.Name, delay, repeat);
    }

    public static void DestroyChildren(this Transform trans)
    {
        // Destroy takes effect at the end of the frame, so the children stay listed while the loop
        // runs.
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
           UnityEngine.Object.Destroy(trans.GetChild(i).gameObject);
        }
    }
}
