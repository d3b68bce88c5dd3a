/*
 * Cell for a GameObject list that labels itself with its 1-based position and, when pressed, makes
 * its entry the list's selection before raising OnSelected.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectableGameObjectButton : LayoutCell<GameObject>
{
    public GameEvent OnSelected;

    public Text Text;

    public override void OnPressed()
    {
        base.OnPressed();
        OnSelected.Raise();
    }

    public override void Configure(SelectableList<GameObject> list, int i)
    {
        base.Configure(list, i);
        Text.text = (i + 1).ToString();
    }
}
