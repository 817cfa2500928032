// Stand-in for UnityEngine.SceneManagement: scenes that the host registers by name, in build
// order, loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }

        internal static void ClearSceneLoaded() { sceneLoaded = null; }

        public static Scene GetActiveScene() { return EngineHost.ActiveScene; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            EngineHost.PendingLoads.Add((sceneName, mode));
        }
    }
}
