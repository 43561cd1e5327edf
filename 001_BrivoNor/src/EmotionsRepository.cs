/*
 * Stores the list of emotion assets and finds one by name, ignoring case, returning null when none
 * matches. SetEmotions keeps the caller's list itself, while GetEmotions returns a new list
 * holding the same assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Emotions Repository", menuName = "Emotions/Emotions Repository")]
public class EmotionsRepository : ScriptableObject
{
    [Header("References")]
    [SerializeField] private List<Emotion> emotions = new List<Emotion>();

    public void SetEmotions(List<Emotion> emotions)
    {
        this.emotions = emotions;
    }

    public Emotion GetEmotion(string emotionName)
    {
        Emotion emotion = emotions.Find(item => item.emotionName.ToLower() == emotionName.ToLower());
        return emotion;
    }

    public List<Emotion> GetEmotions()
    {
        List<Emotion> clone = new List<Emotion>(emotions.Count);
        emotions.ForEach(item => clone.Add(item));
        
        return clone;
    }
}
