/*
 * Asks the player for a whole-number answer, which is scored against a fixed count of 25. A valid
 * answer records its time. In Study mode it reports at once; otherwise it shows a localized
 * comparison, colored green only on an exact match, and waits for the continue button before
 * reporting. The reported data holds the elapsed seconds, a score, star flags, the expected count
 * and the answer.
 */
using System;
using Firebase;
using TMPro;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

public class Level2FormManager : BaseLevelManager
{
    [Header("References")]
    [SerializeField] private TMP_InputField _answerField;
    [SerializeField] private TMP_Text _infoText;
    
    [SerializeField] private GameObject _answerButton;
    [SerializeField] private GameObject _continueButton;
    
    private const int BUTTERFLY_COUNT = 25;
    
    private DateTime _startTime;
    private DateTime _answerTime;
    private int _answer;
    
    private void Start()
    {
        SoundManager.Instance.PlayGlobalSound("music", true, -1, "none");
        
        _startTime = DateTime.Now;
        _infoText.SetUnlocalized(string.Empty);
        _infoText.color = Color.red;
        _answerButton.SetActive(true);
        _continueButton.SetActive(false);
    }

    public void OnAnswerButtonClicked()
    {
        _infoText.SetUnlocalized(string.Empty);
        // Invalid input shows a message and returns before _answer or _answerTime change, so the
        // player can try again.
        if (!int.TryParse(_answerField.text, out int answer))
        {
            _infoText.SetLocalized("your_answer_is_not_a_number");
            return;
        }
        
        _answer = answer;
        _answerTime = DateTime.Now;
        if (SettingsManager.GameMode == EGameMode.Study)
        {
            SendDataToFirebaseAndLoadNextScene();
        }
        else
        {
            _answerButton.SetActive(false);
            _continueButton.SetActive(true);
            _answerField.gameObject.SetActive(false);
            _infoText.SetLocalized("answers.comparison", answer, BUTTERFLY_COUNT);
            _infoText.color = answer == BUTTERFLY_COUNT ? Color.green : Color.red;
        }
    }

    public void OnContinueButtonClicked()
    {
        SendDataToFirebaseAndLoadNextScene();
    }

    protected override FirebaseLevelProgressModel GetFirebaseLevelData()
    {
        // Timing stops at the last valid answer click, so time spent on the comparison screen
        // before continuing is not counted.
        float taskDuration = (float) (_answerTime - _startTime).TotalSeconds;
        // Counted in long, so a very large answer cannot overflow.
        long answerDifference = Math.Abs((long)BUTTERFLY_COUNT - _answer);
        
        // The score loses 15 points per unit off and is floored at 0. An answer of 20 gives 375 -
        // 75 = 300, and any answer 25 or more away gives 0.
        int score = (int)Math.Max(375 - answerDifference * 15, 0);
        const int fiveStarsAnswerThreshold = 12;
        int is5Stars = Convert.ToInt32(answerDifference <= fiveStarsAnswerThreshold);
        int is4Stars = Convert.ToInt32(answerDifference > fiveStarsAnswerThreshold);
        
        return new FirebaseLevelProgressModel(score, taskDuration, is5Stars,
            is4Stars, BUTTERFLY_COUNT, _answer);
    }
}
