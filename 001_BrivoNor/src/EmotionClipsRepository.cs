/*
 * Holds the list of emotion clips and answers queries over it. Every query works on a fresh copy
 * from GetEmotionClips, so callers can change the returned lists without touching the stored
 * order, which the Shuffle and SortByName inspector buttons set. Filters match clips by their
 * emotion's antagonizers or by exact, case-sensitive emotionName.
 */
using NaughtyAttributes;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Emotions/EmotionClip Repository")]
public class EmotionClipsRepository : ScriptableObject
{
    public List<EmotionClip> emotionClips = new List<EmotionClip>();

    [Button]
    public void Shuffle()
    {
        emotionClips.Shuffle();
    }

    [Button]
    public void SortByName()
    {
        // string.Compare orders the asset names with culture-sensitive rules.
        emotionClips.Sort((a, b) => string.Compare(a.name, b.name));
    }

    public List<EmotionClip> GetClipsWithAntagonizer(Emotion.NegativeCharacter antagonizer)
    {
        List<EmotionClip> clips = GetEmotionClips();
        List<EmotionClip> clipsWithAntagonizer = new List<EmotionClip>();

        for (int i = 0; i < clips.Count; i++)
        {
            if (clips[i].emotion.antagonizers.Contains(antagonizer))
            {
                clipsWithAntagonizer.Add(clips[i]);
            }
        }

        return clipsWithAntagonizer;
    }

    public List<EmotionClip> GetEmotionClipsOfType(string type)
    {
        var list = GetEmotionClips();
        List<EmotionClip> newList = new List<EmotionClip>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].emotion.emotionName == type)
            {
                newList.Add(list[i]);
            }
        }

        return newList;
    }

    public List<EmotionClip> GetEmotionClipsNotOfType(string type)
    {
        var list = GetEmotionClips();
        List<EmotionClip> newList = new List<EmotionClip>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].emotion.emotionName != type)
            {
                newList.Add(list[i]);
            }
        }

        return newList;
    }

    public EmotionClip GetRandomEmotionOfType(string type)
    {
        var clipsOfType = GetEmotionClipsOfType(type);
        // If no clip has that emotion name, Random.Range(0, 0) returns 0 and indexing the empty
        // list throws.
        return clipsOfType[Random.Range(0, clipsOfType.Count)];
    }

    public EmotionClip GetRandomEmotionNotOfType(string type)
    {
        var clipsNotOfType = GetEmotionClipsNotOfType(type);
        return clipsNotOfType[Random.Range(0, clipsNotOfType.Count)];
    }

    public List<EmotionClip> GetEmotionClips()
    {
        // The list is new, but the EmotionClip assets in it are shared with the stored list.
        List<EmotionClip> clone = new List<EmotionClip>(emotionClips.Count);
        emotionClips.ForEach((item) => clone.Add(item));

        return clone;
    }
}
