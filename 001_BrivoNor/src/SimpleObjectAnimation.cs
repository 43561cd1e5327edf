using NaughtyAttributes;

using UnityEngine;
using UnityEngine.UI;

/**
 * This script allows you to perform simple object animations, by using an AnimationCurve to control them.
 * 
 * Duration is handled in real seconds.
 * 
 * It is still possible to control the intensity of the animation via the Intensity variable.
 * 
 * The object can also be destroyed at the end of the animation.
 */
public class SimpleObjectAnimation : MonoBehaviour
{
    // Allows to control the type of animation we want.
    public enum AnimationType
    {
        Scale,
        Alpha,
        Both
    }

    [SerializeField]
    private AnimationType animationType;

    [SerializeField]
    private AnimationCurve startAnimation;
    [SerializeField]
    private AnimationCurve endAnimation;

    [SerializeField]
    private float animationSpeed = 1.0f;
    [SerializeField]
    private float animationIntensity = 1.0f;

    [SerializeField]
    private bool playOnStart;
    [SerializeField, ShowIf("playOnStart")]
    private float playOnStartDuration;

    [SerializeField]
    private GameObject objectToDestroyOnFinish;

    private Vector3 initialScale;

    private bool canPlay;
    private float playTime;
    private float endTime;

    private bool canEnd;

    private Image image;

    private bool AnimateScale
    {
        get
        {
            return this.animationType == AnimationType.Scale || this.animationType == AnimationType.Both;
        }
    }

    private bool AnimateAlpha
    {
        get
        {
            return this.animationType == AnimationType.Alpha || this.animationType == AnimationType.Both;
        }
    }

    private void Start()
    {
        this.Setup();

        if (this.playOnStart)
        {
            this.PlayAnimation(this.playOnStartDuration);
        }
    }

    private void Setup()
    {
        // Called again from PlayAnimation because it can run before Start; the Image is needed
        // only for alpha animations.
        this.image = this.GetComponent<Image>();
    }

    /**
     * Play the animation.
     * 
     * Duration is handled in real seconds.
     */
    public void PlayAnimation(float duration)
    {
        this.Setup();

        // A second call while playing is ignored, so the duration and the initial scale from the
        // first call stay in effect.
        if (this.canPlay)
        {
            return;
        }

        // The scale captured here is the base that both curves multiply, so a curve value of 1
        // keeps the original size.
        this.initialScale = this.transform.localScale;

        this.canPlay = true;
        this.playTime = Time.time;

        this.StartCoroutine(this.StopAnimationCoroutine(duration));


        this.UpdateAnimation();
    }

    private System.Collections.IEnumerator StopAnimationCoroutine(float delay)
    {
        // WaitForSeconds uses scaled time, while the curves use Time.time, which is also scaled.
        yield return new WaitForSeconds(delay);

        this.StopAnimation();

        // Gives the end curve one unit of curve time to play; with animationSpeed 2 that is 0.5
        // seconds.
        yield return new WaitForSeconds((1.0f / this.animationSpeed));

        if (this.objectToDestroyOnFinish)
        {
            Destroy(this.objectToDestroyOnFinish);
        }

        // The component's own GameObject is always destroyed when the animation finishes, even
        // without objectToDestroyOnFinish.
        Destroy(this.gameObject);
    }

    /**
     * Stop the animation.
     * 
     * It also lets time to play the complete curve.
     */
    public void StopAnimation()
    {
        if (this.canEnd)
        {
            return;
        }

        this.canEnd = true;
        this.endTime = Time.time;

        this.UpdateAnimation();
    }

    private void Update()
    {
        this.UpdateAnimation();
    }

    /**
     * Update the animation according to the value returned by the Evaluate methods.
     */
    private void UpdateAnimation()
    {
        if (this.canPlay)
        {
            if (this.AnimateScale)
            {
                this.transform.localScale = this.initialScale * this.EvaluateStartCurve(Time.time - this.playTime);
            }
            if (this.AnimateAlpha)
            {
                this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, this.EvaluateStartCurve(Time.time - this.playTime));
            }
        }

        // Checked after the start curve and with canPlay still true, so once ending, the end curve
        // overwrites the start values every frame.
        if (this.canEnd)
        {
            if (this.AnimateScale)
            {
                this.transform.localScale = this.initialScale * this.EvaluateEndCurve(Time.time - this.endTime);
            }
            if (this.AnimateAlpha)
            {
                this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, this.EvaluateEndCurve(Time.time - this.endTime));
            }
        }
    }

    /**
     * Return the value of the startAnimation curve at a particular time, with respect to the animation intensity.
     */
    private float EvaluateStartCurve(float time)
    {
        // The speed scales curve time: at speed 2, one second of play reads the curve at 2.
        return this.startAnimation.Evaluate(time * this.animationSpeed) * this.animationIntensity;
    }

    /**
     * Return the value of the endAnimation curve at a particular time, with respect to the animation intensity.
     */
    private float EvaluateEndCurve(float time)
    {
        return this.endAnimation.Evaluate(time * this.animationSpeed) * this.animationIntensity;
    }
}
