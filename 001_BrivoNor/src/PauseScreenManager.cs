/*
 * Toggles a pause panel with the P key unless disabled for the scene, setting Time.timeScale to 0
 * while paused and restoring the earlier scale afterwards, then tells OnPausedEvent subscribers
 * the new state.
 */
using UnityEngine;

public class PauseScreenManager : MonoBehaviour
{
    private static PauseScreenManager _instance;
    public static PauseScreenManager Instance
    {
        get
        {
            if (_instance == null)
            {
                return _instance = FindObjectOfType<PauseScreenManager>();
            }
            return _instance;
        }
    }

    [Header("References")]
    [SerializeField]
    private GameObject _mainPanel;

    [Header("Settings")]
    [SerializeField]
    private bool _disabledInThisScene = false;

    private bool _isPaused = false;
    private float _initialTimeScale;

    public delegate void PausedChangeHandler(bool paused);

    public event PausedChangeHandler OnPausedEvent;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P) && !_disabledInThisScene)
        {
            InvertState();
        }
    }

    private void InvertState()
    {
        _isPaused = !_isPaused;

        _mainPanel.SetActive(_isPaused);

        if (_isPaused)
        {
            // The scale is saved only when pausing, so unpausing restores what was in effect
            // before, e.g. 0.5 stays 0.5 rather than becoming 1.
            _initialTimeScale = Time.timeScale;
        }
        Time.timeScale = _isPaused ? 0f : _initialTimeScale;
        OnPausedEvent?.Invoke(_isPaused);
    }

    public void SetDisabledState(bool state)
    {
        // Disabling while paused doesn't unpause; it only blocks the P key.
        _disabledInThisScene = state;
    }
}
