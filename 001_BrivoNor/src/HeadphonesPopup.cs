using LitMotion;
using LitMotion.Extensions;
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class HeadphonesPopup : MonoBehaviour
{
    public bool IsOpen => _canvas.enabled;

    [SerializeField] private InteractibleButton _button;
    [SerializeField] private CanvasGroup _canvasGroup;

    private bool _animating;
    private Canvas _canvas;

    private void Awake()
    {
        _canvas = GetComponent<Canvas>();
        // Hidden until Show is called; the canvas state is what IsOpen reports.
        _canvas.enabled = false;

        _button.OnButtonClick += HidePopup;
    }

    private void OnDestroy()
    {
        _button.OnButtonClick -= HidePopup;
    }

    private async void HidePopup()
    {
        // Ignores clicks during the fade so only one fade runs.
        if (_animating) return;

        try
        {
            _animating = true;
            await LMotion.Create(1f, 0f, 0.2f)
                .BindToAlpha(_canvasGroup);
            // The alpha and the flag are reset behind the hidden canvas, so a later Show displays it
            // again and the button hides it again.
            _canvas.enabled = false;
            _canvasGroup.alpha = 1f;
            _animating = false;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    public void Show()
    {
        _canvas.enabled = true;
    }
}
