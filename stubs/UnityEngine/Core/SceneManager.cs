// Stand-in for Unity's UnityEngine.SceneManagement (engine): scenes built by the host's registered builders, called members only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly int _handle;

        internal Scene(int handle) => _handle = handle;

        public string name => SceneManager.NameOf(_handle);
    }

    /// <summary>
    /// The registered scenes, in registration order, are the build settings. A load happens at the
    /// start of the next frame: the active scene's root objects are destroyed (DontDestroyOnLoad ones
    /// stay) and the scene's builder creates the new ones.
    /// </summary>
    public static class SceneManager
    {
        internal const int AssetScene = 0;
        internal const int DontDestroyScene = -1;

        private static readonly List<(string name, Action build)> _registered = new List<(string, Action)>();
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private static readonly List<(string name, AsyncOperation operation)> _pending = new List<(string, AsyncOperation)>();
        private static int _active;
        private static int _lastHandle;

        static SceneManager() => Reset();

        public static int sceneCountInBuildSettings => _registered.Count;

        /// <summary>Where a new GameObject goes: the active scene, or no scene while assets are made.</summary>
        internal static int NewObjectScene => EngineHost.AssetDepth > 0 ? AssetScene : _active;

        public static Scene GetActiveScene() => new Scene(_active);

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameAt(sceneBuildIndex));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            _pending.Add((sceneName, operation));
            return operation;
        }

        internal static void Register(string name, Action build)
        {
            _registered.RemoveAll(s => s.name == name);
            _registered.Add((name, build));
        }

        internal static void Unregister() => _registered.Clear();

        internal static string NameOf(int handle) => _names.TryGetValue(handle, out var name) ? name : null;

        internal static string NameAt(int index) => index >= 0 && index < _registered.Count ? _registered[index].name : null;

        internal static IEnumerable<GameObject> Roots(int handle)
        {
            return EngineHost.Objects.Where(go => go.transform.parent == null && go._scene == handle && !go._destroyed);
        }

        internal static void Reset()
        {
            _names.Clear();
            _pending.Clear();
            _active = _lastHandle = 1;
            _names[_active] = "";
            _names[DontDestroyScene] = "DontDestroyOnLoad";
        }

        /// <summary>Runs the loads asked for since the last frame; one held by allowSceneActivation waits at 0.9.</summary>
        internal static void LoadPending()
        {
            while (_pending.Count > 0)
            {
                var (name, operation) = _pending[0];
                if (!operation.allowSceneActivation)
                {
                    operation.progress = 0.9f;
                    return;
                }
                _pending.RemoveAt(0);
                Load(name, false);
                operation.Complete();
            }
        }

        /// <summary>The first load builds into the boot scene, keeping what BeforeSceneLoad methods made.</summary>
        internal static void Load(string name, bool first)
        {
            Action build = _registered.FirstOrDefault(s => s.name == name).build;
            if (build == null) Debug.LogWarning($"Scene '{name}' is not registered with EngineHost.RegisterScene: an empty scene is loaded.");
            if (!first)
            {
                foreach (var root in Roots(_active).ToList()) Lifecycle.Destroy(root);
                _names.Remove(_active);
                _active = ++_lastHandle;
            }
            _names[_active] = name;
            Time.LevelLoaded();
            EngineHost.DeferLifecycle++;
            try
            {
                build?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                EngineHost.DeferLifecycle--;
            }
            foreach (var go in EngineHost.Objects.ToArray())
            {
                if (go.transform.parent == null) Lifecycle.Refresh(go);
            }
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            string name = SceneManager.NameAt(buildIndex);
            return name == null ? "" : $"Assets/Scenes/{name}.unity";
        }
    }
}
