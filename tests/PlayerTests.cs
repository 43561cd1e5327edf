/*
 * Runs the player's scenes through PlayerHost at 1/30 s per frame against in-process servers, with
 * one data folder per test instance. Because every Start reuses that folder, a restart sees what
 * the previous run left behind: log files, the cached session and saved settings. Start disposes
 * any running host before creating the next one. SignedIn, WaitForLevelSelector and ThroughIntro
 * walk the screens the way a player would. Await steps frames until a task completes, so
 * frame-driven work keeps running while the test waits. Dispose restores the static settings and
 * render scale the tests change.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Firebase;
using Player;
using Servers;
using TranslationSupport;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs J1-J12, J15 and J16 played through the player's scenes on a fixed frame step, with the stand-in servers
/// in-process.
/// </summary>
public sealed class PlayerTests : IDisposable
{
    private readonly StandInServer _servers = StandInServers.Start();
    /// <summary>
    /// The folder is fixed for the test instance, unlike the host, so restarting with Start behaves
    /// like a second launch on the same machine.
    /// </summary>
    private readonly string _data = Path.Combine(Path.GetTempPath(), "brivonor-player", Guid.NewGuid().ToString("N"));
    private PlayerHost _game;

    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Starts the player (again, as on the next run of the program) on the same data folder.</summary>
    private PlayerHost Start(bool development = false)
    {
        // The previous host is disposed first, so two players never run at the same time on the
        // same folder.
        _game?.Dispose();
        // Stepping one frame right after starting lets the first scene load before any click is
        // made.
        _game = PlayerHost.Start(_servers, 1 / 30f, _data, development);
        _game.Step();
        return _game;
    }

    /// <summary>Signs in from the register room and waits for the level selector to show the player's e-mail.</summary>
    private PlayerHost SignedIn(string button = "SignIn")
    {
        var game = Start();
        game.Click(button);
        WaitForLevelSelector(game);
        return game;
    }

    /// <summary>
    /// Both conditions must hold, so a level selector that has not yet shown the signed-in account
    /// does not count as ready.
    /// </summary>
    private static void WaitForLevelSelector(PlayerHost game) =>
        game.RunUntil(() => Scene == "LevelSelector" && game.Screen().Contains("ana.popescu@example.com"));

    /// <summary>Plays a level's intro as a person would (headphones, the video, the daily challenge) into the level's first scene.</summary>
    private static void ThroughIntro(PlayerHost game, string scene)
    {
        game.RunUntil(() => Scene == "Intro");
        game.RunUntil(() =>
        {
            // Ready is clicked whenever it shows, and the loop ends only once the daily challenge
            // text appears, however many frames the headphones prompt takes.
            if (game.Screen().Contains("[Ready]")) game.Click("Ready");
            return game.Screen().Contains("Challenge: ");
        });
        // Half a second passes before Close is clicked.
        game.Run(0.5f);
        game.Click("Close");
        game.RunUntil(() => Scene == scene);
    }

    private T Await<T>(Task<T> task)
    {
        _game.RunUntil(() => task.IsCompleted);
        // GetAwaiter().GetResult() rethrows a fault as its original exception rather than wrapped
        // in an AggregateException.
        return task.GetAwaiter().GetResult();
    }

    public void Dispose()
    {
        _game?.Dispose();
        _servers.Dispose();
        SettingsManager.AvatarId = 1;
        SettingsManager.CameraMode = ECameraMode.StaticCamera;
        SettingsManager.DisplayFps = false;
        UniversalRenderPipeline.asset.renderScale = 1f;
    }

    [Fact]
    public void J1_Start_instantiates_the_systems_keeps_them_and_opens_the_register_room()
    {
        var game = Start();
        var backend = BackendManager.Instance;
        var systems = backend.gameObject;
        Assert.NotNull(systems.GetComponent<TranslationManager>());
        Assert.NotNull(systems.GetComponent<LevelsScoreManager>());
        Assert.NotNull(systems.GetComponent<InputManager>());
        Assert.NotNull(systems.GetComponent<PersistentLogger>());
        Assert.NotNull(systems.GetComponent<InternetChecker>());
        Assert.NotNull(systems.GetComponent<ChallengeNotificationScheduler>());
        Assert.Equal("RegisterRoom", Scene);
        Assert.Contains("[SignIn] Sign in", game.Screen());

        var room = UnityEngine.Object.FindObjectOfType<AuthenticationManager>();
        // Reloading the register room must destroy the old AuthenticationManager, which Unity then
        // reports as null, and create a new one, while BackendManager.Instance stays the same
        // object.
        StaticLevelSwitching.LoadScene(Constants.REGISTER_ROOM_SCENE, true);
        game.RunUntil(() => room == null && UnityEngine.Object.FindObjectOfType<AuthenticationManager>() != null);

        Assert.Same(backend, BackendManager.Instance);
        Assert.Contains("[Register] Register", game.Screen());
    }

    [Fact]
    public void J2_Every_log_message_is_appended_to_the_log_file()
    {
        var game = Start();
        Debug.LogWarning("The player wrote this.");

        // Single requires exactly one file matching log_*.txt in the Logs folder under the data
        // folder.
        var file = Assert.Single(Directory.GetFiles(Path.Combine(_data, "Logs"), "log_*.txt"));
        Assert.Contains("[Warning] The player wrote this.", File.ReadAllText(file));
    }

    [Fact]
    public void J3_The_banner_shows_while_the_connection_is_lost()
    {
        var game = Start();
        // Two polls (one every 10 s), with real time for the stand-in server to answer.
        for (int frame = 0; frame < 330; frame++)
        {
            game.Step();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(InternetChecker.Instance.IsConnected);
        Assert.DoesNotContain("No internet connection", game.Screen());

        // Stopping the servers makes the next poll fail. The wait allows 30 s of game time for
        // that, and one more frame then draws the banner.
        _servers.Dispose();
        game.RunUntil(() => !InternetChecker.Instance.IsConnected, 30f);
        game.Step();

        Assert.Contains("NoConnection: No internet connection", game.Screen());
    }

    [Fact]
    public void J4_Sign_in_pulls_the_state_and_opens_the_next_scene()
    {
        var game = SignedIn();

        Assert.IsType<Torranor.OIDC.SignedIn>(BackendManager.Instance.AuthState);
        // The group id must match the one configured on the server.
        Assert.Equal(_servers.Settings.Group.Id, BackendManager.Instance.GroupId);
        Assert.Equal(EGameMode.FullGame, SettingsManager.GameMode);
        Assert.Contains("Score: 0", game.Screen());
    }

    [Fact]
    public void J5_Register_signs_in_the_new_player()
    {
        SignedIn("Register");

        Assert.IsType<Torranor.OIDC.SignedIn>(BackendManager.Instance.AuthState);
    }

    [Fact]
    public void J6_A_cached_session_skips_the_buttons_and_logout_returns_signed_out()
    {
        SignedIn();
        // Sign-in writes exactly one auth_cache_ file. On the next Start, that file alone brings
        // the player to the level selector without any click.
        Assert.Single(Directory.GetFiles(_data, "auth_cache_*"));

        var game = Start();
        WaitForLevelSelector(game);
        game.Click("Logout");
        game.RunUntil(() => Scene == "RegisterRoom" && game.Screen().Contains("[SignIn] Sign in"));

        Assert.IsType<Torranor.OIDC.SignedOut>(BackendManager.Instance.AuthState);
        // Logging out must delete the cached session file as well as sign the player out.
        Assert.Empty(Directory.GetFiles(_data, "auth_cache_*"));
    }

    [Fact]
    public void J7_A_score_change_is_uploaded()
    {
        var game = SignedIn();
        // The score starts at 0 (see J4), so the server must end up holding exactly 25.
        BackendManager.Instance.GlobalScore += 25;

        // The server's user state is fetched again on every check until the upload has landed.
        game.RunUntil(() => Await(BackendManager.Instance.Client.User.State.GetAsync()).GlobalScore == 25);
    }

    [Fact]
    public void J8_Results_and_quiz_answers_are_pushed_and_read_back()
    {
        SignedIn();
        var backend = BackendManager.Instance;
        var result = new FirebaseLevelProgressModel { CodeLevel = "Level1", CodeSubLevel = "SubLevel1", ScoreLevel = 180, TimeStart = DateTime.Now };
        backend.AddLevelProgress(result, Guid.NewGuid());
        backend.AddQuizResponse(new FirebaseQuizResponseModel { QuestionId = "Well-Being 1.1", Answer = "4", Time = DateTime.Now }, Guid.NewGuid());

        // A fresh pull replaces what was kept locally with what the server holds.
        _game.RunUntil(() =>
        {
            // ContinueWith(t => true) turns a failed pull into a completed task, so Await does not
            // throw and the loop simply tries again.
            Await(backend.PullFullStateAsync().ContinueWith(t => true));
            return backend.GetLatestResponseForQuizWithId("Well-Being 1.1") == "4" && backend.IsLevelDone(ELevelCode.Level1, atLeastHalf: true);
        });
        // A SubLevel1 result scoring 180 must count as at least half of Level1, but not as the
        // recommended amount.
        Assert.True(backend.IsHalfOfThisLevelDone(result));
        Assert.False(backend.IsLevelDone(ELevelCode.Level1, atLeastRecommended: true));
    }

    [Fact]
    public void J9_A_language_switch_rerenders_the_label_with_the_servers_texts()
    {
        var game = SignedIn();
        // The labels start in Romanian, the default language, before any switch is made.
        game.RunUntil(() => game.Screen().Contains("[About] Despre joc"));

        Assert.Contains("[SettingsButton] Setări", game.Screen());

        game.Click("SettingsButton");
        game.Click("English");
        Assert.Contains("[About] About the game", game.Screen());
        Assert.Contains("[SettingsButton] Settings", game.Screen());
        game.Click("Romanian");
        Assert.Contains("[About] Despre joc", game.Screen());
    }

    [Fact]
    public void J10_Settings_change_are_kept_and_redraw_the_level_selector()
    {
        var game = SignedIn();
        game.Click("SettingsButton");
        // The extra argument sets the render scale slider to 1.5.
        game.Click("RenderScale", 1.5f);
        game.Click("StaticCamera");
        game.Click("ShowFPS");
        game.Click("AvatarOption2");
        Assert.Contains("RenderScaleValue: 1.5", game.Screen());
        Assert.Contains("[ShowFPS] Show FPS (Checkmark)", game.Screen());
        game.Click("Save");
        // One second lets the saved settings apply and the FPS counter show a number.
        game.Run(1f);

        var screen = game.Screen();
        Assert.DoesNotContain("[Save]", screen);
        Assert.Matches(@"FPS: \d+", screen);
        Assert.Contains("[Avatar] (Avatar 3)", screen);
        Assert.Equal((ECameraMode.FreeCameraMovement, 2, 1.5f), (SettingsManager.CameraMode, SettingsManager.AvatarId, UniversalRenderPipeline.asset.renderScale));

        // After a restart on the same folder, the slider must read the kept 1.5.
        game = Start();
        Assert.Contains("[RenderScale] 1.5", game.Screen());
    }

    [Fact]
    public void J11_P_toggles_the_pause_panel_and_time()
    {
        var game = SignedIn();
        game.Key("P");
        Assert.Contains("PausedText: Paused", game.Screen());
        // Pausing must set Time.timeScale to 0, and unpausing must set it back to 1.
        Assert.Equal(0f, Time.timeScale);

        game.Key("P");
        Assert.DoesNotContain("Paused", game.Screen());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J12_Escape_leads_back_to_the_level_selector_and_a_failed_level_detours_through_the_feedback_room()
    {
        var game = SignedIn();
        game.Click("Level1");
        ThroughIntro(game, "Level1");
        game.Key("Escape");
        WaitForLevelSelector(game);

        game.Click("Level1");
        ThroughIntro(game, "Level1");
        // Skipping to the feedback room stands in for failing the level. The next scene after it
        // must be the level selector.
        StaticLevelSwitching.SkipToFeedbackRoom();
        game.RunUntil(() => Scene == "FeedbackRoom");
        StaticLevelSwitching.LoadNextScene();
        WaitForLevelSelector(game);

        game.Click("Level1");
        ThroughIntro(game, "Level1");
        // The debug skip (Left Shift + Q held, R pressed) works in a development build only.
        game.Key("LeftShift+Q+R");
        game.Run(0.5f);
        Assert.Equal("Level1", Scene);
        // The restart keeps the cached session, so the player reaches the level selector without
        // clicking sign-in.
        game = Start(development: true);
        WaitForLevelSelector(game);
        game.Click("Level1");
        ThroughIntro(game, "Level1");
        game.Key("LeftShift+Q+R");
        game.RunUntil(() => Scene == "Quiz");
    }

    [Fact]
    public void J15_The_level_selector_draws_pulled_progress_and_queues_a_levels_scenes()
    {
        SignedIn();
        // These results score 250 on SubLevel1 and 100 on Trial. The one-second run gives the
        // uploads time before the restart, and the selector then draws the progress it pulls from
        // the server.
        BackendManager.Instance.AddLevelProgress(
            new FirebaseLevelProgressModel { CodeLevel = "Level1", CodeSubLevel = "SubLevel1", ScoreLevel = 250, TimeStart = DateTime.Now }, Guid.NewGuid());
        BackendManager.Instance.AddLevelProgress(
            new FirebaseLevelProgressModel { CodeLevel = "Level1", CodeSubLevel = "Trial", ScoreLevel = 100, TimeStart = DateTime.Now }, Guid.NewGuid());
        _game.Run(1f);

        var game = Start();
        WaitForLevelSelector(game);
        var levels = game.Screen().Split('\n').Where(line => line.StartsWith("[Level")).ToArray();
        Assert.Equal(new[]
        {
            "[Level1] Level 1 (Star)",
            "[Level2] Level 2 (Fog)",
            "[Level3] Level 3 (Fog) (Lock)",
            "[Level4] Level 4 (Fog) (Lock)",
        }, levels);

        game.Click("Level2");
        ThroughIntro(game, "Level2Butterflies");
        // Once Level2Butterflies is open, the queue must hold the rest of Level 2 in order, ending
        // back at the level selector.
        Assert.Equal(new[] { "Level2Form", "Level2Dandelion", "Quiz", "FeedbackRoom", "LevelSelector" }, StaticLevelSwitching.SceneQueue.Select(s => s.SceneTag.SceneName));
    }

    [Fact]
    public void J15_The_avatar_screen_changes_the_avatar_and_keys_blend_the_skybox()
    {
        var game = SignedIn();
        game.Click("Avatar");
        game.Click("Avatar3");
        Assert.Equal(3, SettingsManager.AvatarId);
        Assert.Contains("[Avatar] (Avatar 4)", game.Screen());

        game.Key("2");
        game.Run(2f);
        // The skybox material sits in a private field, so reflection is used to reach it.
        var sky = (Material)typeof(LevelSelectorSkyboxManager).GetField("skyboxMaterial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectOfType<LevelSelectorSkyboxManager>());
        // Two seconds after key 2, the second texture must be "Sky 2", fully blended in.
        Assert.Equal(("Sky 2", 1f), (sky.GetTexture("_Tex2").name, sky.GetFloat("_Blend")));
    }

    [Fact]
    public void J16_A_chat_with_the_coach_ends_when_the_coach_ends_it()
    {
        var game = SignedIn();
        game.Click("Chat");
        game.RunUntil(() => game.Screen().Contains("Coach: "));
        Assert.Contains("[Send] Send (disabled)", game.Screen());
        // Clicking Send while it is disabled, with no text typed, must add no line from the
        // player.
        game.Click("Send");
        Assert.DoesNotContain("You: ", game.Screen());

        // Turns 2 and 3 each send a message and wait for the step counter text naming that turn
        // out of 3.
        for (int turn = 2; turn <= 3; turn++)
        {
            game.Type($"message {turn}");
            game.Click("Send");
            game.RunUntil(() => game.Screen().Contains($"Pasul {turn} din 3"));
        }

        var screen = game.Screen();
        Assert.Contains("You: message 3", screen);
        // After the final turn the message field is gone, and Continue returns the player to the
        // chat button.
        Assert.DoesNotContain("[Message]", screen);
        game.Click("Continue");
        Assert.Contains("[Chat] Talk to the coach", game.Screen());
    }
}
