/*
 * Checks that texts from a server export, handed to the harness through LocalizationFile, are
 * merged over the bundled translations and that switching language raises events. The static
 * TranslationsChanged and the instance OnLanguageChangedEvent are counted, and the finally block
 * removes the static handler and deletes the temporary export.
 */
using System;
using System.IO;
using TranslationSupport;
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
            // The Systems' manager, started in Romanian (index 0).
            var manager = TranslationManager.Instance;
            manager.OnLanguageChangedEvent += () => languageChanged++;

            Assert.Equal("ro", manager.LanguageCode);
            // Once at Start for the bundled texts, once more when the server's export is merged.
            BackendHarness.StepUntil(() => changed == 2);
            Assert.Equal("Despre", manager.GetTranslation("about"));

            // These three calls together add exactly one TranslationsChanged and one
            // OnLanguageChangedEvent, as the next assertion requires.
            manager.SetLanguage(1);
            manager.SetLanguage(1);
            manager.SetLanguage(2);

            Assert.Equal((3, 1), (changed, languageChanged));
            Assert.Equal("About the game", manager.GetTranslation("about"));
            // The export has no "back" key, so this value still comes from the bundled texts.
            Assert.Equal("Back", manager.GetTranslation("back"));
        }
        finally
        {
            TranslationManager.TranslationsChanged -= onChanged;
            File.Delete(export);
        }
    }
}
