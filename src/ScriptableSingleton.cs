/*
 * Lazily finds a loaded asset of type T and caches it in a static field for each T;
 * FindObjectsOfTypeAll also sees assets that are in no scene, and the lookup repeats while none is
 * found.
 */
using System.Linq;
using UnityEngine;

public abstract class ScriptableSingleton<T> : ScriptableObjectBase where T : ScriptableObject
{
    static T m_instance;
    public static T Instance
    {
        get
        {
            if (!m_instance)
            {
                m_instance = Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();
            }
            return m_instance;
        }
    }
}
