using UnityEngine;
using TMPro;

namespace TranslationSupport
{
    public class NoTranslationComponent : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }

    /// <summary>
    /// Attach to a TMP text component to automatically resolve its unique ID against TranslationManager.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(TMP_Text))]
    public class TextTranslatorComponent : MonoBehaviour
    {
        [SerializeField] private string _uniqueId;

        private TMP_Text _textComponent;
        private LocalizedMessage _message;

        /// <summary>
        /// Gets the translation key identifier bound to this component.
        /// </summary>
        public string UniqueId => _uniqueId;

        /// <summary>
        /// Assigns a new translation key and immediately re-translates the component.
        /// </summary>
        /// <param name="uniqueId">Unique translation key.</param>
        public void SetKey(string uniqueId)
        {
            SetMessage(new LocalizedMessage(uniqueId));
        }

        public void SetMessage(LocalizedMessage message)
        {
            _message = message;
            _uniqueId = message?.Key;
            // Enabling subscribes to TranslationsChanged and already applies the translation
            // through OnEnable. Disabling unsubscribes, since there is nothing to refresh.
            enabled = message != null;

            if (message != null)
            {
                ApplyTranslation();
            }
        }

        public void SetLiteral(string value)
        {
            _message = null;
            _uniqueId = string.Empty;
            // Stays disabled so a later translation change cannot overwrite the literal text.
            enabled = false;

            if (_textComponent == null)
            {
                _textComponent = GetComponent<TMP_Text>();
            }

            if (_textComponent != null)
            {
                _textComponent.text = value;
            }
        }

        /// <summary>
        /// Explicitly provide the target text component before invoking <see cref="ApplyTranslation"/>.
        /// </summary>
        /// <param name="targetText">TMP component to update.</param>
        public void SetTargetTextComponent(TMP_Text targetText)
        {
            _textComponent = targetText;
            ApplyTranslation();
        }

        void OnEnable()
        {
            // The handler is held only while enabled. Re-applying here catches changes made while
            // disabled.
            TranslationManager.TranslationsChanged += ApplyTranslation;
            ApplyTranslation();
        }

        void OnDisable()
        {
            TranslationManager.TranslationsChanged -= ApplyTranslation;
        }

        public void ApplyTranslation()
        {
            if (_textComponent == null)
            {
                _textComponent = GetComponent<TMP_Text>();
            }

            if (_textComponent == null)
            {
                return;
            }

            // With no message set, the serialized _uniqueId, as set in the Inspector, is used as
            // the key.
            _textComponent.text = (_message ?? new LocalizedMessage(_uniqueId)).Render();
        }
    }
}
