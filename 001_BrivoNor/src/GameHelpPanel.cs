/*
 * Opens and closes a help panel through PanelBase from two buttons. It subscribes in Awake and
 * unsubscribes in OnDestroy, so a destroyed panel leaves no handlers on the buttons.
 */
using UnityEngine;

public class GameHelpPanel : MonoBehaviour
{
    [SerializeField] private PanelBase _panelBase;
    [SerializeField] private InteractibleButton _openInfoButton;
    [SerializeField] private InteractibleButton _closeInfoButton;
    
    private void Awake()
    {
        _openInfoButton.OnButtonClick += OpenInfoPanel;
        _closeInfoButton.OnButtonClick += CloseInfoPanel;
    }

    private void OnDestroy()
    {
        _openInfoButton.OnButtonClick -= OpenInfoPanel;
        _closeInfoButton.OnButtonClick -= CloseInfoPanel;
    }

    private void CloseInfoPanel()
    {
        Debug.Log("Close info panel");
        _panelBase?.Hide();
    }

    private void OpenInfoPanel()
    {
        _panelBase?.Show();
    }
}
