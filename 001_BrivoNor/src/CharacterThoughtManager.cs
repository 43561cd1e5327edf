/*
 * Plays a random positive or negative character thought as global audio and can show its text as a
 * subtitle at a random spot and tilt on a canvas. The static play methods reach the scene object
 * through an instance set in Awake, so Awake must run before they are called. Each subtitle is a
 * clone of a template object, wrapped in a SubtitleClass record. Update moves every record through
 * fade-in, hold, fade-out and removal.
 */
using System.Collections.Generic;
using TranslationSupport;
using TMPro;
using UnityEngine;

public class CharacterThoughtManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject canvas;
    [SerializeField] private CharacterThoughtRepository positiveThoughts;
    [SerializeField] private CharacterThoughtRepository negativeThoughts;
    [SerializeField] private GameObject subtitleTextModel;
    /// <summary>
    /// Active subtitles. Update destroys and removes them and CreateSubtitle adds them.
    /// </summary>
    private List<SubtitleClass> subtitles;

    [Header("Subtitle Variables")]
    [SerializeField] private float minRotation = -15;
    [SerializeField] private float maxRotation = 15;

    private static CharacterThoughtManager instance;

    private Vector2 subtitleDimensions;

    private void Awake()
    {
        instance = this;
        // Cached once, so later resizing of the template does not affect placement.
        subtitleDimensions = subtitleTextModel.GetComponent<RectTransform>().sizeDelta;
        subtitles = new List<SubtitleClass>();
    }

    private void Update()
    {
        if (subtitles.Count > 0)
        {
            List<SubtitleClass> subtitlesToDelete = new List<SubtitleClass>();
            // Each frame handles only one phase per subtitle. A cooldown of zero skips both the
            // hold and the fade-out, so the object is destroyed just after it is fully visible.
            foreach (SubtitleClass subtitle in subtitles)
            {
                if (subtitle.fadeIn)
                {
                    // Alpha changes by deltaTime, so each fade lasts about one second.
                    subtitle.group.alpha += Time.deltaTime;
                    subtitle.group.alpha = Mathf.Min(1, subtitle.group.alpha);

                    if (subtitle.group.alpha == 1)
                    {
                        subtitle.fadeIn = false;
                    }
                }
                else if (subtitle.cooldown > 0)
                {
                    // Counting time before fading away
                    subtitle.cooldown -= Time.deltaTime;
                    subtitle.cooldown = Mathf.Max(0, subtitle.cooldown);
                    if (subtitle.cooldown == 0)
                    {
                        subtitle.fadeOut = true;
                    }
                }
                else if (subtitle.fadeOut)
                {
                    subtitle.group.alpha -= Time.deltaTime;
                    subtitle.group.alpha = Mathf.Max(0, subtitle.group.alpha);

                    if (subtitle.group.alpha == 0)
                    {
                        // With alpha at zero and every flag off, the next frame reaches the
                        // destroy branch.
                        subtitle.fadeOut = false;
                    }
                }
                else
                {
                    Destroy(subtitle.subtitleObject);
                    subtitlesToDelete.Add(subtitle);
                }
            }

            // Removal is deferred because removing from the list inside the foreach would throw.
            if (subtitlesToDelete.Count > 0)
            {
                foreach (SubtitleClass subtitle in subtitlesToDelete)
                {
                    subtitles.Remove(subtitle);
                }
            }
        }
    }

    private void CreateSubtitle(string text, float subtitleLength)
    {
        var pos = RandomSubtitlePosition();
        // The clone shares the template's parent, so local position and rotation use the same
        // space.
        var subtitle = Instantiate(subtitleTextModel, subtitleTextModel.GetComponent<Transform>().parent);
        subtitle.transform.localPosition = pos;
        subtitle.GetComponent<TextMeshProUGUI>().SetLocalized(text);
        float rotation = Random.Range(minRotation, maxRotation);
        subtitle.transform.localEulerAngles = new Vector3(0, 0, rotation);

        SubtitleClass subtitleInfo = new SubtitleClass(subtitle, subtitleLength);
        subtitles.Add(subtitleInfo);
    }

    private Vector2 RandomSubtitlePosition()
    {
        Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        // Scales the template size from a 1920x1080 reference to the canvas. For a 1920x1080
        // canvas and a 400x100 template, x falls in -760..760 and y in -490..0, which is the lower
        // half.
        float widthSubtitle = canvasSize.x * subtitleDimensions.x / 1920;
        float heightSubtitle = canvasSize.y * subtitleDimensions.y / 1080;

        float width = canvasSize.x - widthSubtitle;
        float height = canvasSize.y - heightSubtitle;

        float x = Random.Range(-width / 2, width / 2);
        float y = Random.Range(-height / 2, 0);

        return new Vector2(x, y);
    }

    public static void PlayRandomPositiveThought(float volume, bool withSubtitles)
    {
        CharacterThought thought = instance.positiveThoughts.GetRandomThought();
        // The returned length becomes the subtitle's hold time after fade-in.
        var audioLength = SoundManager.Instance.PlayGlobalSound(thought.name, false, volume, "none");
        if (withSubtitles)
        {
            instance.CreateSubtitle(thought.AudioLineKey, audioLength);
        }
    }

    public static void PlayRandomNegativeThought(float volume, bool withSubtitles)
    {
        CharacterThought thought = instance.negativeThoughts.GetRandomThought();
       var audioLength = SoundManager.Instance.PlayGlobalSound(thought.name, false, volume, "none");
        if (withSubtitles)
        {
            instance.CreateSubtitle(thought.AudioLineKey, audioLength);
        }
    }

    public class SubtitleClass
    {
        public GameObject subtitleObject;
        public CanvasGroup group;
        public float cooldown;

        public bool fadeIn = false;
        public bool fadeOut = false;

        public SubtitleClass(GameObject subtitleObject, float cooldown)
        {
            this.subtitleObject = subtitleObject;
            // The template needs a CanvasGroup, or the fades have nothing to change.
            group = subtitleObject.GetComponent<CanvasGroup>();
            this.cooldown = cooldown;

            fadeIn = true;
            fadeOut = false;
        }
    }

}
