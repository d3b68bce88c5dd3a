// A stand-in for the Unity engine, so that these scripts run without the engine: scene loading. No
// scene files exist here: a scene is its name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static readonly List<string> loaded = new List<string>();

        /// <summary>host: the names of the loaded scenes.</summary>
        public static IReadOnlyList<string> LoadedScenes
        {
            get { return loaded; }
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                loaded.Clear();
            }
            loaded.Add(sceneName);
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            loaded.Remove(sceneName);
        }
    }
}
