/*
 * Shared list asset that holds each item once: Add ignores items already present and Remove
 * ignores items that are missing.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RuntimeSet<T> : ScriptableObjectBase
{
    public List<T> Items = new List<T>();

    public void Add(T item)
    {
        if (!Items.Contains(item))
        {
            Items.Add(item);
        }
    }

    public void Remove(T item)
    {
        if (Items.Contains(item))
        {
            Items.Remove(item);
        }
    }
}
