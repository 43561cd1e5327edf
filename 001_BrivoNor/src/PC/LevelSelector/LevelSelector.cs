/*
 * Runs the level-select menu: it shows the user's email and score and swaps between the level,
 * about and avatar panels along with their music. It starts a level by handing that level's scenes
 * for the current game mode to StaticLevelSwitching. The avatar, and the fog, star and lock of
 * each of the four level buttons, are drawn from BackendManager progress at Start and again on
 * every SettingsSaved. Level numbers and button indices run from 1 to 4, while the UI arrays are
 * indexed from 0.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

namespace PC.LevelSelector
{
    public class LevelSelector : MonoBehaviour
    {
        [Header("References")]
        [SerializeField] private GameModeLevels[] _gameModeLevels;

        [Header("UI Rereferences")]
        [SerializeField] private GameObject _levelScreen;
        [SerializeField] private GameObject _aboutScreen;
        [SerializeField] private GameObject _avatarScreen;
        [SerializeField] private TMPro.TextMeshPro _aboutButtonText;
        [SerializeField] private GameObject _logoutButton;
        [SerializeField] private GameObject _exitButton;
        [SerializeField] private TMPro.TextMeshProUGUI _emailText;
        [SerializeField] private TMPro.TextMeshProUGUI _globalScoreText;
        [SerializeField] private Image _avatarImage;
        
        [Header("Avatar References")]
        [SerializeField] private Sprite[] _avatars;

        [Header("Level Button References")]
        [SerializeField] private Image[] _levelButtons;
        [SerializeField] private GameObject[] _levelFogClouds;
        [SerializeField] private GameObject[] _levelLocks;
        [SerializeField] private GameObject[] _levelStars;

        /// <summary>
        /// Tracks which overlay is open; each Show method clears the other flag, so pressing About
        /// while the avatar panel is open switches straight to About.
        /// </summary>
        bool _aboutScreenEnabled = false;
        bool _avatarScreenEnabled = false;
        // Start is called before the first frame update
        void Start()
        {
            _emailText.text = BackendManager.Instance.GetCurrentUserEmail();
            _globalScoreText.text = BackendManager.Instance.GlobalScore.ToString();
            // The menu sits outside any level, so the current level and sublevel are reset to
            // None.
            StaticLevelSwitching.CurrentLevelCode = ELevelCode.None;
            StaticLevelSwitching.CurrentSublevelCode = ESubLevelCode.None;
            // Both tracks are started and the credits track is interrupted at once, so the panel
            // methods can swap between them with ContinueLoop and InterruptSound.
            SoundManager.Instance.PlayGlobalSound("Main Music", true, -1f);
            SoundManager.Instance.PlayGlobalSound("Credits Music", true, -1f);
            SoundManager.Instance.InterruptSound("Credits Music");
            
            SettingsManager.Instance.SettingsSaved += OnSettingsSaved;
            // Draws once now, because the event only fires on a later save.
            OnSettingsSaved();
        }

        public void ToggleAbout()
        {
            _aboutScreenEnabled = !_aboutScreenEnabled;

            if (!_aboutScreenEnabled)
            {
                ShowLevelScreen();
                return;
            }

            ShowAboutScreen();
        }

        public void ToggleAvatar()
        {
            _avatarScreenEnabled = !_avatarScreenEnabled;

            if (!_avatarScreenEnabled)
            {
                ShowLevelScreen();
                return;
            }

            ShowAvatarScreen();
        }

        private void ShowLevelScreen()
        {
            _levelScreen.SetActive(true);
            _aboutScreen.SetActive(false);
            _avatarScreen.SetActive(false);
            _exitButton.SetActive(true);
            _logoutButton.SetActive(true);
            _aboutButtonText.transform.parent.gameObject.SetActive(true);
            // This button reads "about" here and "back" on the about panel, and is hidden on the
            // avatar panel.
            _aboutButtonText.SetLocalized("about");

            SoundManager.Instance.ContinueLoop("Main Music");
            SoundManager.Instance.InterruptSound("Credits Music");

            _aboutScreenEnabled = false;
            _avatarScreenEnabled = false;
        }

        private void ShowAboutScreen()
        {
            _levelScreen.SetActive(false);
            _aboutScreen.SetActive(true);
            _avatarScreen.SetActive(false);
            _exitButton.SetActive(false);
            _logoutButton.SetActive(false);
            _aboutButtonText.transform.parent.gameObject.SetActive(true);
            _aboutButtonText.SetLocalized("back");

            SoundManager.Instance.ContinueLoop("Credits Music");
            SoundManager.Instance.InterruptSound("Main Music");

            _avatarScreenEnabled = false;
        }

        private void ShowAvatarScreen()
        {
            _levelScreen.SetActive(false);
            _aboutScreen.SetActive(false);
            _avatarScreen.SetActive(true);
            _exitButton.SetActive(false);
            _logoutButton.SetActive(false);
            _aboutButtonText.transform.parent.gameObject.SetActive(false);

            SoundManager.Instance.ContinueLoop("Credits Music");
            SoundManager.Instance.InterruptSound("Main Music");

            _aboutScreenEnabled = false;
        }

        public void LoadScenes(int buttonIndex)
        {

            // Locks are enforced only in release players; in the editor or a development build,
            // any level can be started.
            if (!Application.isEditor && !Debug.isDebugBuild)
                if (_levelLocks[buttonIndex - 1].activeSelf)
                    return;

            // Throws instead of falling back when the current game mode has no entry.
            GameModeLevels modeLevels = Array.Find(_gameModeLevels, item => item != null && item.GameMode == SettingsManager.GameMode);
            if (modeLevels == null)
                throw new InvalidOperationException($"No such game mode: {SettingsManager.GameMode}");

            // buttonIndex is 1-based, so button 2 reads PerLevelData[1].
            LevelScene[] scenes = modeLevels.PerLevelData[buttonIndex - 1].Scenes;
            StaticLevelSwitching.LevelSessionId = Guid.NewGuid();
            // Each start gets a fresh session id, and the scenes are queued in array order before
            // StaticLevelSwitching is asked to load the next one.
            StaticLevelSwitching.SetSceneQueue(new Queue<LevelScene>(scenes));
            StaticLevelSwitching.LoadNextScene(false);
        }

        public void Logout()
        {
            // Signs out only when the state is SignedIn; the register scene is loaded in every
            // case.
            if (BackendManager.Instance.AuthState is Torranor.OIDC.SignedIn state)
            {
                state.LogOut();
            }

            StaticLevelSwitching.LoadScene(Constants.REGISTER_ROOM_SCENE, false);
        }

        public void ChangeAvatar(int avatarIndex)
        {
            SettingsManager.AvatarId = avatarIndex;
            UpdateAvatar(avatarIndex);
        }

        private void UpdateAvatar(int avatarId)
        {
            // avatarId must be a valid index into _avatars, or this throws.
            _avatarImage.sprite = _avatars[avatarId];
        }
        public void HoverMenuButton()
        {
            SoundManager.Instance.PlayGlobalSound("Hover");
        }

        public void QuitGame()
        {
            // Application.Quit does nothing in the editor, so there the log line is the only
            // visible effect.
            Application.Quit();
            Debug.Log("Quitting...");
        }

        private void DrawFog()
        {
            for (int i = 1; i <= 4; i++)
            {
                bool isTrial = SettingsManager.GameMode == EGameMode.Trial;
                // Names Level1 to Level4 are converted to ELevelCode; Trial mode checks the Trial
                // sublevel, and other modes check None with true as the third and sixth arguments.
                bool isUnlocked = BackendManager.Instance.IsLevelDone(Extension.ToEnum<ELevelCode>($"Level{i}"), isTrial ? ESubLevelCode.Trial : ESubLevelCode.None, !isTrial, false, 0, !isTrial);

                // Done levels are drawn opaque without fog; the others fade to alpha 0.3 behind
                // their fog cloud.
                _levelButtons[i - 1].color = isUnlocked ? new Color(1f, 1f, 1f) : new Color(1f, 1f, 1f, 0.3f);
                _levelFogClouds[i - 1].SetActive(!isUnlocked);
            }
        }

        private void DrawStars()
        {
            if (SettingsManager.GameMode == EGameMode.Trial)
            {
                for (int i = 1; i <= 4; i++)
                {
                    _levelStars[i - 1].SetActive(false);
                }
            }
            else
            {
                for (int i = 1; i <= 4; i++)
                {
                    bool trialIsUnlocked = BackendManager.Instance.IsLevelDone(Extension.ToEnum<ELevelCode>($"Level{i}"), ESubLevelCode.Trial);
                    // The second, stricter query runs only when the first passes; the star shows
                    // exactly when the first check passes and the one with the fourth argument
                    // true fails.
                    bool trialIsDone = trialIsUnlocked && BackendManager.Instance.IsLevelDone(Extension.ToEnum<ELevelCode>($"Level{i}"), ESubLevelCode.Trial, false, true);

                    _levelStars[i - 1].SetActive(trialIsUnlocked && !trialIsDone);
                }
            }
        }

        private void DrawLocks()
        {
            UnlockAfterDays(BackendManager.Instance.Settings.UnlockAfterDays);
        }

        private void UnlockAfterDays(int minNrDaysPassed)
        {
            // Level 1 is always unlocked; each level i from 2 to 4 unlocks once level i-1 passes
            // IsLevelDone with minNrDaysPassed, so Level3's lock follows Level2.
            _levelLocks[0].SetActive(false);

            for (int i = 2; i <= 4; i++)
            {
                bool isTrial = SettingsManager.GameMode == EGameMode.Trial;
                bool levelIsDonePrevLevel = BackendManager.Instance.IsLevelDone(Extension.ToEnum<ELevelCode>($"Level{i - 1}"), isTrial ? ESubLevelCode.Trial : ESubLevelCode.None, !isTrial, false, minNrDaysPassed, !isTrial);

                _levelLocks[i - 1].SetActive(!levelIsDonePrevLevel);
            }
        }

        private void UnlockAfterDate(int minNrDaysPassed, DateTime dateTime)
        {
            for (int i = 1; i <= 4; i++)
            {
                // Level i opens minNrDaysPassed*(i-1) days after dateTime, by local time; with 7
                // days, level 1 opens at dateTime and level 3 fourteen days later.
                DateTime unlockDate = dateTime.AddDays(minNrDaysPassed * (i - 1));
                bool isUnlocked = DateTime.Now >= unlockDate;

                _levelLocks[i - 1].SetActive(!isUnlocked);
            }
        }

        private void UnlockLevels(string levels)
        {
            for (int i = 1; i <= 4; i++)
            {
                // A level unlocks when its digit occurs anywhere in levels, so "1,3" leaves levels
                // 2 and 4 locked; a null string throws.
                _levelLocks[i - 1].SetActive(!levels.Contains(i.ToString()));
            }
        }
        
        private void OnSettingsSaved()
        {
            // Avatar, fog, stars and locks are all redrawn so the menu matches the saved settings.
            UpdateAvatar(SettingsManager.AvatarId);
            DrawFog();
            DrawStars();
            DrawLocks();
        }

        private void OnDisable()
        {
            if (SettingsManager.Instance != null)
            {
                SettingsManager.Instance.SettingsSaved -= OnSettingsSaved;
            }
        }
    }
}

/// <summary>
/// DrawFog, DrawStars and UnlockAfterDays build the names Level1 to Level4 and convert them into
/// these members, so renaming one breaks those lookups.
/// </summary>
public enum ELevelCode
{
    None = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
}
