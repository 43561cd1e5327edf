/*
 * Desktop tablet for the emotion tasks. On start it moves the player to the current task's
 * waypoint and fills the buttons with emotions, one of them correct. Each frame it stays at a
 * fixed offset from the player and faces the camera rig. A button press calls CheckInTask, which
 * reports the result to Level1Manager and then, after a pause, loads the next task; the
 * answeredCurrentTask flag keeps that sequence from running twice at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PC.Camera;
using UnityEngine;

public class PCTablet : MonoBehaviour
{
    [SerializeField]
    private Transform player;

    [SerializeField]
    private List<PCTabletButton> buttons;

    /// <summary>
    /// Parent of the main camera; the tablet faces its position each frame.
    /// </summary>
    private Transform cam;

    /// <summary>
    /// Set while CheckInTask is finishing a task and cleared once the next task is loaded; after
    /// the last task it stays set.
    /// </summary>
    private bool answeredCurrentTask;

    [SerializeField]
    private Vector3 _positionOffset = new Vector3(0f, 0.4f, -0.26f);

    private void Awake()
    {
        cam = Camera.main.transform.parent;
    }

    private void Start()
    {
        // Both steps read Level1Manager.Instance.CurrentTask, so the manager must already have a
        // current task when Start runs.
        TeleportToNextTask();
        LoadNextTaskToTablet();
    }

    private void Update()
    {
        LookAtCamera();
        MoveToPlayer();
    }

    private void LoadNextTaskToTablet()
    {
        var correctEmotion = Level1Manager.Instance.CurrentTask.Emotion;

        var usedEmotions = new List<Emotion>();

        // usedEmotions is handed to GenerateRandomTaskEmotions with the correct emotion: in
        // SubLevel1 it holds the neutral emotion and the current chosen emotion, in SubLevel3 the
        // correct emotion's opposite, and in any other sublevel it stays empty.
        bool isWarmUpTask = Level1Manager.Instance.Sublevel == ESubLevelCode.SubLevel1;
        bool isOppositeTask = Level1Manager.Instance.Sublevel == ESubLevelCode.SubLevel3;

        if (isWarmUpTask)
        {
            usedEmotions.Add(Level1Manager.Instance.emotionsRepository.GetEmotion("Neutru"));
            usedEmotions.Add(Level1Manager.Instance.CurrentChosenEmotion);
        }
        else if (isOppositeTask)
        {
            Emotion oppositeEmotion = null;

            // The first pair that returns a non-null opposite wins; if no pair matches, the error
            // is logged and a null entry is still added.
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

        // One emotion is requested per button; AssignEmotionsToButtons indexes the result by
        // button index, so it needs at least buttons.Count entries.
        var taskEmotions = Level1Manager.Instance.GenerateRandomTaskEmotions(correctEmotion, usedEmotions, buttons.Count);

        AssignEmotionsToButtons(buttons, taskEmotions, correctEmotion);
    }

    private void AssignEmotionsToButtons(List<PCTabletButton> buttons, List<Emotion> emotions, Emotion correctEmotion)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            // A button is the correct answer exactly when its emotion compares equal to the task's
            // emotion.
            buttons[i].SetEmotion(emotions[i], emotions[i] == correctEmotion);
        }
    }

    private void TeleportToNextTask()
    {
        // Move the player to the next task position
        player.position = Level1Manager.Instance.CurrentTask.GetWaypointPosition();

        // Rotate the player to face the next task
        var playerDirection = Level1Manager.Instance.CurrentTask.transform.position - player.position;
        // The direction runs from the player's new position to the task object. The same rotation
        // is also given to PlayerLook so its stored look agrees with the body.
        var playerTargetRotation = Quaternion.LookRotation(playerDirection);
        player.rotation = Quaternion.LookRotation(playerDirection);
        PlayerLook.Instance.SetRotation(playerTargetRotation);
    }

    /// <summary>
    /// async void: the pressing button's call returns at the first await, and nothing awaits the
    /// rest of the sequence.
    /// </summary>
    public async void CheckInTask()
    {
        // A press while the answered task waits for the next one (or after the last task) is
        // ignored, so a task is finished once.
        if (answeredCurrentTask) return;
        answeredCurrentTask = true;

        // Read before FinishCurrentTaskAndGoToNext, because that call moves Level1Manager on to
        // the next task.
        var isLastTask = Level1Manager.Instance.IsLastTask();
        Level1Manager.Instance.FinishCurrentTaskAndGoToNext(AllButtonsPressedCorrectly());

        // After the last task the flag is never cleared, so any further press is ignored.
        if (isLastTask) return;

        await Task.Delay(500);

        // Outside SubLevel1 the screen fades, the player is teleported and the buttons are
        // refilled behind the fade; FadeOut is not awaited. In SubLevel1 the player stays put and
        // only the buttons change.
        if (Level1Manager.Instance.Sublevel != ESubLevelCode.SubLevel1)
        {
            await FadeManager.Instance.FadeIn(0.25f);
            TeleportToNextTask();
            LoadNextTaskToTablet();
            FadeManager.Instance.FadeOut(0.25f);
        }
        else
        {
            LoadNextTaskToTablet();
        }

        // Cleared only after the new emotions are assigned, so a press during the 500 ms pause or
        // the fade does nothing.
        answeredCurrentTask = false;
    }

    private bool AllButtonsPressedCorrectly()
    {
        // In the editor or a debug build, holding S makes any answer count as correct.
        if ((Application.isEditor || Debug.isDebugBuild) && Input.GetKey(KeyCode.S))
        {
            return true;
        }

        var allButtonsCorrect = true;

        // Every button is checked, and each must match its role: with four buttons, pressing only
        // the correct one gives four true checks.
        for (var i = 0; i < buttons.Count; i++)
        {
            var correctCheck = buttons[i].CorrectCheck();
            allButtonsCorrect = allButtonsCorrect && correctCheck;
        }

        return allButtonsCorrect;
    }

    private void MoveToPlayer()
    {
        // Move the tablet in front of the player
        if (player == null) return;

        // Returns early when no player is assigned; otherwise the position follows the player's
        // position and rotation every frame.
        transform.position = player.TransformPoint(_positionOffset);
    }

    private void LookAtCamera()
    {
        // Points the tablet's forward axis at the camera rig.
        transform.LookAt(cam.position);
    }
}
