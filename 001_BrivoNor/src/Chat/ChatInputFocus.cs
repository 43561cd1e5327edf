/*
 * Hides an input field's placeholder while the field has focus and shows it again on deselect, by
 * setting the placeholder's alpha to zero rather than disabling it. If no placeholder is assigned,
 * the field's own placeholder is used. Listeners are added in OnEnable and removed in OnDisable,
 * so repeated enables don't stack them.
 */
using TMPro;
using UnityEngine;

namespace Chat
{
    [RequireComponent(typeof(TMP_InputField))]
    public class ChatInputFocus : MonoBehaviour
    {
        [SerializeField] private TMP_Text _placeholder;

        private TMP_InputField _field;
        /// <summary>
        /// Colour captured in Awake, which every toggle rebuilds from, so colour changes other code
        /// makes to the placeholder are overwritten.
        /// </summary>
        private Color _restingColor;

        private void Awake()
        {
            _field = GetComponent<TMP_InputField>();
            if (_placeholder == null && _field != null)
            {
                _placeholder = _field.placeholder as TMP_Text;
            }
            if (_placeholder != null)
            {
                _restingColor = _placeholder.color;
            }
        }

        private void OnEnable()
        {
            if (_field == null)
            {
                return;
            }
            _field.onSelect.AddListener(OnSelected);
            _field.onDeselect.AddListener(OnDeselected);
            // Syncs visibility on enable, since focus changes made while disabled raised no
            // callback here.
            SetPlaceholderVisible(!_field.isFocused);
        }

        private void OnDisable()
        {
            if (_field == null)
            {
                return;
            }
            _field.onSelect.RemoveListener(OnSelected);
            _field.onDeselect.RemoveListener(OnDeselected);
        }

        private void OnSelected(string value)
        {
            SetPlaceholderVisible(false);
        }

        private void OnDeselected(string value)
        {
            SetPlaceholderVisible(true);
        }

        private void SetPlaceholderVisible(bool visible)
        {
            if (_placeholder == null)
            {
                return;
            }
            Color color = _restingColor;
            color.a = visible ? _restingColor.a : 0f;
            _placeholder.color = color;
        }
    }
}
