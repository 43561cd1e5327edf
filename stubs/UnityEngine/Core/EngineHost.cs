// Stand-in for the Unity player loop (engine): the host's entry points to boot the engine stand-in and run its frames.
//
// How a host drives it (all calls on one thread, which becomes the engine's main thread):
//   EngineHost.Platform = RuntimePlatform.LinuxPlayer;           // optional, before Boot
//   EngineHost.PersistentDataPath = "/some/folder";              // optional, default <program dir>/PersistentData
//   EngineHost.RegisterResource("Systems", () => { var prefab = new GameObject("Systems"); ...; return prefab; });
//   EngineHost.RegisterScene("Register", () => { var go = new GameObject("Manager"); go.AddComponent<X>(); ... });
//   EngineHost.Boot(typeof(SomeGameType).Assembly);               // [RuntimeInitializeOnLoadMethod]s up to BeforeSceneLoad
//   EngineHost.LoadFirstScene("Register");                        // the first scene, then the AfterSceneLoad methods
//   while (!EngineHost.QuitRequested) EngineHost.Step(1f / 60f);   // one frame per call; feed InputFeed between calls
// Scene builders and resource loaders run with the engine's messages held: Awake/OnEnable come once the
// whole scene is built, so the builder can set fields after AddComponent. A resource loader (and
// CreateAsset) makes prefab assets: they live in no scene, are never updated or found, and only their
// Instantiate'd clones come alive. Tests call EngineHost.Reset() to tear everything down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, double due)> PendingDestroys = new List<(Object, double)>();
        internal static int DeferLifecycle;
        internal static int AssetDepth;

        private static readonly Dictionary<string, Func<Object>> _resources = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        private static List<(MethodInfo method, RuntimeInitializeLoadType when)> _initMethods = new List<(MethodInfo, RuntimeInitializeLoadType)>();
        private static Thread _mainThread;
        private static string _persistentDataPath;

        internal static MainThreadContext Context { get; private set; } = new MainThreadContext();

        /// <summary>The thread that called Boot or Step (any thread before Boot).</summary>
        internal static bool IsMainThread => _mainThread == null || Thread.CurrentThread == _mainThread;

        /// <summary>Application.persistentDataPath; created when read.</summary>
        public static string PersistentDataPath
        {
            get => _persistentDataPath ?? System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
            set
            {
                _persistentDataPath = value;
                PlayerPrefs.Unload();
            }
        }

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Each frame after FixedUpdate, before Update: per-frame work of the stand-ins.</summary>
        internal static event Action FrameStarted;

        /// <summary>Each frame after LateUpdate, the end of frame and destroys.</summary>
        internal static event Action FrameEnded;

        public static void RegisterScene(string name, Action build) => SceneManager.Register(name, build);

        /// <summary>What Resources.Load(path) returns; load() runs once, making prefab assets.</summary>
        public static void RegisterResource(string path, Func<Object> load)
        {
            _resources[path] = load;
            _loaded.Remove(path);
        }

        /// <summary>Runs build with the GameObjects it creates made prefab assets (templates for Instantiate).</summary>
        public static T CreateAsset<T>(Func<T> build) where T : Object
        {
            AssetDepth++;
            try
            {
                return build();
            }
            finally
            {
                AssetDepth--;
            }
        }

        internal static IEnumerable<(string path, Object asset)> LoadResources(Func<string, bool> match)
        {
            foreach (var path in _resources.Keys.Where(match).ToList())
            {
                if (!_loaded.TryGetValue(path, out var asset)) _loaded[path] = asset = CreateAsset(_resources[path]);
                yield return (path, asset);
            }
        }

        /// <summary>Resets the engine's state and runs the [RuntimeInitializeOnLoadMethod]s that come before the first scene.</summary>
        public static void Boot(params Assembly[] gameAssemblies)
        {
            ResetState();
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(Context);
            Application.isPlaying = true;
            _initMethods = (from assembly in gameAssemblies
                            from type in TypesOf(assembly)
                            from method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            let attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()
                            where attribute != null
                            select (method, attribute.loadType)).ToList();
            RunInitMethods(RuntimeInitializeLoadType.SubsystemRegistration);
            RunInitMethods(RuntimeInitializeLoadType.AfterAssembliesLoaded);
            RunInitMethods(RuntimeInitializeLoadType.BeforeSplashScreen);
            RunInitMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
        }

        /// <summary>Builds the first scene (objects made before it stay in it), then runs the AfterSceneLoad methods.</summary>
        public static void LoadFirstScene(string name)
        {
            SceneManager.Load(name, true);
            RunInitMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        /// <summary>
        /// One frame: Time advances; pending scene loads; NextFrameAsync awaits and posted continuations
        /// resume; Start; FixedUpdate steps (and physics); FrameStarted; Update; Invoke, coroutines and
        /// WaitForSecondsAsync; LateUpdate; end of frame; destroys; FrameEnded.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (_mainThread != Thread.CurrentThread) _mainThread = Thread.CurrentThread;
            if (SynchronizationContext.Current != Context) SynchronizationContext.SetSynchronizationContext(Context);

            Time.BeginFrame(deltaTime);
            SceneManager.LoadPending();
            Awaitable.ResumeNextFrame();
            Context.Pump();
            RunStarts();
            while (Time.BeginFixedStep())
            {
                Broadcast(m => m.FixedUpdate);
                Rigidbody.Simulate(Time.fixedDeltaTime);
            }
            Time.EndFixedSteps();
            Raise(FrameStarted);
            RunStarts();
            Broadcast(m => m.Update);
            Invocation.RunDue();
            Coroutine.RunAll(false);
            Awaitable.ResumeSeconds();
            Broadcast(m => m.LateUpdate);
            Coroutine.RunAll(true);
            Awaitable.ResumeEndOfFrame();
            RunDestroys();
            Raise(FrameEnded);
            InputFeed.EndFrame();
            Behaviours.RemoveAll(b => b._destroyed);
        }

        /// <summary>Tears everything down: objects (without messages), scenes and resources registered, settings.</summary>
        public static void Reset()
        {
            ResetState();
            SceneManager.Unregister();
            _resources.Clear();
            Platform = RuntimePlatform.LinuxPlayer;
            Debug.isDebugBuild = false;
            PersistentDataPath = null;
            Application.isPlaying = false;
            _mainThread = null;
        }

        private static void ResetState()
        {
            foreach (var go in Objects)
            {
                go._destroyed = true;
                foreach (var component in go._components) component._destroyed = true;
            }
            Objects.Clear();
            Behaviours.Clear();
            PendingDestroys.Clear();
            Coroutine.Running.Clear();
            Invocation.All.Clear();
            Awaitable.ClearAll();
            _loaded.Clear();
            _initMethods.Clear();
            DeferLifecycle = 0;
            AssetDepth = 0;
            QuitRequested = false;
            Context = new MainThreadContext();
            Time.Reset();
            SceneManager.Reset();
            InputFeed.Reset();
            PlayerPrefs.Unload();
            Application.ResetEvents();
            // The other stand-ins' statics, as a new run of the player has them.
            LitMotion.Motion._running.Clear();
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            XR.XRSettings.enabled = false;
            Rendering.Universal.UniversalRenderPipeline.asset.renderScale = 1f;
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static void RunInitMethods(RuntimeInitializeLoadType when)
        {
            foreach (var (method, _) in _initMethods.Where(m => m.when == when).ToList()) Messages.Call(null, method);
        }

        private static void RunStarts()
        {
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour._started || !behaviour._onEnabled || behaviour._destroyed) continue;
                behaviour._started = true;
                if (Messages.Call(behaviour, behaviour.Messages.Start) is System.Collections.IEnumerator routine && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
        }

        private static void Broadcast(Func<Messages, MethodInfo> message)
        {
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour._started && behaviour._onEnabled && !behaviour._destroyed) Messages.Call(behaviour, message(behaviour.Messages));
            }
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < PendingDestroys.Count; i++)
            {
                var (obj, due) = PendingDestroys[i];
                if (due > Time.time) continue;
                PendingDestroys.RemoveAt(i--);
                Lifecycle.Destroy(obj);
            }
        }

        private static void Raise(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action handler in handlers.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
