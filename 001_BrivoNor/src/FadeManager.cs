/*
 * Fades a full-screen overlay on both a UI CanvasGroup and a VR quad's material, writing the same
 * alpha to both. FadeIn raises alpha from 0 to 1 to cover the view and FadeOut lowers it, while
 * _fadedIn makes repeat calls return at once unless forced. Each new fade cancels the one still
 * running through the shared CancellationTokenSource. Awake sets the starting alpha and may begin
 * a fade.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;


public class FadeManager : MonoBehaviour
{

    #region Members

    [Header("References")]
    [SerializeField] private CanvasGroup _pcCanvasGroup;
    [SerializeField] private Renderer _vrQuadRenderer;

    [Header("Settings")]

    [SerializeField] private bool _blackScreenInitially = true;
    [SerializeField] private bool _fadeOutOnLoad = true;
    [SerializeField] private bool _fadeInOnLoad;

    private Color _vrInitialColor;
    
    private CancellationTokenSource _fadeCancellation;
    
    private bool _fadedIn;

    #endregion

    #region Properties

    /// <summary>
    /// Searches the scene on every access; the result is not stored.
    /// </summary>
    public static FadeManager Instance => FindObjectOfType<FadeManager>();

    #endregion
    
    #region Built-in methods

    private void Awake()
    {
        if (_vrQuadRenderer)
        {
            // Keeps the quad's starting colour so SetAlpha changes only alpha and keeps the tint.
            _vrInitialColor = _vrQuadRenderer.material.GetColor("_Color");
        }

        SetAlpha(_blackScreenInitially ? 1 : 0);
        _fadedIn = _blackScreenInitially;
        if (_fadeOutOnLoad)
        {
            // The fade is not awaited; Awake returns while it runs over later frames.
            FadeOut(0.25f);
        }
        else if (_fadeInOnLoad)
        {
            FadeIn(0.25f);
        }
    }

    #endregion
    
    #region Custom methods
    

    /// <summary>
    /// Returns at once if already covered unless force is set.
    /// </summary>
    public async Task FadeIn(float duration = 0.25f, bool force = false)
    {
        if(_fadedIn && !force) return;
        await FadeUI(0, 1, duration);
        _fadedIn = true;
    }

    public async Task FadeOut(float duration = 0.25f, bool force = false)
    {
        if(!_fadedIn && !force) return;
        await FadeUI(1, 0, duration);
        _fadedIn = false;
    }

    private async Task FadeUI(float start, float end, float duration)
    {
        // Cancelling the previous source stops a running fade at its next check, so the latest
        // call owns the alpha.
        _fadeCancellation?.Cancel();
        _fadeCancellation = new CancellationTokenSource();
        CancellationToken token = _fadeCancellation.Token;

        var elapsed = 0f;
        while (elapsed < duration)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }
            SetAlpha(Mathf.Lerp(start, end, elapsed / duration));
            elapsed += Time.deltaTime;
            await Task.Yield();
        }
        // The loop exits before the ratio reaches 1, so the end value is set here; a zero duration
        // skips the loop and jumps straight to it.
        SetAlpha(end);
    }
    
  
    
    private void SetAlpha(float alpha)
    {
        if (_pcCanvasGroup)
        {
            _pcCanvasGroup.alpha = alpha;
            _pcCanvasGroup.gameObject.SetActive(alpha > 0);
        }

        if (_vrQuadRenderer)
        {
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the asset keep their colour.
            _vrQuadRenderer.material.SetColor("_Color", new Color(_vrInitialColor.r, _vrInitialColor.g, _vrInitialColor.b, alpha));
            _vrQuadRenderer.gameObject.SetActive(alpha > 0);
        }
    }

    #endregion
    
}
