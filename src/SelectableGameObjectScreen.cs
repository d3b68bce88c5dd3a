/*
 * Component that builds a layout of cells for a GameObject list.
 */
using UnityEngine;
public class SelectableGameObjectScreen : LayoutList<GameObject>
{
}
