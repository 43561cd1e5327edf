// Stand-in for Unity's MonoBehaviour (engine) and the script messages it receives: called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// A script. Its messages (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable,
    /// OnDestroy; private ones too) are called as Unity calls them; Start may be a coroutine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;
        [NonSerialized] internal bool _onEnabled;
        [NonSerialized] private CancellationTokenSource _destroyCancellation;
        [NonSerialized] private Messages _messages;

        internal Messages Messages => _messages ??= Messages.For(GetType());

        /// <summary>Cancelled when the script is destroyed.</summary>
        public CancellationToken destroyCancellationToken
        {
            get
            {
                // A destroyed script gets a token that is already cancelled in this stub, where
                // Unity throws MissingReferenceException.
                if (_destroyed) return new CancellationToken(true);
                return (_destroyCancellation ??= new CancellationTokenSource()).Token;
            }
        }

        internal void CancelDestroyToken() => _destroyCancellation?.Cancel();

        /// <summary>Runs the routine to its first yield now; it stops when the object is deactivated or destroyed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!", this);
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Coroutine.Running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine._done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Coroutine.Running.Where(c => c._owner == this)) c._done = true;
        }

        /// <summary>Calls the named method after time scaled seconds (after Update).</summary>
        public void Invoke(string methodName, float time) => Invocation.Add(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invocation.Add(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Invocation.Cancel(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The message methods a script type declares, found once per type.</summary>
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> _cache = new Dictionary<Type, Messages>();

        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;

        internal static Messages For(Type type)
        {
            if (_cache.TryGetValue(type, out var messages)) return messages;
            return _cache[type] = new Messages
            {
                Awake = Find(type, "Awake"),
                OnEnable = Find(type, "OnEnable"),
                Start = Find(type, "Start"),
                Update = Find(type, "Update"),
                FixedUpdate = Find(type, "FixedUpdate"),
                LateUpdate = Find(type, "LateUpdate"),
                OnDisable = Find(type, "OnDisable"),
                OnDestroy = Find(type, "OnDestroy"),
            };
        }

        /// <summary>The most derived instance method with this name and no parameters, any visibility.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) return method;
            }
            return null;
        }

        /// <summary>Calls the method; an exception is logged, as the engine does, and the caller goes on.</summary>
        internal static object Call(object target, MethodInfo method, object[] args = null)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target as Object);
                return null;
            }
        }
    }

    /// <summary>Awake/OnEnable/OnDisable as objects become active or inactive, and destruction.</summary>
    internal static class Lifecycle
    {
        internal static void Refresh(GameObject go)
        {
            if (EngineHost.DeferLifecycle > 0 || !go.IsLive) return;
            foreach (var component in go._components.ToArray())
            {
                if (component is MonoBehaviour behaviour) Refresh(behaviour, go.activeInHierarchy);
            }
            foreach (var child in go.transform._children.ToArray()) Refresh(child.gameObject);
        }

        /// <summary>Awake on first activation (even when disabled), then OnEnable or OnDisable to match.</summary>
        internal static void Refresh(MonoBehaviour behaviour, bool active)
        {
            if (EngineHost.DeferLifecycle > 0 || behaviour._destroyed || behaviour._dying || !behaviour.gameObject.IsLive) return;
            if (active && !behaviour._awoken)
            {
                behaviour._awoken = true;
                EngineHost.Behaviours.Add(behaviour);
                Messages.Call(behaviour, behaviour.Messages.Awake);
                if (behaviour._destroyed) return;
                active = behaviour.gameObject.activeInHierarchy;
            }
            bool on = active && behaviour.enabled;
            if (on && !behaviour._onEnabled)
            {
                behaviour._onEnabled = true;
                Messages.Call(behaviour, behaviour.Messages.OnEnable);
            }
            else if (!on && behaviour._onEnabled)
            {
                behaviour._onEnabled = false;
                Messages.Call(behaviour, behaviour.Messages.OnDisable);
            }
            if (!active) behaviour.StopAllCoroutines();
        }

        /// <summary>OnDisable and OnDestroy for what had them, then the object compares equal to null.</summary>
        internal static void Destroy(Object obj)
        {
            if (obj is null || obj._destroyed || obj._dying) return;
            obj._dying = true;
            switch (obj)
            {
                case GameObject go:
                    go.transform._parent?._children.Remove(go.transform);
                    DestroyTree(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    DestroyComponent(component);
                    component.gameObject._components.Remove(component);
                    break;
                default:
                    Messages.Call(obj, Messages.For(obj.GetType()).OnDisable);
                    Messages.Call(obj, Messages.For(obj.GetType()).OnDestroy);
                    obj._destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var component in go._components.ToArray()) DestroyComponent(component);
            foreach (var child in go.transform._children.ToArray()) DestroyTree(child.gameObject);
            go._destroyed = true;
            EngineHost.Objects.Remove(go);
        }

        private static void DestroyComponent(Component component)
        {
            component._dying = true;
            if (component is MonoBehaviour behaviour && !behaviour._destroyed)
            {
                if (behaviour._onEnabled)
                {
                    behaviour._onEnabled = false;
                    Messages.Call(behaviour, behaviour.Messages.OnDisable);
                }
                if (behaviour._awoken) Messages.Call(behaviour, behaviour.Messages.OnDestroy);
                behaviour.StopAllCoroutines();
                behaviour.CancelDestroyToken();
            }
            component._destroyed = true;
        }
    }
}
