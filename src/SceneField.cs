/*
 * Holds a scene name and loads that scene, additively by default, or starts unloading it
 * asynchronously without waiting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SceneField
{
    public string sceneString = string.Empty;

    public void Load(LoadSceneMode mode = LoadSceneMode.Additive)
    {
        SceneManager.LoadScene(sceneString, mode);
    }

    public void Unload()
    {
        SceneManager.UnloadSceneAsync(sceneString);
    }
}
