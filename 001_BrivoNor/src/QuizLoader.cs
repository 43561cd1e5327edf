/*
 * Runs the bundles of the scene's QuizGroup one after another through QuizManager. Start validates
 * the group and loads the first bundle, each finished quiz loads the next, and after the last one
 * the finished event is raised once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuizLoader : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private QuizManager _quizManager;

    private QuizGroup _currentQuizGroup;
    private int _currentQuizBundleIndex;
    private bool _quizLoaderFinished;

    public event Action OnQuizLoaderFinishedEvent;

    private void Start()
    {
        _currentQuizGroup = StaticLevelSwitching.GetArgument<QuizGroup>();
        if (_currentQuizGroup == null ||
            _currentQuizGroup.QuizQuestionsBundles == null ||
            _currentQuizGroup.QuizQuestionsBundles.Length == 0 ||
            Array.Exists(_currentQuizGroup.QuizQuestionsBundles, bundle => bundle == null))
        {
            Debug.LogError("QuizLoader requires a QuizGroup argument with non-null quiz bundles on the current LevelScene.", this);
            // Disabling also unsubscribes in OnDisable, so QuizManager's finish events are then
            // ignored.
            enabled = false;
            return;
        }

        // Starting at -1 lets the pre-increment in LoadNextQuizBundle load index 0.
        _currentQuizBundleIndex = -1;
        LoadNextQuizBundle();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so this subscription is in place before the first LoadQuiz.
        _quizManager.OnQuizFinishedEvent += OnQuizFinished;
    }

    private void OnDisable()
    {
        if (_quizManager != null)
        {
            _quizManager.OnQuizFinishedEvent -= OnQuizFinished;
        }
    }

    private void LoadNextQuizBundle()
    {
        _currentQuizBundleIndex++;

        _quizManager.LoadQuiz(_currentQuizGroup.QuizQuestionsBundles[_currentQuizBundleIndex]);   
    }

    private void OnQuizFinished(IReadOnlyList<FirebaseQuizResponseModel> responses, QuizQuestionsBundle quizQuestionsBundle)
    {
        // A null bundle or having reached the last index ends the sequence; e.g. with 3 bundles,
        // finishing index 2 gives 3 >= 3.
        if (quizQuestionsBundle == null ||
            _currentQuizBundleIndex + 1 >= _currentQuizGroup.QuizQuestionsBundles.Length)
        {
            if (!_quizLoaderFinished)
            {
                _quizLoaderFinished = true;
                OnQuizLoaderFinishedEvent?.Invoke();
                return;
            }

            return;
        }

        LoadNextQuizBundle();
    }
}
