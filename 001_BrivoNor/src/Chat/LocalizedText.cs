using TranslationSupport;
using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Display text looked up by key, with its own fallback for when there is no translation for it.
    /// </summary>
    [System.Serializable]
    public class LocalizedText
    {
        [SerializeField] private string _key;

        [TextArea(2, 6)]
        [SerializeField] private string _fallback;

        public string Resolve()
        {
            // Falls back when the key is empty, the manager is missing, or the translation is
            // blank.
            if (!string.IsNullOrWhiteSpace(_key)
                && TranslationManager.Instance != null
                && TranslationManager.Instance.TryGetTranslation(_key, out string translated)
                && !string.IsNullOrWhiteSpace(translated))
                return translated;

            return _fallback;
        }
    }
}
