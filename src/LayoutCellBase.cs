using UnityEngine;

public abstract class LayoutCell<T> : LayoutCellBase
{
    protected T Target;
    protected SelectableList<T> List;
    protected int index;
    /// <summary>
    /// i must be within the list's range. Target caches the item at configure time.
    /// </summary>
    public virtual void Configure(SelectableList<T> list,int i)
    {
        List = list;
        index = i;
        Target = List[index];
    }

    /// <summary>
    /// used to update the cell's info when the list is changed.
    /// </summary>
    public virtual void ReConfigure() { }

    /// <summary>
    /// This records the selection on the shared list asset, so every view of that list sees it.
    /// </summary>
    public virtual void OnPressed()
    {
        List.Selected = Target;
    }
}

public class LayoutCellBase : MonoBehaviour {}
