/*
 * While canSwitch is set, each press of the left controller's X button toggles between showing the
 * hand holder and the tablet holder.
 */
using UnityEngine;

public class TabletSwitcher : MonoBehaviour
{
    [SerializeField] private bool canSwitch;
    
    [SerializeField] private Transform handHolder;
    [SerializeField] private Transform tabletHolder;

    /// <summary>
    /// Starts true, so the first press shows the hand and hides the tablet.
    /// </summary>
    private bool holdingTablet = true;

    void Update()
    {
        if (canSwitch && InputManager.Instance.InputActions.XRLeftController.X.WasPressedThisFrame())
        {
            Switch();
        }
    }

    private void Switch()
    {
        holdingTablet = !holdingTablet;
        handHolder.gameObject.SetActive(!holdingTablet);
        tabletHolder.gameObject.SetActive(holdingTablet);
    }
}
