/*
 * Runs a breathing exercise in which the player grows and shrinks one outline by pressing and
 * releasing the mouse button or the right XR trigger, while a second outline previews the target
 * rhythm. Enable starts a coroutine that loops through inhale, idle and exhale phases, raising the
 * matching events and setting the preview's phase start times. Update then scales both outlines
 * each frame from curves keyed on elapsed time. Disable raises Stopped, ends any hold and stops
 * the coroutine.
 */
using NaughtyAttributes;
using System.Collections;
using UnityEngine;

public class DandelionTaskManager : MonoBehaviour
{
    public event System.Action Stopped;
    public event System.Action StartInhale;
    public event System.Action StartIdle;
    public event System.Action StartExhale;

    [SerializeField, BoxGroup("References")] private GameObject _outlineToFollow;
    [SerializeField, BoxGroup("References")] private GameObject _playerOutline;

    [SerializeField, BoxGroup("Settings")] private float _maxOutlineSize = .35f;
    [SerializeField, BoxGroup("Settings")] private AnimationCurve _growCurve;
    [SerializeField, BoxGroup("Settings")] private AnimationCurve _shrinkCurve;
    [SerializeField, BoxGroup("Settings")] private float _growTime = 4f;
    [SerializeField, BoxGroup("Settings")] private float _idleTime = 4f;
    [SerializeField, BoxGroup("Settings")] private float _shrinkTime = 4f;
    [SerializeField, BoxGroup("Settings")] private float _minOutlineSize;

    /// <summary>
    /// Linear 0 to 1 fill levels that rise over _growTime while growing and fall over _shrinkTime
    /// otherwise; only GetOutlineDifference reads them, not the outline scales.
    /// </summary>
    private float _playerOutlinePercentage;
    private float _outlineToFollowPercentage;
    private bool _isHolding;
    private bool _isGrowingPreview;
    private bool _isStarted;
    private Coroutine _breathCyclesCoroutine;

    private float _playerOutlineSize;
    private float _outlineToFollowSize;

    /// <summary>
    /// Time and size captured at the last press or release, so a new grow or shrink curve starts
    /// from wherever the outline was instead of jumping.
    /// </summary>
    private float _lastTimePressed;
    private float _lastTimeReleased;
    private float _lastTimePressedSize;
    private float _lastTimeReleasedSize;

    private float _lastTimeStartedGrowing;
    private float _lastTimeStartedShrinking;

    public bool IsStarted => _isStarted;
    public float GrowTime => _growTime;
    public float IdleTime => _idleTime;
    public float ShrinkTime => _shrinkTime;


    public void Enable()
    {
        // Repeated calls are ignored while started, so only one cycle coroutine runs at a time.
        if (_isStarted) return;

        _isStarted = true;
        _breathCyclesCoroutine = StartCoroutine(RunBreathCyclesAnimationCoroutine());
    }

    public void Disable()
    {
        if (!_isStarted) return;

        Stopped?.Invoke();

        _isStarted = false;
        // A release while disabled is not seen, so the hold ends here.
        StopHolding();

        if (_breathCyclesCoroutine != null)
        {
            StopCoroutine(_breathCyclesCoroutine);
            _breathCyclesCoroutine = null;
        }
    }

    private void Update()
    {
        if (!_isStarted) return;

        HandleInput();
        UpdatePlayerOutlineSize();
        UpdateOutlineToFollow();
    }

    private IEnumerator RunBreathCyclesAnimationCoroutine()
    {
        while (true)
        {
            _isGrowingPreview = true;
            _lastTimeStartedGrowing = Time.time;

            StartInhale?.Invoke();

            // With the default settings the preview grows for 4 s, holds for 4 s and shrinks for 4
            // s, giving a 12 s cycle.
            yield return new WaitForSeconds(_growTime);

            StartIdle?.Invoke();

            yield return new WaitForSeconds(_idleTime);

            StartExhale?.Invoke();

            _isGrowingPreview = false;
            _lastTimeStartedShrinking = Time.time;

            yield return new WaitForSeconds(_shrinkTime);
        }
    }

    private void HandleInput()
    {
        // Press is checked before release, so if both happen in one frame only the press is
        // handled.
        if (Input.GetMouseButtonDown(0) || InputManager.Instance.InputActions.XRRightController.Trigger.WasPressedThisFrame())
        {
            StartHolding();
        }
        else if (Input.GetMouseButtonUp(0) || InputManager.Instance.InputActions.XRRightController.Trigger.WasReleasedThisFrame())
        {
            StopHolding();
        }
    }

    private void StartHolding()
    {
        if (_isHolding) return;

        _isHolding = true;

        _lastTimePressed = Time.time;
        _lastTimePressedSize = _playerOutlineSize;

        Debug.Log("Start holding");
    }

    private void StopHolding()
    {
        if (!_isHolding) return;

        _isHolding = false;

        _lastTimeReleased = Time.time;
        _lastTimeReleasedSize = _playerOutlineSize;

        Debug.Log("Stop holding");
    }

    private void UpdatePlayerOutlineSize()
    {
        if (_isHolding)
        {
            _playerOutlinePercentage = Mathf.Clamp(_playerOutlinePercentage + Time.deltaTime / _growTime, 0, 1);
            // The curve input is the time since the press divided by _growTime; with growTime 4,
            // two seconds after pressing the curve is evaluated at 0.5, and its value is remapped
            // between the size at press and _maxOutlineSize.
            _playerOutlineSize = _growCurve.Evaluate((Time.time - _lastTimePressed) / _growTime).Remap(0, 1, _lastTimePressedSize, _maxOutlineSize);
        }
        else
        {
            _playerOutlinePercentage = Mathf.Clamp(_playerOutlinePercentage - Time.deltaTime / _shrinkTime, 0, 1);
            // The size at release bounds this range, so a short press shrinks back from a small
            // outline rather than from the maximum.
            _playerOutlineSize = _shrinkCurve.Evaluate((Time.time - _lastTimeReleased) / _shrinkTime).Remap(0, 1, _minOutlineSize, _lastTimeReleasedSize);
        }

        _playerOutline.transform.localScale = Vector3.one * _playerOutlineSize;
    }

    private void UpdateOutlineToFollow()
    {
        if (_isGrowingPreview)
        {
            _outlineToFollowPercentage = Mathf.Clamp(_outlineToFollowPercentage + Time.deltaTime / _growTime, 0, 1);
            // The preview has no press state, so it always spans the full range from
            // _minOutlineSize to _maxOutlineSize and is clocked from the phase start time set by
            // the coroutine.
            _outlineToFollowSize = _growCurve.Evaluate((Time.time - _lastTimeStartedGrowing) / _growTime).Remap(0, 1, _minOutlineSize, _maxOutlineSize);
        }
        else
        {
            _outlineToFollowPercentage = Mathf.Clamp(_outlineToFollowPercentage - Time.deltaTime / _shrinkTime, 0, 1);
            _outlineToFollowSize = _shrinkCurve.Evaluate((Time.time - _lastTimeStartedShrinking) / _shrinkTime).Remap(0, 1, _minOutlineSize, _maxOutlineSize);
        }

        _outlineToFollow.transform.localScale = Vector3.one * _outlineToFollowSize;
    }

    public float GetOutlineDifference()
    {
        // Returns 0 when both fills match and up to 1 when one is full and the other empty.
        return Mathf.Abs(_outlineToFollowPercentage - _playerOutlinePercentage);
    }
}
