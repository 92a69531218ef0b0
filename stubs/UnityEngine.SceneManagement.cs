// Stand-in for Unity's scene manager: the example registers a builder for each scene by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string requested;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string name, Action builder) => builders[name] = builder;

        public static Scene GetActiveScene() => active;

        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) requested = sceneName;
            else Debug.LogError($"Scene '{sceneName}' couldn't be loaded: it is not registered");
        }

        internal static void Apply()
        {
            if (requested == null) return;
            active = new Scene { name = requested };
            requested = null;
            Engine.Build(builders[active.name]);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
