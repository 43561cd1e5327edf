/*
 * Runs one question bundle as a quiz that shows one QuizElement at a time. LoadQuiz raises
 * OnQuizLoadedEvent and replaces the old elements with one hidden element per question, each
 * prefilled with an earlier backend response where the question names one, then shows the first.
 * NextQuestion moves forward only when the current element reports no error, PreviousQuestion
 * moves back without a check, and Update sets the previous, next and finish buttons to match the
 * index. FinishQuiz checks every element, sends each answer to BackendManager and raises
 * OnQuizFinishedEvent with the answers and the bundle.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using TranslationSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuizManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject _ui;
    [SerializeField] private Transform _quizElementsHolder;
    [SerializeField] private GameObject _quizElementPrefab;
    [SerializeField] private GameObject _previousButton;
    [SerializeField] private GameObject _nextButton;
    [SerializeField] private TMPro.TMP_Text _headingText;
    [SerializeField] private TMPro.TMP_Text _errorText;
    [SerializeField] private GameObject _finishQuizButton;

    [Header("Settings")]
    [SerializeField] private bool _hideOnLoad;

    /// <summary>
    /// Holds the elements in question order; _currentQuestionIndex indexes into this list.
    /// </summary>
    private List<QuizElement> _quizElements = new List<QuizElement>();

    private int _currentQuestionIndex;

    public delegate void OnQuizEventHandler(QuizQuestionsBundle quizQuestionsBundle);

    public event OnQuizEventHandler OnQuizLoadedEvent;
    public event Action<IReadOnlyList<FirebaseQuizResponseModel>, QuizQuestionsBundle> OnQuizFinishedEvent;

    private QuizQuestionsBundle _currentQuizQuestionsBundle;

    private void Start()
    {
        if(_hideOnLoad)
        {
            _ui.SetActive(false);
        }
        _errorText.SetUnlocalized("");
    }

    public void LoadQuiz(QuizQuestionsBundle questionsBundle)
    {
        // Raised before the bundle is stored and before any elements are built.
        OnQuizLoadedEvent?.Invoke(questionsBundle);
        _currentQuizQuestionsBundle = questionsBundle;

        _ui.SetActive(true);
        var questions = questionsBundle.Questions;

        // Clears the list and destroys the old children, so elements from an earlier quiz can't be
        // shown or submitted.
        _quizElements.Clear();

        foreach (Transform child in _quizElementsHolder)
        {
            Destroy(child.gameObject);
        }

        // An empty Heading clears the text; otherwise the text shown comes from HeadingKey, not
        // from Heading itself.
        if(string.IsNullOrEmpty(questionsBundle.Heading))
        {
            _headingText.SetUnlocalized("");
        }
        else
        {
            _headingText.SetLocalized(questionsBundle.HeadingKey);
        }


        for(var i = 0; i < questions.Length; i++)
        {
            var question = questions[i];
            var newQuizElement = Instantiate(_quizElementPrefab, _quizElementsHolder).GetComponent<QuizElement>();

            string latestResponseForQuizWithId = string.Empty;
            // Any exception from the backend lookup is discarded, and the element then gets an
            // empty previous response.
            try
            {
                latestResponseForQuizWithId = BackendManager.Instance.GetLatestResponseForQuizWithId(question.ResponseFromQuestionId);
            }
            catch 
            {
                
            }
            
            // Question numbers start at 1; the last argument tells the element whether the bundle
            // has no heading.
            newQuizElement.Initialize(question, i + 1, questions.Length, latestResponseForQuizWithId, string.IsNullOrEmpty(questionsBundle.Heading));
            // Every element starts hidden, and DisplayCurrentQuestion then activates only the one
            // at index 0.
            newQuizElement.gameObject.SetActive(false);
            _quizElements.Add(newQuizElement);
        }

        
        _currentQuestionIndex = 0;
        DisplayCurrentQuestion();
    }

    private void DisplayCurrentQuestion()
    {
        for (int i = 0; i < _quizElements.Count; i++)
        {
            _quizElements[i].gameObject.SetActive(i == _currentQuestionIndex);
        }
    }

    public void NextQuestion()
    {
        // In the editor or a debug build, holding S skips validation and raises
        // OnQuizFinishedEvent with a null response list and a null bundle.
        if (Application.isEditor || Debug.isDebugBuild)
        {
            if (Input.GetKey(KeyCode.S))
            {
                OnQuizFinishedEvent?.Invoke(null, null);
                return;
            }
        }
        // A non-null error message stops the move and is shown instead.
        if (_quizElements[_currentQuestionIndex].GetErrorMessage() is { } errorMessage)
        {
            _errorText.SetLocalized(errorMessage);
            return;
        }
        Debug.Log("Next Question");
        _errorText.SetUnlocalized(string.Empty);
        _currentQuestionIndex++;
        // Moving past the last question wraps back to 0, although Update hides the next button
        // there.
        if (_currentQuestionIndex >= _quizElements.Count)
        {
            _currentQuestionIndex = 0;
        }
        DisplayCurrentQuestion();
    }

    public void PreviousQuestion()
    {
        Debug.Log("Previous Question");
        _errorText.SetUnlocalized(string.Empty);
        _currentQuestionIndex--;
        // Moving back from the first question wraps to the last one.
        if (_currentQuestionIndex < 0)
        {
            _currentQuestionIndex = _quizElements.Count - 1;
        }
        DisplayCurrentQuestion();
    }

    public void Update()
    {
        // With a single question both arrows stay hidden and finish shows; with no questions,
        // Count − 1 is −1, so next and finish are both hidden.
        _previousButton.SetActive(_currentQuestionIndex > 0);
        _nextButton.SetActive(_currentQuestionIndex < _quizElements.Count - 1);
        _finishQuizButton.SetActive(_currentQuestionIndex == _quizElements.Count - 1);
    }

    public void FinishQuiz()
    {
        if (Application.isEditor || Debug.isDebugBuild)
        {
            if (Input.GetKey(KeyCode.S))
            {
                OnQuizFinishedEvent?.Invoke(null, null);
                return;
            }
        }

        // Stops at the first invalid element, shows its error and jumps to that question, so
        // nothing is sent unless every element passes.
        for (int i = 0; i < _quizElements.Count; i++)
        {
            if (_quizElements[i].GetErrorMessage() is { } errorMessage)
            {
                _errorText.SetLocalized(errorMessage);
                _currentQuestionIndex = i;
                DisplayCurrentQuestion();
                return;
            }
        }

        var firebaseQuizResponseModels = new List<FirebaseQuizResponseModel>();

        foreach (var quizElement in _quizElements)
        {
            var questionId = quizElement.GetQuestionId();

            // Commas in the question and answer text are replaced with a look-alike character
            // before sending.
            var question = quizElement.GetQuestion().Replace(',', '٬');
            var givenAnswer = quizElement.GetGivenAnswer().Replace(',', '٬');

            var firebaseQuizResponseModel = new FirebaseQuizResponseModel
            {
                Question = question, Answer = givenAnswer, QuestionId = questionId, Time = DateTime.Now, Platform = Utils.GetPlatformName(),
                ClientVersion = Application.version
            };
            firebaseQuizResponseModels.Add(firebaseQuizResponseModel);

            // Each response is sent as soon as it is built, tagged with the current level session
            // id.
            BackendManager.Instance.AddQuizResponse(firebaseQuizResponseModel, StaticLevelSwitching.LevelSessionId);
        }

        _errorText.SetUnlocalized("");

        // The UI is hidden before listeners run, so a listener is free to show it again.
        _ui.SetActive(false);
        OnQuizFinishedEvent?.Invoke(firebaseQuizResponseModels, _currentQuizQuestionsBundle);
    }
}
