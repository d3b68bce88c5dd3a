/*
 * Asset holding a serialized list with a current selection, read through a read-only indexer; the
 * non-generic base lets one field refer to a list of any element type, cast later.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SelectableList<T> : SelectableList
{
    public T Selected;

    [SerializeField]
    protected List<T> List;

    public T this[int i]
    {
        get { return List[i]; }
    }

    public int Count {
        get { return List.Count; }
    }
}

public abstract class SelectableList : ScriptableObjectBase
{
}
