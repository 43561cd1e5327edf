/*
 * Base for level managers. It keeps a running score that subclasses change through AddScore. It
 * also ends a level by sending the subclass's progress model to the backend, then either loading
 * the next scene or jumping to the feedback room.
 */
using System;
using Firebase;
using UnityEngine;

public abstract class BaseLevelManager : MonoBehaviour
{
    public event Action<int, int> ScoreChanged;

    private int _score;
    private bool _loadingScene;

    protected abstract FirebaseLevelProgressModel GetFirebaseLevelData();

    protected void AddScore(bool correct, int taskScore, bool playSound = true)
    {
        int oldScore = _score;

        _score += taskScore;
        // The clamp keeps the total from going below zero when a task scores negatively.
        _score = Mathf.Clamp(_score, 0, int.MaxValue);

        // Listeners receive the old and new totals; for example, 10 and then 7 after a task worth
        // -3.
        ScoreChanged?.Invoke(oldScore, _score);
    }

    protected void SendDataToFirebaseAndLoadNextScene()
    {
        // Avoid double calls.
        if (_loadingScene) return;
        _loadingScene = true;

        FirebaseLevelProgressModel model = GetFirebaseLevelData();

        BackendManager.Instance.AddLevelProgress(model, StaticLevelSwitching.LevelSessionId);

        FeedbackManager.LastLevelProgress = model;

        // In Normal mode the level always continues. In any other mode it continues only when
        // IsHalfOfThisLevelDone is true; otherwise the feedback room is loaded with the
        // failed-level flag set.
        if (SettingsManager.GameMode == EGameMode.Normal /* If we are running on Normal Mode ignore the check below */
            || BackendManager.Instance.IsHalfOfThisLevelDone(model) /* If we are in speedrun/challenge mode, check if user not failed */)
        {
            Debug.Log("Load Next");
            StaticLevelSwitching.LoadNextScene();
        }
        else
        {
            Debug.Log("Skip to Feedback");
            FeedbackManager.IsForceLoadedFromFailedLevel = true;
            StaticLevelSwitching.SkipToFeedbackRoom();
        }
    }

    protected int Score => _score;
}
