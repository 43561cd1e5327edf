/*
 * Emotion choice button on the VR tablet: it shows an emotion name key as hover text and reports
 * whether its pressed state matches its being the right answer.
 */
using TranslationSupport;
using UnityEngine;

public class EmotionBulletTabletButton : TabletButton
{
    [Header("Info")]
    private Emotion emotion;
    private bool isCorrectAnswer;

    public void SetEmotion(Emotion emotion, bool isCorrectAnswer)
    {
        this.emotion = emotion;
        this.isCorrectAnswer = isCorrectAnswer;

        SetText("", emotion.NameKey);
    }

    public bool IsPressed()
    {
        return handTouchButton.Pressed;
    }

    public bool IsCorrectAnswer()
    {
        // True when pressed and correct, or unpressed and wrong, so an untouched wrong option also
        // counts as answered correctly.
        return handTouchButton.Pressed == isCorrectAnswer;
    }
}
