/*
 * Runs the level's chain of emotion tasks. Start gives each task a clip, a thought, a matching
 * functional clip and a functional thought, hides every task and begins the first. With a mouse, a
 * Level3SolverButton is dragged onto a drop zone; in XR it solves at once. Either way it calls
 * back into SolveCurrentTask, which judges the answer by sublevel and starts a coroutine that
 * scores it, plays the functional clip after a correct answer and moves on to the next task. After
 * the last task SendDataToFirebaseAndLoadNextScene is called.
 */
#region

using System.Collections;
using System.Collections.Generic;
using Firebase;
using NaughtyAttributes;
using UnityEngine;

#endregion

public class Level3Manager : BaseLevelManager
{
	/// <summary>
	/// Sublevel1 judges answers by the task's emotion, plays no thought audio and is the only one
	/// that shows the help panel at start. Sublevel2 and Sublevel3 require the exact character of
	/// the chosen thought and play its audio line. Sublevel3 also hides the antagonizer.
	/// </summary>
	public enum Sublevel
	{
		Sublevel1,
		Sublevel2,
		Sublevel3,
	}

	/// <summary>
	/// Filled lazily by Instance, which falls back to FindObjectOfType whenever the cached
	/// reference is null or the object has been destroyed.
	/// </summary>
	private static Level3Manager      _instance;
	[SerializeField] [BoxGroup("References")] public  Sublevel                   sublevel;
	/// <summary>
	/// Searched for the functional counterpart of each drawn clip, matched by emotion, character
	/// type and character id.
	/// </summary>
	[SerializeField] [BoxGroup("References")] private EmotionClipsRepository     _allEmotionClipsRepository;
	/// <summary>
	/// Source of the clips drawn for tasks, filtered by antagonizer.
	/// </summary>
	[SerializeField] [BoxGroup("References")] private EmotionClipsRepository     emotionClipsRepository;
	[SerializeField] [BoxGroup("References")] private EmotionsRepository         emotionsRepository;

	[SerializeField] [BoxGroup("References")]
	private UnityEngine.UI.Image _currentlySelectedSolverGhostImage;

	[SerializeField] [BoxGroup("References")]
	private UnityEngine.UI.Image _dropZoneImage;

	[SerializeField] [BoxGroup("Editor")] private EmotionTask emotionTaskPrefab;

	[SerializeField]
	[BoxGroup("References")]
	private List<EmotionTask> emotionTasks = new();

	[SerializeField] private Animator _helpPanelAnimator;

	/// <summary>
	/// Position in emotionTasks. It equals emotionTasks.Count once every task is done, and
	/// IsValidCurrentTaskIndex then blocks further input.
	/// </summary>
	[SerializeField] [BoxGroup("Info")] [ReadOnly]
	private int currentTaskIndex;

	/// <summary>
	/// The list indexer throws when currentTaskIndex is out of range, so it is only read while a
	/// task is active.
	/// </summary>
	private EmotionTask               _currentTask => emotionTasks[currentTaskIndex];
	private float                     _currentTaskStartedTime;
	/// <summary>
	/// The three lists are parallel and indexed by task position. Start sizes them with nulls so
	/// that AssignEmotionClipsToTasks can write by index.
	/// </summary>
	private List<CharacterThought>    _chosenThoughts;
	private List<EmotionClip>         _chosenFunctionalClips;
	private List<CharacterThought>    _chosenFunctionalThoughts;
	/// <summary>
	/// Goes up on each wrong answer and back to 0 on a correct one. At 3 the help panel pops up
	/// again.
	/// </summary>
	private int                       _nrConsecutiveWrongAnswers;
	private bool                      _isPointerInsideDropZone;
	private Level3SolverButton        _currentlySelectedSolverButton;
	private int                       _correctAnswers;
	private int                       _wrongAnswers;
	private bool                      _allowSolving;
	/// <summary>
	/// Raw seconds from a task's start to its answer, with no delay subtracted, summed for the
	/// average sent with the level data.
	/// </summary>
	private List<float>               _solutionTimes = new();

	/// <summary>
	/// Grace time taken off the elapsed time before the speed bonus counts down.
	/// </summary>
	private const float DEFAULT_AUDIO_LINE_DISABLE_SOLVING_DELAY            = 2.0f;
	/// <summary>
	/// Wait after a correct answer when there is no functional thought audio to time it.
	/// </summary>
	private const float DEFAULT_FUNCTIONAL_AUDIO_LINE_DISABLE_SOLVING_DELAY = 4.0f;
	public static Level3Manager Instance => _instance != null ? _instance : _instance = FindObjectOfType<Level3Manager>();

	/// <summary>
	/// The lists must be sized before AssignEmotionClipsToTasks fills them, and every task is
	/// hidden before the first one begins. Solving is enabled last.
	/// </summary>
	private void Start()
	{
		_helpPanelAnimator.gameObject.SetActive(sublevel == Sublevel.Sublevel1);
		_helpPanelAnimator.Play("Pop");
		_chosenThoughts           = new List<CharacterThought>(new CharacterThought[emotionTasks.Count]);
		_chosenFunctionalClips    = new List<EmotionClip>(new EmotionClip[emotionTasks.Count]);
		_chosenFunctionalThoughts = new List<CharacterThought>(new CharacterThought[emotionTasks.Count]);
		AssignEmotionClipsToTasks();
		DisableAllTasks();
		BeginCurrentTask();
		_allowSolving = true;
	}

	private void Update()
	{
		if (!IsValidCurrentTaskIndex())
			return;
		// Debug-only skip: pressing S stops running coroutines, marks every task done, adds a
		// score of 999 and sends the data. From the next frame the index check above makes Update
		// return early.
		if (Application.isEditor || Debug.isDebugBuild)
		{
			if (Input.GetKeyDown(KeyCode.S))
			{
				StopAllCoroutines();
				_allowSolving     = false;
				currentTaskIndex  = emotionTasks.Count;
				_correctAnswers   = 999;
				AddScore(true, 999, true);
				SendDataToFirebaseAndLoadNextScene();
				return;
			}
		}

		// The release is handled before the ghost preview is refreshed, so a drop clears the
		// selection and the ghost hides in the same frame.
		HandleSolverRelease();
		UpdateCurrentSolverGhostPreview();
	}

	private void BeginCurrentTask()
	{
		// Stops the previous task's thought and functional thought by sound name, so they do not
		// play over the new task.
		if (currentTaskIndex > 0)
		{
			if (_chosenThoughts[currentTaskIndex - 1] != null)
				SoundManager.Instance.InterruptSound(_chosenThoughts[currentTaskIndex - 1].name);
			if (_chosenFunctionalThoughts[currentTaskIndex - 1] != null)
				SoundManager.Instance.InterruptSound(_chosenFunctionalThoughts[currentTaskIndex - 1].name);
		}

		_currentTask.BeginTask();
		// The shown antagonizer is forced to the one the chosen thought was picked for.
		if (sublevel != Sublevel.Sublevel3)
			_currentTask.ForceAntagonizer(_chosenThoughts[currentTaskIndex].antagonizer);
		else
			_currentTask.SetAntagonizerState(false);
		if (sublevel != Sublevel.Sublevel1 && currentTaskIndex < _chosenThoughts.Count)
		{
			if (_chosenThoughts[currentTaskIndex] != null)
			{
				SoundManager.Instance.PlayGlobalSound(_chosenThoughts[currentTaskIndex].name);
				_currentTask.SetSubtitles(_chosenThoughts[currentTaskIndex].AudioLineKey);
			}
		}
		// Start time for both the score and the recorded solution time.
		_currentTaskStartedTime = Time.time;
	}

	private void DisableAllTasks() => emotionTasks.ForEach(task => task.gameObject.SetActive(false));

	/// <summary>
	/// Worked example: a correct answer 7.5 s after the start gives 7.5 - 2 = 5.5, cast to 5, so 20
	/// + 15 = 35. Anything under 2 s gives 40, and 22 s or more gives 20. A wrong answer is always
	/// -20.
	/// </summary>
	private int GetTaskScore(bool correct)
	{
		var timeTaken = Time.time - _currentTaskStartedTime;
		timeTaken -= DEFAULT_AUDIO_LINE_DISABLE_SOLVING_DELAY;
		timeTaken =  Mathf.Max(0, timeTaken);

		if (correct)
			return 20 + Mathf.Max(20 - (int) timeTaken, 0);
		return -20;
	}

	/// <summary>
	/// Coroutine for one answer. It records the time, counts and scores the answer, and on a
	/// correct answer runs the functional sequence. It then marks the task solved and either ends
	/// the level or begins the next task. A wrong answer skips the sequence, so the next task
	/// starts in the same frame.
	/// </summary>
	private IEnumerator FinishCurrentTaskAndGoToNext(bool isCorrectAnswer, Emotion.PositiveCharacter solver)
	{
		_solutionTimes.Add(Time.time - _currentTaskStartedTime);
		if (isCorrectAnswer)
			_correctAnswers++;
		else
			_wrongAnswers++;

		AddScore(isCorrectAnswer, GetTaskScore(isCorrectAnswer), true);

		if (isCorrectAnswer)
		{
			// Turns solving off so that no second answer can start another coroutine while the
			// functional clip plays.
			_allowSolving             = false;
			var currentFadeOutTask    =  _currentTask.FadeOut();
			// FadeOut returns an object with IsCompleted; the coroutine polls it once per frame,
			// since it cannot await.
			while (currentFadeOutTask.IsCompleted == false)
				yield return null;
			// Swaps to the functional clip only while the task is faded out.
			_currentTask.AssignClipToVideoPlayer(_chosenFunctionalClips[currentTaskIndex]);
			_currentTask.RefreshContextSprite();
			_currentTask.PlayFunctionalEmotionParticleSystem();
			_currentTask.SetSmallVideoCharacter(solver);
			var currentFadeInTask = _currentTask.FadeIn();
			while (currentFadeInTask.IsCompleted == false)
				yield return null;

			var fullAudioLineDurationFunctional = DEFAULT_FUNCTIONAL_AUDIO_LINE_DISABLE_SOLVING_DELAY;
			if (sublevel != Sublevel.Sublevel1 && currentTaskIndex < _chosenFunctionalThoughts.Count)
			{
				if (_chosenFunctionalThoughts[currentTaskIndex] != null)
				{
					SoundManager.Instance.PlayGlobalSound(_chosenFunctionalThoughts[currentTaskIndex].name);
					_currentTask.SetSubtitles(_chosenFunctionalThoughts[currentTaskIndex].AudioLineKey);
					// The wait matches the length of the functional thought's audio, so solving
					// resumes only once the line has finished.
					fullAudioLineDurationFunctional = _chosenFunctionalThoughts[currentTaskIndex].thoughtSound.length;
				}
			}
			// Realtime wait, so it is not affected by Time.timeScale.
			yield return new WaitForSecondsRealtime(fullAudioLineDurationFunctional);
			_allowSolving = true;
		}

		_currentTask.SolveTask(isCorrectAnswer);

		// Moves the index past the solved task before the end-of-level check.
		currentTaskIndex++;
		if (currentTaskIndex >= emotionTasks.Count)
		{
			SendDataToFirebaseAndLoadNextScene();
			yield break;
		}

		BeginCurrentTask();
		// Updated after the next task has begun. A correct answer resets the streak to 0.
		_nrConsecutiveWrongAnswers = !isCorrectAnswer ? _nrConsecutiveWrongAnswers + 1 : 0;

		if (_nrConsecutiveWrongAnswers >= 3)
		{
			_helpPanelAnimator.gameObject.SetActive(true);
			_helpPanelAnimator.Play("Pop");
		}
	}

	/// <summary>
	/// The average divides the summed times by the number of tasks, not by the number of recorded
	/// times; e.g. times 4 s and 6 s over 2 tasks give 5 s.
	/// </summary>
	protected override FirebaseLevelProgressModel GetFirebaseLevelData()
	{
		float totalSolutionTime = 0f;
		foreach (float time in _solutionTimes)
		{
			totalSolutionTime += time;
		}

		float averageSolutionTime = totalSolutionTime / emotionTasks.Count;

		return new FirebaseLevelProgressModel(
		                                      Score,
		                                      averageSolutionTime,
		                                      _correctAnswers,
		                                      _wrongAnswers,
		                                      0,
		                                      0
		                                     );
	}

	/// <summary>
	/// Runs each frame. The drop zone shows only while a solver is being dragged, and turns green
	/// while the pointer is inside it.
	/// </summary>
	private void HandleSolverRelease()
	{
		_dropZoneImage.gameObject.SetActive(_currentlySelectedSolverButton != null);
		_dropZoneImage.color = _isPointerInsideDropZone ? Color.green : Color.white;

		if (_currentlySelectedSolverButton == null)
			return;

		// A left mouse release or a release of the right XR controller trigger ends the drag.
		if (!Input.GetMouseButtonUp(0) && InputManager.Instance.InputActions.XRRightController.Trigger.WasReleasedThisFrame() == false)
			return;

		if (_isPointerInsideDropZone)
			_currentlySelectedSolverButton.Solve();
		// The selection is cleared on every release, whether or not the drop landed inside the
		// zone.
		_currentlySelectedSolverButton = null;
	}

	public void UpdateCurrentSolverGhostPreview()
	{
		// Drops any drag in progress while solving is disabled, for example during the functional
		// playback.
		if (!_allowSolving)
			_currentlySelectedSolverButton = null;
		if (_currentlySelectedSolverGhostImage == null)
			return;

		_currentlySelectedSolverGhostImage.sprite = _currentlySelectedSolverButton != null ? _currentlySelectedSolverButton.GetSolverSprite() : null;
		// The ghost follows the mouse and is hidden whenever there is no sprite to show.
		_currentlySelectedSolverGhostImage.enabled            = _currentlySelectedSolverGhostImage.sprite != null;
		_currentlySelectedSolverGhostImage.transform.position = Input.mousePosition;
	}

	public void SetCurrentlySelectedSolver(Level3SolverButton solverButton)
	{
		if (!_allowSolving)
			return;
		// Without XR the button is only held for dragging; with XR it solves immediately.
		if (!UnityEngine.XR.XRSettings.enabled)
			_currentlySelectedSolverButton = solverButton;
		else
			solverButton.Solve();
	}

	public void SetMouseInsideDropZoneState(bool value) => _isPointerInsideDropZone = value;

	public void SolveCurrentTask(Emotion.PositiveCharacter solver)
	{
		if (!IsValidCurrentTaskIndex())
			return;
		var solveIsCorrect = false;
		if (sublevel == Sublevel.Sublevel1)
			solveIsCorrect = _currentTask.Emotion.IsCharacterValidSolver(solver);
		else
			solveIsCorrect = solver == _chosenThoughts[currentTaskIndex].solver;
		Debug.Log($"{solveIsCorrect} for:\nChecking to see if {solver} solves: {_currentTask.Emotion.ToString()}");

		StartCoroutine(FinishCurrentTaskAndGoToNext(solveIsCorrect, solver));
	}

	/// <summary>
	/// Antagonizer overload. The check works the same way, but Emotion.PositiveCharacter.Preferatus
	/// is passed on as the character shown after a correct answer.
	/// </summary>
	public void SolveCurrentTask(Emotion.NegativeCharacter antagonizer)
	{
		if (!IsValidCurrentTaskIndex())
			return;
		var solveIsCorrect = false;
		if (sublevel == Sublevel.Sublevel1)
			solveIsCorrect = _currentTask.Emotion.IsCharacterValidAntagonizer(antagonizer);
		else
			solveIsCorrect = antagonizer == _chosenThoughts[currentTaskIndex].antagonizer;
		Debug.Log($"{solveIsCorrect} for:\nChecking to see if {antagonizer} antagonizes: {_currentTask.Emotion.ToString()}");

		StartCoroutine(FinishCurrentTaskAndGoToNext(solveIsCorrect, Emotion.PositiveCharacter.Preferatus));
	}

	public bool       IsValidCurrentTaskIndex() => currentTaskIndex < emotionTasks.Count;
	public bool       IsLastTask() => currentTaskIndex == emotionTasks.Count   - 1;
	public List<Emotion> GetAllEmotions()       => emotionsRepository.GetEmotions();

	/// <summary>
	/// Appends shuffled blocks of the four antagonizers until there are at least as many entries as
	/// tasks. With 6 tasks it builds 8 entries, and each antagonizer appears once in each block of
	/// four. Only the first emotionTasks.Count entries are used, and with no tasks the list stays
	/// empty.
	/// </summary>
	private List<Emotion.NegativeCharacter> GenerateAntagonizerList()
	{
		var uniqueAntagonizers = new List<Emotion.NegativeCharacter>
		                         {
			                         Emotion.NegativeCharacter.Catastrofus,
			                         Emotion.NegativeCharacter.Descurajatus,
			                         Emotion.NegativeCharacter.Frustratus,
			                         Emotion.NegativeCharacter.Necesarus
		                         };

		var antagonizerList = new List<Emotion.NegativeCharacter>();
		while (antagonizerList.Count < emotionTasks.Count)
		{
			uniqueAntagonizers.Shuffle();
			antagonizerList.AddRange(uniqueAntagonizers);
		}

		return antagonizerList;
	}

	[Button]
	public void GrabEmotionTasksFromScene()
	{
		var taskParent = transform.GetChild(0);
		emotionTasks.Clear();
		for (var i = 0; i < taskParent.childCount; i++)
		{
			var task = taskParent.GetChild(i).gameObject.GetComponent<EmotionTask>();
			if (task)
				emotionTasks.Add(task);
		}
	}

	[Button]
	public void AssignEmotionClipsToTasks()
	{
		if (emotionTasks.Count > emotionClipsRepository.emotionClips.Count)
		{
			// Only logs; the reuse fallback below keeps the selection going.
			Debug.LogError("More tasks than clips in repository! Looping from start...");
		}

		var antagonizerList = GenerateAntagonizerList();
		var definedClips    = new List<EmotionClip>();
		for (var i = 0; i < emotionTasks.Count; i++)
		{
			var antagonizer    = antagonizerList[i];
			var possibleClips  = emotionClipsRepository.GetClipsWithAntagonizer(antagonizer);
			// Removes clips already given to earlier tasks, so no clip repeats. Once every clip for
			// this antagonizer is used, they are all offered again.
			foreach (var definedClip in definedClips)
			{
				if (possibleClips.Contains(definedClip))
					possibleClips.Remove(definedClip);
			}
			// Every clip for this antagonizer is already used, so the full set is offered again.
			if (possibleClips.Count == 0)
				possibleClips = emotionClipsRepository.GetClipsWithAntagonizer(antagonizer);

			var randomIndex        = Random.Range(0, possibleClips.Count);
			var randomEmotionClip  = possibleClips[randomIndex];
			definedClips.Add(randomEmotionClip);
			emotionTasks[i].AssignClipToVideoPlayer(randomEmotionClip);

			switch (randomEmotionClip.characterType)
			{
				case EmotionClip.CharacterType.Male:
					_chosenThoughts[i] = randomEmotionClip.emotion.maleAudioRepository.GetRandomThoughtWithAntagonizer(antagonizer);
					break;
				case EmotionClip.CharacterType.Female:
					_chosenThoughts[i] = randomEmotionClip.emotion.femaleAudioRepository.GetRandomThoughtWithAntagonizer(antagonizer);
					break;
				// Child thoughts are picked at random, ignoring the antagonizer.
				case EmotionClip.CharacterType.Child:
					_chosenThoughts[i] = randomEmotionClip.emotion.childAudioRepository.GetRandomThought();
					break;
			}

			EmotionClip functionalClipCorrespondingToCurrentlyChosen = null;
			// The first clip that matches is used.
			foreach (var clip in _allEmotionClipsRepository.GetEmotionClipsOfType(randomEmotionClip.emotion.correspondingFunctionalEmotion.emotionName))
			{
				if (clip.characterType == randomEmotionClip.characterType && clip.characterId == randomEmotionClip.characterId)
				{
					functionalClipCorrespondingToCurrentlyChosen = clip;
					break;
				}
			}

			// With no match, this index keeps a null functional clip and a null functional
			// thought.
			if (functionalClipCorrespondingToCurrentlyChosen == null)
			{
				Debug.LogError("There is no functional clip corresponding to the current chose clip " + randomEmotionClip.name);
			}
			else
			{
				_chosenFunctionalClips[i] = functionalClipCorrespondingToCurrentlyChosen;
				switch (functionalClipCorrespondingToCurrentlyChosen.characterType)
				{
					case EmotionClip.CharacterType.Male:
						_chosenFunctionalThoughts[i] = functionalClipCorrespondingToCurrentlyChosen.emotion.maleAudioRepository.GetCorrespondingFunctionalThought(_chosenThoughts[i]);
						break;
					case EmotionClip.CharacterType.Female:
						_chosenFunctionalThoughts[i] = functionalClipCorrespondingToCurrentlyChosen.emotion.femaleAudioRepository.GetCorrespondingFunctionalThought(_chosenThoughts[i]);
						break;
					case EmotionClip.CharacterType.Child:
						_chosenFunctionalThoughts[i] = functionalClipCorrespondingToCurrentlyChosen.emotion.childAudioRepository.GetCorrespondingFunctionalThought(_chosenThoughts[i]);
						break;
				}

				Debug.Log("The corresponding functional clip for " + randomEmotionClip.name + " is " + functionalClipCorrespondingToCurrentlyChosen.name);
				Debug.Log("The corresponding functional thought for " + _chosenThoughts[i].name + " is " + _chosenFunctionalThoughts[i].name);
			}
		}
	}

	[Button]
	public void SpawnTasks()
	{
		var existingTaskCount = transform.GetChild(0).childCount;
		for (var i = existingTaskCount; i < Mathf.Max(existingTaskCount, emotionClipsRepository.emotionClips.Count); i++)
			Instantiate(emotionTaskPrefab, transform.GetChild(0));

		GrabEmotionTasksFromScene();
		AssignEmotionClipsToTasks();
	}

	[Button]
	public void CheckForAllFunctionalClipsAndThoughts()
	{
		var isValid = true;
		foreach (var emotionClip in emotionClipsRepository.GetEmotionClips())
		{
			EmotionClip functionalClipCorrespondingToCurrentlyChosen = null;
			foreach (var clip in _allEmotionClipsRepository.GetEmotionClipsOfType(emotionClip.emotion.correspondingFunctionalEmotion.emotionName))
			{
				if (clip.characterType == emotionClip.characterType && clip.characterId == emotionClip.characterId)
				{
					functionalClipCorrespondingToCurrentlyChosen = clip;
					break;
				}
			}

			if (functionalClipCorrespondingToCurrentlyChosen == null)
			{
				isValid = false;
				Debug.LogError("There is no functional clip corresponding to the current chose clip " + emotionClip.name);
				continue;
			}


			var thoughtsInEmotionClip = new List<CharacterThought>();
			if (emotionClip.emotion.maleAudioRepository != null)
				thoughtsInEmotionClip.AddRange(emotionClip.emotion.maleAudioRepository.Get());
			if (emotionClip.emotion.femaleAudioRepository != null)
				thoughtsInEmotionClip.AddRange(emotionClip.emotion.femaleAudioRepository.Get());
			if (emotionClip.emotion.childAudioRepository != null)
				thoughtsInEmotionClip.AddRange(emotionClip.emotion.childAudioRepository.Get());
			foreach (var thought in thoughtsInEmotionClip)
			{
				CharacterThought functionalThoughtCorrespondingToCurrentlyChosen = null;
				if (functionalThoughtCorrespondingToCurrentlyChosen == null && functionalClipCorrespondingToCurrentlyChosen.emotion.maleAudioRepository != null)
					functionalThoughtCorrespondingToCurrentlyChosen = functionalClipCorrespondingToCurrentlyChosen.emotion.maleAudioRepository.GetCorrespondingFunctionalThought(thought);
				if (functionalThoughtCorrespondingToCurrentlyChosen == null && functionalClipCorrespondingToCurrentlyChosen.emotion.femaleAudioRepository != null)
					functionalThoughtCorrespondingToCurrentlyChosen = functionalClipCorrespondingToCurrentlyChosen.emotion.femaleAudioRepository.GetCorrespondingFunctionalThought(thought);
				if (functionalThoughtCorrespondingToCurrentlyChosen == null && functionalClipCorrespondingToCurrentlyChosen.emotion.childAudioRepository != null)
					functionalThoughtCorrespondingToCurrentlyChosen = functionalClipCorrespondingToCurrentlyChosen.emotion.childAudioRepository.GetCorrespondingFunctionalThought(thought);
				if (functionalThoughtCorrespondingToCurrentlyChosen == null)
				{
					isValid = false;
					Debug.LogError("There is no functional thought corresponding to " + thought.name);
				}
			}
		}

		if (isValid)
		{
			Debug.Log("Everything is valid and all emotions and thoughts have corresponding pairs.");
		}
	}

	/// <summary>
	/// Draws cyan Scene view lines joining the tasks in list order. Any exception, such as one from
	/// a missing entry, is ignored so that drawing goes on.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		try
		{
			if (emotionTasks != null)
			{
				for (var i = 0; i < emotionTasks.Count - 1; i++)
				{
					Gizmos.DrawLine(emotionTasks[i].transform.position, emotionTasks[i + 1].transform.position);
				}
			}
		}
		catch
		{
		}
	}
}
