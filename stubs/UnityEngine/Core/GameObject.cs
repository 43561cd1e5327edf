// Stand-in for Unity's GameObject, Component and Behaviour (engine): called members only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject _constructing;

        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal int _scene;

        public GameObject() : this("New Game Object") { }

        /// <summary>A Transform subtype among the components (RectTransform) becomes the transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _scene = SceneManager.NewObjectScene;
            EngineHost.Objects.Add(this);
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AddComponentCore(transformType);
            foreach (var type in components)
            {
                if (type != transformType) AddComponent(type);
            }
        }

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is stored as the tag here, while Unity throws when the tag is not one defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for any other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && !_destroyed && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);

        internal GameObject Root => transform._parent == null ? this : transform._parent.gameObject.Root;

        /// <summary>In a scene (not a prefab asset) and not destroyed: only such objects get messages.</summary>
        internal bool IsLive => !_destroyed && Root._scene != SceneManager.AssetScene;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Lifecycle.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>The first active GameObject with this name (or path "a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in EngineHost.Objects.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy || go.transform._parent != null) continue;
                if (go.name == name) return go;
                int slash = name.IndexOf('/');
                if (slash > 0 && go.name == name.Substring(0, slash))
                {
                    Transform found = go.transform.Find(name.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
            }
            foreach (var go in EngineHost.Objects.ToArray())
            {
                if (go.IsLive && go.activeInHierarchy && go.name == name) return go;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the [RequireComponent] ones first; on an active object Awake and OnEnable run at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null) AddComponent(required);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return null;
                var replacement = (Transform)AddComponentCore(type);
                _components.Remove(replacement);
                replacement.TakeOver(transform);
                _components[0]._destroyed = true;
                _components[0] = replacement;
                return replacement;
            }
            Component component = AddComponentCore(type);
            if (component is MonoBehaviour behaviour) Lifecycle.Refresh(behaviour, activeInHierarchy);
            return component;
        }

        internal Component AddComponentCore(Type type)
        {
            GameObject previous = _constructing;
            _constructing = this;
            try
            {
                var component = (Component)Activator.CreateInstance(type, true);
                SerializedCopy.FillDefaults(component);
                component._gameObject = this;
                _components.Add(component);
                return component;
            }
            finally
            {
                _constructing = previous;
            }
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren(includeInactive).OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(includeInactive).OfType<T>().ToArray();

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject._components)
                {
                    if (c is T found) return found;
                }
            }
            return default;
        }

        private IEnumerable<Component> InChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in _components.ToArray()) yield return c;
            foreach (var child in transform._children.ToArray())
            {
                foreach (var c in child.gameObject.InChildren(includeInactive)) yield return c;
            }
        }

        /// <summary>Calls the named method (any visibility, no argument or one) on every MonoBehaviour here.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToArray())
            {
                for (var t = behaviour.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                    if (method == null) continue;
                    received = true;
                    Messages.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
                    break;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject = GameObject._constructing;

        /// <summary>
        /// A destroyed component still returns its GameObject in this stub, while Unity throws a
        /// MissingReferenceException when a destroyed component's gameObject is read.
        /// </summary>
        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
    }

    /// <summary>A component that can be enabled; for MonoBehaviours this drives OnEnable/OnDisable.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour behaviour) Lifecycle.Refresh(behaviour, gameObject.activeInHierarchy);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }
}
