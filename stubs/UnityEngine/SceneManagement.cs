// Stand-in for the Unity engine's SceneManagement. There are no scene files: the host lists the build's
// scenes, each with its name and the code that lays its objects out (EngineHost.Reset).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public int buildIndex => SceneManager.Info(handle).buildIndex;
        public string name => SceneManager.Info(handle).name;
        public bool isLoaded => SceneManager.loaded.Contains(handle);
    }

    public static class SceneManager
    {
        internal const int PrefabHandle = -1, DontDestroyHandle = -2;
        internal class SceneInfo { public int buildIndex; public string name; }
        internal static List<(string name, Action layout)> build = new List<(string, Action)>();
        internal static Dictionary<int, SceneInfo> infos = new Dictionary<int, SceneInfo>();
        internal static List<int> loaded = new List<int>();
        internal static int active, creation, next;
        internal static int CreationHandle => creation != 0 ? creation : active;
        internal static SceneInfo Info(int handle) => infos[handle];

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCountInBuildSettings => build.Count;
        public static Scene GetActiveScene() => new Scene { handle = active };

        internal static void Clear(int buildIndex, string name)
        {
            sceneLoaded = null;
            loaded.Clear();
            infos.Clear();
            active = New(buildIndex, name);
        }

        static int New(int buildIndex, string name)
        {
            int handle = ++next;
            infos[handle] = new SceneInfo { buildIndex = buildIndex, name = name };
            loaded.Add(handle);
            return handle;
        }

        static void Drop(int handle)
        {
            foreach (GameObject root in Engine.Live().Where(g => g.transform.parent == null && g.scene == handle).ToList())
                Object.Destroy(root);
            loaded.Remove(handle);
        }

        static Scene Load(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (int handle in loaded.ToList()) Drop(handle);
            int scene = New(buildIndex, build[buildIndex].name);
            if (mode == LoadSceneMode.Single) active = scene;
            creation = scene;
            try { Engine.Layout(build[buildIndex].layout); }
            finally { creation = 0; }
            sceneLoaded?.Invoke(new Scene { handle = scene }, mode);
            return new Scene { handle = scene };
        }

        /// <summary>
        /// The scene is laid out at once, inside this call, whereas Unity's LoadScene finishes
        /// loading in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName) => LoadScene(build.FindIndex(s => s.name == sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            // Loading happens synchronously and the operation comes back already done, unlike
            // Unity, where it progresses over later frames.
            Load(sceneBuildIndex, mode);
            return new AsyncOperation { isDone = true };
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            int handle = loaded.FirstOrDefault(h => infos[h].name == sceneName);
            if (handle != 0)
            {
                Drop(handle);
                if (active == handle && loaded.Count > 0) active = loaded[0];
            }
            return new AsyncOperation { isDone = true };
        }
    }
}
