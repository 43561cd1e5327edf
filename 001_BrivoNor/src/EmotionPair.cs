/*
 * Links two emotions so either can be looked up from the other. TryGetOppositeEmotion returns the
 * partner, or null when the emotion is in neither slot. The comparisons use Unity's object
 * equality, not Emotion.Equals.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Emotions/Emotion Pair", fileName = "New Emotion Pair")]
public class EmotionPair : ScriptableObject
{
    [SerializeField] private Emotion emotionA;
    [SerializeField] private Emotion emotionB;

    public bool ContainsEmotion(Emotion emotion)
    {
        if (emotionA == emotion || emotionB == emotion)
        {
            return true;
        }

        return false;
    }

    public Emotion TryGetOppositeEmotion(Emotion emotion)
    {
        if (ContainsEmotion(emotion))
        {
            if (emotionA == emotion)
            {
                return emotionB;
            }
            else
            {
                return emotionA;
            }
        }

        return null;
    }
}
