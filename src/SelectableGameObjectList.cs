/*
 * Asset type that lists selectable GameObjects and can be created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Selectable List/GameObject")]
public class SelectableGameObjectList : SelectableList<GameObject>
{
}
