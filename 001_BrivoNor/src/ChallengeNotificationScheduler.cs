/*
 * Keeps at most one Android local reminder for the daily challenge. Start registers the
 * notification channel. Schedule cancels any pending reminder, then builds the title and text from
 * translation keys with serialized fallbacks. It picks a time a configured number of days ahead
 * and stores the returned notification id in PlayerPrefs, so the next Schedule or CancelPending
 * can cancel it. The day count is itself read from a translated string and parsed.
 */
using System;
using System.Collections;
using TranslationSupport;
using Unity.Notifications.Android;
using UnityEngine;

/// <summary>
/// Schedules the local reminder for the daily challenge, with its settings and texts.
/// </summary>
public class ChallengeNotificationScheduler : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key that holds the id of the reminder currently scheduled.
    /// </summary>
    private const string PENDING_ID_KEY = "ChallengeNotificationId";

    private static ChallengeNotificationScheduler _instance;

    [Header("Timing")]
    [SerializeField] private string _daysKey;
    [SerializeField] private int _fallbackDays;

    [Header("Text")]
    [SerializeField] private string _titleKey;
    [SerializeField] private string _textKey;       // may contain {0} for the player's name
    [SerializeField] private string _textNoNameKey; // used when no name is available
    [SerializeField] private string _fallbackTitle;
    [SerializeField] private string _fallbackText;

    [Header("Android Channel")]
    [SerializeField] private string _channelId;
    [SerializeField] private string _channelName;
    [SerializeField] private string _channelDescription;

    public static ChallengeNotificationScheduler Instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            // Looked up in the scene on first access and cached; if none exists the result is null
            // and the lookup runs again on the next access.
            return _instance = FindAnyObjectByType<ChallengeNotificationScheduler>();
        }
    }

    /// <summary>
    /// A blank inspector value falls back to a default channel id and name.
    /// </summary>
    private string ChannelId => string.IsNullOrWhiteSpace(_channelId) ? "challenges" : _channelId;

    private string ChannelName => string.IsNullOrWhiteSpace(_channelName) ? "Challenges" : _channelName;

    private string ChannelDescription => _channelDescription;

    private static bool TryGetTemplate(string key, out string template)
    {
        template = null;
        if (string.IsNullOrWhiteSpace(key) || TranslationManager.Instance == null)
        {
            return false;
        }

        // A key that is found but translates to blank text counts as missing.
        return TranslationManager.Instance.TryGetTranslation(key, out template) && !string.IsNullOrWhiteSpace(template);
    }

    private int ResolveDays()
    {
        // Parsed with the invariant culture after trimming, so " 3 " gives 3. Values such as "-1"
        // or "three" fall through to _fallbackDays, which is clamped at zero.
        if (TryGetTemplate(_daysKey, out string raw) && int.TryParse(raw.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int days) && days >= 0)
        {
            return days;
        }

        return Mathf.Max(0, _fallbackDays);
    }

    private DateTime NextReminderTime()
    {
        DateTime candidate = DateTime.Now.AddDays(ResolveDays());

        // Never schedule at a time that is already in the past.
        if (candidate <= DateTime.Now)
        {
            // With zero days the candidate is the current moment, so the reminder is set 30
            // seconds ahead instead.
            candidate = DateTime.Now.AddSeconds(30);
        }

        return candidate;
    }

    private string ResolveTitle() => TryGetTemplate(_titleKey, out string title) ? title : _fallbackTitle;

    private string ResolveText()
    {
        string name = UserNameResolver.Resolve();

        // The name template is only checked for existence here; LocalizedMessage renders it with
        // the name filling {0}.
        if (!string.IsNullOrWhiteSpace(name) && TryGetTemplate(_textKey, out _))
        {
            return new LocalizedMessage(_textKey, name).Render();
        }

        return TryGetTemplate(_textNoNameKey, out string plain) ? plain : _fallbackText;
    }

    private IEnumerator Start()
    {
        // Registers the channel under ChannelId, the same id that Schedule sends notifications on.
        AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel(ChannelId, ChannelName, ChannelDescription, Importance.Default));
        yield break;
    }

    /// <summary>
    /// Replaces the pending reminder with one at the next reminder time.
    /// </summary>
    public void Schedule()
    {
        CancelPending();
        var notification = new AndroidNotification(ResolveTitle(), ResolveText(), NextReminderTime());
        // The id returned by SendNotification is kept so that CancelPending can remove this
        // reminder later.
        PlayerPrefs.SetInt(PENDING_ID_KEY, AndroidNotificationCenter.SendNotification(notification, ChannelId));
    }

    public void CancelPending()
    {
        if (!PlayerPrefs.HasKey(PENDING_ID_KEY)) return;

        AndroidNotificationCenter.CancelScheduledNotification(PlayerPrefs.GetInt(PENDING_ID_KEY));
        // Deleting the key makes a second call return early.
        PlayerPrefs.DeleteKey(PENDING_ID_KEY);
    }
}
