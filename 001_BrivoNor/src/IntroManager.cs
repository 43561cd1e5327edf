/*
 * Plays the intro video chosen for the upcoming scene and then moves on to that scene. Start
 * resolves the intro name from the scene-switch arguments and matches it against the serialized
 * video table and the video database. It can block on a headphones popup, then plays the video
 * with a fade-in and schedules the skip button. Update advances the subtitles and calls SkipIntro
 * near the end of the clip. SkipIntro stops playback, may show a challenge in the calendar panel
 * and then loads the next scene. Quiz and pause events pause and resume the video while it runs.
 */
using Torranor.OIDC;
using LitMotion;
using LitMotion.Extensions;
using NaughtyAttributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class IntroManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Transform _imagesHolder;
    [SerializeField] private MeshRenderer _videoRenderer;
    [SerializeField] private VideoPlayer _videoPlayer;
    [SerializeField] private GameObject _skipButton;
    [SerializeField] private GameObject _imagePrefab;
    [SerializeField] private QuizManager _quizManager;
    [SerializeField] private TMPro.TextMeshProUGUI _subtitleText;

    [Header("Videos")]
    [SerializeField] private VideoDatabase _videoDatabase;
    [SerializeField] private IntroVideo[] videos;

    [Header("Setting")]
    [SerializeField] private float _enableSkippingVideoAfter;
    /// <summary>
    /// Extra time the video stays invisible after the player reports it is prepared, before the
    /// fade-in starts.
    /// </summary>
    private const float INITIAL_HIDE_DELAY = 0.25f;
    [SerializeField] private HeadphonesPopup _headphonesPopup;
    /// <summary>
    /// Static, so it outlives scene loads: within one run of the app the headphones popup appears
    /// at most once per level code.
    /// </summary>
    private static HashSet<ELevelCode> _headphonePopupsShown = new();

    public VideoDatabase.Entry CurrentVideo { get; private set; }

    private IntroVideo _currentIntroVideo;
    private bool _isSkipping;
    private List<SubtitleSystem.SubtitleSegment> _subtitleSegments;
    /// <summary>
    /// Index of the subtitle segment on screen. LoadSubtitles resets it to -2 with the list, and
    /// UpdateSubtitles rewrites the text only when FindIndex returns a different index.
    /// </summary>
    private int _currentSubtitleIndex = -2;

    /// <summary>
    /// One row of the inspector table. associatedName is matched against the intro name, videoKey
    /// and challengeKey look up the clip and the challenge text, and scale, positionOffset and
    /// material set up the video surface.
    /// </summary>
    [Serializable]
    private struct IntroVideo
    {
        public string associatedName;
        public ELevelCode levelCode;
        public ESubLevelCode subLevelCode;
        public string videoKey;
        public string challengeKey;
        public Material material;
        public Sprite backgroundImage;
        public Vector3 scale;
        public Vector3 positionOffset;
    }

    private IEnumerator Start() {

        // With no matching intro, or a key the database cannot resolve, SkipIntro runs at once and
        // goes straight to the next scene.
        if (!LoadIntroForNextScene()) {
            SkipIntro();
            yield break;
        }

        // HashSet.Add returns false for a level already seen, so the popup is skipped there. The
        // sublevel check comes first, which means sublevels below SubLevel1 never mark a level as
        // shown.
        if (_currentIntroVideo.subLevelCode >= ESubLevelCode.SubLevel1 && _headphonePopupsShown.Add(_currentIntroVideo.levelCode)) {
            _headphonesPopup.Show();

            while (_headphonesPopup.IsOpen)
                yield return null; // Block until closed
        }

        // FadeVideo is not awaited. It keeps the renderer transparent until the player is
        // prepared, so playback and the fade-in run side by side.
        _videoPlayer.Play();

        FadeVideo(0.5f);

        _isSkipping = false;
        _skipButton.SetActive(false);

        // CancelInvoke clears any pending EnableSkipButton call, so only this schedule shows the
        // button.
        if (CheckIfIntroIsSkippable()) {
            this.CancelInvoke(nameof(EnableSkipButton));
            Invoke(nameof(EnableSkipButton), _enableSkippingVideoAfter);
        }
    }

    private void Update()
    {
        UpdateSubtitles();

        // The clip counts as finished 0.05 s before its length. The _isSkipping check stops this
        // from calling SkipIntro every frame once skipping has begun.
        if (!_isSkipping && _videoPlayer.clip != null && _videoPlayer.time >= _videoPlayer.clip.length - 0.05f)
        {
            SkipIntro();
        }
    }

    /// <summary>
    /// Exact, case-sensitive name match that returns the first index in the table.
    /// LoadIntroForNextScene matches by substring instead.
    /// </summary>
    private bool ValidName(string associatedName, out int i)
    {
        for (i = 0; i < videos.Length; i++) {
            var video = videos[i];
            if (video.associatedName == associatedName) return true;
        }

        // On a miss the index is set to 0, which is a valid slot, so callers must check the return
        // value before using it.
        i = 0;
        return false;
    }

    /// <summary>
    /// The first table entry, in array order, whose associatedName occurs anywhere in the intro
    /// name wins. For example, an entry named "Optimista" placed above "Optimista-Bully" would also
    /// claim the bully intro.
    /// </summary>
    private bool LoadIntroForNextScene()
    {
        string intro = GetIntroNameForNextScene();
        bool valid = false;
        foreach (var video in videos) {
            // Empty names must be skipped because every string contains the empty string, so such
            // an entry would match any intro.
            if (string.IsNullOrEmpty(video.associatedName)) continue;

            if (intro.Contains(video.associatedName)) {
                _currentIntroVideo = video;

                // _currentIntroVideo is already set when this fails, so later reads such as the
                // challenge key still see this entry.
                if (_videoDatabase == null || !_videoDatabase.TryGetVideo(video.videoKey, out VideoDatabase.Entry videoEntry)) {
                    Debug.LogError($"Cannot play intro '{intro}': video key '{video.videoKey}' could not be resolved. Check the video database and clip assignment.", this);
                    return false;
                }

                valid = true;
                CurrentVideo = videoEntry;
                _videoPlayer.clip = videoEntry.Clip;
                _videoPlayer.transform.localScale = video.scale;
                // The offset is added to the existing local position, not assigned, so it builds
                // on the position set in the scene.
                _videoPlayer.transform.localPosition += video.positionOffset;
                _videoRenderer.material = video.material;
                LoadSubtitles();
                break;
            }
        }

        Debug.Log(valid ? "An intro was found. " + intro : "No intro found.");

        return valid;
    }

    /// <summary>
    /// Clears the subtitles first, so that any early return below leaves a blank subtitle line and
    /// a null segment list, and UpdateSubtitles then does nothing.
    /// </summary>
    private void LoadSubtitles() {
        _subtitleSegments = null;
        _currentSubtitleIndex = -2;
        _subtitleText.SetUnlocalized(string.Empty);

        string key = CurrentVideo?.SubtitleLocalizationKey;
        if (string.IsNullOrWhiteSpace(key)) return;

        TranslationManager translations = TranslationManager.Instance;
        if (translations == null) return;

        if (!translations.TryGetTranslation(key, out string subtitleText)) {
            Debug.LogWarning($"Missing subtitle translation '{key}' for language '{translations.LanguageCode}'.", this);
            return;
        }

        // If parsing fails, _subtitleSegments stays null and the video plays without subtitles.
        try {
            _subtitleSegments = SubtitleSystem.SubtitleSegment.Parse(subtitleText);
        } catch (FormatException exception) {
            Debug.LogWarning($"Invalid subtitles '{key}': {exception.Message}", this);
        }

        // Shows the segment for the current player time right away instead of waiting for the next
        // Update.
        UpdateSubtitles();
    }

    private void UpdateSubtitles() {
        if (_subtitleSegments == null) return;

        int nextIndex = SubtitleSystem.SubtitleSegment.FindIndex(_subtitleSegments, _videoPlayer.time);
        // Returning on an unchanged index avoids rewriting the text component every frame.
        if (nextIndex == _currentSubtitleIndex) return;

        _currentSubtitleIndex = nextIndex;
        _subtitleText.SetUnlocalized(nextIndex < 0 ? string.Empty : _subtitleSegments[nextIndex].Text);
    }

    /// <summary>
    /// A challenge exists only when the scene was entered with IntroArguments and the challenge key
    /// has a translation.
    /// </summary>
    private bool TryGetChallenge(out string challenge) {
        challenge = null;
        if (StaticLevelSwitching.GetArgument<IntroArguments>() == null) return false;

        return TranslationManager.Instance.TryGetTranslation(_currentIntroVideo.challengeKey, out challenge);
    }

    /// <summary>
    /// Can be reached from the end-of-clip check in Update, from a failed load in Start and from
    /// outside as a public method. The _isSkipping flag makes all calls after the first return at
    /// once.
    /// </summary>
    public async void SkipIntro() {
        if (_isSkipping) return;

        _isSkipping = true;
        _videoPlayer.Stop();

        // Any exception is logged and the next scene still loads. This includes the cancellation
        // raised by the per-frame wait when this object is destroyed.
        try {
            if (TryGetChallenge(out string challenge)) {
                ChallengeReporter.SetActive(
                    _currentIntroVideo.challengeKey,
                    challenge, (int)_currentIntroVideo.levelCode);
                _calendarPanel.Show(challenge);
                // Waits one frame at a time until the calendar panel is hidden, so the scene
                // change happens only after the player dismisses the challenge.
                while (_calendarPanel.IsVisible) {
                    await Awaitable.NextFrameAsync(destroyCancellationToken);
                }
            }
        } catch (Exception exception) {
            Debug.LogException(exception);
        }

        StaticLevelSwitching.LoadNextScene(false);
    }

    /// <summary>
    /// Sets alpha to 0, waits for preparation plus INITIAL_HIDE_DELAY, then tweens alpha from 0 to
    /// 1. With a duration of 0.5 the video is fully visible 0.75 s after it is prepared.
    /// </summary>
    async Task FadeVideo(float duration)
    {
        SetVideoAlpha(0f);
        while (!_videoPlayer.isPrepared) await Awaitable.NextFrameAsync();
        await Awaitable.WaitForSecondsAsync(INITIAL_HIDE_DELAY);

        // SetVideoAlpha changes only the alpha channel, so the tint of the material is kept during
        // the fade.
        await LMotion.Create(0f, 1f, duration).Bind(SetVideoAlpha);
    }

    private void SetVideoAlpha(float alpha)
    {
        Color videoColor = _videoRenderer.material.color;
        videoColor.a = alpha;
        _videoRenderer.material.color = videoColor;
    }

    /// <summary>
    /// Checks run in order and the first refusal wins. Editor and debug builds can always skip.
    /// Optimista intros can never skip. A level intro needs that level finished, using the Trial
    /// sublevel in trial mode. The Selector intro needs a signed-in user.
    /// </summary>
    private bool CheckIfIntroIsSkippable()
    {
        // Returns before any log line, so the checks below run only in release builds.
        if (Application.isEditor || Debug.isDebugBuild) return true;
        Debug.Log("Checking if level is skippable:");

        if (_currentIntroVideo.associatedName.Contains("Optimista"))
        {
            Debug.Log("OPTIMISTA cannot be skipped!");
            return false;
        }

        // Intros with no level code skip the completion check entirely.
        if (_currentIntroVideo.levelCode != ELevelCode.None)
        {
            if (!BackendManager.Instance.IsLevelDone(_currentIntroVideo.levelCode, SettingsManager.GameMode == EGameMode.Trial ? ESubLevelCode.Trial : _currentIntroVideo.subLevelCode))
            {
                Debug.Log("Level " + _currentIntroVideo.levelCode + " Sublevel " + _currentIntroVideo.subLevelCode + " was not done, intro cannot be skipped!");
                return false;
            }
        }

        // The pattern check is true for any auth state that is not SignedIn.
        if (_currentIntroVideo.associatedName.Contains("Selector") && BackendManager.Instance.AuthState is not SignedIn)
        {
            Debug.Log("Main intro cannot be skipped if not authentificated via login!");
            return false;
        }

        return true;
    }

    private void EnableSkipButton()
    {
        _skipButton.SetActive(true);
    }

    /// <summary>
    /// The prefab must carry both an Image and a SimpleObjectAnimation component. The animation
    /// receives the asset's duration.
    /// </summary>
    public void DisplayImage(IntroImageObject introImage) {
        GameObject img = Instantiate(_imagePrefab);
        img.transform.SetParent(_imagesHolder);
        var image = img.GetComponent<Image>();
        image.sprite = introImage.GetSprite();
        image.preserveAspect = true;

        // The asset position is added to a base of z = -100, so a position of (10, 0, 0) ends up
        // at local (10, 0, -100).
        img.transform.localPosition = new Vector3(0, 0, -100) + introImage.GetPosition();
        img.transform.localScale = introImage.GetScale();
        image.color = introImage.GetColor();

        SimpleObjectAnimation animation = img.GetComponent<SimpleObjectAnimation>();
        animation.PlayAnimation(introImage.GetDuration());
    }

    public void PauseVideo(float duration)
    {
        StartCoroutine(PauseVideoCoroutine(duration));
    }

    /// <summary>
    /// Play is called after the wait whatever the player state is at that moment.
    /// </summary>
    IEnumerator PauseVideoCoroutine(float duration)
    {
        _videoPlayer.Pause();
        yield return new WaitForSeconds(duration);
        _videoPlayer.Play();
    }

    /// <summary>
    /// Returns an empty string when there are no arguments or no name. LoadIntroForNextScene then
    /// finds no entry, because empty names are skipped and no non-empty name occurs in an empty
    /// string.
    /// </summary>
    public string GetIntroNameForNextScene() {
        IntroArguments introArguments = StaticLevelSwitching.GetArgument<IntroArguments>();
        if (introArguments == null || string.IsNullOrWhiteSpace(introArguments.IntroName)) return string.Empty;

        // Fills the placeholders from the settings. For example, "Intro-{avatar}-{gameMode}" with
        // AvatarId 0 in a non-trial mode becomes "Intro-Adult-Full".
        string nextIntro = introArguments.IntroName
            .Replace("{avatar}", SettingsManager.AvatarId == 0 ? "Adult" : "Young")
            .Replace("{gameMode}", SettingsManager.GameMode == EGameMode.Trial ? "Trial" : "Full");
        // The bully variant is considered only when the filled name exactly matches a table entry
        // and the backend has settings for that entry's level.
        if (ValidName(nextIntro, out int index))
        {
            int levelCode = (int)videos[index].levelCode;
            var settings = BackendManager.Instance.Settings;
            if (settings.LevelSettings.TryGetValue(levelCode, out var lvlSettings))
            {
                var newIntro = nextIntro.Replace("Optimista", "Optimista-Bully");
                // The variant is returned only if bully mode is on and a table entry exactly
                // matches the "Optimista-Bully" name. Otherwise the plain name stands.
                if (lvlSettings.BullyMode && ValidName(newIntro, out _)) return newIntro;
            }
        }

        return nextIntro;
    }

    public bool IsOptimista()
    {
        return _currentIntroVideo.associatedName.Contains("Optimista");
    }

    /// <summary>
    /// Follows the pause screen so that the video stops and resumes with the game's pause state.
    /// </summary>
    private void OnPausedChanged(bool paused)
    {
        if (paused) _videoPlayer.Pause();
        else _videoPlayer.Play();
    }

    /// <summary>
    /// The pause subscription is made only if PauseScreenManager exists when this object is
    /// enabled. Events raised by a manager created later are not received.
    /// </summary>
    private void OnEnable()
    {
        if (PauseScreenManager.Instance != null)
        {
            PauseScreenManager.Instance.OnPausedEvent += OnPausedChanged;
        }
        _quizManager.OnQuizLoadedEvent += OnQuizLoaded;
        _quizManager.OnQuizFinishedEvent += OnQuizFinished;
    }

    private void OnDisable()
    {
        if (PauseScreenManager.Instance != null)
        {
            PauseScreenManager.Instance.OnPausedEvent -= OnPausedChanged;
        }
        if (_quizManager != null)
        {
            _quizManager.OnQuizLoadedEvent -= OnQuizLoaded;
            _quizManager.OnQuizFinishedEvent -= OnQuizFinished;
        }
    }

    /// <summary>
    /// While a quiz is open the video is paused and the pause screen is disabled, so the pause
    /// screen cannot resume playback over the quiz. OnQuizFinished reverses both steps.
    /// </summary>
    private void OnQuizLoaded(QuizQuestionsBundle quizQuestionBundle)
    {
        _videoPlayer.Pause();
        PauseScreenManager.Instance.SetDisabledState(true);
    }

    private void OnQuizFinished(IReadOnlyList<FirebaseQuizResponseModel> responses, QuizQuestionsBundle quizQuestionBundle)
    {
        _videoPlayer.Play();
        PauseScreenManager.Instance.SetDisabledState(false);
    }

    /// <summary>
    /// Inspector buttons that move playback forward for testing. Subtitles and the end-of-clip
    /// check follow the new time on the next Update.
    /// </summary>
    [Button]
    private void Skip10Seconds()
    {
        _videoPlayer.time += 10;
    }
    [Button]
    private void Skip5Seconds()
    {
        _videoPlayer.time += 5;
    }

    /// <summary>
    /// Panel that SkipIntro shows and then waits on when the intro has a challenge.
    /// </summary>
    [SerializeField] private CalendarPanel _calendarPanel;
}
