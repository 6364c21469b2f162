// Stand-in for UnityEngine.SceneManagement: the active scene's name, and loads that happen on the
// next frame, unload the old scene's objects (all but DontDestroyOnLoad roots) and raise sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static (string name, AsyncOperation op)? pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        /// <summary>
        /// Any scene name loads here. Unity logs an error and loads nothing for a scene that is not
        /// in the build settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            pending = (sceneName, op);
            return op;
        }

        internal static void RunPendingLoad()
        {
            if (pending == null) return;
            var (name, op) = pending.Value;
            pending = null;
            foreach (var go in Runtime.objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Runtime.DestroyNow(go);
            active = new Scene { name = name };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            op.isDone = true;
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
