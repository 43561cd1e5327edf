/*
 * ScriptableObject asset, created from the Character Thoughts menu, holding one thought's audio
 * line text and key, sound clip, emotion, solver, antagonizer and character type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Character Thought", menuName = "Character Thoughts/Thought")]
[System.Serializable]
public class CharacterThought : ScriptableObject
{
    public string audioLine;
    public string AudioLineKey;
    public AudioClip thoughtSound;
    public Emotion emotion;
    public Emotion.PositiveCharacter solver;
    public Emotion.NegativeCharacter antagonizer;
    public EmotionClip.CharacterType type;
}
