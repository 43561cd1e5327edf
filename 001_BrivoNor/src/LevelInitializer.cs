using System;
using UnityEngine;

public class LevelInitializer : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private ELevelCode _level;
    [SerializeField] private ESubLevelCode _sublevel;

    public ELevelCode Level => _level;
    public ESubLevelCode Sublevel => _sublevel;

    private void Awake()
    {
        StaticLevelSwitching.CurrentLevelCode = _level;
        // The sublevel set in the scene is used only in Development mode; Trial mode stores its results
        // under Trial, and every other mode always starts at SubLevel1.
        StaticLevelSwitching.CurrentSublevelCode = SettingsManager.GameMode == EGameMode.Development ? _sublevel
            : SettingsManager.GameMode == EGameMode.Trial ? ESubLevelCode.Trial : ESubLevelCode.SubLevel1;
        StaticLevelSwitching.CurrentLevelStartTime = DateTime.Now;
        
        SoundManager.Instance.PlayGlobalSound("music", true);
    }

    private void Update()
    {
        // The keyboard Escape key and the left controller's Menu button both leave for the level
        // selector.
        if (Input.GetKeyDown(KeyCode.Escape) || InputManager.Instance.InputActions.XRLeftController.Menu.WasPressedThisFrame())
        {
            StaticLevelSwitching.SkipToLevelSelector();
        }
    }
}
