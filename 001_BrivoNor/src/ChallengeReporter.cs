using BrivoNor.Sdk.Models;
using System;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Reports the active daily challenge back to the backend. Fire-and-forget:
/// a failed request is logged and otherwise ignored.
/// </summary>
public static class ChallengeReporter
{
    /// <summary>
    /// <paramref name="key"/> identifies the challenge, <paramref name="content"/> is
    /// its text and <paramref name="level"/> its difficulty level.
    /// Also reschedules the local reminder.
    /// </summary>
    public static void SetActive(string key, string content, int level)
    {
        // Blank key or content does nothing: no reminder and no request.
        if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(content))
        {
            return;
        }

        var scheduler = ChallengeNotificationScheduler.Instance;
        if (scheduler != null)
        {
            scheduler.Schedule();
        }

        // Not awaited; SetActiveAsync catches its own errors, so none reach the caller.
        _ = SetActiveAsync(key.Trim(), content, level);
    }

    private static async Task SetActiveAsync(string key, string content, int level)
    {
        try
        {
            var backend = BackendManager.Instance;
            if (backend == null || backend.AiClient == null)
            {
                // A backend that is not ready is logged as a warning and not retried.
                Debug.LogWarning($"Could not set the active challenge '{key}': the backend is not ready.");
                return;
            }

            await backend.AiClient.Api.Challenge.Set_active.PostAsync(new ChallengeRequest
            {
                Key = key,
                Content = content,
                Level = level,
            });

            Debug.Log($"Active challenge set to '{key}' for level {level}.");
        }
        catch (Exception e)
        {
            // A failed report must never interrupt gameplay.
            Debug.LogWarning($"Could not set the active challenge '{key}': {e.Message}");
        }
    }
}
