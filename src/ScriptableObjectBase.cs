using UnityEngine;

public abstract class ScriptableObjectBase : ScriptableObject
{
    /// <summary>
    /// Keep the scriptableObject from being unloaded as an unused asset
    /// </summary>
    protected virtual void OnEnable()
    {
        // Without this flag, an asset referenced by nothing in a scene could be unloaded and lose
        // its runtime state.
        hideFlags = HideFlags.DontUnloadUnusedAsset;
    }

    protected virtual void OnDisable() { }
}
