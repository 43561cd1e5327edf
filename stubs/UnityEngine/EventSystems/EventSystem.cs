// Stand-in for Unity's UnityEngine.EventSystems (uGUI package): EventSystem, event data, handlers, ExecuteEvents; called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
    }

    /// <summary>
    /// Sends an event to the components of an object that handle it; like Unity, only active and enabled
    /// behaviours receive it and a handler's exception is logged, not thrown.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on the first object from target up its parents that handles the event, and returns it.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(target);
            if (handler != null)
            {
                Execute(handler, eventData, functor);
            }
            return handler;
        }

        public static GameObject GetEventHandler<T>(GameObject target) where T : IEventSystemHandler
        {
            for (Transform t = target != null ? target.transform : null; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject target)
        {
            var handlers = new List<T>();
            if (target == null || !target.activeInHierarchy)
            {
                return handlers;
            }
            foreach (Component component in target.GetComponents<Component>())
            {
                if (component is T handler && (!(component is Behaviour behaviour) || behaviour.isActiveAndEnabled))
                {
                    handlers.Add(handler);
                }
            }
            return handlers;
        }
    }

    /// <summary>
    /// Keeps the selected object. The host is the pointer: <see cref="Click"/> does what the input module does
    /// for a left press and release over an object.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        private GameObject _selected;
        private bool _selecting;

        public static EventSystem current
        {
            get => _current != null ? _current : null;
            set => _current = value;
        }

        public GameObject currentSelectedGameObject => _selected != null ? _selected : null;

        private void OnEnable()
        {
            if (current == null)
            {
                _current = this;
            }
        }

        private void OnDisable()
        {
            if (_current == this)
            {
                _current = null;
            }
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, null);

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selecting)
            {
                Debug.LogError($"Attempting to select {selected} while already selecting an object.");
                return;
            }
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            _selecting = true;
            pointer ??= new BaseEventData(this);
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.deselectHandler);
            _selected = selected;
            ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
            _selecting = false;
        }

        /// <summary>
        /// A left click on target: false when no pointer can reach it (inactive, under a disabled canvas or a
        /// canvas group that blocks no raycasts). Otherwise the selection is cleared unless the press lands on it,
        /// pointer down goes to the first handler up the parents, then pointer up, and the click when the same
        /// object handles it.
        /// </summary>
        public bool Click(GameObject target)
        {
            if (!IsPointerReachable(target))
            {
                return false;
            }
            var data = new PointerEventData(this) { button = PointerEventData.InputButton.Left };
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(target) != currentSelectedGameObject)
            {
                SetSelectedGameObject(null, data);
            }
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            pressed = pressed != null ? pressed : clickHandler;
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            if (pressed != null && pressed == clickHandler)
            {
                ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            }
            return true;
        }

        /// <summary>What the raycasters would hit: an active object whose canvases are enabled and whose canvas groups block raycasts.</summary>
        public static bool IsPointerReachable(GameObject target)
        {
            return target != null && target.activeInHierarchy && UIChain.CanvasesEnabled(target.transform)
                && UIChain.GroupsAllow(target.transform, g => g.blocksRaycasts);
        }
    }
}
