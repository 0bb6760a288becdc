// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are builder actions registered by the harness per build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal const int NoSceneIndex = -1;
        internal const int DontDestroyOnLoadIndex = -2;
        internal const int PrefabIndex = -3;

        private static readonly Dictionary<int, Action> _registered = new Dictionary<int, Action>();
        private static readonly List<int> _loaded = new List<int>();
        private static int _active = NoSceneIndex;
        private static int? _building;

        internal static readonly List<GameObject> Roots = new List<GameObject>();

        public static void RegisterScene(int buildIndex, Action build) => _registered[buildIndex] = build;

        public static Scene GetActiveScene() => new Scene(_active);

        public static void LoadScene(int sceneBuildIndex)
        {
            new AsyncOperation(operation =>
            {
                Load(sceneBuildIndex, LoadSceneMode.Single);
                operation.Complete();
            });
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return new AsyncOperation(operation =>
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                }
                else if (operation.allowSceneActivation)
                {
                    Load(sceneBuildIndex, mode);
                    operation.Complete();
                }
            });
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            // Unloads at once and returns an operation that is already complete; Unity unloads
            // over later frames.
            Unload(sceneBuildIndex);
            var operation = new AsyncOperation(_ => { });
            operation.Complete();
            return operation;
        }

        internal static void Load(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var index in _loaded.ToArray())
                {
                    Unload(index);
                }
                Unload(NoSceneIndex);
            }
            _loaded.Add(buildIndex);
            if (mode == LoadSceneMode.Single || _active == NoSceneIndex)
            {
                _active = buildIndex;
            }
            var previous = _building;
            _building = buildIndex;
            try
            {
                // An index with no registered builder throws KeyNotFoundException here; Unity logs
                // that the scene couldn't be loaded.
                _registered[buildIndex]();
            }
            finally
            {
                _building = previous;
            }
        }

        private static void Unload(int buildIndex)
        {
            foreach (var root in Roots.Where(r => r._sceneIndex == buildIndex).ToArray())
            {
                Object.Destroy(root);
            }
            _loaded.Remove(buildIndex);
            if (_active == buildIndex)
            {
                _active = _loaded.Count > 0 ? _loaded[0] : NoSceneIndex;
            }
        }

        internal static void AddRoot(GameObject go) => AddRoot(go, _building ?? _active);

        internal static void AddRoot(GameObject go, int sceneIndex)
        {
            go._sceneIndex = sceneIndex;
            if (sceneIndex != PrefabIndex)
            {
                Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go) => Roots.Remove(go);

        internal static void Reset()
        {
            _registered.Clear();
            _loaded.Clear();
            _active = NoSceneIndex;
            _building = null;
            Roots.Clear();
        }
    }
}
