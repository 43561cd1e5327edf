/*
	Used to make a button interactive with scale and sound animation effects.
 */

using System;
using LitMotion;
using LitMotion.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shrinks on press, springs back with overshoot on release, and on click plays a sound and raises
/// OnButtonClick. A single scale tween handle keeps the press and release animations from
/// overlapping.
/// </summary>
public class InteractibleButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private float _pressedScale = 0.94f;
    [SerializeField] private float _pressDuration = 0.08f;
    [SerializeField] private float _releaseDuration = 0.12f;

    private MotionHandle _scaleMotion;
    /// <summary>
    /// Rest scale captured in Awake; the press target is this times _pressedScale, so 1 becomes
    /// 0.94.
    /// </summary>
    private Vector3 _initialScale;

    public event Action OnButtonClick;

    private void Awake()
    {
        _initialScale = transform.localScale;
    }

    private void OnDisable()
    {
        CancelScaleMotion();
        // Disabling mid-tween cancels it and snaps back, so the button is not left shrunk when
        // shown again.
        transform.localScale = _initialScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        AnimateScale(_initialScale * _pressedScale, _pressDuration, Ease.OutQuad);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        AnimateScale(_initialScale, _releaseDuration, Ease.OutBack);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Exceptions from the sound or any listener are logged here rather than thrown back into
        // the event system.
        try
        {
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayGlobalSound("click");
            }

            OnButtonClick?.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void AnimateScale(Vector3 targetScale, float duration, Ease ease)
    {
        // Cancelling first stops two tweens from writing localScale at once.
        CancelScaleMotion();

        // Starting from the current scale lets a quick release animate smoothly from wherever the
        // press tween reached.
        _scaleMotion = LMotion.Create(transform.localScale, targetScale, duration)
            .WithEase(ease)
            .BindToLocalScale(transform);
    }

    private void CancelScaleMotion()
    {
        if (_scaleMotion.IsActive())
        {
            _scaleMotion.TryCancel();
        }
    }
}
