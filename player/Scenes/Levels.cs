// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// The four levels: their scene names in play order (the same for the three game modes), their scores, and
    /// what every level scene holds (its LevelInitializer, sounds, fade and pause).
    /// </summary>
    internal static class Levels
    {
        private static readonly string[][] SceneNames =
        {
            new[] { "Level1" },
            new[] { "Level2Butterflies", "Level2Form", "Level2Dandelion" },
            new[] { "Level3Intro", "Level3" },
            new[] { "Level4" },
        };

        /// <summary>The scenes with builders of their own; the others hold only what every level scene holds.</summary>
        private static readonly Dictionary<string, System.Action> Builders = new Dictionary<string, System.Action>
        {
            ["Level1"] = Level1Scene.Build, ["Level2Butterflies"] = Level2ButterfliesScene.Build, ["Level2Form"] = Level2FormScene.Build,
            ["Level2Dandelion"] = Level2DandelionScene.Build,
            ["Level3Intro"] = Level3IntroScene.Build, ["Level3"] = Level3Scene.Build, ["Level4"] = Level4Scene.Build,
        };

        /// <summary>MaxScore and RecommendedScore of each level as its scenes score (half the maximum passes; Level 3's intro is a fight meant to be lost).</summary>
        private static readonly (float max, float recommended)[] ScoreLimits = { (240, 200), (375, 300), (100, 80), (200, 150) };

        /// <summary>Each level's intro, scenes, quiz and feedback room, then back to the level selector (Flow.Level).</summary>
        public static GameModeLevels[] Modes()
        {
            return new[] { EGameMode.Trial, EGameMode.FullGame, EGameMode.FullGameWithOptimista }.Select(mode =>
            {
                var levels = ScriptableObject.CreateInstance<GameModeLevels>();
                levels.GameMode = mode;
                levels.PerLevelData = SceneNames.Select((names, i) => Flow.Level(mode, i + 1, names)).ToList();
                return levels;
            }).ToArray();
        }

        /// <summary>A level's results carry SubLevel1 outside Development mode, and Trial in the trial checks.</summary>
        public static LevelsScoreManager.LevelData[] Scores()
        {
            return ScoreLimits.SelectMany((limit, i) => new[] { ESubLevelCode.SubLevel1, ESubLevelCode.Trial }.Select(sublevel =>
                new LevelsScoreManager.LevelData
                {
                    LevelCode = (ELevelCode)(i + 1), SubLevelCode = sublevel, MaxScore = limit.max, RecommendedScore = limit.recommended
                })).ToArray();
        }

        public static void Register()
        {
            for (int i = 0; i < SceneNames.Length; i++)
            {
                var level = (ELevelCode)(i + 1);
                foreach (var name in SceneNames[i])
                {
                    EngineHost.RegisterScene(name, Builders.TryGetValue(name, out var build) ? build : () => Base(level));
                }
            }
        }

        /// <summary>What every level scene holds; Escape (or the left Menu button) leads back to the level selector.</summary>
        public static Transform Base(ELevelCode level)
        {
            var canvas = Ui.Canvas();
            Ui.Set(Ui.Add<LevelInitializer>("LevelInitializer"), ("_level", level), ("_sublevel", ESubLevelCode.SubLevel1));
            Ui.Add<SkipManager>("SkipManager");
            Ui.Sounds("music", "click");
            Ui.Fade(canvas);
            Ui.Pause(canvas);
            return canvas;
        }
    }
}
