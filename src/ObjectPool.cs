using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object counts as free when IsActive is false. Subclasses decide what active means and how to
/// make objects.
/// </summary>
public abstract class ObjectPool<T> : ScriptableObjectBase
    where T : Object
{
    protected abstract T MakeObject();
    protected abstract bool IsActive(T pooledObject);
    protected abstract void SetActiveState(T pooledObject, bool active);
    public int MaxAmount = 10;
    public int InitialAmount = 5;
    public bool CanGrow = true;
    public bool ForceRecycle;
    protected List<T> pooledObjects = new List<T>();
    int index;

    public T this[int i]
    {
        get { return pooledObjects[i]; }
        set { pooledObjects[i] = value; }
    }

    public int Count
    {
        get { return pooledObjects.Count; }
    }

    public virtual void Initialize()
    {
        // Re-initializing destroys everything already pooled, so outstanding objects become
        // invalid.
        DestroyAll();
        index = 0;
        for (int i = 0; i < InitialAmount; i++)
        {
            pooledObjects.Add(MakeObject());
        }
    }

    public virtual void DestroyAll()
    {
        for (int i = pooledObjects.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(pooledObjects[i]);
        }
        pooledObjects.Clear();
    }

    /// <summary>
    /// Returns and asset from the pool
    /// </summary>
    /// <returns> The asset if there are enough. Can grow makes a new one, and recycles the assets at the end of the list. If CanGrow and ForceRecycle are off it returns null</returns>
    public T GetObject()
    {
        // The first inactive object wins. It is returned still inactive, and activating it is the
        // caller's job.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!IsActive(pooledObjects[i]))
                return pooledObjects[i];
        }

        // Growth stops at MaxAmount. If InitialAmount is above MaxAmount, the pool starts larger
        // and never grows.
        if (CanGrow && pooledObjects.Count < MaxAmount)
        {
            var newT = MakeObject();
            pooledObjects.Add(newT);
            return newT;
        }
        // Recycling cycles round-robin through the list, deactivating the object it hands out even
        // if that object is in use. An empty pool would throw here.
        if (ForceRecycle)
        {
            var toReturn = pooledObjects[index];
            SetActiveState(toReturn, false);
            index++;
            if (index >= pooledObjects.Count)
            {
                index = 0;
            }
            return toReturn;
        }
        return null;
    }
}
