/*
 * Runs a level made of emotion tasks played one after another. Start picks a target emotion for
 * each task, gives each task a video clip, hides all tasks and begins the first. Each answer goes
 * through FinishCurrentTaskAndGoToNext, which records time, counts and score, advances
 * _currentTaskIndex and, after the last task, sends level data and loads the next scene.
 * _currentTaskIndex indexes both emotionTasks and _chosenEmotions, so the two lists must stay
 * aligned.
 */
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;
using Random = UnityEngine.Random;

public class Level1Manager : BaseLevelManager
{
    
    #region Members

    private static Level1Manager _instance;
    [SerializeField] [Header("References")] private LevelInitializer _levelIdentifier;
    
    public EmotionClipsRepository emotionClipsRepository;
    public EmotionsRepository emotionsRepository;
    
    /// <summary>
    /// NaughtyAttributes shows this field in the inspector only when Sublevel is SubLevel3.
    /// </summary>
    [ShowIf(nameof(Sublevel), ESubLevelCode.SubLevel3)]
    public EmotionPair[] emotionPairs;

    [SerializeField] private List<EmotionTask> emotionTasks;
    /// <summary>
    /// Bounds for how many SubLevel1 tasks get neutral clips; both ends can be drawn, because the
    /// Random.Range call adds 1 to the upper one.
    /// </summary>
    [SerializeField] [MinMaxSlider(0, 10)] private Vector2Int _enforcedEmotionsRange;
    private float _currentTaskStartedTime;
    private int _currentTaskIndex;

    /// <summary>
    /// Target emotion for each task, read by task position.
    /// </summary>
    private List<Emotion> _chosenEmotions;
    private int _correctAnswers;
    private int _wrongAnswers;

    private List<float> _solutionTimes = new List<float>();

    #endregion
    
    
    #region Properties

    /// <summary>
    /// Cached on first use; Unity's overloaded == treats a destroyed instance as null, so it is
    /// searched for again.
    /// </summary>
    public static Level1Manager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Level1Manager>();
            }

            return _instance;
        }
    }

    #endregion
    
    
    #region Built-in methods

    private void Start()
    {
        // Must run before AssignEmotionClipsToTasks, which reads _chosenEmotions by task index.
        _chosenEmotions = GenerateRandomEmotionList();
        
        AssignEmotionClipsToTasks();
        
        DisableAllTasks();
        _currentTaskStartedTime = Time.time;
        CurrentTask.BeginTask();

    }

    
    public void DisableAllTasks()
    {
        emotionTasks.ForEach(task => task.gameObject.SetActive(false));
    }

    /// <summary>
    /// The answered task is solved and timed before the index moves on; scoring uses the old start
    /// time, which is reset only when the next task begins.
    /// </summary>
    public void FinishCurrentTaskAndGoToNext(bool isCorrectAnswer)
    {
        CurrentTask.SolveTask(isCorrectAnswer);
        _solutionTimes.Add(Time.time - _currentTaskStartedTime);
        _currentTaskIndex++;

        if (isCorrectAnswer)
        {
            _correctAnswers++;
        }
        else
        {
            _wrongAnswers++;
        }
        
        AddScore(isCorrectAnswer, GetTaskScore(isCorrectAnswer), true);
        
        // The index has already moved past the answered task, so equality means every task is
        // done; returning here begins no task, and CurrentTask stays on the last one.
        if (_currentTaskIndex == emotionTasks.Count)
        {
            SendDataToFirebaseAndLoadNextScene();
            return;
        }
        
        CurrentTask.BeginTask();
        _currentTaskStartedTime = Time.time;
    }
    
    
    /// <summary>
    /// Correct answers earn 20 plus a speed bonus of up to 20, and wrong ones cost 20. The first 2
    /// seconds are free: answered after 5 s gives timeTaken = 3, so 20 + 17 = 37; any answer after 22 s or
    /// more earns just 20.
    /// </summary>
    private int GetTaskScore(bool correct)
    {
        var timeTaken = (Time.time - _currentTaskStartedTime);
        //we substract some time to allow user to prepare
        timeTaken -= 2;
        timeTaken = Mathf.Max(0, timeTaken);
        
        if(correct)
            return 20 + Mathf.Max(20 - (int)timeTaken, 0);
        else
            return - 20;
    }

    protected override Firebase.FirebaseLevelProgressModel GetFirebaseLevelData()
    {
        float solutionTime = 0;
        foreach (var time in _solutionTimes)
        {
            solutionTime += time;
        }

        // Divides by the task count, not by the number of recorded times; the two agree once every
        // task is answered, and zero tasks give NaN.
        float averageSolutionTime = solutionTime / emotionTasks.Count;

        return new Firebase.FirebaseLevelProgressModel(Score, averageSolutionTime, _correctAnswers, _wrongAnswers, 0, 0);
    }

    #endregion

    #region Custom methods

    
    /// <summary>
    /// Clamped so it stays valid after the last answer: with 5 tasks an index of 5 still returns
    /// task 4.
    /// </summary>
    public EmotionTask CurrentTask => emotionTasks[Mathf.Min(_currentTaskIndex, emotionTasks.Count - 1)];

    public Emotion CurrentChosenEmotion => _chosenEmotions[_currentTaskIndex];

    /// <summary>
    /// Falls back to None when no LevelInitializer is assigned.
    /// </summary>
    public ESubLevelCode Sublevel => _levelIdentifier ? _levelIdentifier.Sublevel : ESubLevelCode.None;

    public bool IsLastTask()
    {
        return _currentTaskIndex == emotionTasks.Count - 1;
    }
    
    public List<Emotion> GetAllEmotions()
    {
        return emotionsRepository.GetEmotions();
    }
    
    private List<Emotion> GenerateRandomEmotionList()
    {
        List<Emotion> emotions = emotionsRepository.GetEmotions();

        // The neutral emotion is left out of the targets; SubLevel1 adds neutral tasks through
        // clip assignment instead.
        Emotion neutralEmotion = emotionsRepository.GetEmotion("Neutru");

        if (emotions.Contains(neutralEmotion))
        {
            emotions.Remove(neutralEmotion);
        }

        //shuffle...
        List<Emotion> randomEmotions = new();

        // Whole shuffled copies are appended until there are enough: with 6 emotions and 8 tasks
        // the list holds 12 and only the first 8 are used, so no emotion repeats before each has
        // appeared once.
        while (randomEmotions.Count < emotionTasks.Count)
        {
            emotions.Shuffle();
            randomEmotions.AddRange(emotions);
        }
        
        return randomEmotions;
    }

    /// <summary>
    /// Builds one task's answer choices: enforced emotions first, then baseEmotion if not already
    /// there, then the head of a shuffled pool until count is reached, with a final shuffle. For
    /// count 4, enforced [A] and base B the result is A, B and two random others. count must not
    /// exceed the distinct emotions available, or list[0] runs past the emptied pool.
    /// </summary>
    public List<Emotion> GenerateRandomTaskEmotions(Emotion baseEmotion, List<Emotion> enforcedEmotions, int count)
    {
        List<Emotion> list = GetAllEmotions();
        list.Shuffle();
        
        List<Emotion> taskEmotions = new();

        foreach (Emotion emotion in enforcedEmotions)
        {
            taskEmotions.Add(emotion);
            list.Remove(emotion);
        }
        
        if (!taskEmotions.Contains(baseEmotion))
        {
            taskEmotions.Add(baseEmotion);
            list.Remove(baseEmotion);
        }
        
        while (taskEmotions.Count < count)
        {
            
            // Enforced emotions are already in the choices, so a copy left in the pool is dropped
            // without being added.
            if(!enforcedEmotions.Contains(list[0]))
                taskEmotions.Add(list[0]);

            list.RemoveAt(0);

        }

        taskEmotions.Shuffle();
        
        return taskEmotions;
    }
    
      [Button]
    public void GrabEmotionTasksFromScene()
    {
        // Only direct children of the first child are scanned, and their sibling order becomes the
        // task order; children without an EmotionTask are skipped.
        Transform baseLevelContainerTransform = transform.GetChild(0);
        emotionTasks.Clear();
        for (int i = 0; i < baseLevelContainerTransform.childCount; i++)
        {
            EmotionTask emotionTask = baseLevelContainerTransform.GetChild(i).gameObject.GetComponent<EmotionTask>();

            if (emotionTask)
            {
                emotionTasks.Add(emotionTask);
            }
        }
    }
    
    [Button]
    public void AssignEmotionClipsToTasks()
    {
        if (emotionTasks.Count > emotionClipsRepository.emotionClips.Count)
        {
            Debug.LogError("More tasks than clips in repository! Looping from start...");
        }

        if (_levelIdentifier.Sublevel == ESubLevelCode.SubLevel1)
        {
            List<EmotionClip> neutralClips = emotionClipsRepository.GetEmotionClipsOfType("Neutru");

            neutralClips.Shuffle();
            
            // For a range of (1,3) count is 1, 2 or 3.
            int count = Random.Range(_enforcedEmotionsRange.x, _enforcedEmotionsRange.y+1);

            List<int> indexes = new List<int>();
            for (int i = 0; i < count; i++)
            {
                var index = Random.Range(0, emotionTasks.Count);
                // Draws again until the index is unused, so the indexes are distinct; count must
                // not exceed the task count or this loop never ends.
                while (indexes.Contains(index))
                {
                    index = Random.Range(0, emotionTasks.Count);
                }
                indexes.Add(index);
            }


            List<EmotionClip> usedClips = new List<EmotionClip>();
            
            for (int i = 0; i < emotionTasks.Count; i++)
            {
                if (indexes.Contains(i))
                {
                    // Neutral tasks take clips in turn from the shuffled neutral list, which
                    // therefore needs at least count clips; the chosen emotion at this index is
                    // not used.
                    emotionTasks[i].AssignClipToVideoPlayer(neutralClips[0]);
                    neutralClips.RemoveAt(0);
                    continue;
                }

                List<EmotionClip> possibleClips = emotionClipsRepository.GetEmotionClipsOfType(_chosenEmotions[i].emotionName);

                // Clips already given to earlier tasks are removed so the same clip is not shown
                // twice; once every clip of the type is used, they are all offered again.
                foreach (var clip in usedClips)
                {
                    if(possibleClips.Contains(clip))
                        possibleClips.Remove(clip);
                }
                if (possibleClips.Count == 0)
                    possibleClips = emotionClipsRepository.GetEmotionClipsOfType(_chosenEmotions[i].emotionName);
                
                int randomIndex = Random.Range(0, possibleClips.Count);

                EmotionClip chosenClip = possibleClips[randomIndex];
                usedClips.Add(chosenClip);
                
                emotionTasks[i].AssignClipToVideoPlayer(chosenClip);
            }

            return;
        }

        {
            // Every other sublevel gives each task a clip of its chosen emotion and avoids repeats
            // in the same way.
            List<EmotionClip> usedClips = new List<EmotionClip>();
            for (int i = 0; i < emotionTasks.Count; i++)
            {
                List<EmotionClip> possibleClips = emotionClipsRepository.GetEmotionClipsOfType(_chosenEmotions[i].emotionName);
                
                //remove used already   
                
                foreach (var clip in usedClips)
                {
                    if(possibleClips.Contains(clip))
                        possibleClips.Remove(clip);
                }
                if (possibleClips.Count == 0)
                    possibleClips = emotionClipsRepository.GetEmotionClipsOfType(_chosenEmotions[i].emotionName);
                
                int randomIndex = Random.Range(0, possibleClips.Count);

                EmotionClip chosenClip = possibleClips[randomIndex];
                usedClips.Add(chosenClip);
            
                emotionTasks[i].AssignClipToVideoPlayer(chosenClip);

            }
        }
       

    }

    /// <summary>
    /// Draws lines linking the tasks in list order in the editor; the empty catch drops any error,
    /// such as from a missing entry, so drawing never throws.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        try
        {
            if(emotionTasks != null) 
                for (int i = 0; i < emotionTasks.Count - 1; i++)
                {
                    Gizmos.DrawLine(emotionTasks[i].transform.position, emotionTasks[i + 1].transform.position);
                }
        }
        catch
        {
            
        }

    }
    
    #endregion

   
}
