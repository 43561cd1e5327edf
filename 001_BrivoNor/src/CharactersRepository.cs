/*
 * Asset that pairs each positive and negative character with a video clip. Each of the four
 * lookups scans its list in order and returns the first entry whose character matches, or null
 * when none matches. An entry that repeats an earlier character is therefore never returned.
 */
using System;
using System.Collections.Generic;
using static Emotion;
using UnityEngine;
using UnityEngine.Video;

[CreateAssetMenu(menuName = "Emotions/Characters Repository")]
public class CharactersRepository : ScriptableObject
{
    public List<PositiveVideoCharacter> positiveCharacters;
    public List<NegativeVideoCharacter> negativeCharacters;

    /// <summary>
    /// Returns only the clip; GetPositiveVideoCharacter below returns the whole pair.
    /// </summary>
    public VideoClip GetVideo(PositiveCharacter character)
    {
        for (int i = 0; i < positiveCharacters.Count; i++)
        {
            if (positiveCharacters[i].character == character)
                return positiveCharacters[i].videoclip;
        }
        return null;
    }

    public VideoClip GetVideo(NegativeCharacter character)
    {
        for (int i = 0; i < negativeCharacters.Count; i++)
        {
            if (negativeCharacters[i].character == character)
                return negativeCharacters[i].videoclip;
        }
        return null;
    }

    public NegativeVideoCharacter GetNegativeVideoCharacter(NegativeCharacter character)
    {
        for (int i = 0; i < negativeCharacters.Count; i++)
        {
            if (negativeCharacters[i].character == character)
                return negativeCharacters[i];
        }
        return null;
    }

    public PositiveVideoCharacter GetPositiveVideoCharacter(PositiveCharacter character)
    {
        for (int i = 0; i < positiveCharacters.Count; i++)
        {
            if (positiveCharacters[i].character == character)
                return positiveCharacters[i];
        }
        return null;
    }
}

/// <summary>
/// Serializable so the pairs can be edited as list entries in the asset's inspector.
/// </summary>
[Serializable]
public class PositiveVideoCharacter
{
    public PositiveCharacter character;
    public VideoClip videoclip;
}

[Serializable]
public class NegativeVideoCharacter
{
    public NegativeCharacter character;
    public VideoClip videoclip;
}
