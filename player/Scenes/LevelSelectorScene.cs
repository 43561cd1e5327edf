// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using Chat;
using PC.LevelSelector;
using TMPro;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

namespace Player.Scenes
{
    /// <summary>
    /// The level selector: level, about and avatar screens, the settings panel, pause, the FPS counter, the skybox and
    /// the coach chat.
    /// </summary>
    internal static class LevelSelectorScene
    {
        public static void Build()
        {
            // Before the level selector, which starts its music in Start.
            Ui.Sounds("Main Music", "Credits Music", "Hover", "click");
            var canvas = Ui.Canvas();
            // The LevelSelector exists before the buttons so its methods can be bound as their
            // callbacks; its fields are filled only at the end of Build.
            var selector = Ui.Add<LevelSelector>("LevelSelector", canvas);
            var email = Ui.Text(canvas, "Email");
            var score = Ui.Text(canvas, "Score");
            // Four sprites, Avatar 1 to Avatar 4; the avatar button starts on index 1, the second
            // sprite.
            var avatars = Enumerable.Range(1, 4).Select(i => new Sprite { name = $"Avatar {i}" }).ToArray();
            var avatar = Ui.Button(canvas, "Avatar", null, selector.ToggleAvatar);
            avatar.GetComponent<Image>().sprite = avatars[1];
            var about = Ui.Button(canvas, "About", null, selector.ToggleAbout);
            var aboutLabel = Ui.Add<TextMeshPro>("Label", about.transform);
            Ui.Set(aboutLabel.gameObject.AddComponent<TextTranslatorComponent>(), ("_uniqueId", "about"));
            var settings = Ui.Settings(canvas);
            var settingsButton = Ui.Button<bool>(canvas, "SettingsButton", "Settings", settings.Show, false);
            Ui.Set(settingsButton.gameObject.AddComponent<TextTranslator>(), ("textObject", settingsButton.GetComponentInChildren<TextMeshProUGUI>()),
                ("translations", new List<string> { "Setări", "Settings" }));

            var levelScreen = Ui.Obj("LevelScreen", canvas).transform;
            var buttons = new List<Image>();
            // These arrays are indexed from 0 per button, while LoadScenes receives the level
            // number i + 1. So Level1 loads 1 and owns fog[0], locks[0] and stars[0].
            GameObject[] fog = new GameObject[4], locks = new GameObject[4], stars = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                var button = Ui.Button<int>(levelScreen, $"Level{i + 1}", $"Level {i + 1}", selector.LoadScenes, i + 1);
                buttons.Add(button.GetComponent<Image>());
                fog[i] = Ui.Image(button.transform, "Fog", "Fog").gameObject;
                locks[i] = Ui.Image(button.transform, "Lock", "Lock").gameObject;
                stars[i] = Ui.Image(button.transform, "Star", "Star").gameObject;
            }
            var logout = Ui.Button(canvas, "Logout", "Logout", selector.Logout);
            var quit = Ui.Button(canvas, "Quit", "Quit", selector.QuitGame);

            var aboutScreen = Ui.Obj("AboutScreen", canvas, false);
            var credits = Ui.Obj("Credits", aboutScreen.transform);
            var content = Ui.Obj("Content", credits.transform).transform;
            // The scrolled content is the transform given to CreditsScroller as _content.
            content.gameObject.AddComponent<Measure>().Scrolled = true;
            Ui.Text(content, "CreditsLine", "BrivoNor, a game about recognising emotions");
            Ui.Set(aboutScreen.AddComponent<CreditsScroller>(), ("_content", content));
            var avatarScreen = Ui.Obj("AvatarScreen", canvas, false);
            for (int i = 0; i < avatars.Length; i++)
            {
                // Each avatar button passes its 0-based index to ChangeAvatar; that is the same
                // index into the avatars array given to the selector as _avatars.
                Ui.Button<int>(avatarScreen.transform, $"Avatar{i}", null, selector.ChangeAvatar, i).GetComponent<Image>().sprite = avatars[i];
            }

            // Every screen, button and the parallel fog, lock and star arrays are assigned here,
            // after all of them exist.
            Ui.Set(selector, ("_gameModeLevels", Levels.Modes()), ("_levelScreen", levelScreen.gameObject), ("_aboutScreen", aboutScreen),
                ("_avatarScreen", avatarScreen), ("_aboutButtonText", aboutLabel), ("_logoutButton", logout.gameObject),
                ("_exitButton", quit.gameObject), ("_emailText", email), ("_globalScoreText", score), ("_avatarImage", avatar.GetComponent<Image>()),
                ("_avatars", avatars), ("_levelButtons", buttons.ToArray()), ("_levelFogClouds", fog), ("_levelLocks", locks), ("_levelStars", stars));

            // The chat controller receives the level screen object as _levelScreen.
            Chat(canvas, levelScreen.gameObject);
            Ui.Pause(canvas);
            Ui.Text(canvas, "FPS").gameObject.AddComponent<FPS>();
            Ui.Fade(canvas);
            // Three cubemaps, Sky 1 to Sky 3, go to the skybox manager with a new material on the
            // Skybox/Blend shader.
            var cubemaps = Enumerable.Range(1, 3).Select(i => new Cubemap { name = $"Sky {i}" }).ToList();
            Ui.Set(Ui.Add<LevelSelectorSkyboxManager>("Skybox"), ("skyboxMaterial", new Material(Shader.Find("Skybox/Blend"))), ("cubemaps", cubemaps));
        }

        /// <summary>The coach button on the level screen and the chat panel it opens.</summary>
        private static void Chat(Transform canvas, GameObject levelScreen)
        {
            // Created before the chat button so OpenChat can be bound as its callback.
            var controller = Ui.Add<LevelSelectorChatController>("Coach", canvas);
            var chatButton = Ui.Button(canvas, "Chat", "Talk to the coach", controller.OpenChat);
            var panel = World.ChatPanel(canvas);
            // The opening, unavailable and error strings are each wrapped by World.Fallback before
            // being stored in ChatTexts.
            var texts = Ui.Set(new ChatTexts(), ("_opening", World.Fallback("Hello! What should I know before I start the levels?")),
                ("_unavailable", World.Fallback("The coach is not available right now.")), ("_error", World.Fallback("Something went wrong. Please try again.")));
            Ui.Set(controller, ("_chatPanel", panel), ("_chatButton", chatButton.gameObject), ("_levelScreen", levelScreen),
                ("_texts", texts));
        }
    }
}
