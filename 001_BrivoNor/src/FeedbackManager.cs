/*
 * Fills the result screen after a level. Start plays music and sets the heading and body from two
 * static values: either a red failure message, or a summary from LastLevelProgress with the global
 * score. The continue button then loads the next scene, or after a failure clears the flag and
 * jumps to the level selector.
 */
using TMPro;
using TranslationSupport;
using UnityEngine;

/*
    Manages the user interactivity for the feedback screen.
 */

public class FeedbackManager : MonoBehaviour
{
    [Header("References")]
    [Header("Feedback Components")]
    [SerializeField] private TMP_Text _headingText;
    [SerializeField] private TMP_Text _mainText;

    /// <summary>
    /// Static, so it keeps its value across scene loads; when true, the screen shows the failure
    /// text and continue goes to the level selector.
    /// </summary>
    public static bool IsForceLoadedFromFailedLevel;
    public static Firebase.FirebaseLevelProgressModel LastLevelProgress { get; set; }

    private bool _loadingScene;

    private void Start()
    {
        SoundManager.Instance.PlayGlobalSound("music", true);

        OfferFeedback();
    }

    private void OfferFeedback()
    {
        _headingText.color = IsForceLoadedFromFailedLevel ? Color.red : Color.green;
        _headingText.SetLocalized(IsForceLoadedFromFailedLevel ? "try_again" : "congratulations");
        
        SoundManager.Instance.PlayGlobalSound(IsForceLoadedFromFailedLevel ? "wrong" : "correct");

        _mainText.color = IsForceLoadedFromFailedLevel ? Color.red : Color.white;
        if (IsForceLoadedFromFailedLevel)
        {
            _mainText.SetLocalized("you_failed_to_make_at_least_half");
            return;
        }

        var (correctAnswers, wrongAnswers, score) = GetAllSublevelsData();
        
        _mainText.SetLocalized("feedback.summary", correctAnswers, wrongAnswers, score, BackendManager.Instance.GlobalScore);
    }

    public void OnContinueButtonPressed()
    {
        // Ignores repeat presses so only one scene load is started.
        if (_loadingScene)
        {
            return;
        }
        
        _loadingScene = true;
        
        if (IsForceLoadedFromFailedLevel)
        {
            // Cleared before leaving so the next visit shows the success view unless it is set
            // again.
            IsForceLoadedFromFailedLevel = false;
            StaticLevelSwitching.SkipToLevelSelector();
            return;
        }
        
        StaticLevelSwitching.LoadNextScene();
    }

    private (int correctAnswers, int wrongAnswers, int score) GetAllSublevelsData()
    {
        int correctAnswers = 0;
        int wrongAnswers = 0;
        int score = 0;

        // With no stored progress all three values stay 0 and the summary shows zeros.
        if (LastLevelProgress != null)
        {
            correctAnswers = LastLevelProgress.AnswersCorrect;
            wrongAnswers = LastLevelProgress.AnswersWrong;
            score = LastLevelProgress.ScoreLevel;
        }
        
        return (correctAnswers, wrongAnswers, score);
    }
}
