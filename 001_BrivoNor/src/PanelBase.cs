/*
 * Animates a UI panel in and out with LitMotion: the content slides from an offset, scales from
 * slightly smaller and fades, and an optional backdrop fades with it. The Canvas component's
 * enabled flag is the visible state. Each Show or Hide bumps a version counter and cancels running
 * motions, then after awaiting the slide applies the final pose only if no later call, disable or
 * destroy bumped the counter. Input stays blocked during every animation and is re-enabled only
 * when a show completes.
 */
using LitMotion;
using LitMotion.Extensions;
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class PanelBase : MonoBehaviour
{
    [SerializeField] private RectTransform _blackPanel;
    [SerializeField] private RectTransform _contentPanel;
    
    [Header("Animation")]
    [SerializeField] private float _showDuration = 0.28f;
    [SerializeField] private float _hideDuration = 0.22f;
    [SerializeField] private float _hiddenYOffset = -80f;
    [SerializeField] private float _hiddenScale = 0.94f;

    private Canvas _canvas;
    private CanvasGroup _blackPanelCanvasGroup;
    private CanvasGroup _contentPanelCanvasGroup;
    private CompositeMotionHandle _motions;
    private Vector2 _shownPosition;
    private Vector3 _shownScale;
    /// <summary>
    /// Incremented by every Show, Hide, OnDisable and OnDestroy; an awaiting animation compares
    /// against it to learn that it was superseded.
    /// </summary>
    private int _animationVersion;
    
    public bool IsVisible => _canvas.enabled;
    
    private void Awake()
    {
        _canvas = GetComponent<Canvas>();
        // A capacity of 4 fits the most motions one animation starts: position, scale, content
        // alpha and backdrop alpha.
        _motions = new CompositeMotionHandle(4);
        
        if (_blackPanel != null)
        {
            _blackPanelCanvasGroup = GetOrAddCanvasGroup(_blackPanel);
        }
        
        if (_contentPanel != null)
        {
            // The pose set in the editor becomes the shown pose that animations return to.
            _shownPosition = _contentPanel.anchoredPosition;
            _shownScale = _contentPanel.localScale;
            _contentPanelCanvasGroup = GetOrAddCanvasGroup(_contentPanel);
        }

        _canvas.enabled = false;
    }

    private void OnDisable()
    {
        // Makes any awaiting Show or Hide skip its final state, so nothing is applied to a
        // disabled panel.
        _animationVersion++;
        CancelActiveMotions();
    }

    private void OnDestroy()
    {
        _animationVersion++;
        CancelActiveMotions();
    }

    [ContextMenu("Show")]
    public async void Show()
    {
        // Already shown and idle, so there is nothing to do. If motions are running, for example a
        // Hide in progress, Show proceeds and reverses it.
        if (_canvas.enabled && !IsAnimating())
            return;
        
        if (_contentPanel == null)
        {
            _canvas.enabled = true;
            return;
        }

        var animationVersion = BeginAnimation();
        var hiddenPosition = GetHiddenPosition();

        _canvas.enabled = true;
        _contentPanel.anchoredPosition = hiddenPosition;
        // Example: with a shown scale of 1 and _hiddenScale 0.94, the panel starts at 0.94 and
        // grows back to 1.
        _contentPanel.localScale = _shownScale * _hiddenScale;
        SetPanelAlpha(_blackPanelCanvasGroup, 0f);
        SetPanelAlpha(_contentPanelCanvasGroup, 0f);
        SetPanelInput(false);

        var positionMotion = LMotion.Create(hiddenPosition, _shownPosition, _showDuration)
            .WithEase(Ease.OutCubic)
            .BindToAnchoredPosition(_contentPanel)
            .AddTo(_motions);

        LMotion.Create(_contentPanel.localScale, _shownScale, _showDuration)
            .WithEase(Ease.OutBack)
            .BindToLocalScale(_contentPanel)
            .AddTo(_motions);

        // Fades finish before the slide does: 0.28 s × 0.75 = 0.21 s with the defaults.
        LMotion.Create(0f, 1f, _showDuration * 0.75f)
            .WithEase(Ease.OutQuad)
            .BindToAlpha(_contentPanelCanvasGroup)
            .AddTo(_motions);

        // The black panel is optional.
        if (_blackPanelCanvasGroup != null)
            LMotion.Create(0f, 1f, _showDuration * 0.75f)
                .WithEase(Ease.OutQuad)
                .BindToAlpha(_blackPanelCanvasGroup)
                .AddTo(_motions);

        // Only the slide is awaited, because the other motions last as long or less and have ended
        // by then.
        await positionMotion;
        
        if (animationVersion != _animationVersion)
            return;

        // Snaps to exact final values, then clears the handles so IsAnimating reports false.
        _contentPanel.anchoredPosition = _shownPosition;
        _contentPanel.localScale = _shownScale;
        SetPanelAlpha(_blackPanelCanvasGroup, 1f);
        SetPanelAlpha(_contentPanelCanvasGroup, 1f);
        SetPanelInput(true);
        _motions.Clear();
    }

    [ContextMenu("Hide")]
    public async void Hide()
    {
        // Already hidden and idle, so there is nothing to do; a running Show is interrupted
        // instead.
        if (!_canvas.enabled && !IsAnimating())
            return;
        
        if (_contentPanel == null)
        {
            _canvas.enabled = false;
            return;
        }

        var animationVersion = BeginAnimation();
        var hiddenPosition = GetHiddenPosition();

        SetPanelInput(false);

        // Unlike Show, this starts from the current position, scale and alpha, so interrupting a
        // half-finished show reverses from wherever it is.
        var positionMotion = LMotion.Create(_contentPanel.anchoredPosition, hiddenPosition, _hideDuration)
            .WithEase(Ease.InCubic)
            .BindToAnchoredPosition(_contentPanel)
            .AddTo(_motions);

        LMotion.Create(_contentPanel.localScale, _shownScale * _hiddenScale, _hideDuration)
            .WithEase(Ease.InBack)
            .BindToLocalScale(_contentPanel)
            .AddTo(_motions);

        LMotion.Create(_contentPanelCanvasGroup.alpha, 0f, _hideDuration * 0.85f)
            .WithEase(Ease.InQuad)
            .BindToAlpha(_contentPanelCanvasGroup)
            .AddTo(_motions);

        // The black panel is optional.
        if (_blackPanelCanvasGroup != null)
            LMotion.Create(_blackPanelCanvasGroup.alpha, 0f, _hideDuration * 0.85f)
                .WithEase(Ease.InQuad)
                .BindToAlpha(_blackPanelCanvasGroup)
                .AddTo(_motions);

        await positionMotion;
        
        if (animationVersion != _animationVersion)
            return;

        // Restores the shown pose and full alpha while the canvas is off; input stays disabled
        // until the next Show completes.
        _canvas.enabled = false;
        _contentPanel.anchoredPosition = _shownPosition;
        _contentPanel.localScale = _shownScale;
        SetPanelAlpha(_blackPanelCanvasGroup, 1f);
        SetPanelAlpha(_contentPanelCanvasGroup, 1f);
        _motions.Clear();
    }

    private int BeginAnimation()
    {
        _animationVersion++;
        CancelActiveMotions();
        return _animationVersion;
    }

    private bool IsAnimating()
    {
        // A non-zero count means motions were started and not yet cleared by a completed Show or
        // Hide.
        return _motions != null && _motions.Count > 0;
    }

    private void CancelActiveMotions()
    {
        if (_motions != null && _motions.Count > 0)
        {
            _motions.Cancel();
        }
    }

    private Vector2 GetHiddenPosition()
    {
        // Example: shown at (0, 0) with the default offset of -80, the hidden position is (0,
        // -80), below the shown spot.
        return _shownPosition + new Vector2(0f, _hiddenYOffset);
    }

    private CanvasGroup GetOrAddCanvasGroup(RectTransform panel)
    {
        // Reuses a CanvasGroup already on the panel and adds one only when none exists.
        var canvasGroup = panel.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = panel.gameObject.AddComponent<CanvasGroup>();
        }
        return canvasGroup;
    }

    private void SetPanelAlpha(CanvasGroup canvasGroup, float alpha)
    {
        if (canvasGroup == null)
            return;

        canvasGroup.alpha = alpha;
    }

    private void SetPanelInput(bool enabled)
    {
        // Blocks both raycasts and interaction on the backdrop and the content; null groups are
        // skipped.
        SetPanelInput(_blackPanelCanvasGroup, enabled);
        SetPanelInput(_contentPanelCanvasGroup, enabled);
    }

    private void SetPanelInput(CanvasGroup canvasGroup, bool enabled)
    {
        if (canvasGroup == null)
            return;

        canvasGroup.interactable = enabled;
        canvasGroup.blocksRaycasts = enabled;
    }
}
