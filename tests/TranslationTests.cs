using System;
using System.IO;
using TranslationSupport;
using UnityEngine;
using Xunit;

public class TranslationTests
{
    [Fact]
    public void ServerTextsMergeOverTheBundledOnesAndSetLanguageRaisesItsEventsOnce()
    {
        var export = Path.GetTempFileName();
        File.WriteAllText(export, "{\"rethink-life\":[{\"Language\":\"en\",\"Entries\":[{\"Key\":\"about\",\"Value\":\"About the game\"}]}]}");
        using var host = new BackendHarness(settings => settings.LocalizationFile = export);
        int changed = 0, languageChanged = 0;
        Action onChanged = () => changed++;
        TranslationManager.TranslationsChanged += onChanged;
        try
        {
            var go = new GameObject("Translations");
            go.SetActive(false);
            var manager = go.AddComponent<TranslationManager>();
            BackendHarness.Set(manager, "_languageIndexToSet", 1);
            manager.OnLanguageChangedEvent += () => languageChanged++;
            go.SetActive(true);

            Assert.Equal("en", manager.LanguageCode);
            // Once at Start for the bundled texts, once more when the server's export is merged.
            BackendHarness.StepUntil(() => changed == 2);
            Assert.Equal("About the game", manager.GetTranslation("about"));
            Assert.Equal("Back", manager.GetTranslation("back"));

            manager.SetLanguage(0);
            manager.SetLanguage(0);
            manager.SetLanguage(2);

            Assert.Equal((3, 1), (changed, languageChanged));
            Assert.Equal("Despre", manager.GetTranslation("about"));
        }
        finally
        {
            TranslationManager.TranslationsChanged -= onChanged;
            File.Delete(export);
        }
    }
}
