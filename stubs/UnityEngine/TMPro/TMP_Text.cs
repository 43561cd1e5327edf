// Stand-in for TextMesh Pro (package): TMP_Text, TextMeshPro, TextMeshProUGUI and TMP_InputField, called members only.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Unlike TextMesh Pro, which also marks the text for a new mesh and layout when it changes,
    /// the setter here only stores the string.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }
    }

    /// <summary>World-space text.</summary>
    public class TextMeshPro : TMP_Text { }

    /// <summary>Canvas text.</summary>
    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>
    /// Selecting the field (a click, or ActivateInputField) gives it the focus and raises onSelect; losing the
    /// selection ends the edit (onEndEdit) and raises onDeselect. Text changes raise onValueChanged, within
    /// characterLimit. The host types with <see cref="Type"/> and presses Enter with <see cref="Submit"/>.
    /// </summary>
    public class TMP_InputField : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// Only two of TextMesh Pro's content types are present here, and their numbers match the
        /// real enum, where Password is also 7.
        /// </summary>
        public enum ContentType
        {
            Standard = 0,
            Password = 7,
        }

        [SerializeField] private TMP_Text _textComponent;
        [SerializeField] private Graphic _placeholder;
        [SerializeField] private string _text = string.Empty;
        [SerializeField] private int _characterLimit;
        [SerializeField] private ContentType _contentType;
        [SerializeField] private UnityEvent<string> _onValueChanged = new UnityEvent<string>();
        [SerializeField] private UnityEvent<string> _onEndEdit = new UnityEvent<string>();
        [SerializeField] private UnityEvent<string> _onSubmit = new UnityEvent<string>();
        [SerializeField] private UnityEvent<string> _onSelect = new UnityEvent<string>();
        [SerializeField] private UnityEvent<string> _onDeselect = new UnityEvent<string>();
        [System.NonSerialized] private bool _focused;
        [System.NonSerialized] private int _caret;

        public UnityEvent<string> onValueChanged { get => _onValueChanged; set => _onValueChanged = value; }
        public UnityEvent<string> onEndEdit { get => _onEndEdit; set => _onEndEdit = value; }
        public UnityEvent<string> onSubmit { get => _onSubmit; set => _onSubmit = value; }
        public UnityEvent<string> onSelect { get => _onSelect; set => _onSelect = value; }
        public UnityEvent<string> onDeselect { get => _onDeselect; set => _onDeselect = value; }

        public TMP_Text textComponent { get => _textComponent; set => _textComponent = value; }
        public Graphic placeholder { get => _placeholder; set => _placeholder = value; }

        public string text
        {
            get => _text;
            set => SetText(value, true);
        }

        public int characterLimit
        {
            get => _characterLimit;
            set => _characterLimit = Mathf.Max(0, value);
        }

        /// <summary>Shown on the label once the label is updated (typing, or ForceLabelUpdate).</summary>
        public ContentType contentType
        {
            get => _contentType;
            set => _contentType = value;
        }

        public bool isFocused => _focused;

        public int caretPosition
        {
            get => _caret;
            set => _caret = Mathf.Clamp(value, 0, _text.Length);
        }

        public void ForceLabelUpdate() => UpdateLabel();

        /// <summary>
        /// Here the focus is taken at once and the caret goes to the end; TextMesh Pro only marks
        /// the field and activates it on the field's next update.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem != null && eventSystem.currentSelectedGameObject != gameObject)
            {
                eventSystem.SetSelectedGameObject(gameObject);
            }
            _focused = true;
            _caret = _text.Length;
        }

        public void DeactivateInputField()
        {
            if (!_focused)
            {
                return;
            }
            _focused = false;
            onEndEdit.Invoke(_text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            onSelect.Invoke(_text);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
            onDeselect.Invoke(_text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ActivateInputField();
            }
        }

        /// <summary>For the host: keys typed while the field has the focus, each one a change; '\b' deletes the
        /// character before the caret and '\n' is Enter.</summary>
        public void Type(string characters)
        {
            foreach (char c in characters)
            {
                if (!_focused)
                {
                    return;
                }
                if (c == '\n' || c == '\r')
                {
                    Submit();
                }
                else if (c == '\b')
                {
                    if (_caret > 0)
                    {
                        _caret--;
                        SetText(_text.Remove(_caret, 1), true);
                    }
                }
                else if (_characterLimit == 0 || _text.Length < _characterLimit)
                {
                    string typed = _text.Insert(_caret, c.ToString());
                    _caret++;
                    SetText(typed, true);
                }
            }
        }

        /// <summary>For the host: Enter on a focused field raises onSubmit, then ends the edit.</summary>
        public void Submit()
        {
            if (!_focused)
            {
                return;
            }
            onSubmit.Invoke(_text);
            DeactivateInputField();
        }

        private void OnEnable() => UpdateLabel();

        private void OnDisable() => DeactivateInputField();

        private void SetText(string value, bool sendCallback)
        {
            value ??= string.Empty;
            if (_characterLimit > 0 && value.Length > _characterLimit)
            {
                value = value.Substring(0, _characterLimit);
            }
            if (value == _text)
            {
                return;
            }
            _text = value;
            _caret = Mathf.Min(_caret, _text.Length);
            if (sendCallback)
            {
                onValueChanged.Invoke(_text);
            }
            UpdateLabel();
        }

        /// <summary>The label shows the text (asterisks for a password); the placeholder only while it is empty.</summary>
        private void UpdateLabel()
        {
            if (_placeholder != null)
            {
                _placeholder.enabled = _text.Length == 0;
            }
            if (_textComponent != null)
            {
                // The mask character is fixed at '*' here, while TextMesh Pro takes it from the
                // field's asteriskChar, which is '*' by default.
                _textComponent.text = _contentType == ContentType.Password ? new string('*', _text.Length) : _text;
            }
        }
    }
}
