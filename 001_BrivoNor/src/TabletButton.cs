/*
 * Base tablet button around an Autohand HandTouchButton. It sets localized labels for the on and
 * off states, plus optional hover text. It also exposes the pressed state, releases the button,
 * and switches clickability through the button's collider. Presses are forwarded to the Tablet
 * singleton, which uses them to keep a single bullet selected. Subclasses set their labels through
 * SetText and SetHoverText.
 */
using Autohand;
using TranslationSupport;
using UnityEngine;

public class TabletButton : MonoBehaviour
{
    #region References

    [Header("References")]
    [SerializeField]
    protected HandTouchButton handTouchButton;

    [SerializeField]
    protected Renderer buttonModelRenderer;

    [Header("Text Components")]
    [SerializeField]
    private TMPro.TMP_Text onText;

    [SerializeField]
    private TMPro.TMP_Text offText;

    [SerializeField]
    private bool showHoverText;

    [SerializeField, NaughtyAttributes.ShowIf(nameof(showHoverText))]
    private TMPro.TMP_Text hoverText;

    #endregion References

    /// <summary>
    /// A null or empty buttonText blanks both labels; any other value is used as a localization
    /// key. The hover text is applied only when showHoverText is on.
    /// </summary>
    protected void SetText(string buttonText, string hoverText = "")
    {
        if (string.IsNullOrEmpty(buttonText))
        {
            onText.SetUnlocalized("");
            offText.SetUnlocalized("");
        }
        else
        {
            onText.SetLocalized(buttonText);
            offText.SetLocalized(buttonText);
        }

        if (showHoverText)
        {
            SetHoverText(hoverText);
        }
    }

    public bool IsPressed()
    {
        return handTouchButton.Pressed;
    }

    protected void SetHoverText(string text)
    {
        // The hoverText field is shown in the inspector only when showHoverText is set, so this
        // check keeps an unassigned field from being touched.
        if (showHoverText)
        {
            if (string.IsNullOrEmpty(text))
            {
                hoverText.SetUnlocalized("");
            }
            else
            {
                hoverText.SetLocalized(text);
            }
        }
    }

    public void Release()
    {
        handTouchButton.ReleaseButton();
    }

    /// <summary>
    /// Passes this button to the Tablet singleton, which releases the other bullet buttons when the
    /// sender is one of them.
    /// </summary>
    public void HandleTablePress()
    {
        Tablet.instance.OnTabletButtonPress(this);
    }

    public void SetClickable(bool clickable)
    {
        // Needs a BoxCollider on the HandTouchButton's own object; with the collider off, hands
        // cannot press it.
        handTouchButton.GetComponent<BoxCollider>().enabled = clickable;
    }
}
