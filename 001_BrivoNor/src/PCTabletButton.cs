/*
 * Desktop tablet button holding one emotion label and whether it is the right answer. Pushing it
 * marks it pressed and asks the parent PCTablet to check the task.
 */
using TranslationSupport;
using UnityEngine;

public class PCTabletButton : MonoBehaviour
{
    private TMPro.TMP_Text buttonText;
    private bool isCorrectAnswer;
    private bool isPushed;
    private PCTablet tablet;

    private void Awake()
    {
        tablet = GetComponentInParent<PCTablet>();
        buttonText = GetComponentInChildren<TMPro.TMP_Text>();
    }

    public void SetEmotion(Emotion emotion, bool isCorrectAnswer)
    {
        // Each new task starts with the button unpressed.
        isPushed = false;
        this.isCorrectAnswer = isCorrectAnswer;

        buttonText.SetLocalized(emotion.NameKey);
    }

    public void PushButton()
    {
        isPushed = true;
        tablet.CheckInTask();
    }

    public bool CorrectCheck()
    {
        // Unpressed wrong buttons also return true; PCTablet needs every button true.
        return isPushed == isCorrectAnswer;
    }
}
