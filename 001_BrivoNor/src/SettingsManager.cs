/*
 * Drives the settings panel and holds the chosen avatar, camera mode and FPS display in static
 * fields that other code reads directly. Each setter changes one value and then calls
 * RefreshSettings, which reapplies the render scale, saves it to PlayerPrefs and redraws every
 * button and checkmark from the current state. Awake restores the saved render scale before the
 * slider is read, then opens or closes the panel.
 */
using System;
using System.Collections.Generic;

using TranslationSupport;

using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    /// <summary>
    /// Searches the scene on every access instead of caching the result.
    /// </summary>
    public static SettingsManager Instance => FindAnyObjectByType<SettingsManager>();
    public static EGameMode GameMode => BackendManager.Instance.Settings.AppMode;

    /// <summary>
    /// Raised by SaveAndHide just before the panel closes.
    /// </summary>
    public event Action SettingsSaved;

    [Header("References")]
    [SerializeField] private GameObject _mainPanel;

    [SerializeField] private List<Image> _languageButtons;
    [SerializeField] private List<Image> _avatarButtons;
    [SerializeField] private GameObject _staticCameraCheckmark;
    [SerializeField] private Slider _renderScaleSlider;
    [SerializeField] private TMPro.TMP_Text _renderScaleText;
    [SerializeField] private GameObject _fpsCheckmark;
    [SerializeField] private bool _showOnAwake;

    /// <summary>
    /// Static, so the value is shared by every instance and can be read without one;
    /// ScreenScrollView casts CameraMode to an int to index its thresholds array.
    /// </summary>
    public static int AvatarId = 1;
    public static ECameraMode CameraMode = ECameraMode.StaticCamera; // default camera mode
    public static bool DisplayFps = false;

    private void Awake()
    {
        // The saved value has to reach the pipeline before the slider copies it, or the slider
        // would show the pipeline default.
        if (PlayerPrefs.HasKey("RenderScale"))
        {
            UniversalRenderPipeline.asset.renderScale = PlayerPrefs.GetFloat("RenderScale");
        }

        _renderScaleSlider.value = UniversalRenderPipeline.asset.renderScale;

        // Hide is forced here so the panel ends up inactive however it was left in the scene.
        if (_showOnAwake)
        {
            Show();
        }
        else
        {
            Hide(true);
        }
    }

    /// <summary>
    /// With force set, an open panel is refreshed again instead of being skipped.
    /// </summary>
    public void Show(bool force = false)
    {
        if (_mainPanel.activeSelf && !force)
        {
            return;
        }

        RefreshSettings();

        _mainPanel.SetActive(true);
    }

    public void SaveAndHide()
    {
        SettingsSaved?.Invoke();
        Hide();
    }

    private void Hide(bool force = false)
    {
        if (!_mainPanel.activeSelf && !force)
        {
            return;
        }

        _mainPanel.SetActive(false);
    }

    /// <summary>
    /// The slider is the source of truth: its value goes to the pipeline and PlayerPrefs on every
    /// refresh, and the label shows one decimal, so 0.83 reads "0.8".
    /// </summary>
    private void RefreshSettings()
    {
        UniversalRenderPipeline.asset.renderScale = _renderScaleSlider.value;
        PlayerPrefs.SetFloat("RenderScale", _renderScaleSlider.value);
        _renderScaleText.text = _renderScaleSlider.value.ToString("F1");

        for (var i = 0; i < _languageButtons.Count; i++)
        {
            var c = _languageButtons[i].color;
            // The selected entry is fully opaque and the others drop to 0.2 alpha; list position
            // must match the language index.
            c.a = (i == TranslationManager.Instance.LanguageIndex) ? 1f : 0.2f;
            _languageButtons[i].color = c;
        }

        for (int i = 0; i < _avatarButtons.Count; i++)
        {
            var c = _avatarButtons[i].color;
            // With the default AvatarId of 1, the second button starts highlighted.
            c.a = (i == AvatarId) ? 1f : 0.2f;
            _avatarButtons[i].color = c;
        }

        _staticCameraCheckmark.SetActive(CameraMode == ECameraMode.StaticCamera);
        _fpsCheckmark.SetActive(DisplayFps);
    }

    public void OnQualitySliderChanged(float value)
    {
        RefreshSettings();
    }

    public void SetLanguage(int value)
    {
        TranslationManager.Instance.SetLanguage(value);
        RefreshSettings();
    }

    public void SetAvatar(int avatarId)
    {
        AvatarId = avatarId;
        RefreshSettings();
    }

    /// <summary>
    /// Toggles between the two modes and redraws the checkmark.
    /// </summary>
    public void SwitchCameraMode()
    {
        // Any mode other than FreeCameraMovement switches to FreeCameraMovement.
        CameraMode = (CameraMode == ECameraMode.FreeCameraMovement) ? ECameraMode.StaticCamera : ECameraMode.FreeCameraMovement;
        RefreshSettings();
    }

    public void OnDisplayFpsToggleClicked()
    {
        DisplayFps = !DisplayFps;
        RefreshSettings();
    }
}
