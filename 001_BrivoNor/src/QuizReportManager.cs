/*
 * Scores finished quizzes and shows a one-time report before moving to the next scene. When
 * QuizManager finishes a quiz, its bundle is matched by reference to one of three assets, the
 * answers are summed into a band, and that band fills a report line and a coloured chip. When
 * QuizLoader signals that it is done, the report is shown if any quiz was scored, with the
 * interactor disabled and the cursor freed. Otherwise, or once Continue is pressed,
 * StaticLevelSwitching loads the next scene, at most once per instance.
 */
using TranslationSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class QuizReportManager : MonoBehaviour
{
    [Header("References")] [SerializeField]
    private QuizManager _quizManager;
    [SerializeField]
    private QuizLoader _quizLoader;
    [Header("Questions Bundle")] 
    [SerializeField] private QuizQuestionsBundle _wellBeingBundle;
    [SerializeField] private QuizQuestionsBundle _mentalHealthBundle;
    [SerializeField] private QuizQuestionsBundle _resilienceBundle;

    [Header("UI")]
    [SerializeField] private GameObject _uiHolder;
    [SerializeField] private TMPro.TMP_Text _wellBeingReportText;
    [SerializeField] private TMPro.TMP_Text _mentalHealthReportText;
    [SerializeField] private TMPro.TMP_Text _resilienceReportText;
    [SerializeField] private TMPro.TMP_Text _introText;

    [Header("Result Chips")]
    [SerializeField] private TMPro.TMP_Text _wellBeingChipText;
    [SerializeField] private TMPro.TMP_Text _mentalHealthChipText;
    [SerializeField] private TMPro.TMP_Text _resilienceChipText;
    [SerializeField] private Image _wellBeingChipBackground;
    [SerializeField] private Image _mentalHealthChipBackground;
    [SerializeField] private Image _resilienceChipBackground;

    [Header("Chip Colours")]
    [SerializeField] private Color _goodColor;
    [SerializeField] private Color _cautionColor;
    [SerializeField] private Color _concernColor;

    [Header("UI to hide")]
    [SerializeField] private GameObject _screen;

    /// <summary>
    /// Set by every scoring method; it decides whether OnQuizLoaderFinished shows the report or
    /// moves straight on.
    /// </summary>
    private bool _reportAvailable;
    private bool _reportOpen;
    private bool _advanced;
    /// <summary>
    /// Cursor state saved by FreeCursor and put back by RestoreCursor.
    /// </summary>
    private CursorLockMode _previousCursorLock;
    private bool _previousCursorVisible;

    /// <summary>
    /// Either reference may be null and is then skipped, so a chip can have text without a
    /// background or the other way round.
    /// </summary>
    private static void SetChip(TMPro.TMP_Text chipText, Image chipBackground, LocalizedMessage message, Color color)
    {
        if (chipText != null)
        {
            chipText.SetLocalized(message);
        }

        if (chipBackground != null)
        {
            chipBackground.color = color;
        }
    }

    /// <summary>
    /// Claim types are tried in this order, and the first non-blank one is returned trimmed.
    /// </summary>
    private static readonly string[] NameClaimTypes = { "given_name", "name", "preferred_username", "nickname" };

    private static string ResolveUserName()
    {
        var backend = BackendManager.Instance;
        if (backend == null)
        {
            return null;
        }

        try
        {
            foreach (var claimType in NameClaimTypes)
            {
                if (backend.TryGetClaim(claimType, out var claim) && !string.IsNullOrWhiteSpace(claim))
                {
                    return claim.Trim();
                }
            }

            // Falls back to the part of the email before '@'; with no '@', or one at the very
            // start, the trimmed whole email is used.
            if (backend.TryGetClaim("email", out var email) && !string.IsNullOrWhiteSpace(email))
            {
                var atIndex = email.IndexOf('@');
                return atIndex > 0 ? email.Substring(0, atIndex) : email.Trim();
            }
        }
        catch (System.Exception exception)
        {
            // A failing claim lookup is only logged; the method then returns null and the intro
            // without a name is used.
            Debug.LogWarning("Could not resolve the user name for the quiz report: " + exception.Message);
        }

        return null;
    }

    private void ApplyIntro()
    {
        if (_introText == null)
        {
            return;
        }

        var userName = ResolveUserName();

        Debug.Log("Quiz report intro resolved user name: " + (userName ?? "<none>"));

        if (string.IsNullOrEmpty(userName))
        {
            _introText.SetLocalized("report.intro_no_name");
        }
        else
        {
            _introText.SetLocalized("report.intro", userName);
        }
    }

    private void Start()
    {
        _uiHolder.SetActive(false);
        _wellBeingReportText.SetUnlocalized("");
        _mentalHealthReportText.SetUnlocalized("");
        _resilienceReportText.SetUnlocalized("");
        // Chips start with no message and the good colour until a quiz is scored.
        SetChip(_wellBeingChipText, _wellBeingChipBackground, null, _goodColor);
        SetChip(_mentalHealthChipText, _mentalHealthChipBackground, null, _goodColor);
        SetChip(_resilienceChipText, _resilienceChipBackground, null, _goodColor);

        ApplyIntro();
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled component receives no quiz
        // events.
        _quizManager.OnQuizFinishedEvent += OnQuizFinished;

        if (_quizLoader != null)
        {
            _quizLoader.OnQuizLoaderFinishedEvent += OnQuizLoaderFinished;
        }
    }

    private void OnDisable()
    {
        if (_quizManager != null)
        {
            _quizManager.OnQuizFinishedEvent -= OnQuizFinished;
        }

        if (_quizLoader != null)
        {
            _quizLoader.OnQuizLoaderFinishedEvent -= OnQuizLoaderFinished;
        }

        // Disabling the component while the report is open re-enables the interactor and restores
        // the cursor.
        CloseReport();
    }

    private void OnQuizLoaderFinished()
    {
        // With nothing scored or no report UI, the scene advances right away.
        if (!_reportAvailable || _uiHolder == null)
        {
            Advance();
            return;
        }

        // Not awaited; ShowReportAsync catches its own exceptions and advances if showing fails.
        ShowReportAsync();
    }

    private async System.Threading.Tasks.Task ShowReportAsync()
    {
        try
        {
            // Waits one frame before hiding the screen and showing the report.
            await Awaitable.NextFrameAsync();

            if (_screen != null)
            {
                _screen.SetActive(false);
            }

            _uiHolder.SetActive(true);

            _reportOpen = true;
            SetInteractorEnabled(false);
            FreeCursor();
        }
        catch (System.Exception exception)
        {
            Debug.LogException(exception);
            Advance();
        }
    }

    public void OnContinuePressed()
    {
        CloseReport();
        Advance();
    }

    private void CloseReport()
    {
        // Only undoes state that ShowReportAsync set; without this check, OnDisable would restore
        // cursor values that were never saved.
        if (!_reportOpen)
        {
            return;
        }

        _reportOpen = false;
        SetInteractorEnabled(true);
        RestoreCursor();
    }

    private static void SetInteractorEnabled(bool value)
    {
        var interactor = PCInteractor.Instance;
        if (interactor != null)
        {
            interactor.enabled = value;
        }
    }

    private void FreeCursor()
    {
        _previousCursorLock = Cursor.lockState;
        _previousCursorVisible = Cursor.visible;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    private void RestoreCursor()
    {
        Cursor.lockState = _previousCursorLock;
        Cursor.visible = _previousCursorVisible;
    }

    private void Advance()
    {
        // Stops the next scene from loading twice, for example when Continue is pressed after an
        // automatic advance.
        if (_advanced)
        {
            return;
        }

        _advanced = true;
        StaticLevelSwitching.LoadNextScene();
    }

    private void OnQuizFinished(System.Collections.Generic.IReadOnlyList<FirebaseQuizResponseModel> firebaseQuizResponseModels, QuizQuestionsBundle quizQuestionsBundle)
    {
        // Bundles are compared by reference, and a bundle that matches none of the three is
        // ignored.
        if (quizQuestionsBundle == _wellBeingBundle)
        {
            OnWellBeingQuizFinished(firebaseQuizResponseModels);
        }
        else if (quizQuestionsBundle == _mentalHealthBundle)
        {
            OnMentalHealthQuizFinished(firebaseQuizResponseModels);
        }
        else if (quizQuestionsBundle == _resilienceBundle)
        {
            OnResilienceQuizFinished(firebaseQuizResponseModels);
        }
    }

    private static string GetLatestResponseForQuizWithId(System.Collections.Generic.IReadOnlyList<FirebaseQuizResponseModel> responses, string id)
    {
        // Scans from the end so the last answer for an id wins; null answers are skipped, and no
        // match gives an empty string.
        for (var i = responses.Count - 1; i >= 0; i--)
        {
            if (responses[i].QuestionId == id && responses[i].Answer != null)
            {
                return responses[i].Answer;
            }
        }

        return string.Empty;
    }

    private void OnWellBeingQuizFinished(System.Collections.Generic.IReadOnlyList<FirebaseQuizResponseModel> responses)
    {
        var total = 0;
        // Ids run from "Well-Being 1.1" up to the question count; each needs an answer that
        // int.Parse accepts, or it throws.
        for (var i = 1; i <= _wellBeingBundle.Questions.Length; i++)
        {
            var id = $"Well-Being 1.{i}";
            var answer = GetLatestResponseForQuizWithId(responses, id);
            total += int.Parse(answer);
        }
        // Example: five answers of 2 sum to 10, and 10 × 4 = 40, which is below 50, so the result
        // is below average with the caution colour.
        total *= 4;

        _reportAvailable = true;
        var isBelowAverage = total < 50;
        var message = new LocalizedMessage(isBelowAverage ? "report.below_average" : "report.above_average");
        _wellBeingReportText.SetLocalized("report.wellbeing", message);
        SetChip(_wellBeingChipText, _wellBeingChipBackground, message, isBelowAverage ? _cautionColor : _goodColor);
    }

    private void OnMentalHealthQuizFinished(System.Collections.Generic.IReadOnlyList<FirebaseQuizResponseModel> responses)
    {
        var total = 0;
        for (var i = 1; i <= _mentalHealthBundle.Questions.Length; i++)
        {
            var id = $"Mental-Health 1.{i}";
            var answer = GetLatestResponseForQuizWithId(responses, id);
            total += int.Parse(answer);
        }

        _reportAvailable = true;

        // Bands: 0–1 is low (good colour), 2–4 moderate (caution), 5–6 high and 7 or more very
        // high (both concern); a total of 5 gives high.
        var message = new LocalizedMessage(total <= 1 ? "report.low" : total <= 4 ? "report.moderate" : total <= 6 ? "report.high" : "report.very_high");
        var color = total <= 1 ? _goodColor : total <= 4 ? _cautionColor : _concernColor;
        _mentalHealthReportText.SetLocalized("report.mental_health", message);
        SetChip(_mentalHealthChipText, _mentalHealthChipBackground, message, color);
    }

    private void OnResilienceQuizFinished(System.Collections.Generic.IReadOnlyList<FirebaseQuizResponseModel> responses)
    {
        var total = 0;
        for (var i = 1; i <= _resilienceBundle.Questions.Length; i++)
        {
            var id = $"Resilience 1.{i}";
            var answer = GetLatestResponseForQuizWithId(responses, id);
            total += int.Parse(answer);
        }

        _reportAvailable = true;
        // Uses the raw sum: a total of 3 is below average (caution), and 4 or more is above
        // average (good).
        var isBelowAverage = total < 4;
        var message = new LocalizedMessage(isBelowAverage ? "report.below_average" : "report.above_average");
        _resilienceReportText.SetLocalized("report.resilience", message);
        SetChip(_resilienceChipText, _resilienceChipBackground, message, isBelowAverage ? _cautionColor : _goodColor);
    }
}
