/*
 * Fades a sequence of background sprites in one after another. Start chooses the optimista or
 * retman holder through IntroManager and hides the other. Every backgroundChangeDelay seconds,
 * Update moves to the next child and restarts the curve clock. Each frame, AnimateBackground sets
 * that child's alpha from the curve. Children are stacked by sorting order, so each later sprite
 * draws over the earlier ones, and advancing stops at the last child.
 */
using static Emotion;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundAnimator : MonoBehaviour
{
    [SerializeField] private AnimationCurve backgroundChangeCurve;
    [SerializeField] private float backgroundChangeDelay = 20;
    [SerializeField] private IntroManager introManager;

    [SerializeField] private Transform retmanHolder;
    [SerializeField] private Transform optimistaHolder;

    private int currentBackground = 0;
    /// <summary>
    /// Time.time at which the current fade began; the curve is evaluated at the time elapsed since
    /// then.
    /// </summary>
    private float backgroundChangeStartTime = 0;
    private float currentBackgroundTime = 0;

    private Transform currentHolder;

    private int BackgroundsCount { get { return currentHolder.childCount; } }

    private bool finish = false;

    void Start()
    {
        SetupBackgrounds();

        optimistaHolder.gameObject.SetActive(introManager.IsOptimista());
        retmanHolder.gameObject.SetActive(!introManager.IsOptimista());

        currentHolder = introManager.IsOptimista() ? optimistaHolder : retmanHolder;
        currentHolder.gameObject.SetActive(true);
    }

    void Update()
    {
        currentBackgroundTime += Time.deltaTime;
        if (currentBackgroundTime >= backgroundChangeDelay && !finish)
        {
            backgroundChangeStartTime = Time.time;
            currentBackgroundTime = 0;
            currentBackground++;

            // With 4 children the index goes 1, 2, 3 and stops at 3, the last child, so GetChild
            // is never asked for an index past the end.
            if (currentBackground >= BackgroundsCount - 1)
            {
                finish = true;
            }
        }

        AnimateBackground();
    }

    [Button]
    private void SetupBackgrounds()
    {
        // Background 0 won't do any transition
        var firstColor = retmanHolder.GetChild(0).GetComponent<SpriteRenderer>().color;
        retmanHolder.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(firstColor.r, firstColor.g, firstColor.b, 1);

        for (int i = 0; i < retmanHolder.childCount; i++)
        {
            // Orders -100, -99, and so on place child i above child i-1, so each newly fading
            // sprite covers the one before it.
            retmanHolder.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = -100 + i;
        }

        var optimistaFirstColor = optimistaHolder.GetChild(0).GetComponent<SpriteRenderer>().color;
        optimistaHolder.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(optimistaFirstColor.r, optimistaFirstColor.g, optimistaFirstColor.b, 1);

        for (int i = 0; i < optimistaHolder.childCount; i++)
        {
            optimistaHolder.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = -100 + i;
        }
    }

    private void AnimateBackground()
    {
        var sprite = currentHolder.GetChild(currentBackground).GetComponent<SpriteRenderer>();
        // Only the current child is written; earlier children keep the alpha their own fade ended
        // on.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, EvaluateCurve(Time.time - backgroundChangeStartTime));
    }

    private float EvaluateCurve(float time) => backgroundChangeCurve.Evaluate(time);
}
