/*
 * Pools instances of a component prefab: Initialize sets up a parent transform, then the base pool
 * fills itself through MakeObject, and TryProduce activates a free instance at a given position
 * and rotation. An instance counts as free while its GameObject is inactive, so deactivating it,
 * or calling HideAll, returns it to the pool.
 */
using System;
using UnityEngine;

[Serializable]
public class ComponentPool<T> : ObjectPool<T>
    where T : Component
{
    public T PrefabComponent;

    protected Transform containerTransform;

    public void Initialize(Transform container = null)
    {
        if (container)
        {
            containerTransform = container;
        }
        else
        {
            containerTransform = new GameObject("Pooled " + typeof(T).Name).transform;
        }
        // Runs last because the base fill calls MakeObject, which parents each new object under
        // containerTransform.
        base.Initialize();
    }

    public override void DestroyAll()
    {
        for (int i = pooledObjects.Count - 1; i >= 0; i--)
        {
            // Destroys the whole GameObject, not only the component as the base version does.
            GameObject.Destroy(pooledObjects[i].gameObject);
        }
        pooledObjects.Clear();
    }

    protected override T MakeObject()
    {
        T newT = Instantiate(PrefabComponent);
        SetActiveState(newT, false);

        newT.transform.parent = containerTransform;
        return newT;
    }

    protected override bool IsActive(T pooledComponent)
    {
        // activeInHierarchy is also false when the container itself is inactive, and then every
        // pooled object counts as free.
        return pooledComponent.gameObject.activeInHierarchy;
    }

    protected override void SetActiveState(T pooledObject, bool active)
    {
        pooledObject.gameObject.SetActive(active);
    }

    public T TryProduce(Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        T newT = GetObject();
        // GetObject returns null when no object is free and the pool can neither grow nor recycle,
        // so nothing is placed.
        if (newT != null)
        {
            SetActiveState(newT, true);
            newT.transform.position = position;
            newT.transform.rotation = rotation;
        }
        return newT;
    }

    public void HideAll()
    {
        foreach (var t in pooledObjects)
        {
            SetActiveState(t, false);
        }
    }
}
