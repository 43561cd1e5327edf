/*
 * Record of one level attempt, built from the level state held by StaticLevelSwitching at
 * construction time plus the scores passed in. The parameterless constructor leaves every property
 * at its default. The other constructor stamps the platform, the app version and local start and
 * end times, taking TimeEnd as the moment of construction.
 */
using System;
using UnityEngine;

namespace Firebase
{
    [Serializable]
    public class FirebaseLevelProgressModel
    {
        public string Platform { get; set; }
        public string ClientVersion { get; set; }
        public DateTime TimeStart { get; set; }
        public DateTime TimeEnd { get; set; }
        public string CodeLevel { get; set; }
        public string CodeSubLevel { get; set; }
        public int ScoreLevel { get; set; }
        public int AnswersCorrect { get; set; }
        public int AnswersWrong { get; set; }
        public float ReactionTime { get; set; }
        public int ButterflyCorrectCount { get; set; }
        public int ButterflyUserAnswer { get; set; }

        public FirebaseLevelProgressModel() { }

        public FirebaseLevelProgressModel(int scoreLevel, float reactionTime, int answersCorrect = 0, int answersWrong = 
            0, int butterflyCorrectCount = 0, int butterflyUserAnswer = 0)
        {
            Platform = Utils.GetPlatformName();
            ClientVersion = Application.version;
            // Before any level has started (None), the start time falls back to now, giving a
            // zero-length duration.
            TimeStart = StaticLevelSwitching.CurrentLevelCode != ELevelCode.None
                ? StaticLevelSwitching.CurrentLevelStartTime
                : DateTime.Now;
            TimeEnd = DateTime.Now;
            // No level (None) is written as the fixed string "Level0" rather than through the enum's ToString.
            CodeLevel = StaticLevelSwitching.CurrentLevelCode != ELevelCode.None
                ? StaticLevelSwitching.CurrentLevelCode.ToString()
                : "Level0";
            // The sublevel has no None fallback and is written through ToString as is.
            CodeSubLevel = StaticLevelSwitching.CurrentSublevelCode.ToString();
            ScoreLevel = scoreLevel;
            AnswersCorrect = answersCorrect;
            AnswersWrong = answersWrong;
            // Rounds to two decimals, so 1.23456 becomes 123.456, then 123, then 1.23, which float
            // math may hold with a tiny binary error.
            ReactionTime = Mathf.Round(reactionTime * 100f) * 0.01f;
            ButterflyCorrectCount = butterflyCorrectCount;
            ButterflyUserAnswer = butterflyUserAnswer;
        }
    }
}
