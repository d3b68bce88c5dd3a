/*
 * On a shared event, additively loads one set of scenes and unloads another. Load and Unload can
 * also be called directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader :MonoBehaviour
{
    public SceneField[] ScenesToLoad;
    public SceneField[] ScenesToUnload;
    public GameEvent Trigger;

    private void Awake()
    {
        Trigger.Event += Load;
        Trigger.Event += Unload;
    }

    private void OnDestroy()
    {
        Trigger.Event -= Load;
        Trigger.Event -= Unload;
    }

    public void Unload()
    {
        for (int i = 0; i < ScenesToUnload.Length; i++)
        {
            ScenesToUnload[i].Unload();
        }
    }

    public void Load()
    {
        for (int i = 0; i < ScenesToLoad.Length; i++)
        {
            ScenesToLoad[i].Load(LoadSceneMode.Additive);
        }
    }
}
