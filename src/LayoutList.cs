/*
 * Builds one cell for each entry of a selectable list asset when the component starts, and keeps
 * the cells so that RePopulate can refresh them. Each cell receives the list and its index through
 * Configure.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class LayoutList<T> : MonoBehaviour
{
    public LayoutCellBase CellPrefab;
    public Transform Container;
    public SelectableList List;
    public T Selected;
    public bool PrefabIsInstance;

    List<LayoutCell<T>> cells = new List<LayoutCell<T>>();

    /// <summary>
    /// This method can be overwritten to spawn things other than cells
    /// </summary>
    protected virtual void Populate()
    {
        // List is stored as the non-generic base; if the asset holds a different element type, the
        // cast yields null and only a warning is logged.
        var sList = List as SelectableList<T>;
        if (sList != null)
        {
            for (int i = 0; i < sList.Count; i++)
            {
                LayoutCell<T> cell;

                // With PrefabIsInstance set, CellPrefab is an object already in the scene and
                // serves as the first cell, so only Count - 1 copies are made.
                if (PrefabIsInstance && i == 0)
                {
                    cell = CellPrefab as LayoutCell<T>;
                }
                else
                {
                    cell = Instantiate(CellPrefab, Container) as LayoutCell<T>;
                }
                cell.Configure(sList, i);
                cells.Add(cell);
            }
        }
        else
        {
            Debug.LogWarning("Null reference in LayoutList of type: " + typeof(T));
        }
    }

    /// <summary>
    /// Only refreshes the existing cells; the number of cells stays as it was built in Start.
    /// </summary>
    public void RePopulate()
    {
        foreach (var cell in cells)
        {
            cell.ReConfigure();
        }
    }

    protected virtual void Start()
    {
        Populate();
    }
}
