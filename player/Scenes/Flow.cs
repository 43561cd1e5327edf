// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>The scene lists the LevelData queue: intro -> level -> quiz -> feedback room -> level selector.</summary>
    internal static class Flow
    {
        /// <summary>After sign-in: the "Selector" intro, then the level selector.</summary>
        public static LevelData SignedIn() => Data(IntroScene.Scene("Selector"), new LevelScene(Content.Tag(Content.LevelSelector)));

        /// <summary>A level's intro (and Optimista's in her game mode), its scenes, the quiz and the feedback room.</summary>
        public static LevelData Level(EGameMode mode, int level, IEnumerable<string> scenes)
        {
            var intros = new List<string> { $"Level{level}-{{avatar}}-{{gameMode}}" };
            if (mode == EGameMode.FullGameWithOptimista) intros.Add("Optimista");
            return Data(intros.Select(IntroScene.Scene).Concat(scenes.Select(name => new LevelScene(Content.Tag(name))))
                .Append(QuizScene.Scene()).Append(new LevelScene(Content.Tag(Content.FeedbackRoom)))
                .Append(new LevelScene(Content.Tag(Content.LevelSelector))).ToArray());
        }

        private static LevelData Data(params LevelScene[] scenes)
        {
            var data = ScriptableObject.CreateInstance<LevelData>();
            data.Scenes = scenes;
            return data;
        }
    }
}
