// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;

namespace Player.Scenes
{
    /// <summary>
    /// The emotion assets the levels read, in their plainest working form: a few emotions (with "Neutru" and "Bucurie")
    /// whose names the localization server translates, three blank video clips of each, the emotion pairs and the
    /// characters repository with a blank clip per character.
    /// </summary>
    internal sealed class EmotionData
    {
        private static readonly (string name, string key)[] Names =
        {
            ("Neutru", "emotion.neutral"), ("Bucurie", "emotion.joy"), ("Tristețe", "emotion.sadness"), ("Furie", "emotion.anger"), ("Frică", "emotion.fear"),
        };

        public EmotionsRepository Emotions { get; private set; }
        public EmotionClipsRepository Clips { get; private set; }
        public EmotionPair[] Pairs { get; private set; }

        public static EmotionData Build()
        {
            var characters = Characters(4);

            var emotions = Names.Select(n =>
            {
                var emotion = ScriptableObject.CreateInstance<Emotion>();
                emotion.SetFileNameAndEmotionName(n.name);
                emotion.NameKey = n.key;
                emotion.charactersRepository = characters;
                return emotion;
            }).ToList();
            var repository = ScriptableObject.CreateInstance<EmotionsRepository>();
            repository.SetEmotions(emotions);

            var clips = ScriptableObject.CreateInstance<EmotionClipsRepository>();
            var types = new[] { "b", "f", "c" };
            clips.emotionClips = emotions.SelectMany(emotion => types.Select(type =>
            {
                var clip = ScriptableObject.CreateInstance<EmotionClip>();
                clip.name = $"{emotion.emotionName} ({type})";
                clip.SetEmotionAndClip(emotion, Clip(clip.name));
                clip.SetCharacterType(type);
                clip.SetCharacterId("1");
                return clip;
            })).ToList();

            return new EmotionData
            {
                Emotions = repository, Clips = clips, Pairs = new[] { Pair(emotions[1], emotions[2]), Pair(emotions[3], emotions[4]) },
            };
        }

        /// <summary>The characters repository: a blank clip of that length for every character.</summary>
        public static CharactersRepository Characters(float clipLength)
        {
            var characters = ScriptableObject.CreateInstance<CharactersRepository>();
            characters.positiveCharacters = Enum.GetValues(typeof(Emotion.PositiveCharacter)).Cast<Emotion.PositiveCharacter>()
                .Select(c => new PositiveVideoCharacter { character = c, videoclip = new VideoClip { name = c.ToString(), length = clipLength } }).ToList();
            characters.negativeCharacters = Enum.GetValues(typeof(Emotion.NegativeCharacter)).Cast<Emotion.NegativeCharacter>()
                .Select(c => new NegativeVideoCharacter { character = c, videoclip = new VideoClip { name = c.ToString(), length = clipLength } }).ToList();
            return characters;
        }

        private static VideoClip Clip(string name) => new VideoClip { name = name, length = 4 };

        private static EmotionPair Pair(Emotion a, Emotion b) =>
            Ui.Set(ScriptableObject.CreateInstance<EmotionPair>(), ("emotionA", a), ("emotionB", b));
    }
}
