// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System;
using System.Collections.Generic;
using System.Reflection;
using TranslationSupport;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>What the player supplies to the engine: the "Systems" prefab and the scenes, each scene name with its SceneTag.</summary>
    internal static class Content
    {
        /// <summary>
        /// Scene names used both for registering the scenes and for the SceneTags handed to
        /// Constants.
        /// </summary>
        public const string RegisterRoom = "RegisterRoom";
        public const string LevelSelector = "LevelSelector";
        public const string FeedbackRoom = "FeedbackRoom";

        /// <summary>
        /// One SceneTag per scene name, created on first request; later calls with the same name
        /// return the same instance, so every caller shares one tag per scene.
        /// </summary>
        private static readonly Dictionary<string, SceneTag> _tags = new Dictionary<string, SceneTag>();

        public static SceneTag Tag(string scene)
        {
            if (!_tags.TryGetValue(scene, out var tag))
            {
                _tags[scene] = tag = Ui.Set(ScriptableObject.CreateInstance<SceneTag>(), ("_sceneName", scene));
            }
            return tag;
        }

        public static void Register(Endpoints urls)
        {
            // Systems is registered as a factory closing over urls, so the prefab is built only
            // when the engine asks for it, not during Register.
            EngineHost.RegisterResource("Systems", () => Systems(urls));
            EngineHost.RegisterScene(RegisterRoom, RegisterRoomScene.Build);
            EngineHost.RegisterScene(LevelSelector, LevelSelectorScene.Build);
            EngineHost.RegisterScene(IntroScene.Name, IntroScene.Build);
            EngineHost.RegisterScene(QuizScene.Name, QuizScene.Build);
            EngineHost.RegisterScene(FeedbackRoom, FeedbackRoomScene.Build);
            Levels.Register();
        }

        /// <summary>The prefab SystemsInitializer instantiates before the first scene and keeps across scenes.</summary>
        private static GameObject Systems(Endpoints urls)
        {
            var systems = new GameObject("Systems");
            systems.AddComponent<PersistentLogger>();
            // EnvUrls is a non-public nested type of BackendManager reached through reflection. If
            // it is renamed or removed, GetNestedType returns null and Activator.CreateInstance
            // throws.
            var envUrls = Activator.CreateInstance(typeof(BackendManager).GetNestedType("EnvUrls", BindingFlags.NonPublic));
            Ui.Set(envUrls, ("ApiUrl", urls.Api), ("AuthUrl", urls.Auth), ("AiUrl", urls.Ai), ("LocalizationUrl", urls.Localization));
            // The same EnvUrls object fills the editor, dev and prod slots, so every environment
            // uses the endpoints passed in urls.
            Ui.Set(systems.AddComponent<BackendManager>(), ("_editorUrls", envUrls), ("_devUrls", envUrls), ("_prodUrls", envUrls),
                ("_authClient", "brivonor-game"));
            systems.AddComponent<TranslationManager>();
            Ui.Set(systems.AddComponent<LevelsScoreManager>(), ("_levelsData", Levels.Scores()));
            Ui.Set(systems.AddComponent<Constants>(), ("_registerRoomScene", Tag(RegisterRoom)), ("_levelSelectorScene", Tag(LevelSelector)),
                ("_feedbackRoomScene", Tag(FeedbackRoom)));
            systems.AddComponent<InputManager>();
            // Connectivity is checked against the auth URL, the same one used for sign-in.
            Ui.Set(systems.AddComponent<InternetChecker>(), ("_checkUrl", urls.Auth));
            // A one-day fallback interval with an English title and text sits beside the
            // translation keys for the reminder title and for the text with and without a name.
            Ui.Set(systems.AddComponent<ChallengeNotificationScheduler>(), ("_fallbackDays", 1), ("_fallbackTitle", "Daily challenge"),
                ("_fallbackText", "Your daily challenge is waiting for you."), ("_titleKey", "challenge.reminder_title"),
                ("_textKey", "challenge.reminder_text"), ("_textNoNameKey", "challenge.reminder_text_no_name"));
            return systems;
        }
    }
}
