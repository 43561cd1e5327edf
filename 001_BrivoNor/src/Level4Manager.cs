/*
 * Runs a timed round in which the player picks the one happy clip among clips of different people
 * placed on bench seats. Start hides the context hints, prepares one happy clip per task and
 * begins task 0. Each task fades the clips out, may add two more clip slots, assigns new clips and
 * seats, fades them in, then opens Solve. Solve scores the answer by speed, counts it, and then
 * either starts the next task or, after _tasksCount tasks, calls
 * SendDataToFirebaseAndLoadNextScene. The solve times feed the average that GetFirebaseLevelData
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using TranslationSupport;
using UnityEngine;

public class Level4Manager : BaseLevelManager
{
    private static Level4Manager _instance;
    
    [Header("References")]
    [SerializeField] private List<Level4Seats> _benches;
    [SerializeField] private EmotionClipsRepository _emotionClipsRepository;
    [SerializeField] private List<EmotionTask> _emotionTasks;
    
    [Header("Settings")]
    [SerializeField] private int _tasksCount = 20;
        
    private const string HAPPY_EMOTION_NAME = "Bucurie";

    private int _currentTaskIndex = 0;
    private float _currentTaskStartedTime;
    private bool _canSolve = false;
    
    /// <summary>
    /// One entry per answered task, in seconds from the end of fade-in to the answer.
    /// </summary>
    private List<float> _solutionTimes = new List<float>();
    
    /**
     * Generate a set up happy clips - this will help the player have as many happy videos as they have tasks in this level
     */
    private List<EmotionClip> _generatedHappyClips;
    private int _correctAnswers, _wrongAnswers;
    
    public static Level4Manager Instance
    {
        get
        {
            if (_instance == null)
            {
                return _instance = FindObjectOfType<Level4Manager>();
            }
        
            return _instance;
        }
    }

    private void Start()
    {
        // Disable the context hints.
        foreach (var emotionTask in _emotionTasks)
        {
            emotionTask.SetContextSpriteState(false);
        }
        
        // Start the level.
        GenerateHappyClips();
        BeginCurrentTask();
    }
    
    public void Solve(Emotion emotion)
    {
        // _canSolve is false from the start of BeginCurrentTask until fade-in completes, so clicks
        // made between tasks are ignored.
        if (!_canSolve) return;
        
        FinishCurrentTaskAndGoToNext(emotion.name == HAPPY_EMOTION_NAME);
    }

    private void FinishCurrentTaskAndGoToNext(bool isCorrectAnswer)
    {
        var solveTime = Time.time - _currentTaskStartedTime;
        _solutionTimes.Add(solveTime);
        
        AddScore(isCorrectAnswer, GetTaskScore(isCorrectAnswer), true);

        if (isCorrectAnswer)
        {
            _correctAnswers++;
        }
        else
        {
            _wrongAnswers++;
        }
        
        _currentTaskIndex += 1;

        // In the editor or a debug build, holding S while answering ends the level at once with
        // 999 correct answers and 999 extra points.
        if ((Application.isEditor || Debug.isDebugBuild) && Input.GetKey(KeyCode.S))
        {
            _currentTaskIndex = _tasksCount;
            _correctAnswers = 999;
            AddScore(true, 999, true);
        }
        
        if (_currentTaskIndex >= _tasksCount)
        {
            SendDataToFirebaseAndLoadNextScene();
        }
        else
        {
            BeginCurrentTask();
        }

    }

    [NaughtyAttributes.Button]
    private async void BeginCurrentTask()
    {
        try
        {
            _canSolve = false;
            
            // Fade the current emotion tasks out
            List<Task> emotionFadeOutTasks = new List<Task>();
            for(int i = 0; i < _emotionTasks.Count; i++)
            {
                _emotionTasks[i].ClearVideo();
                emotionFadeOutTasks.Add(_emotionTasks[i].FadeOut(_currentTaskIndex == 0));  
            }

            await Task.WhenAll(emotionFadeOutTasks);

            // Frees assets that nothing references any more before the new clips are assigned.
            await Resources.UnloadUnusedAssets();

            // At tasks 5, 10, 15 and so on, two more clip slots are cloned while there are fewer
            // slots than seats; with 3 slots, 20 tasks and enough seats this gives 5, 7 and then 9
            // slots.
            if (_currentTaskIndex%5 == 0 && _currentTaskIndex != 0 &&_emotionTasks.Count < GetAllSeats().Count)
            {
                SpawnEmotionTasks(2);
            }
            
            // Set up the new emotions and move them to new positions
            List<EmotionClip> generatedEmotions = GenerateRandomTaskEmotionsWithDifferentPeople(_emotionTasks.Count);
            List<Vector3> randomSeats = GetRandomSeats(_emotionTasks.Count);

            List<Task> emotionFadeInTasks = new List<Task>();
            
            for (int i = 0; i < _emotionTasks.Count; i++)
            {
                _emotionTasks[i].transform.position = randomSeats[i];
                _emotionTasks[i].AssignClipToVideoPlayer(generatedEmotions[i]);

                emotionFadeInTasks.Add(_emotionTasks[i].FadeIn(false));
            }
            
            await Task.WhenAll(emotionFadeInTasks);

            // The answer timer starts only after fade-in finishes, so fade time never counts
            // toward the score.
            _currentTaskStartedTime = Time.time;
            _canSolve = true;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            throw;
        }
    }

    protected override FirebaseLevelProgressModel GetFirebaseLevelData()
    {
        float totalSolveTime = 0;
        foreach (var solveTime in _solutionTimes) totalSolveTime += solveTime;

        // Divides by the planned task count, not by the number of recorded times; 20 tasks
        // totalling 80 s give 4 s.
        float averageSolveTime = totalSolveTime / _tasksCount;
        
        return new FirebaseLevelProgressModel(Score, averageSolveTime, _correctAnswers, _wrongAnswers, 0, 0);
    }
    
            
    private void GenerateHappyClips()
    {
        var happyClips = _emotionClipsRepository.GetEmotionClipsOfType(HAPPY_EMOTION_NAME);
        
        _generatedHappyClips = new List<EmotionClip>();
        
        // Appends whole shuffled copies until there are at least _tasksCount entries; 6 happy
        // clips and 20 tasks give four rounds and 24 entries, and task i uses entry i.
        while (_generatedHappyClips.Count < _tasksCount)
        {
            happyClips.Shuffle();
            _generatedHappyClips.AddRange(happyClips);
        }
    }

    private List<EmotionClip> GenerateRandomTaskEmotionsWithDifferentPeople(int count)
    {
        List<EmotionClip> generatedEmotions = new List<EmotionClip>();

        // The happy clip for this task is fixed by the task index, and only non-happy clips of
        // other characters are eligible.
        var happyClip = _generatedHappyClips[_currentTaskIndex];
        generatedEmotions.Add(happyClip);

        var allEmotionClipsExceptHappy = _emotionClipsRepository.GetEmotionClipsNotOfType(HAPPY_EMOTION_NAME);
        var possibleEmotionClips = new List<EmotionClip>();

        foreach (var clip in allEmotionClipsExceptHappy)
        {
            if (!clip.SameCharacter(happyClip))
            {
                possibleEmotionClips.Add(clip);
            }
        }

        // Each pick removes every clip of the picked character, so all count clips show different
        // people; this needs at least count - 1 other characters among the non-happy clips.
        while (generatedEmotions.Count != count)
        {
            var randomIndex = UnityEngine.Random.Range(0, possibleEmotionClips.Count);
            var randomClip = possibleEmotionClips[randomIndex];

            generatedEmotions.Add(randomClip);
                
            // Delete all possible choices for that character.
            foreach (var possibleClip in new List<EmotionClip>(possibleEmotionClips))
            {
                if (possibleClip.SameCharacter(randomClip))
                {
                    possibleEmotionClips.Remove(possibleClip);
                }
            }
        }
        
        // Shuffle the list so the happy clip is not always first
        generatedEmotions.Shuffle();
        
        return generatedEmotions;
    }

    private void SpawnEmotionTasks(int count)
    {
        for (int i = 0; i < count; i++)
        {
            _emotionTasks.Add(GameObject.Instantiate(_emotionTasks[0], _emotionTasks[0].transform.parent));
        }
    }

    private int GetTaskScore(bool correct)
    {
        float solveTime = Time.time - _currentTaskStartedTime;
        // Example: a correct answer after 5.7 s leaves 3.7 after the 2 s grace, truncated to 3, so
        // it scores 20 + 17 = 37. Answers within 2 s score 40, answers after 22 s score 20, and a
        // wrong answer scores -20.
        solveTime -= 2.0f;
        solveTime = Mathf.Max(0, solveTime);
        
        return correct ? 20 + Mathf.Max(20 - (int)solveTime, 0) : -20;
    }
    
    private List<Vector3> GetAllSeats()
    {
        List<Vector3> allSeats = new List<Vector3>();

        foreach (var bench in _benches)
        {
            allSeats.AddRange(bench.GetSeats());
        }
        
        return allSeats;
    }
    
    private List<Vector3> GetRandomSeats(int numberOfSeats)
    {
        List<Vector3> allSeats = GetAllSeats();
        // After shuffling, the first Count - numberOfSeats seats are dropped; 12 seats and 5 slots
        // remove 7 and leave 5 random seats.
        allSeats.Shuffle();

        var seatsToRemove = allSeats.Count - numberOfSeats;
        for (int i = 0; i < seatsToRemove; i++)
        {
            allSeats.RemoveAt(0);
        }
        
        return allSeats;
    }
}
