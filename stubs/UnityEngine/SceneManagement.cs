// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement, AsyncOperation,
// UnityEngine.Events.UnityAction), written from what the game's scripts call. The engine holds no
// scenes: a load switches the active scene at the end of the frame, destroys every object not kept
// by DontDestroyOnLoad and raises sceneUnloaded and sceneLoaded, and the host builds the new
// scene's objects when sceneLoaded reports it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine
{
    /// <summary>A background scene load: progress rises over frames and stops at 0.9 until
    /// allowSceneActivation is true.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int steps;

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The build's scene list: a scene gets its index the first time it is loaded.
        internal static readonly List<string> build = new List<string>();
        internal static Scene active;
        internal static string pending;
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void Reset()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            active = default(Scene);
            pending = null;
            loading.Clear();
        }

        internal static Scene Named(string name)
        {
            if (!build.Contains(name)) build.Add(name);
            return new Scene { name = name, buildIndex = build.IndexOf(name) };
        }

        public static Scene GetActiveScene() { return active; }

        /// <summary>The scene of that name if it is loaded; an invalid scene otherwise.</summary>
        public static Scene GetSceneByName(string name) { return active.name == name ? active : default(Scene); }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < build.Count) pending = build[sceneBuildIndex];
            else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            loading.Add(op);
            return op;
        }

        internal static void EndOfFrame()
        {
            foreach (var op in loading.ToArray())
            {
                if (op.steps < 9) op.progress = ++op.steps / 10f;
                else if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    op.progress = 1f;
                    op.isDone = true;
                    pending = op.scene;
                }
            }
            if (pending == null) return;
            Scene old = active;
            active = Named(pending);
            pending = null;
            Loop.UnloadScene();
            sceneUnloaded?.Invoke(old);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
