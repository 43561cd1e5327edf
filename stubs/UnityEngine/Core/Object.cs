// Stand-in for Unity's UnityEngine.Object and ScriptableObject (engine): lifetime, Instantiate, Destroy and Find, called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private static int _lastId;

        [NonSerialized] private readonly int _instanceId = ++_lastId;
        [NonSerialized] private string _name;
        [NonSerialized] internal bool _destroyed;
        [NonSerialized] internal bool _dying;

        /// <summary>
        /// In this stub the name of a destroyed object can still be read and set, while Unity
        /// throws a MissingReferenceException.
        /// </summary>
        public string name
        {
            get => this is Component component ? component.gameObject?.name : _name;
            set
            {
                if (this is Component component) component.gameObject.name = value;
                else _name = value;
            }
        }

        public override int GetHashCode() => _instanceId;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull && bNull;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o == null);

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => Clone(original, null, false, null, null);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, true, position, rotation);
        }

        /// <summary>
        /// Clones a GameObject hierarchy (or a component's, or a ScriptableObject): serialized fields are
        /// copied, references into the cloned hierarchy point at the clones. Awake/OnEnable run once the
        /// whole clone is built.
        /// </summary>
        private static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (original is ScriptableObject)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                SerializedCopy.CopyFields(original, copy, map);
                copy.Awaken();
                return copy;
            }

            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject root;
            EngineHost.DeferLifecycle++;
            try
            {
                root = CloneObjects(source, map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component) SerializedCopy.CopyFields(pair.Key, pair.Value, map);
                }
                root.name = source.name + "(Clone)";
                Transform t = root.transform;
                if (parent != null) t.SetParent(parent, worldStays);
                else if (source.transform.parent != null && !position.HasValue)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally
            {
                EngineHost.DeferLifecycle--;
            }
            Lifecycle.Refresh(root);
            return map[original];
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source._components.Skip(1))
            {
                map[component] = copy.AddComponentCore(component.GetType());
            }
            foreach (var child in source.transform._children)
            {
                var childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform._parent = copy.transform;
                copy.transform._children.Add(childCopy.transform);
            }
            return copy;
        }

        // ---- Destroy ----

        /// <summary>Destroys the object at the end of the frame, or after the delay in scaled seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null) return;
            EngineHost.PendingDestroys.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj) => Lifecycle.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (go._scene != SceneManager.AssetScene) go._scene = SceneManager.DontDestroyScene;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
        {
            return Find(typeof(T), includeInactive).Cast<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Find(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (var go in EngineHost.Objects.ToArray())
            {
                if (!go.IsLive || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var component in go._components.ToArray())
                {
                    if (type.IsInstanceOfType(component) && !component._destroyed) yield return component;
                }
            }
        }
    }

    /// <summary>A data object not attached to a GameObject; Awake and OnEnable run when it is created.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedCopy.FillDefaults(instance);
            instance.name = "";
            instance.Awaken();
            return instance;
        }

        internal void Awaken()
        {
            Messages.Call(this, Messages.For(GetType()).Awake);
            Messages.Call(this, Messages.For(GetType()).OnEnable);
        }
    }

    /// <summary>Told before its fields are copied out and after they are copied in (Instantiate).</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    /// <summary>
    /// Instantiate's copy of serialized state. Game types follow Unity's rule (public or [SerializeField],
    /// not static, readonly or [NonSerialized], of a serializable type). Stand-in types (this assembly)
    /// copy every instance field except [NonSerialized] ones and delegates. Values: engine objects are
    /// remapped into the clone, arrays, List&lt;T&gt; and [Serializable] classes/structs are deep-copied,
    /// other class instances are shared.
    /// </summary>
    internal static class SerializedCopy
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly Engine = typeof(Object).Assembly;

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            (source as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            foreach (var field in FieldsOf(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        /// <summary>
        /// What Unity's serializer gives a new component or asset: null serialized fields of game types
        /// become "" (strings), empty arrays and lists, and new [Serializable] class instances (UnityEvents too).
        /// </summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var field in FieldsOf(target.GetType()))
            {
                Type t = field.FieldType;
                if (field.DeclaringType.Assembly == Engine || field.GetValue(target) != null || typeof(Object).IsAssignableFrom(t)) continue;
                object value = t == typeof(string) ? ""
                    : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                        ? Activator.CreateInstance(t, true) : null;
                if (value == null) continue;
                if (!(value is string) && !t.IsArray && !(value is IList)) FillDefaults(value, depth + 1);
                field.SetValue(target, value);
            }
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            if (_fields.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool engine = t.Assembly == Engine;
                    if (engine || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                                   && IsSerializable(f.FieldType)))
                    {
                        list.Add(f);
                    }
                }
            }
            return _fields[type] = list.ToArray();
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == Engine)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !t.IsAbstract && !(t.Namespace ?? "").StartsWith("System");
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    // A null value copies as null, so a serialized game field set to null stays
                    // null in the clone. Unity's serializer gives such a field a value instead: ""
                    // for a string, an empty array or list, or a new instance of a [Serializable]
                    // class.
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                case string _:
                    return value;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || (type.IsValueType && type.Assembly == Engine)) return value;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) listCopy.Add(CopyValue(item, map));
                return listCopy;
            }
            if (!type.IsSerializable || (type.Namespace ?? "").StartsWith("System")) return value;
            object copy = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
                ? RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
