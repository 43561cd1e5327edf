/*
 * VR tablet for the emotion tasks, reachable through the static instance. Bullet buttons each show
 * an emotion, and pressing one while the tablet is visible releases the others. The confirm button
 * calls CheckInTask. After a short wait it ignores the press if nothing is chosen, a task is
 * already being answered, or the one-second cooldown is running. Otherwise it reports the result
 * to Level1Manager, releases all buttons, and after a pause teleports the player (outside
 * SubLevel1) and loads the next task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class Tablet : MonoBehaviour
{
    #region References

    [Header("References")]
    [SerializeField]
    private List<EmotionBulletTabletButton> bulletButtons = new List<EmotionBulletTabletButton>();

    [SerializeField]
    private TabletButton confirmButton;

    [SerializeField]
    private Renderer mainBodyRenderer;

    #endregion References

    #region Internal Variables
    /// <summary>
    /// Assigned in Awake; TabletButton.HandleTablePress reaches the tablet through it, and the last
    /// tablet to wake wins.
    /// </summary>
    public static Tablet instance;
    private bool answeredCurrentTask;
    /// <summary>
    /// Time.time of the last accepted answer, read by ConfirmButtonCooldown.
    /// </summary>
    private float lastTimeAnswered;
    #endregion

    #region Properties
    /// <summary>
    /// One-second window: after an answer at t = 10, confirms before t = 11 are ignored.
    /// </summary>
    private bool ConfirmButtonCooldown => Time.time < lastTimeAnswered + 1f;
    #endregion

    #region Unity

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        TeleportToNextTask();
        LoadNextTaskToTablet();
    }

    #endregion

    /// <summary>
    /// Warm-up tasks pass only the neutral emotion as used. Opposite tasks pass the correct
    /// emotion's opposite, or log an error and pass null if no pair has one.
    /// </summary>
    public void LoadNextTaskToTablet()
    {
        var correctEmotion = Level1Manager.Instance.CurrentTask.Emotion;

        var usedEmotions = new List<Emotion>();

        bool isWarmUpTask = Level1Manager.Instance.Sublevel == ESubLevelCode.SubLevel1;
        bool isOppositeTask = Level1Manager.Instance.Sublevel == ESubLevelCode.SubLevel3;

        if (isWarmUpTask)
        {
            usedEmotions.Add(Level1Manager.Instance.emotionsRepository.GetEmotion("Neutru"));
        }
        else if (isOppositeTask)
        {
            Emotion oppositeEmotion = null;

            foreach (var emotionPair in Level1Manager.Instance.emotionPairs)
            {
                var checkOppositeEmotion = emotionPair.TryGetOppositeEmotion(correctEmotion);
                if (checkOppositeEmotion != null)
                {
                    oppositeEmotion = checkOppositeEmotion;
                    break;
                }
            }

            if (oppositeEmotion == null)
            {
                Debug.LogError("Emotion selected for video does not appear in any pair!");
            }

            usedEmotions.Add(oppositeEmotion);
        }

        // One emotion is needed per bullet button, because AssignEmotionsToButtons indexes the
        // list by button index.
        var taskEmotions = Level1Manager.Instance.GenerateRandomTaskEmotions(correctEmotion, usedEmotions, bulletButtons.Count);

        AssignEmotionsToButtons(bulletButtons, taskEmotions, correctEmotion);
    }

    public void AssignEmotionsToButtons(List<EmotionBulletTabletButton> bulletButtons, List<Emotion> emotions, Emotion correctEmotion)
    {
        for (int i = 0; i < bulletButtons.Count; i++)
        {
            bulletButtons[i].SetEmotion(emotions[i], emotions[i] == correctEmotion);
        }
    }

    public void OnTabletButtonPress(TabletButton sender)
    {
        // Renderer.isVisible is true when any camera renders the body, so presses are ignored
        // while the tablet is out of view.
        if (!mainBodyRenderer.isVisible) return;

        // Gives single-choice behaviour: every other bullet button is released and the confirm
        // button is left alone.
        if (sender is EmotionBulletTabletButton emotionButton)
        {
            foreach (var bulletButton in bulletButtons)
            {
                if (bulletButton != emotionButton)
                {
                    bulletButton.Release();
                }
            }
        }
    }

    public void ReleaseAllButtons()
    {
        foreach (var button in bulletButtons)
        {
            button.Release();
        }

        // The confirm button pops back up too.
        confirmButton.Release();
    }

    public void MakeButtonsClickable()
    {
        foreach (var button in bulletButtons)
        {
            button.SetClickable(true);
        }

        confirmButton.SetClickable(true);
    }

    /// <summary>
    /// Turning off the buttons' colliders stops hand touches from reaching them.
    /// </summary>
    public void MakeButtonsUnclickable()
    {
        foreach (var button in bulletButtons)
        {
            button.SetClickable(false);
        }

        confirmButton.SetClickable(false);
    }

    public void TeleportToNextTask()
    {
        print(Level1Manager.Instance.CurrentTask.GetWaypointPosition());
        VRPlayer.instance.autoHandPlayer.SetPosition(Level1Manager.Instance.CurrentTask.GetWaypointPosition());
        // The direction is taken after SetPosition, from the player's transform, so it assumes the
        // move is applied at once.
        var playerDirection = (Level1Manager.Instance.CurrentTask.transform.position - VRPlayer.instance.autoHandPlayer.transform.position).normalized;
        VRPlayer.instance.autoHandPlayer.SetRotation(Quaternion.LookRotation(playerDirection, Vector3.up));
    }

    private bool NoButtonsPressed()
    {
        foreach (var bulletButton in bulletButtons)
        {
            // Called through the TabletButton type; here this also reads handTouchButton.Pressed.
            if (((TabletButton)bulletButton).IsPressed())
                return false;
        }

        return true;
    }

    public async void CheckInTask()
    {
        // Button states are read after a 200 ms wait, so presses landing in that window still
        // count.
        await Task.Delay(200);

        // When nothing is chosen, a task is already being answered, or the cooldown is running,
        // the confirm button is popped back up and the press is ignored.
        if (NoButtonsPressed() || answeredCurrentTask || ConfirmButtonCooldown)
        {
            confirmButton.Release();
            return;
        }

        answeredCurrentTask = true;
        lastTimeAnswered = Time.time;

        bool isLastTask = Level1Manager.Instance.IsLastTask();
        Level1Manager.Instance.FinishCurrentTaskAndGoToNext(AreButtonsPressedCorrectly());
        ReleaseAllButtons();

        // After the last task answeredCurrentTask stays true, so further confirms are ignored.
        if (isLastTask) return;

        await Task.Delay(500);

        // In SubLevel1 the player keeps its place and only the emotions change.
        if (Level1Manager.Instance.Sublevel != ESubLevelCode.SubLevel1)
        {
            TeleportToNextTask();
        }

        LoadNextTaskToTablet();
        // Cleared only after the next task is loaded, so a confirm during the 500 ms pause does
        // nothing.
        answeredCurrentTask = false;
    }

    /// <summary>
    /// Requires every bullet button to match its role, so an unpressed wrong option passes and a
    /// pressed wrong option fails.
    /// </summary>
    public bool AreButtonsPressedCorrectly()
    {
        foreach (var bulletButton in bulletButtons)
        {
            if (!bulletButton.IsCorrectAnswer())
                return false;
        }

        return true;
    }
}
