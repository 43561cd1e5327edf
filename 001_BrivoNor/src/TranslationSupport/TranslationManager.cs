/*
 * Loads translation tables for two languages from JSON text assets in Awake, then merges in an
 * export fetched from a backend in Start, and raises TranslationsChanged after each load so
 * listeners can refresh their text. The tables map a language code to key/value pairs, and a merge
 * overwrites keys that already exist and adds new ones. The current language is an index: 1 means
 * "en" and any other value means "ro". SetLanguage changes it, and lookups fall back to a
 * "[Missing: key]" marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace TranslationSupport
{
    public class TranslationManager : MonoBehaviour
    {
        private static TranslationManager _instance;

        /// <summary>
        /// Unlike SetLanguage, Awake does not range-check this value; any value other than 1 reads
        /// as "ro", while LanguageIndex still reports the raw number.
        /// </summary>
        [SerializeField] private int _languageIndexToSet;

        private Dictionary<string, Dictionary<string, string>> _languages;
        private int _currentLanguageIndex = 0;
        public int LanguageIndex => _currentLanguageIndex;


        public static TranslationManager Instance => _instance;
        public string LanguageCode => _currentLanguageIndex == 1 ? "en" : "ro";

        public event Action OnLanguageChangedEvent;
        public static event Action TranslationsChanged;

        private void Start()
        {
            // Listeners that subscribed in Awake hear about the local tables here. The backend
            // pull is not awaited and raises the event again when it finishes.
            TranslationsChanged?.Invoke();
            _ = PullFromBackendAsync();
        }

        private void Awake()
        {
            _instance = this;
            // The serialized index is the language the manager starts with.
            _currentLanguageIndex = _languageIndexToSet;

            // Each asset must hold a JSON array of objects with Language and Entries, each entry
            // having Key and Value, and the property names must match case. A key that appears in
            // more than one file keeps the value from the file merged last.
            TextAsset[] files = Resources.LoadAll<TextAsset>("Localization");
            if (files.Length == 0)
            {
                throw new InvalidOperationException("No localization files found in Resources/Localization.");
            }

            _languages = Parse(files.Select(file => file.text));
            // Both codes are required because LanguageCode only ever yields one of these two.
            if (!_languages.ContainsKey("ro") || !_languages.ContainsKey("en"))
            {
                throw new FormatException("Both ro and en languages are required.");
            }
        }

        private void OnDestroy()
        {
            // The check stops the destruction of an older instance from clearing a newer one that
            // has since replaced it in Awake.
            if (_instance == this)
            {
                _instance = null;
            }
        }

        private async Awaitable PullFromBackendAsync()
        {
            try
            {
                using Stream stream = await BackendManager.Instance.LocalizationClient.Api.Projects["rethink-life"].Export.GetAsync();
                // Server values override local values key by key. Any exception, including one
                // from a null list or null Entries, is logged, and the tables stay as they were
                // when it was thrown.
                List<LanguageTranslations> serverLanguages = await JsonSerializer.DeserializeAsync<List<LanguageTranslations>>(stream);
                Merge(serverLanguages, _languages);
                TranslationsChanged?.Invoke();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        public void SetLanguage(int languageIndex)
        {
            // Only 0 and 1 are accepted. Selecting the current language again raises no events.
            if (languageIndex is < 0 or > 1)
            {
                Debug.LogWarning($"Unsupported language index: {languageIndex}", this);
                return;
            }

            if (_currentLanguageIndex == languageIndex)
            {
                return;
            }

            _currentLanguageIndex = languageIndex;
            OnLanguageChangedEvent?.Invoke();
            TranslationsChanged?.Invoke();
        }

        /// <summary>
        /// Falls back to Missing(key) when the key is null, the tables are not loaded, the key is
        /// unknown or the value is blank; an absent key "menu.play" gives "[Missing: menu.play]".
        /// </summary>
        public string GetTranslation(string key) =>
                key != null &&
                _languages != null &&
                _languages.TryGetValue(LanguageCode, out Dictionary<string, string> translations) &&
                translations.TryGetValue(key, out string content) &&
                !string.IsNullOrWhiteSpace(content)
            ? content
            : Missing(key);

        /// <summary>
        /// A null key throws ArgumentNullException from the dictionary, and a call made before
        /// Awake throws because _languages is null. A blank value returns false but is still left
        /// in result.
        /// </summary>
        public bool TryGetTranslation(string key, out string result)
        {
            result = null;
            return _languages.TryGetValue(LanguageCode, out Dictionary<string, string> translations) &&
                   translations.TryGetValue(key, out result) &&
                   !string.IsNullOrWhiteSpace(result);
        }

        /// <summary>
        /// A null or empty key gives "[Missing: &lt;empty key&gt;]".
        /// </summary>
        public static string Missing(string key) => $"[Missing: {(string.IsNullOrEmpty(key) ? "<empty key>" : key)}]";

        private sealed class LanguageTranslations
        {
            public string Language { get; set; }
            public List<TranslationEntry> Entries { get; set; }
        }

        private sealed class TranslationEntry
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        private static Dictionary<string, Dictionary<string, string>> Parse(IEnumerable<string> files)
        {
            // Language codes and keys compare ordinally, so "EN" and "en" are treated as separate
            // languages.
            Dictionary<string, Dictionary<string, string>> localization = new(StringComparer.Ordinal);
            foreach (string file in files)
            {
                Merge(JsonSerializer.Deserialize<List<LanguageTranslations>>(file), localization);
            }

            return localization;
        }

        private static void Merge(List<LanguageTranslations> languages, Dictionary<string, Dictionary<string, string>> localization)
        {
            foreach (LanguageTranslations language in languages)
            {
                if (!localization.TryGetValue(language.Language, out Dictionary<string, string> translations))
                {
                    translations = new Dictionary<string, string>(StringComparer.Ordinal);
                    localization.Add(language.Language, translations);
                }

                foreach (TranslationEntry entry in language.Entries)
                {
                    // Assigning through the indexer, rather than calling Add, lets a repeated key
                    // replace the earlier value instead of throwing.
                    translations[entry.Key] = entry.Value;
                }
            }
        }
    }
}
