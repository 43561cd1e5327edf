/*
 * Shows score feedback for a level. It listens to the level manager's ScoreChanged event, writes
 * the total score, and briefly displays the per-task score and a correct/wrong status set through
 * SetLocalized, optionally with a sound. Labels come in world-space and canvas variants, chosen by
 * useCanvasTextMesh, and only the chosen set is used. In Control game mode the feedback objects
 * are hidden at Start, and both public update methods return without doing anything.
 */
using NaughtyAttributes;
using TranslationSupport;
using UnityEngine;

public class TaskFeedback : MonoBehaviour
{
    [SerializeField] private BaseLevelManager _baseLevelManager;
    [SerializeField] private bool _playSound;

    [SerializeField, BoxGroup("Settings")] private bool useCanvasTextMesh;
    [SerializeField, BoxGroup("Settings")] private float feedbackTextDuration = 1f;
    
    [SerializeField, BoxGroup("References"), HideIf("useCanvasTextMesh")] private TMPro.TextMeshPro totalScoreWorldLabel;
    [SerializeField, BoxGroup("References"), HideIf("useCanvasTextMesh")] private TMPro.TextMeshPro taskScoreWorldLabel;
    [SerializeField, BoxGroup("References"), HideIf("useCanvasTextMesh")] private TMPro.TextMeshPro taskStatusWorldLabel;
    
    [SerializeField, BoxGroup("References"), ShowIf("useCanvasTextMesh")] private TMPro.TextMeshProUGUI totalScoreCanvasLabel;
    [SerializeField, BoxGroup("References"), ShowIf("useCanvasTextMesh")] private TMPro.TextMeshProUGUI taskScoreCanvasLabel;
    [SerializeField, BoxGroup("References"), ShowIf("useCanvasTextMesh")] private TMPro.TextMeshProUGUI taskStatusCanvasLabel;

    [SerializeField, BoxGroup("References")] private GameObject[] allFeedbackObjects;
    
    private void Start()
    {
        if (SettingsManager.GameMode == EGameMode.Control)
        {
            foreach (GameObject feedbackObject in allFeedbackObjects)
            {
                feedbackObject.SetActive(false);
            }
        }
        
        if (useCanvasTextMesh)
        {
            totalScoreCanvasLabel.text = "0";
        }
        else
        {
            totalScoreWorldLabel.text = "0";
        }

        // Without a level manager nothing subscribes, and the public methods must then be called
        // directly.
        if (_baseLevelManager != null)
        {
            _baseLevelManager.ScoreChanged += OnLevelScoreChanged;
        }
    }

    private void OnDestroy()
    {
        if (_baseLevelManager != null)
        {
            _baseLevelManager.ScoreChanged -= OnLevelScoreChanged;
        }
    }

    /// <summary>
    /// Derives the task result from the change: going from 10 to 7 gives wrong with a task score of
    /// -3. An unchanged score counts as wrong with 0.
    /// </summary>
    private void OnLevelScoreChanged(int previousScore, int newScore)
    {
        UpdateScore(newScore);
        ShowTaskFeedback(
            correct: newScore > previousScore,
            taskScore: newScore - previousScore,
            playSound: _playSound
        );
    }

    public void UpdateScore(int newScore)
    {
        if (SettingsManager.GameMode == EGameMode.Control)
        {
            return;
        }
        
        if (useCanvasTextMesh) //UI Canvas Version
        {
            if (!totalScoreCanvasLabel) return;
            // Zero and above show green; only a negative total shows red.
            totalScoreCanvasLabel.color = newScore < 0 ? Color.red : Color.green;
            totalScoreCanvasLabel.text = newScore.ToString(); 
        }
        else //Default Version
        {
            if (!totalScoreWorldLabel) return;
            totalScoreWorldLabel.color = newScore < 0 ? Color.red : Color.green;
            totalScoreWorldLabel.text = newScore.ToString(); 
        }
    }

    public void ShowTaskFeedback(bool correct, int taskScore, bool playSound = true)
    {
        if (SettingsManager.GameMode == EGameMode.Control)
        {
            return;
        }
        
        // Plays the global sound named Correct or Wrong through SoundManager.
        if (playSound)
        {
            if (correct)
            {
                SoundManager.Instance.PlayGlobalSound("Correct");
            }
            else
            {
                SoundManager.Instance.PlayGlobalSound("Wrong");
            }
        }
        
        if (useCanvasTextMesh) //UI Canvas Version
        {
            // Returns quietly if either label is unassigned, so no text shows, though the sound
            // above may already have played.
            if (!taskScoreCanvasLabel || !taskStatusCanvasLabel) return;
            // Positive scores get an explicit plus (5 becomes +5); negatives already carry their
            // minus, and zero shows as 0.
            taskScoreCanvasLabel.text = (taskScore > 0 ? "+" : "") + taskScore;
            taskStatusCanvasLabel.SetLocalized(correct ? "correct" : "wrong");
            if (correct)
            {
                taskScoreCanvasLabel.color = Color.green;
                taskStatusCanvasLabel.color = Color.green;
            }
            else
            {
                taskScoreCanvasLabel.color = Color.red;
                taskStatusCanvasLabel.color = Color.red;
            }
            ShowObjectForDuration(taskScoreCanvasLabel.gameObject, feedbackTextDuration);
            ShowObjectForDuration(taskStatusCanvasLabel.gameObject, feedbackTextDuration);
        }
        else //Default Version
        {
            if (!taskScoreWorldLabel || !taskStatusWorldLabel) return;
            taskScoreWorldLabel.text = (taskScore > 0 ? "+" : "") + taskScore;
            taskStatusWorldLabel.SetLocalized(correct ? "correct" : "wrong");
            if (correct)
            {
                taskScoreWorldLabel.color = Color.green;
                taskStatusWorldLabel.color = Color.green;
            }
            else
            {
                taskScoreWorldLabel.color = Color.red;
                taskStatusWorldLabel.color = Color.red;
            }
            ShowObjectForDuration(taskScoreWorldLabel.gameObject, feedbackTextDuration);
            ShowObjectForDuration(taskStatusWorldLabel.gameObject, feedbackTextDuration);
        }
    }
    
    /// <summary>
    /// Runs fire-and-forget. Task.Delay uses real time, so the default 1 s stays 1000 ms whatever
    /// Time.timeScale is.
    /// </summary>
    private async void ShowObjectForDuration(GameObject gameObject, float duration)
    {
        if (gameObject)
            gameObject.SetActive(true);
        await System.Threading.Tasks.Task.Delay((int) (duration * 1000));
        // Checked again because the object may have been destroyed during the delay, and Unity's
        // bool conversion is then false.
        if (gameObject)
            gameObject.SetActive(false);
    }
}
