/*
 * Drives the first screen: on start it hides the main screen, shows the privacy policy panel,
 * calls FadeOut and wires the sign-in and register buttons. Either button, or a session already
 * signed in at start, leads to PullDataAndLoadNextScene, which pulls the full backend state,
 * queues the intro level's scenes and loads the next one. Two flags guard re-entry: _signingIn
 * covers a running button flow, and _loading covers the pull and scene load. A button handler
 * re-enables its button only if loading has not begun. A failed pull restores the panel and the
 * sign-in button so the user can try again.
 */
using Torranor.OIDC;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Handles the start of the intro flow: shows privacy policy and runs the
/// OIDC sign-in / registration.
/// </summary>
public class AuthenticationManager : MonoBehaviour
{
    [SerializeField] private GameObject _mainScreen;
    [SerializeField] private GameObject _privacyPolicyScreen;
    [SerializeField] private InteractibleButton _signInButton;
    [SerializeField] private InteractibleButton _registerButton;
    [SerializeField] private LevelData _introLevelData;
    [SerializeField] private GameObject _loadingPopup;

    private bool _signingIn;
    private bool _loading;

    /// <summary>
    /// Read fresh on each access, so the checks that follow an await see whatever state the sign-in
    /// left behind.
    /// </summary>
    public IAuthState AuthState => BackendManager.Instance.AuthHelper.State;

    private void Start()
    {
        if (_loadingPopup != null)
        {
            _loadingPopup.SetActive(false);
        }

        _mainScreen.SetActive(false);
        _privacyPolicyScreen.SetActive(true);
        SettingsManager.Instance?.Show(false);
        FadeManager.Instance.FadeOut(0.25f);

        _signInButton.OnButtonClick += LogIn;
        _registerButton.OnButtonClick += Register;

        // The discarded task logs its own failures inside PullDataAndLoadNextScene, so nothing
        // escapes unobserved from Start.
        if (AuthState is SignedIn)
        {
            _ = PullDataAndLoadNextScene();
        }
    }

    private void OnDestroy()
    {
        _signInButton.OnButtonClick -= LogIn;
        _registerButton.OnButtonClick -= Register;
    }

    /// <summary>Starts the registration, used by the "Register" button.</summary>
    private async void Register()
    {
        // Ignores clicks while any sign-in or load is running, so a double tap starts only one
        // flow.
        if (_loading || _signingIn) return;

        _signingIn = true;
        _registerButton.enabled = false;

        try
        {
            if (AuthState is SignedIn)
            {
                await PullDataAndLoadNextScene();
                return;
            }

            if (AuthState is SignedOut signedOut)
            {
                // When RegisterAsync returns false the user stays on this screen, and the finally
                // block re-enables the button.
                if (await signedOut.RegisterAsync())
                {
                    await PullDataAndLoadNextScene();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            _signingIn = false;
            // Once loading has begun the button stays disabled because the scene is about to
            // change; the null check covers the button being destroyed during an await.
            if (!_loading && _registerButton != null)
            {
                _registerButton.enabled = true;
            }
        }
    }

    public async void LogIn()
    {
        // Avoid triggering login multiple times
        if (_loading || _signingIn) return;

        _signingIn = true;
        _signInButton.enabled = false;

        try
        {
            if (AuthState is SignedIn)
            {
                // Already authenticated.
                await PullDataAndLoadNextScene();
                return;
            }

            if (AuthState is SignedOut signedOut)
            {
                // When AuthenticateAsync returns false nothing is loaded and the finally block
                // restores the button.
                if (await signedOut.AuthenticateAsync())
                {
                    await PullDataAndLoadNextScene();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        finally
        {
            _signingIn = false;
            if (!_loading && _signInButton != null)
            {
                _signInButton.enabled = true;
            }
        }
    }

    private async Task PullDataAndLoadNextScene()
    {
        // Start and a button click can both reach this method, so the flag lets only the first
        // call through.
        if (_loading) return;
        _loading = true;
        _signInButton.enabled = false;

        // Remembered so that a failed load can put the panel back exactly as it was.
        bool privacyPolicyWasVisible = _privacyPolicyScreen.activeSelf;
        _privacyPolicyScreen.SetActive(false);

        try
        {
            if (_loadingPopup != null)
            {
                // Moved to the end of its siblings so it is drawn above the rest of that UI.
                _loadingPopup.transform.SetAsLastSibling();
                _loadingPopup.SetActive(true);
            }

            await BackendManager.Instance.PullFullStateAsync();

            // A fresh queue is built from the intro level's scene list, and LoadNextScene then
            // works from it.
            StaticLevelSwitching.SetSceneQueue(new Queue<LevelScene>(_introLevelData.Scenes));
            await StaticLevelSwitching.LoadNextScene();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            // Only the failure path clears _loading; on success it stays set, so no second load
            // can start before the scene changes.
            _loading = false;

            if (_privacyPolicyScreen != null)
            {
                _privacyPolicyScreen.SetActive(privacyPolicyWasVisible);
            }

            if (_signInButton != null)
            {
                _signInButton.enabled = true;
            }
        }
        finally
        {
            if (_loadingPopup != null)
            {
                _loadingPopup.SetActive(false);
            }
        }
    }

    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Quitting...");
    }
}
