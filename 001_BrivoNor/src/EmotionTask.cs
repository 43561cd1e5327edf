/*
 * Presents one emotion clip in the scene: a video, an optional context sprite, a small side video
 * of an antagonist or solver with a localized name, subtitles and a waypoint.
 * AssignClipToVideoPlayer sets the clip and its height, BeginTask plays the video and starts
 * FadeIn, and SolveTask records the result and fades out. Fades run as async loops that step one
 * alpha value each frame across the canvas group and the listed renderers, and they activate or
 * deactivate the whole object.
 */
using UnityEngine;
using UnityEngine.Video;
using NaughtyAttributes;
using TMPro;
using UnityEngine.UI;
using TranslationSupport;
using System;
using System.Threading.Tasks;

public class EmotionTask : MonoBehaviour
{
    public Emotion Emotion => emotionClip.emotion;

    [SerializeField, BoxGroup("Settings")]
    private float _fadeSpeedMultiplier = 8;

    [SerializeField, BoxGroup("Settings")]
    private Vector3 waypointPosition;

    [SerializeField, BoxGroup("Settings")]
    private bool showAntagonizer;
    /// <summary>
    /// Set only by ForceAntagonizer and read only by the start-up log.
    /// </summary>
    private bool forcedAntagonizer;

    [SerializeField, BoxGroup("Settings")]
    private Vector3 _childVideoOffset;


    [SerializeField, BoxGroup("References")]
    private GameObject waypoint;

    [SerializeField, BoxGroup("References")]
    private EmotionClip emotionClip;

    [SerializeField, BoxGroup("References")]
    private VideoPlayer videoPlayer;

    [SerializeField, BoxGroup("References")]
    private Image contextSprite;

    [SerializeField, BoxGroup("References")]
    private GameObject _bubbleHolder;

    [SerializeField, BoxGroup("References")]
    private VideoPlayer antagonizerVideo;

    [SerializeField, BoxGroup("References")]
    private TextMeshProUGUI antagonizerName;
    [SerializeField, BoxGroup("References")]
    private TextMeshProUGUI subtitles;

    [SerializeField, BoxGroup("References")]
    private CanvasGroup _canvasGroup;

    [SerializeField, BoxGroup("References")]
    private ParticleSystem _functionalEmotionParticleSystem;

    [SerializeField, BoxGroup("References")]
    private Renderer[] _fadeRenderers;

    [SerializeField, BoxGroup("Info"), ReadOnly]
    private bool isSolved;

    [SerializeField, BoxGroup("Info"), ReadOnly]
    private bool isSolvedCorrectly;

    private const float INITIAL_HIDE_DELAY = 0.25f;

    /// <summary>
    /// Base local position of the video player; a child clip adds _childVideoOffset.y to it.
    /// </summary>
    private Vector3 _initialVideoPlayerLocalPosition = new Vector3(0,0.278f,0);
    private Vector3 _initialBubbleHolderLocalPosition = new Vector3(-0.153f, 0.092f, 0);
    private Vector3 _initialContextSpriteLocalPosition = new Vector3(0.262f, 0.496f, -0.019f);

    private void Start()
    {
        Debug.Log($"EMOTION TASK START {emotionClip} {showAntagonizer} {forcedAntagonizer}");
    }

    public void BeginTask()
    {
        videoPlayer.Play();

        // The fade is not awaited, so BeginTask returns at once while the fade runs over later
        // frames.
        _ = FadeIn();
    }

    
    public async void SolveTask(bool isCorrectAnswer)
    {
        isSolved = true;
        isSolvedCorrectly = isCorrectAnswer;

        await FadeOut();
    }

    // Fade-in effect for Image and TextMeshPro
    public async Task FadeIn(bool instant = false)
    {
        gameObject.SetActive(true);

        if (waypoint)
        {
            waypoint.SetActive(true);
        }

        // A new random context sprite is chosen on every fade-in.
        RefreshContextSprite();

        SetUIAlpha(0);

        // Waits frame by frame until the video is prepared, so the panel stays invisible until the
        // video can show.
        while (!videoPlayer.isPrepared)
        {
            await Task.Yield();
        }

        if (!instant)
        {
            float alpha = 0;

            while (alpha < 1)
            {

                SetUIAlpha(alpha);

                // The first step, at alpha 0, also waits 250 ms before the fade starts.
                if (alpha == 0)
                {
                    await Task.Delay(250);
                }

                await Task.Yield();
                alpha += Time.deltaTime * _fadeSpeedMultiplier;
            }
        }

        // Snaps to full opacity because the loop can end with the last alpha it set still below 1.
        SetUIAlpha(1);
    }

    // Fade-out effect for Image and TextMeshPro
    public async Task FadeOut(bool instant = false)
    {
        // The context sprite is hidden at once rather than faded with the rest.
        if (contextSprite != null)
        {
            contextSprite.enabled = false;
        }

        if (waypoint)
        {
            waypoint.SetActive(false);
        }

        if (!instant)
        {
            float alpha = 1;

            while (alpha > 0)
            {
                SetUIAlpha(alpha);
                await Task.Yield();
                alpha -= Time.deltaTime * _fadeSpeedMultiplier;
            }
        }

        SetUIAlpha(0);

        gameObject.SetActive(false);
    }

    public void AssignClipToVideoPlayer(EmotionClip clip)
    {
        emotionClip = clip;

        if (videoPlayer != null && clip != null)
        {
            videoPlayer.clip = clip.clip;

            // Child clips are shifted only by the y of _childVideoOffset; its x and z are ignored.
            videoPlayer.transform.localPosition = clip.characterType == EmotionClip.CharacterType.Child 
                ? _initialVideoPlayerLocalPosition + new Vector3(0, _childVideoOffset.y, 0) : _initialVideoPlayerLocalPosition;
        }
    }

    private void SetUIAlpha(float alpha)
    {
        foreach (var rend in _fadeRenderers)
        {
            if(rend == null)
            {
                continue;
            }

            // Renderer.material gives each renderer its own material instance, so changing the
            // colour does not affect other objects sharing the asset.
            Color c = rend.material.color;
            c.a = alpha;
            rend.material.color = c;
        }

        _canvasGroup.alpha = alpha;
    }

    public void RefreshContextSprite()
    {
        if (contextSprite == null)
        {
            return;
        }

        // The sprite is hidden when the emotion has none, so GetRandomContextSprite is never
        // called on an empty list.
        bool enableContextSprites = emotionClip.emotion.HasContextSprites();
        contextSprite.enabled = enableContextSprites;

        if (enableContextSprites)
        {
            contextSprite.sprite = emotionClip.emotion.GetRandomContextSprite();
        }
    }

    public void SetContextSpriteState(bool state)
    {
        if (contextSprite != null)
            contextSprite.gameObject.SetActive(state);
    }

    public void ForceAntagonizer(Emotion.NegativeCharacter antagonizer)
    {
        // Replaces the small video and its localized label with the chosen antagonist and marks
        // the antagonist as forced.
        NegativeVideoCharacter negativeVideoCharacter = Emotion.GetAntagonist(antagonizer);

        antagonizerVideo.clip = negativeVideoCharacter.videoclip;
        antagonizerName.SetLocalized(CharacterLocalization.Key(negativeVideoCharacter.character));

        forcedAntagonizer = true;
    }

    public void SetSmallVideoCharacter(Emotion.PositiveCharacter solver)
    {
        PositiveVideoCharacter positiveVideoCharacter = Emotion.GetSolver(solver);

        // Reuses the antagonizer video and label slots to show a solver.
        antagonizerVideo.clip = positiveVideoCharacter.videoclip;
        antagonizerName.SetLocalized(CharacterLocalization.Key(positiveVideoCharacter.character));
    }

    public void SetSubtitles(string text)
    {
        subtitles.SetLocalized(text);
    }

    public void SetAntagonizerState(bool state)
    {
        antagonizerVideo.gameObject.SetActive(state);
        antagonizerName.gameObject.SetActive(state);
    }

    public void PlayFunctionalEmotionParticleSystem()
    {
        _functionalEmotionParticleSystem.Play();
    }

    public Vector3 GetWaypointPosition()
    {
        // Converts the local waypoint offset to world space; OnDrawGizmos draws the same point.
        return this.transform.TransformPoint(waypointPosition);
    }

    private void OnDrawGizmos()
    {
        Gizmos.matrix = this.transform.localToWorldMatrix;
        Gizmos.DrawWireCube(waypointPosition, Vector3.one * .2f);
        Gizmos.DrawIcon(Vector3.zero, "HappyIcon", true, Color.cyan);
    }

    public void ClearVideo()
    {
        videoPlayer.Stop();
        videoPlayer.clip = null;
    }
}
