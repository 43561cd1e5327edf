/*
 * Plays Levels 3 and 4, plus the credits, the keyboard and the free camera, through PlayerHost on
 * a fixed 1/30 s frame step, with the servers from StandInServers running in-process. Each test
 * starts signed in at the level selector. Open unlocks a level by recording passed results for
 * every level before it, saves the settings and skips the intro video. Uploaded reads a level's
 * results back from the server's gameResults collection. Dispose stops the host before the servers
 * and restores the camera mode, because SettingsManager values are static and outlive the test
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Firebase;
using Player;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs J21-J23, J27 and J28 played through the player's scenes of Levels 3 and 4 on a fixed frame step, with the
/// stand-in servers in-process.
/// </summary>
public sealed class PlayerLevel34Tests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the servers are already listening
    /// when the constructor starts PlayerHost against them.
    /// </summary>
    private readonly StandInServer _servers = StandInServers.Start();
    private readonly PlayerHost _game;

    public PlayerLevel34Tests()
    {
        // A new GUID folder per test gives every run empty player data, so no cached session or
        // saved setting from another test changes what the player shows.
        _game = PlayerHost.Start(_servers, 1 / 30f, Path.Combine(Path.GetTempPath(), "brivonor-player", Guid.NewGuid().ToString("N")));
        _game.Step();
        _game.Click("SignIn");
        // Waiting for the e-mail as well as the scene name makes sure sign-in has finished, not
        // just that the level selector scene has loaded.
        _game.RunUntil(() => Scene == "LevelSelector" && _game.Screen().Contains("ana.popescu@example.com"));
    }

    public void Dispose()
    {
        _game.Dispose();
        _servers.Dispose();
        // J27 switches to the free camera, and this static setting would otherwise carry into the
        // next test.
        SettingsManager.CameraMode = ECameraMode.StaticCamera;
    }

    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Stripping "(Clone)" lets instantiated prefabs match their plain name. First throws when
    /// nothing matches, which fails the test at the lookup itself.
    /// </summary>
    private static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name.Replace("(Clone)", "") == name);

    /// <summary>Passes the levels before it (so the level selector unlocks it) and starts the level from the level selector.</summary>
    private void Open(int level, string scene)
    {
        // Range(1, level - 1) yields the levels before this one: for level 4 that is Level1 to
        // Level3, and for level 1 it is empty, so nothing is recorded.
        foreach (var done in Enumerable.Range(1, level - 1))
        {
            // Each earlier level gets both a SubLevel1 and a Trial result at score 1000, each
            // under its own new session GUID.
            foreach (var sublevel in new[] { "SubLevel1", "Trial" })
            {
                BackendManager.Instance.AddLevelProgress(new FirebaseLevelProgressModel
                {
                    CodeLevel = $"Level{done}", CodeSubLevel = sublevel, ScoreLevel = 1000, TimeStart = DateTime.Now,
                }, Guid.NewGuid());
            }
        }
        // Opening and saving the settings redraws the level selector (see J10 in PlayerTests), so
        // it picks up the results recorded above before the level button is clicked.
        _game.Click("SettingsButton");
        _game.Click("Save");
        _game.Click($"Level{level}");
        // The level's intro video is skipped.
        _game.RunUntil(() => Scene == "Intro");
        // Loading the next scene from Intro stands in for watching the video to its end.
        StaticLevelSwitching.LoadNextScene();
        _game.RunUntil(() => Scene == scene);
    }

    /// <summary>The results of a level the server holds.</summary>
    private List<FirebaseLevelProgressModel> Uploaded(string level)
    {
        // The list request comes back as JSON keyed by group id. Stepping frames until the task
        // completes keeps frame-driven work running while it waits.
        var list = BackendManager.Instance.Client.Collections["gameResults"].List.GetAsync();
        _game.RunUntil(() => list.IsCompleted);
        // All groups are flattened and then filtered by CodeLevel, so results from any group
        // count.
        return JsonSerializer.Deserialize<Dictionary<Guid, List<FirebaseLevelProgressModel>>>(list.Result)
            .SelectMany(group => group.Value).Where(r => r.CodeLevel == level).ToList();
    }

    private static EmotionTask Current()
    {
        var shown = UnityEngine.Object.FindObjectsOfType<EmotionTask>();
        // This returns null unless exactly one EmotionTask exists, so a moment with no person or
        // with two people on screen (one arriving, one leaving) reads as not ready yet.
        return shown.Length == 1 ? shown[0] : null;
    }

    [Fact]
    public void J21_Keys_hold_the_attackers_up_and_score_and_quitting_uploads_the_result()
    {
        Open(3, "Level3Intro");
        var manager = UnityEngine.Object.FindObjectOfType<Level3IntroManager>();
        int score = 0;
        // The handler keeps only the latest score reported, which is later compared with the
        // uploaded result.
        manager.ScoreChanged += (_, now) => score = now;

        // Holding key 2 for 20 s of game time should lift the object named with 2 more than 1 unit
        // above the one named with 1, and earn some score.
        _game.Hold("2", 20f);
        Assert.True(Find<Transform>("Attacker2").position.y > Find<Transform>("Attacker1").position.y + 1f);
        Assert.True(score > 0);
        Assert.Contains("Thought: ", _game.Screen());

        // The quit offer may take a while to appear, so the wait is allowed up to 60 s.
        _game.RunUntil(() => _game.Screen().Contains("[Quit] I give up"), 60f);
        _game.Click("Quit");
        _game.RunUntil(() => Scene != "Level3Intro");
        // Quitting must upload exactly one Level3 result, and its score must equal the last value
        // ScoreChanged reported.
        Assert.Equal(score, Assert.Single(Uploaded("Level3")).ScoreLevel);
    }

    [Fact]
    public void J22_A_task_answered_right_by_dragging_the_helper_and_one_wrong_then_the_result_is_uploaded()
    {
        Open(3, "Level3Intro");
        // A second LoadNextScene moves on from Level3Intro to Level3 itself.
        StaticLevelSwitching.LoadNextScene();
        _game.RunUntil(() => Scene == "Level3");
        Emotion previous = null;
        // Four people in all: i == 1 drags a character missing from the person's solvers, which is
        // a wrong answer, and the other three drag solvers[0]. That makes 3 right and 1 wrong, as
        // asserted below.
        for (int i = 0; i < 4; i++)
        {
            // The next person: a dysfunctional emotion (the calm clip of a right answer has none).
            EmotionTask task = null;
            // Casting to object makes != compare references whatever operator the type overloads,
            // so the same emotion shown again is not taken for the next person.
            _game.RunUntil(() => (task = Current()) != null && task.Emotion.antagonizers.Count > 0 && (object)task.Emotion != previous, 30f);
            previous = task.Emotion;
            // Only the first person waits for loaded subtitles, meaning text that no longer
            // contains a "[Missing" marker.
            if (i == 0) _game.RunUntil(() => _game.Screen() is var screen && screen.Contains("Subtitles: ") && !screen.Contains("[Missing"));
            // First throws if every PositiveCharacter is among the solvers, so the wrong answer
            // needs at least one character outside them.
            var solver = i == 1 ? Enum.GetValues<Emotion.PositiveCharacter>().First(s => !previous.solvers.Contains(s)) : previous.solvers[0];
            _game.Drag(solver.ToString(), "DropZone");
        }

        _game.RunUntil(() => Scene != "Level3", 30f);
        var result = Assert.Single(Uploaded("Level3"));
        Assert.Equal((3, 1), (result.AnswersCorrect, result.AnswersWrong));
    }

    /// <summary>Level 4 takes answers once everyone has faded in.</summary>
    private static bool CanSolve(Level4Manager manager) =>
        (bool)typeof(Level4Manager).GetField("_canSolve", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);

    [Fact]
    public void J23_The_happy_person_is_found_on_the_benches_and_the_level_ends_after_its_rounds()
    {
        Open(4, "Level4");
        var manager = UnityEngine.Object.FindObjectOfType<Level4Manager>();
        // Seat positions from every bench are gathered once. Assert.Contains later compares them
        // with Vector3.Equals, which is an exact match.
        var seats = UnityEngine.Object.FindObjectsOfType<Level4Seats>().SelectMany(bench => bench.GetSeats()).ToList();

        // Five correct clicks are expected to end the level with five right answers and none
        // wrong.
        for (int round = 0; round < 5; round++)
        {
            _game.RunUntil(() => CanSolve(manager));
            // Single fails the test unless exactly one person on the benches has the emotion named
            // "Bucurie".
            var happy = UnityEngine.Object.FindObjectsOfType<EmotionTask>().Single(person => person.Emotion.emotionName == "Bucurie");
            Assert.Contains(happy.transform.position, seats);
            _game.Click(happy.name);
        }

        _game.RunUntil(() => Scene != "Level4");
        var result = Assert.Single(Uploaded("Level4"));
        Assert.Equal((5, 0), (result.AnswersCorrect, result.AnswersWrong));
    }

    [Fact]
    public void J27_The_VR_keyboard_types_keys_move_the_mouse_turns_a_click_reaches_an_interactable_and_a_held_click_scrolls()
    {
        // Level 2 is opened only to reach Level2Form, where an answer field brings up the
        // keyboard.
        Open(2, "Level2Butterflies");
        StaticLevelSwitching.LoadNextScene();
        _game.RunUntil(() => Scene == "Level2Form");
        _game.Click("Answer");
        foreach (var label in new[] { "2", "5" })
        {
            // A key by its label, a moment after the last click (as lines come; PCInteractor takes a click every 0.2 s).
            _game.Run(0.3f);
            _game.Click(label);
        }
        Assert.Equal("25", UnityEngine.Object.FindObjectOfType<TMPro.TMP_InputField>().text);
        // Enter puts the keyboard away, though the field was focused.
        _game.Run(0.3f);
        _game.Click("Enter");
        _game.Run(0.3f);
        // The "<Enter>" key label must be gone from the screen, which shows the keyboard has
        // closed.
        Assert.DoesNotContain("<Enter>", _game.Screen());
        _game.Key("Escape");
        _game.RunUntil(() => Scene == "LevelSelector");

        // The camera mode is set before Open, so Level 4 loads with the free camera.
        SettingsManager.CameraMode = ECameraMode.FreeCameraMovement;
        Open(4, "Level4");
        var body = Find<PC.Movement.PlayerController>("Player");
        var start = body.transform.position;
        _game.Execute("press W");
        _game.Execute("wait 1");
        _game.Execute("release W");
        // Holding W for 1 s must move the body more than 0.5 units forward along z.
        Assert.True(body.transform.position.z > start.z + 0.5f);

        var view = Camera.main.transform.forward;
        // A horizontal look of 300 must turn the camera's forward vector by more than 0.2 along x
        // after one frame.
        _game.Look(300, 0);
        _game.Step();
        Assert.True(Camera.main.transform.forward.x > view.x + 0.2f);

        var manager = UnityEngine.Object.FindObjectOfType<Level4Manager>();
        int answers = 0;
        // Each ScoreChanged event counts as one answer, so a single click on Person1 must raise
        // exactly one event.
        manager.ScoreChanged += (_, _) => answers++;
        _game.RunUntil(() => CanSolve(manager));
        _game.Click("Person1");
        Assert.Equal(1, answers);

        // Held on the rules board, the point looked at moves up (free camera), then the pointer moves down (static camera).
        var rules = Find<Transform>("Rules");
        // Dragging "up" while the free camera is on must raise the board's local y by more than
        // 0.3. After the switch to the static camera, dragging "down" must lower it by more than
        // 0.3.
        float top = rules.localPosition.y;
        _game.Drag("RulesBoard", "up");
        Assert.True(rules.localPosition.y > top + 0.3f);
        SettingsManager.CameraMode = ECameraMode.StaticCamera;
        _game.Step();
        float scrolled = rules.localPosition.y;
        _game.Drag("RulesBoard", "down");
        Assert.True(rules.localPosition.y < scrolled - 0.3f);
        // The mouse wheel scrolls the board no further than its end.
        InputFeed.ScrollDelta = new Vector2(0f, -50f);
        _game.Step();
        Assert.Equal(1f, rules.localPosition.y);

        // Crouching from a standstill only crouches; crouching while sprinting (away from the benches) slides.
        _game.Execute("key C");
        Assert.True(body.crouching && !body.sliding);
        _game.Execute("key C");
        _game.Execute("press LeftShift+S");
        _game.Execute("wait 1");
        _game.Execute("key C");
        Assert.True(body.sliding);
        _game.Execute("release LeftShift+S");

        // Sprinting and jumping beside Level 1's wall runs along it, sinking slowly: never above the jump.
        _game.Key("Escape");
        _game.RunUntil(() => Scene == "LevelSelector");
        Open(1, "Level1");
        _game.Run(1f);
        body = Find<PC.Movement.PlayerController>("Player");
        bool wallRan = false;
        float highest = 0f;
        _game.Execute("press LeftShift+W+Space");
        // 45 frames at 1/30 s is 1.5 s of game time. The wall-run flag is checked on every frame,
        // and the highest y seen must stay under 1.5.
        for (int frame = 0; frame < 45; frame++)
        {
            _game.Step();
            wallRan |= body.wallRunning;
            highest = Mathf.Max(highest, body.transform.position.y);
        }
        _game.Execute("release LeftShift+W+Space");
        Assert.True(wallRan);
        Assert.True(highest < 1.5f, $"The body rose to {highest} m.");
    }

    [Fact]
    public void J28_The_credits_scroll_the_flight_ends_with_its_event_and_an_animal_wanders()
    {
        // The first About click opens the credits. Content must rise more than 50 units in 1 s,
        // and the second click closes them again.
        _game.Click("About");
        var credits = Find<RectTransform>("Content");
        float y = credits.anchoredPosition.y;
        _game.Run(1f);
        Assert.True(credits.anchoredPosition.y > y + 50f);
        _game.Click("About");

        Open(3, "Level3Intro");
        _game.RunUntil(() => _game.Screen().Contains("KeysHint: Hold 1-4"));
        // When the keys hint appears, the camera must be within 0.1 of Keyframe 2, the point where
        // the flight is expected to end.
        Assert.True(Vector3.Distance(Camera.main.transform.position, Find<Transform>("Keyframe 2").position) < 0.1f);

        _game.Key("Escape");
        _game.RunUntil(() => Scene == "LevelSelector");
        Open(4, "Level4");
        var dog = Find<Transform>("Dog");
        var home = dog.position;
        // The test passes once the dog has moved more than 1 unit from where it was when Level 4
        // opened.
        _game.RunUntil(() => Vector3.Distance(dog.position, home) > 1f);
    }
}
