/*
 * Runs a timed dandelion breathing task. After an initial delay it enables the task manager, then
 * each frame while the task is started it adds a score from the outline difference and checks
 * whether the full task time has elapsed. On finishing it disables the task and reports through
 * the base class, whose Firebase data rates the score against the task duration.
 */
using System;
using System.Collections;
using Firebase;
using UnityEngine;

public class Level2DandelionManager : BaseLevelManager
{
    [Header("Settings")]
    [SerializeField] private float _initialStartDelay = 3;
    [SerializeField] private float _breathCycles = 15;
    [SerializeField] private float _addScoreDelay = 1;

    [Header("References")]
    [SerializeField] private DandelionTaskManager _dandelionTaskManager;
    [SerializeField] private Vector2 _scoreRemap;
    
    private float _currentTaskTime;
    private float _addScoreTime;
    
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(_initialStartDelay);
        _dandelionTaskManager.Enable();
    }

    private void Update()
    {
        UpdateScore();
        CheckForTaskFinished();
    }

    private void UpdateScore()
    {
        if (!_dandelionTaskManager.IsStarted)
            return;
        
        _addScoreTime += Time.deltaTime;
        if (_addScoreTime > _addScoreDelay)
        {
            // The difference is passed with source bounds 1 then 0 and target bounds _scoreRemap.x
            // then _scoreRemap.y, and the int cast truncates the float result toward zero.
            int addScore = (int)Extension.Remap(
                _dandelionTaskManager.GetOutlineDifference(),
                1, 0,
                _scoreRemap.x, _scoreRemap.y);
            AddScore(addScore > 0, addScore, false);
            _addScoreTime = 0;
        }
    }

    private void CheckForTaskFinished()
    {
        if (!_dandelionTaskManager.IsStarted)
            return;
        
        _currentTaskTime += Time.deltaTime;
        if (((Application.isEditor || Debug.isDebugBuild) && Input.GetKeyDown(KeyCode.S))
            || _currentTaskTime >= TaskDuration)
        {
            _dandelionTaskManager.Disable();
            SendDataToFirebaseAndLoadNextScene();
        }
    }

    protected override FirebaseLevelProgressModel GetFirebaseLevelData()
    {
        int score = Score;
        // Exactly one of the two flags is 1. For example, a 150 s task needs a score of at least
        // 750 for five stars.
        int is5Stars = Convert.ToInt32(score >= TaskDuration * 5);
        int is4Stars = Convert.ToInt32(score < TaskDuration * 5);
        
        return new FirebaseLevelProgressModel(score, TaskDuration, is5Stars, is4Stars, 0, 0);
    }

    private float TaskDuration
    { 
        // Seconds per breath times the cycle count: grow 4 + idle 2 + shrink 4 over 15 cycles
        // gives 150.
        get => (_dandelionTaskManager.GrowTime + _dandelionTaskManager.IdleTime
                              + _dandelionTaskManager.ShrinkTime) * _breathCycles;
    }
}
