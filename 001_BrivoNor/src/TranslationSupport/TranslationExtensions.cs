using System;
using System.Globalization;
using UnityEngine;
using TMPro;

namespace TranslationSupport
{
    /// <summary>
    /// Represents a localized message with optional nested arguments.
    /// </summary>
    public sealed class LocalizedMessage
    {
        private readonly object[] _arguments;

        public string Key { get; }

        public LocalizedMessage(string key, params object[] arguments)
        {
            Key = key;
            // The arguments are copied, so later changes to the caller's array do not change this
            // message. A null array becomes empty.
            _arguments = arguments == null ? Array.Empty<object>() : (object[])arguments.Clone();
        }

        public string Render()
        {
            // Without a TranslationManager instance, each key goes to TranslationManager.Missing
            // instead.
            return Render(key => TranslationManager.Instance != null
                                ? TranslationManager.Instance.GetTranslation(key)
                                : TranslationManager.Missing(key));
        }

        public string Render(Func<string, string> translate)
        {
            string translation = translate(Key);

            // With no arguments the translation is returned as is, so braces in it are never read
            // as placeholders.
            if (_arguments.Length == 0)
            {
                return translation;
            }

            object[] resolvedArguments = new object[_arguments.Length];
            for (int i = 0; i < resolvedArguments.Length; i++)
            {
                // Nested messages use the same translate function, so the whole tree draws on one
                // source.
                resolvedArguments[i] = _arguments[i] is LocalizedMessage nested
                                        ? nested.Render(translate)
                                        : _arguments[i];
            }

            try
            {
                // The invariant culture keeps number formatting the same on every device locale,
                // e.g. 1.5 rather than 1,5.
                return string.Format(CultureInfo.InvariantCulture, translation, resolvedArguments);
            }
            catch (FormatException)
            {
                // A translation with malformed braces, or a placeholder index beyond the argument
                // count, shows this marker instead of throwing.
                return $"[Invalid format: {Key}]";
            }
        }
    }

    /// <summary>
    /// Extension helper methods for applying localized strings to TextMeshPro components.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Localizes a raw key to its translated string value.
        /// </summary>
        /// <param name="key">Raw translation key.</param>
        /// <returns>Localized string defined in the current workbook.</returns>
        public static string Localize(this string key)
        {
            return new LocalizedMessage(key).Render();
        }

        /// <summary>
        /// Applies a localized message to the provided <see cref="TMP_Text"/> component.
        /// </summary>
        /// <param name="text">Target text component.</param>
        /// <param name="key">Translation key.</param>
        /// <param name="arguments">Optional string.Format arguments, including nested <see cref="LocalizedMessage"/> instances.</param>
        public static void SetLocalized(this TMP_Text text, string key, params object[] arguments)
        {
            SetLocalized(text, new LocalizedMessage(key, arguments));
        }

        public static void SetLocalized(this TMP_Text text, LocalizedMessage message)
        {
            // A null message clears the label and puts any translator into literal mode.
            if (message == null)
            {
                SetUnlocalized(text, string.Empty);
                return;
            }

            var translator = text.GetComponent<TextTranslatorComponent>();
            if (translator == null)
            {
                // A translator is added on first use so the label re-renders when translations
                // change.
                translator = text.gameObject.AddComponent<TextTranslatorComponent>();
            }

            translator.SetMessage(message);
        }

        public static void SetUnlocalized(this TMP_Text text, string value)
        {
            // An existing translator must switch to literal mode. Otherwise the next translation
            // change would overwrite text written directly.
            var translator = text.GetComponent<TextTranslatorComponent>();
            if (translator != null)
            {
                translator.SetLiteral(value);
                return;
            }

            text.text = value;
        }
    }
}
