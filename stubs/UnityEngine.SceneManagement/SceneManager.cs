// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine, not available here): scenes
// are builders registered by name (by the example), since there are no scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes by name. A scene is a builder registered with RegisterScene; loading runs
    /// it at once. LoadSceneAsync's operation is done at the end of the frame after the one it
    /// was started in (so a script polling isDone in Update sees it done one frame later).
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly List<string> _loaded = new List<string>();
        private static readonly List<(AsyncOperation operation, int frame)> _pending = new List<(AsyncOperation, int)>();
        private static string _active;

        /// <summary>
        /// Registers the builder of a scene (it makes the scene's objects as a scene file would).
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            _builders[name] = build;
        }

        /// <summary>
        /// Loads a scene alone: every root object not kept by DontDestroyOnLoad is destroyed,
        /// then the scene is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Loads a scene at once, alone or beside the loaded ones.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Load(sceneName, mode);
        }

        /// <summary>
        /// Builds the scene now; the returned operation is done a frame later. Null (error logged)
        /// for an unknown scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Load(sceneName, mode))
            {
                return null;
            }

            AsyncOperation operation = new AsyncOperation();
            _pending.Add((operation, Time.frameCount));
            return operation;
        }

        /// <summary>
        /// The loaded scene with this name (an invalid one if it is not loaded).
        /// </summary>
        public static Scene GetSceneByName(string name)
        {
            return _loaded.Contains(name) ? new Scene(name) : default(Scene);
        }

        /// <summary>
        /// Makes a loaded scene the active one; false if it is not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }

            _active = scene.name;
            return true;
        }

        internal static bool IsLoaded(string name)
        {
            return _loaded.Contains(name);
        }

        /// <summary>
        /// Completes the operations started in an earlier frame.
        /// </summary>
        internal static void EndFrame()
        {
            foreach ((AsyncOperation operation, int frame) in _pending.ToArray())
            {
                if (frame < Time.frameCount)
                {
                    operation.isDone = true;
                    _pending.Remove((operation, frame));
                }
            }
        }

        internal static void Reset()
        {
            _pending.Clear();
            _loaded.Clear();
            _active = null;
        }

        private static bool Load(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !_builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return false;
            }

            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.AllGameObjects)
                {
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                    {
                        Engine.DestroyNow(go);
                    }
                }

                _loaded.Clear();
                _active = sceneName;
            }

            if (!_loaded.Contains(sceneName))
            {
                _loaded.Add(sceneName);
            }

            if (_active == null)
            {
                _active = sceneName;
            }

            build();
            return true;
        }
    }
}
