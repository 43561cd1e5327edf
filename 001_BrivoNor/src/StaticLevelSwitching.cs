/*
 * Static state for moving between scenes: current level and sublevel codes, a session id, the
 * start time, and the current LevelScene with its arguments. LoadScene fades out unless told to be
 * instant, waits a frame, and records the new LevelScene before the async load, restoring the
 * previous one if the load throws. A queue of LevelScenes feeds LoadNextScene one entry per call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StaticLevelSwitching
{
    public static ELevelCode CurrentLevelCode = ELevelCode.None;
    public static ESubLevelCode CurrentSublevelCode = ESubLevelCode.None;
    public static Guid LevelSessionId { get; set; }

    public static DateTime CurrentLevelStartTime;

    public static LevelScene CurrentScene { get; private set; }

    /// <summary>
    /// With no current scene this gives an empty list, so callers can iterate without a null check.
    /// </summary>
    public static IReadOnlyList<ScriptableObject> CurrentArguments => (IReadOnlyList<ScriptableObject>)CurrentScene?.Arguments ?? Array.Empty<ScriptableObject>();

    public static T GetArgument<T>() where T : ScriptableObject
    {
        return CurrentScene?.GetArgument<T>();
    }

    /// <summary>
    /// Runs at subsystem registration when play starts, so static state is cleared even when Unity
    /// keeps the domain loaded between play sessions.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    private static void ResetSceneArguments()
    {
        CurrentScene = null;
        _sceneQueue = new Queue<LevelScene>();
    }

    public static Awaitable LoadScene(SceneTag sceneTag, bool instant = false)
    {
        return LoadScene(new LevelScene(sceneTag), instant);
    }

    public static async Awaitable LoadScene(LevelScene scene, bool instant = false)
    {
        if (scene?.SceneTag == null)
        {
            Debug.LogError("Cannot load a level entry without a SceneTag.");
            return;
        }

        if (!instant && FadeManager.Instance != null)
        {
            await FadeManager.Instance.FadeIn(0.25f);
        }

        await Awaitable.NextFrameAsync();

        var sceneTag = scene.SceneTag;
        Debug.Log("Loading scene " + sceneTag.SceneName);

        var previousScene = CurrentScene;
        // Set before the load so code in the loading scene can already read its arguments;
        // reverted if the load throws.
        CurrentScene = scene;

        try
        {
            await SceneManager.LoadSceneAsync(sceneTag.SceneName);
        }
        catch
        {
            CurrentScene = previousScene;
            throw;
        }
    }

    public static async Awaitable LoadNextScene(bool instant = false)
    {
        // An empty queue makes this a no-op.
        if (_sceneQueue.Count == 0) return;
        await LoadScene(_sceneQueue.Dequeue(), instant);
    }

    public static void SkipToLevelSelector()
    {
        LoadScene(Constants.LEVEL_SELECTOR_SCENE);
    }

    public static void SkipToFeedbackRoom()
    {
        // The queue is cleared and refilled: this call loads the feedback room, and the level
        // selector stays queued for the next LoadNextScene.
        _sceneQueue.Clear();
        _sceneQueue.Enqueue(new LevelScene(Constants.FEEDBACK_ROOM_SCENE));
        _sceneQueue.Enqueue(new LevelScene(Constants.LEVEL_SELECTOR_SCENE));
        LoadNextScene();
    }

    private static Queue<LevelScene> _sceneQueue = new();

    public static void SetSceneQueue(Queue<LevelScene> sceneQueue)
    {
        // Stores the caller's queue itself, so later dequeues also change the caller's queue.
        _sceneQueue = sceneQueue;
    }

    public static Queue<LevelScene> SceneQueue => _sceneQueue;
}
