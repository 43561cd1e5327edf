// Stand-in for Unity's Input System package (UnityEngine.InputSystem): called members only, fed by the host.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// One action: a button (Press / Release) or a value (SetValue). The "this frame" flags hold from
    /// the host's press until the end of the next frame step.
    /// </summary>
    public class InputAction
    {
        private bool _pressed;
        private bool _pressedThisFrame;
        private bool _releasedThisFrame;
        private object _value;

        public InputAction(string name = null)
        {
            this.name = name;
        }

        public string name { get; }
        public bool enabled { get; private set; }

        public void Enable() => enabled = true;

        public void Disable()
        {
            enabled = false;
            _pressed = _pressedThisFrame = _releasedThisFrame = false;
            _value = null;
        }

        public bool IsPressed() => enabled && _pressed;
        public bool WasPressedThisFrame() => enabled && _pressedThisFrame;
        public bool WasReleasedThisFrame() => enabled && _releasedThisFrame;

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return enabled && _value is TValue value ? value : default;
        }

        internal void Feed(bool pressed, object value)
        {
            if (!enabled)
                return;

            if (pressed != _pressed)
            {
                _pressed = pressed;
                if (_pressed)
                    _pressedThisFrame = true;
                else
                    _releasedThisFrame = true;
            }

            _value = value;
        }

        internal void EndFrame() => _pressedThisFrame = _releasedThisFrame = false;
    }

    /// <summary>A named group of actions.</summary>
    public class InputActionMap
    {
        private readonly List<InputAction> _actions = new List<InputAction>();

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        public InputAction AddAction(string name)
        {
            var action = new InputAction(name);
            _actions.Add(action);
            return action;
        }

        public InputAction FindAction(string actionName)
        {
            return _actions.Find(action => action.name == actionName);
        }

        public void Enable() => _actions.ForEach(action => action.Enable());
        public void Disable() => _actions.ForEach(action => action.Disable());
    }

    /// <summary>The project's set of action maps.</summary>
    public class InputActionAsset : ScriptableObject
    {
        private readonly List<InputActionMap> _maps = new List<InputActionMap>();

        public InputActionMap AddActionMap(string name)
        {
            var map = new InputActionMap(name);
            _maps.Add(map);
            return map;
        }

        /// <summary>Finds an action by "Map/Action".</summary>
        public InputAction FindAction(string path)
        {
            var slash = path.IndexOf('/');
            var map = _maps.Find(m => m.name == path.Substring(0, slash));
            return map?.FindAction(path.Substring(slash + 1));
        }

        public void Enable() => _maps.ForEach(map => map.Enable());
        public void Disable() => _maps.ForEach(map => map.Disable());
    }

    /// <summary>
    /// The host's side of the controllers: presses, releases and values of actions. Presses and
    /// releases count as "this frame" until the end of the next frame step.
    /// </summary>
    public static class InputActionFeed
    {
        private static readonly List<InputAction> _changed = new List<InputAction>();
        private static bool _hooked;

        public static void Press(InputAction action) => Feed(action, true, 1f);
        public static void Release(InputAction action) => Feed(action, false, 0f);

        private static void Feed(InputAction action, bool pressed, object value)
        {
            if (!_hooked)
            {
                _hooked = true;
                EngineHost.FrameEnded += EndFrame;
            }

            action.Feed(pressed, value);
            _changed.Add(action);
        }

        private static void EndFrame()
        {
            foreach (var action in _changed)
                action.EndFrame();
            _changed.Clear();
        }
    }
}
