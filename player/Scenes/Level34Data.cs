// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using static Emotion;

namespace Player.Scenes
{
    /// <summary>
    /// The data assets Levels 3 and 4 read, in their plainest working form: four dysfunctional emotions, each with one
    /// antagonizer, the solver that answers it and its functional counterpart; one person filmed in each, the same
    /// person filmed in the counterpart and happy ("Bucurie"); a thought per dysfunctional clip (".pre.") and its
    /// functional pair (".post."), each with a blank voice line.
    /// </summary>
    internal sealed class Level34Data
    {
        private static readonly (string name, NegativeCharacter antagonizer, PositiveCharacter solver, string functional,
            EmotionClip.CharacterType type, string id)[] Dysfunctional =
        {
            ("Anxietate", NegativeCharacter.Catastrofus, PositiveCharacter.Ponderatus, "Ingrijorare", EmotionClip.CharacterType.Male, "1"),
            ("Depresie", NegativeCharacter.Descurajatus, PositiveCharacter.Acceptatus, "Tristete", EmotionClip.CharacterType.Female, "1"),
            ("Furie", NegativeCharacter.Necesarus, PositiveCharacter.Preferatus, "Iritare", EmotionClip.CharacterType.Child, "1"),
            ("Vinovatie", NegativeCharacter.Frustratus, PositiveCharacter.Toleratus, "Remuscare", EmotionClip.CharacterType.Female, "2"),
        };

        public const string Happy = "Bucurie";

        public readonly EmotionsRepository Emotions = ScriptableObject.CreateInstance<EmotionsRepository>();
        /// <summary>Level 3's tasks: the dysfunctional clips.</summary>
        public readonly EmotionClipsRepository DysfunctionalClips = ScriptableObject.CreateInstance<EmotionClipsRepository>();
        public readonly EmotionClipsRepository AllClips = ScriptableObject.CreateInstance<EmotionClipsRepository>();
        public readonly CharacterThoughtRepository NegativeThoughts = ScriptableObject.CreateInstance<CharacterThoughtRepository>();
        public readonly CharacterThoughtRepository PositiveThoughts = ScriptableObject.CreateInstance<CharacterThoughtRepository>();

        public Level34Data()
        {
            var characters = EmotionData.Characters(5);
            var happy = NewEmotion(Happy, characters);
            var emotions = new List<Emotion> { happy };
            foreach (var (name, antagonizer, solver, functionalName, type, id) in Dysfunctional)
            {
                var emotion = NewEmotion(name, characters);
                var functional = NewEmotion(functionalName, characters);
                emotion.hasSolver = emotion.hasAntagonizer = emotion.hasAudioLines = true;
                emotion.solvers.Add(solver);
                emotion.antagonizers.Add(antagonizer);
                emotion.correspondingFunctionalEmotion = functional;
                emotions.Add(emotion);
                emotions.Add(functional);

                var person = $"{type.ToString().ToLower()}{id}";
                var pre = Thought($"{name.ToLower()}.pre.{person}", emotion, solver, antagonizer, type);
                var post = Thought($"{name.ToLower()}.post.{person}", functional, solver, antagonizer, type);
                Repository(emotion, type).Get().Add(pre);
                Repository(functional, type).Get().Add(post);
                NegativeThoughts.Get().Add(pre);
                PositiveThoughts.Get().Add(post);

                DysfunctionalClips.emotionClips.Add(Clip(emotion, type, id));
                AllClips.emotionClips.AddRange(new[] { DysfunctionalClips.emotionClips.Last(), Clip(functional, type, id), Clip(happy, type, id) });
            }
            Emotions.SetEmotions(emotions);
        }

        /// <summary>A voice line per thought, under the thought's name (SoundManager plays thoughts by name).</summary>
        public IEnumerable<Sound> Voices() =>
            NegativeThoughts.Get().Concat(PositiveThoughts.Get()).Select(t => new Sound(t.name, t.thoughtSound));

        private static Emotion NewEmotion(string name, CharactersRepository characters)
        {
            var emotion = ScriptableObject.CreateInstance<Emotion>();
            emotion.SetFileNameAndEmotionName(name);
            emotion.NameKey = name.ToLower();
            emotion.charactersRepository = characters;
            emotion.solvers = new List<PositiveCharacter>();
            emotion.antagonizers = new List<NegativeCharacter>();
            return emotion;
        }

        /// <summary>The emotion's thought repository for a character type, created on first use.</summary>
        private static CharacterThoughtRepository Repository(Emotion emotion, EmotionClip.CharacterType type)
        {
            if (type == EmotionClip.CharacterType.Child)
            {
                emotion.hasChildAudioLines = true;
                return emotion.childAudioRepository ??= ScriptableObject.CreateInstance<CharacterThoughtRepository>();
            }
            return type == EmotionClip.CharacterType.Male
                ? emotion.maleAudioRepository ??= ScriptableObject.CreateInstance<CharacterThoughtRepository>()
                : emotion.femaleAudioRepository ??= ScriptableObject.CreateInstance<CharacterThoughtRepository>();
        }

        /// <summary>A thought; its subtitle key is "thought." and its name (the texts come from the localization export).</summary>
        private static CharacterThought Thought(string name, Emotion emotion, PositiveCharacter solver, NegativeCharacter antagonizer,
            EmotionClip.CharacterType type)
        {
            var thought = ScriptableObject.CreateInstance<CharacterThought>();
            thought.name = name;
            thought.AudioLineKey = "thought." + name;
            thought.thoughtSound = new AudioClip { name = name, length = 2f };
            thought.emotion = emotion;
            thought.solver = solver;
            thought.antagonizer = antagonizer;
            thought.type = type;
            return thought;
        }

        private static EmotionClip Clip(Emotion emotion, EmotionClip.CharacterType type, string id)
        {
            var clip = ScriptableObject.CreateInstance<EmotionClip>();
            clip.name = $"{emotion.emotionName} {type} {id}";
            clip.SetEmotionAndClip(emotion, Video(clip.name));
            clip.characterType = type;
            clip.SetCharacterId(id);
            return clip;
        }

        private static VideoClip Video(string name) => new VideoClip { name = name, length = 5 };
    }
}
