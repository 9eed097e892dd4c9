// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scenes are built by code the start program registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();

        public static string ActiveSceneName { get; private set; } = "";

        public static void Register(string name, Action build) => sScenes[name] = build;

        // Destroys every root not kept by DontDestroyOnLoad (at once, with their coroutines), then builds the scene.
        public static void LoadScene(string sceneName)
        {
            if (!sScenes.TryGetValue(sceneName, out Action tBuild))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Engine.DestroyScene();
            ActiveSceneName = sceneName;
            tBuild();
        }

        internal static void Reset()
        {
            sScenes.Clear();
            ActiveSceneName = "";
        }
    }
}
