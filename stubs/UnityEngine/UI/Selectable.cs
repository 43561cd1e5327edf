// Stand-in for Unity's UnityEngine.UI Selectable, Button, Toggle, ToggleGroup and Slider (uGUI package): called members only.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Interactable only while its own flag and every canvas group above allow it. A left press selects it
    /// through the event system; turning it non-interactable while selected clears the selection.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get => _interactable;
            // Unity's Selectable also refreshes its visual state after this change. This stub
            // keeps no visuals and only clears the selection.
            set
            {
                if (_interactable == value)
                {
                    return;
                }
                _interactable = value;
                EventSystem eventSystem = EventSystem.current;
                if (!value && eventSystem != null && eventSystem.currentSelectedGameObject == gameObject)
                {
                    eventSystem.SetSelectedGameObject(null);
                }
            }
        }

        public virtual bool IsInteractable() => _interactable && UIChain.GroupsAllow(transform, g => g.interactable);

        /// <summary>
        /// Unity also declines to select when the navigation mode is None, and records the press
        /// for its visual state. This stub has no navigation, so any left press on an interactable
        /// object selects it while an event system exists.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
        }

        /// <summary>
        /// Unity uses these two methods to track selection and update the selection transition.
        /// Here they do nothing.
        /// </summary>
        public virtual void OnSelect(BaseEventData eventData) { }

        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    /// <summary>A left click invokes onClick while the button is active and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [SerializeField] private UnityEvent _onClick = new UnityEvent();

        public UnityEvent onClick
        {
            get => _onClick;
            set => _onClick = value;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// A left click flips isOn while active and interactable. In a group, turning one on turns the others off,
    /// and the last one on stays on unless the group allows switching off.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField] private ToggleGroup _group;
        [SerializeField] private bool _isOn;
        [SerializeField] private UnityEvent<bool> _onValueChanged = new UnityEvent<bool>();

        public UnityEvent<bool> onValueChanged
        {
            get => _onValueChanged;
            set => _onValueChanged = value;
        }

        public ToggleGroup group
        {
            get => _group;
            set => SetToggleGroup(value, true);
        }

        public bool isOn
        {
            get => _isOn;
            set => Set(value, true);
        }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        private void OnEnable() => SetToggleGroup(_group, false);

        private void OnDisable() => SetToggleGroup(null, false);

        private void SetToggleGroup(ToggleGroup newGroup, bool setMember)
        {
            if (_group != null)
            {
                _group.UnregisterToggle(this);
            }
            if (setMember)
            {
                _group = newGroup;
            }
            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
                if (_isOn)
                {
                    newGroup.NotifyToggleOn(this);
                }
            }
        }

        private void Set(bool value, bool sendCallback)
        {
            if (_isOn == value)
            {
                return;
            }
            // Unity's Toggle also plays its checkmark effect at this point. The stub has no
            // graphic, so only the flag, the group and the callback are affected.
            _isOn = value;
            if (_group != null && _group.isActiveAndEnabled && IsActive() && (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
            {
                _isOn = true;
                _group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool _allowSwitchOff;
        [NonSerialized] private List<Toggle> _toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get => _allowSwitchOff;
            set => _allowSwitchOff = value;
        }

        private List<Toggle> Toggles => _toggles ??= new List<Toggle>();

        private void Start() => EnsureValidState();

        private void OnEnable() => EnsureValidState();

        internal void RegisterToggle(Toggle toggle)
        {
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle) => Toggles.Remove(toggle);

        internal void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            if (!Toggles.Contains(toggle))
            {
                throw new ArgumentException($"Toggle {toggle} is not part of ToggleGroup {this}");
            }
            foreach (Toggle other in Toggles.ToArray())
            {
                if (other == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    other.isOn = false;
                }
                else
                {
                    other.SetIsOnWithoutNotify(false);
                }
            }
        }

        public bool AnyTogglesOn() => Toggles.Exists(t => t.isOn);

        /// <summary>Turns every toggle off, even where the group would keep one on.</summary>
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool allowed = _allowSwitchOff;
            _allowSwitchOff = true;
            foreach (Toggle toggle in Toggles.ToArray())
            {
                if (sendCallback)
                {
                    toggle.isOn = false;
                }
                else
                {
                    toggle.SetIsOnWithoutNotify(false);
                }
            }
            _allowSwitchOff = allowed;
        }

        /// <summary>Without switching off, one toggle must be on: the first one is turned on when none is; only the
        /// first of several stays on.</summary>
        private void EnsureValidState()
        {
            if (!_allowSwitchOff && !AnyTogglesOn() && Toggles.Count != 0)
            {
                Toggles[0].isOn = true;
                NotifyToggleOn(Toggles[0]);
            }
            Toggle first = Toggles.Find(t => t.isOn);
            foreach (Toggle toggle in Toggles.ToArray())
            {
                if (toggle.isOn && toggle != first)
                {
                    toggle.isOn = false;
                }
            }
        }
    }

    /// <summary>
    /// The value stays within minValue..maxValue, rounded when wholeNumbers; changing the range or wholeNumbers
    /// re-applies it. onValueChanged is raised only when the stored value changes.
    /// </summary>
    public class Slider : Selectable
    {
        [SerializeField] private float _minValue;
        [SerializeField] private float _maxValue = 1f;
        [SerializeField] private bool _wholeNumbers;
        [SerializeField] private float _value;
        [SerializeField] private UnityEvent<float> _onValueChanged = new UnityEvent<float>();

        public UnityEvent<float> onValueChanged
        {
            get => _onValueChanged;
            set => _onValueChanged = value;
        }

        public float minValue
        {
            get => _minValue;
            set
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    Set(_value, true);
                }
            }
        }

        public float maxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    Set(_value, true);
                }
            }
        }

        public bool wholeNumbers
        {
            get => _wholeNumbers;
            set
            {
                if (_wholeNumbers != value)
                {
                    _wholeNumbers = value;
                    Set(_value, true);
                }
            }
        }

        public float value
        {
            get => _wholeNumbers ? Mathf.Round(_value) : _value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(float input) => Set(input, false);

        /// <summary>
        /// Unity's Slider also redraws its fill and handle here, and it moves the value on pointer
        /// down and drag. This stub has neither visuals nor pointer input, so the value changes
        /// only through these setters.
        /// </summary>
        private void Set(float input, bool sendCallback)
        {
            float newValue = Mathf.Clamp(input, _minValue, _maxValue);
            if (_wholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }
            if (_value == newValue)
            {
                return;
            }
            _value = newValue;
            if (sendCallback)
            {
                onValueChanged.Invoke(newValue);
            }
        }
    }
}
