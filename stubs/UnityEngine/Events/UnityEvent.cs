// Stand-in for Unity's UnityEngine.Events (engine): UnityAction, UnityEvent and UnityEvent<T..>, called members only.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum PersistentListenerMode
    {
        EventDefined,
        Void,
        Object,
        Int,
        Float,
        String,
        Bool,
    }

    /// <summary>
    /// A listener wired by the scene: a target object and a method name, with at most one fixed argument,
    /// kept as plain fields so that Instantiate copies it and points the target at the clone.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public PersistentListenerMode mode;
        public Object objectArgument;
        public int intArgument;
        public float floatArgument;
        public string stringArgument;
        public bool boolArgument;
    }

    /// <summary>
    /// Persistent calls run first, then runtime listeners, each on a snapshot taken when Invoke starts.
    /// As in Unity, a listener whose target is a destroyed object is skipped.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> _persistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<Delegate> _runtimeCalls = new List<Delegate>();

        private List<PersistentCall> Persistent => _persistentCalls ??= new List<PersistentCall>();
        private List<Delegate> Runtime => _runtimeCalls ??= new List<Delegate>();

        public int GetPersistentEventCount() => Persistent.Count;

        public Object GetPersistentTarget(int index) => Persistent[index].target;

        /// <summary>What a scene wires in the editor: a method without arguments on a scene object.</summary>
        public void AddPersistentListener(UnityAction call) => AddPersistent(call, PersistentListenerMode.Void);

        /// <summary>What a scene wires in the editor: a method with one fixed int, float, string, bool or object argument.</summary>
        public void AddPersistentListener<TArg>(UnityAction<TArg> call, TArg argument)
        {
            PersistentCall persistent = AddPersistent(call, ModeOf(typeof(TArg)));
            switch (argument)
            {
                case int i: persistent.intArgument = i; break;
                case float f: persistent.floatArgument = f; break;
                case string s: persistent.stringArgument = s; break;
                case bool b: persistent.boolArgument = b; break;
                case Object o: persistent.objectArgument = o; break;
            }
        }

        /// <summary>
        /// Unity offers no such member on the event itself; there, persistent calls are added in
        /// the editor through UnityEventTools in UnityEditor.Events.
        /// </summary>
        protected PersistentCall AddPersistent(Delegate call, PersistentListenerMode mode)
        {
            if (!(call.Target is Object target))
            {
                throw new ArgumentException("A persistent listener must be a method of a scene object.", nameof(call));
            }
            var persistent = new PersistentCall { target = target, methodName = call.Method.Name, mode = mode };
            Persistent.Add(persistent);
            return persistent;
        }

        protected void AddCall(Delegate call) => Runtime.Add(call);

        /// <summary>
        /// This stub removes only the first matching delegate, while Unity removes every
        /// registration with the same target and method.
        /// </summary>
        protected void RemoveCall(Delegate call) => Runtime.Remove(call);

        protected void InvokeCalls(Type[] argumentTypes, object[] arguments)
        {
            foreach (PersistentCall persistent in Persistent.ToArray())
            {
                if (persistent.target == null || string.IsNullOrEmpty(persistent.methodName))
                {
                    continue;
                }
                object[] callArguments = arguments;
                Type[] callTypes = argumentTypes;
                if (persistent.mode == PersistentListenerMode.Void)
                {
                    callArguments = Array.Empty<object>();
                    callTypes = Type.EmptyTypes;
                }
                else if (persistent.mode != PersistentListenerMode.EventDefined)
                {
                    callArguments = new[] { FixedArgument(persistent) };
                    callTypes = new[] { TypeOf(persistent) };
                }
                MethodInfo method = FindMethod(persistent.target.GetType(), persistent.methodName, callTypes);
                if (method == null)
                {
                    Debug.LogError($"Missing listener {persistent.target.GetType().Name}.{persistent.methodName}");
                    continue;
                }
                Call(() => method.Invoke(persistent.target, callArguments));
            }
            foreach (Delegate call in Runtime.ToArray())
            {
                if (call.Target is Object target && target == null)
                {
                    continue;
                }
                Call(() => call.DynamicInvoke(arguments));
            }
        }

        private static void Call(Action invoke)
        {
            try
            {
                invoke();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        private static PersistentListenerMode ModeOf(Type type)
        {
            if (type == typeof(int)) return PersistentListenerMode.Int;
            if (type == typeof(float)) return PersistentListenerMode.Float;
            if (type == typeof(string)) return PersistentListenerMode.String;
            if (type == typeof(bool)) return PersistentListenerMode.Bool;
            if (typeof(Object).IsAssignableFrom(type)) return PersistentListenerMode.Object;
            throw new ArgumentException($"A fixed argument of type {type.Name} cannot be serialized.");
        }

        private static object FixedArgument(PersistentCall call) => call.mode switch
        {
            PersistentListenerMode.Int => call.intArgument,
            PersistentListenerMode.Float => call.floatArgument,
            PersistentListenerMode.String => call.stringArgument,
            PersistentListenerMode.Bool => call.boolArgument,
            _ => call.objectArgument,
        };

        private static Type TypeOf(PersistentCall call) => call.mode switch
        {
            PersistentListenerMode.Int => typeof(int),
            PersistentListenerMode.Float => typeof(float),
            PersistentListenerMode.String => typeof(string),
            PersistentListenerMode.Bool => typeof(bool),
            _ => call.objectArgument != null ? call.objectArgument.GetType() : typeof(Object),
        };
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke() => InvokeCalls(Type.EmptyTypes, Array.Empty<object>());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        /// <summary>What a scene wires in the editor as a dynamic listener: the event's own argument is passed on.</summary>
        public void AddPersistentListener(UnityAction<T0> call) => AddPersistent(call, PersistentListenerMode.EventDefined);
        public void Invoke(T0 arg0) => InvokeCalls(new[] { typeof(T0) }, new object[] { arg0 });
    }
}
