/*
 * On first access, finds the first active T in the loaded scenes and caches it; the search repeats
 * while none exists or the cached one was destroyed.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;


    public static T Instance
    {
        get
        {         
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
            }     
            return _instance;
        }
    }
}
