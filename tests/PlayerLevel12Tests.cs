using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Autohand;
using Firebase;
using Player;
using Servers;
using TMPro;
using TranslationSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using Xunit;

/// <summary>
/// Jobs J17-J20 played through the player's Level 1 and Level 2 scenes, then the rules they rest on: Level1Manager's
/// emotion lists and task options, and the score formulas.
/// </summary>
public sealed class PlayerLevel12Tests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so every fact gets its own servers and its own
    /// data folder under a fresh Guid.
    /// </summary>
    private readonly StandInServer _servers = StandInServers.Start();
    private readonly string _data = Path.Combine(Path.GetTempPath(), "brivonor-player", Guid.NewGuid().ToString("N"));
    /// <summary>
    /// StartLevel sets this field, and Open, Uploaded, NextTask, Touch and AwaitTablet read it, so
    /// every one of them needs StartLevel to have run first.
    /// </summary>
    private PlayerHost _game;

    private static string Scene => SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        _game?.Dispose();
        EngineHost.Reset();
        _servers.Dispose();
        // The flag is static, so it is put back to false here whatever this fact left behind, or
        // the next fact would inherit it.
        FeedbackManager.IsForceLoadedFromFailedLevel = false;
    }

    /// <summary>Signs in and starts a level from the level selector (Level 2 once Level 1 is done); returns in its first scene.</summary>
    private PlayerHost StartLevel(int level, string scene, float step = 1 / 30f, bool xr = false)
    {
        _game = PlayerHost.Start(_servers, step, _data);
        // Set before the first Step, so the very first frame of the game already sees the chosen
        // mode, VR or PC.
        XRSettings.enabled = xr;
        _game.Step();
        _game.Click("SignIn");
        _game.RunUntil(() => Scene == "LevelSelector" && _game.Screen().Contains("ana.popescu@example.com"), 60f);
        if (level == 2)
        {
            // Level 2 is unlocked by storing a finished Level 1 result (score 250) through the
            // backend, instead of playing Level 1 first.
            BackendManager.Instance.AddLevelProgress(
                new FirebaseLevelProgressModel { CodeLevel = "Level1", CodeSubLevel = "SubLevel1", ScoreLevel = 250, TimeStart = DateTime.Now }, Guid.NewGuid());
            // Saving the settings redraws the level selector.
            _game.Click("SettingsButton");
            _game.Click("Save");
        }
        return Open(level, scene);
    }

    /// <summary>Starts the level, its intro skipped as the debug skip does.</summary>
    private PlayerHost Open(int level, string scene)
    {
        _game.Click($"Level{level}");
        _game.RunUntil(() => Scene == "Intro");
        StaticLevelSwitching.LoadNextScene();
        _game.RunUntil(() => Scene == scene);
        // Lets the new scene run for a second before the caller acts, so its start-up work is
        // done.
        _game.Run(1f);
        return _game;
    }

    /// <summary>The results of a level the server holds.</summary>
    private List<FirebaseLevelProgressModel> Uploaded(string level)
    {
        // Asks the server for the whole gameResults collection, which is JSON mapping each Guid
        // key to a list of results. The lists are flattened and only those with the given level
        // code are kept.
        var list = BackendManager.Instance.Client.Collections["gameResults"].List.GetAsync();
        _game.RunUntil(() => list.IsCompleted);
        return JsonSerializer.Deserialize<Dictionary<Guid, List<FirebaseLevelProgressModel>>>(list.Result)
            .SelectMany(group => group.Value).Where(r => r.CodeLevel == level).ToList();
    }

    /// <summary>
    /// The scene queued after the current one; tests read it before playing so they can wait for
    /// the level's normal exit.
    /// </summary>
    private static string NextScene => StaticLevelSwitching.SceneQueue.Peek().SceneTag.SceneName;

    /// <summary>
    /// The right answer as it appears on screen: the current task's emotion name key run through
    /// Localize.
    /// </summary>
    private static string RightAnswer => Level1Manager.Instance.CurrentTask.Emotion.NameKey.Localize();

    /// <summary>
    /// Returns the first T whose child texts include the right answer (right = true) or do not
    /// (right = false). First throws when nothing matches, which fails the test.
    /// </summary>
    private static GameObject Showing<T>(bool right) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().First(b => b.GetComponentsInChildren<TMP_Text>().Any(t => t.text == RightAnswer) == right).gameObject;

    /// <summary>Frames at about the real rate until done() holds: the tablets answer after real-time delays.</summary>
    private void AwaitTablet(Func<bool> done) => _game.RunUntil(() => { Thread.Sleep(20); return done(); });

    /// <summary>The tablet loads the next task's answers, none pushed, half a second (real time) after an answer.</summary>
    private void NextTask()
    {
        // A task is ready once no PCTabletButton has its private isPushed set. Field also searches
        // base classes for it.
        AwaitTablet(() => !UnityEngine.Object.FindObjectsOfType<PCTabletButton>().Any(b => (bool)Field(typeof(PCTabletButton), "isPushed").GetValue(b)));
        _game.Run(0.3f);
    }

    /// <summary>A hand touching a VR button (the host's side of the hand-touch stand-in).</summary>
    private void Touch(GameObject button)
    {
        // Calls PressButton directly, then steps one frame so the press takes effect before the
        // test checks anything.
        button.GetComponent<HandTouchButton>().PressButton();
        _game.Step();
    }

    [Fact]
    public void J17_Level1_on_PC_scores_the_tablet_answers_uploads_the_result_and_moves_on_or_to_the_feedback_room()
    {
        // The group plays in Trial mode: the result is stored under Trial and unlocks Level 2.
        _servers.Settings.Group.Settings["AppMode"] = 0;
        // The game is started only after AppMode is set, so the group's setting is already in
        // place when the level begins.
        var game = StartLevel(1, "Level1");
        string next = NextScene;
        Assert.Matches(@"Distance: \dm", game.Screen());

        // Answering at once gives the full 40: the 20 for a right answer plus the whole bonus of
        // 20, because it comes within the first two seconds.
        game.Click(Showing<PCTabletButton>(true).name);
        Assert.Contains("Score: 40", game.Screen());
        Assert.Contains("TaskScore: +40", game.Screen());
        // A second press while the tablet waits for the next task answers nothing.
        game.Run(0.3f);
        game.Click(Showing<PCTabletButton>(false).name);
        Assert.Contains("Score: 40", game.Screen());
        NextTask();
        // A wrong answer on task 2 takes 20 off, so the score goes from 40 to 20.
        game.Click(Showing<PCTabletButton>(false).name);
        Assert.Contains("Score: 20", game.Screen());
        Assert.Contains("TaskStatus: Greșit", game.Screen());
        for (int task = 3; task <= 6; task++)
        {
            NextTask();
            game.Click(Showing<PCTabletButton>(true).name);
        }
        game.RunUntil(() => Scene == next);

        var result = Assert.Single(Uploaded("Level1"));
        // The score traces as 40 − 20 + 4 × 40 = 180. That is five right answers (tasks 1 and 3 to
        // 6) and one wrong one (task 2).
        Assert.Equal((180, 5, 1, "Trial"), (result.ScoreLevel, result.AnswersCorrect, result.AnswersWrong, result.CodeSubLevel));

        StaticLevelSwitching.SkipToLevelSelector();
        game.RunUntil(() => Scene == "LevelSelector");
        Assert.Equal("[Level2] Level 2 (Fog)", game.Screen().Split('\n').Single(line => line.StartsWith("[Level2]")));
        // The second run answers all six tasks wrong. It goes to the feedback room instead of the
        // queued scene, and the stored score is 0.
        Open(1, "Level1");
        for (int task = 1; task <= 6; task++)
        {
            if (task > 1) NextTask();
            game.Click(Showing<PCTabletButton>(false).name);
        }
        game.RunUntil(() => Scene == "FeedbackRoom");
        Assert.Equal(0, FeedbackManager.LastLevelProgress.ScoreLevel);
    }

    [Fact]
    public void J18_Level1_in_VR_teleports_answers_on_the_tablet_navigates_and_switches_hands()
    {
        var game = StartLevel(1, "Level1", xr: true);
        var player = VRPlayer.instance.autoHandPlayer.transform;
        // In VR the player starts teleported onto the first task's waypoint, within 1 cm of it.
        Assert.True(Vector3.Distance(Level1Manager.Instance.CurrentTask.GetWaypointPosition(), player.position) < 0.01f);

        // The VR answer takes two steps: touch the right emotion on the tablet, then touch
        // Confirm. The score shows only after a real-time delay.
        Touch(Showing<EmotionBulletTabletButton>(true));
        Touch(GameObject.Find("Confirm"));
        AwaitTablet(() => game.Screen().Contains("Score: 40"));
        // After the answer is confirmed, no hand-touch button may stay pressed.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<HandTouchButton>(), b => b.Pressed);

        // The left thumbstick pulled back (S) walks the player away from the task.
        game.Hold("S", 5f);
        // After 5 s of walking back, the screen shows the way back to the task at a distance of 10
        // to 19 m, and no Confirm button.
        Assert.Matches(@"GoToTask: .*\nDistance: 1\dm", game.Screen());
        Assert.DoesNotContain("Confirm", game.Screen());

        var tablet = Tablet.instance.gameObject;
        // The left X button swaps the tablet for the Hand object beside it under the same parent;
        // a second press brings the tablet back.
        game.Key("XRLeftController/X");
        Assert.False(tablet.activeInHierarchy);
        Assert.True(tablet.transform.parent.parent.Find("Hand").gameObject.activeSelf);
        game.Key("XRLeftController/X");
        Assert.True(tablet.activeInHierarchy);
    }

    [Fact]
    public void J19_Butterflies_fly_and_are_gone_then_the_count_form_rejects_a_non_number_and_scores_the_count()
    {
        var game = StartLevel(2, "Level2Butterflies", 0.1f);
        var spawner = UnityEngine.Object.FindObjectOfType<ButterflySpawner>().transform;
        // Frames run until the spawner has at least one butterfly child; one second later the
        // first butterfly must have moved.
        game.RunUntil(() => spawner.childCount > 0);
        var butterfly = spawner.GetChild(0);
        var from = butterfly.position;
        game.Run(1f);
        Assert.NotEqual(from, butterfly.position);
        // The scene moves on to the count form by itself, so the test allows up to 60 s for it.
        game.RunUntil(() => Scene == "Level2Form", 60f);
        string next = NextScene;

        // The answer "2x" is refused as not a number. Then '\b' removes the x and "5" makes the
        // answer 25, which is the right count.
        game.Type("2x");
        game.Click("AnswerButton");
        Assert.Contains("Info: Răspunsul tău nu este un număr.", game.Screen());
        game.Type("\b5");
        game.Click("AnswerButton");
        Assert.Contains("Info: Răspunsul tău: 25. Răspunsul corect: 25.", game.Screen());
        game.Click("Continue");
        game.RunUntil(() => Scene == next);
        // An exact count scores the full 375, because no butterflies are off.
        Assert.Equal((375, 25), (FeedbackManager.LastLevelProgress.ScoreLevel, FeedbackManager.LastLevelProgress.ButterflyUserAnswer));
    }

    [Fact]
    public void J20_Holding_the_input_with_the_breath_guide_scores_and_the_level_ends()
    {
        var game = StartLevel(2, "Level2Butterflies", 0.1f);
        // Skips scene after scene until Level2Dandelion, waiting after each LoadNextScene until
        // the scene has changed.
        while (Scene != "Level2Dandelion")
        {
            string scene = Scene;
            StaticLevelSwitching.LoadNextScene();
            game.RunUntil(() => Scene != scene);
        }
        string next = NextScene;
        Assert.Contains("Ready: ", game.Screen());

        // As a person follows the prompts: holds from "breathe in" through "hold", lets go at "breathe out".
        game.RunUntil(() =>
        {
            string screen = game.Screen();
            // Every frame, the mouse button is pressed while an Inhale or Hold prompt shows and
            // released otherwise. The button is only changed when its state differs.
            bool hold = screen.Contains("Inhale: ") || screen.Contains("Hold: ");
            if (hold != Input.GetMouseButton(0)) InputFeed.SetMouseButton(0, hold);
            return Scene == next;
        }, 60f);

        var result = FeedbackManager.LastLevelProgress;
        // ReactionTime is the guide's length: (4 + 4 + 4) s × 15 cycles = 180 s. AnswersCorrect =
        // 1 means the score reached 900, which is 5 × 180.
        Assert.Equal(("Level2", 180f, 1), (result.CodeLevel, result.ReactionTime, result.AnswersCorrect));
        Assert.InRange(result.ScoreLevel, 900, 1800);
    }

    /// <summary>
    /// Emotions come back in the order of the names, so index 0 is the first name given.
    /// </summary>
    private static List<Emotion> Emotions(params string[] names) => names.Select(name =>
    {
        var emotion = ScriptableObject.CreateInstance<Emotion>();
        emotion.SetFileNameAndEmotionName(name);
        return emotion;
    }).ToList();

    /// <summary>
    /// Builds a bare Level1Manager: a repository holding the given emotions, and as many
    /// EmotionTask objects as asked, each on its own GameObject, written into the private
    /// emotionTasks list.
    /// </summary>
    private static Level1Manager Level1(List<Emotion> emotions, int tasks)
    {
        var manager = new GameObject("Level1Manager").AddComponent<Level1Manager>();
        manager.emotionsRepository = ScriptableObject.CreateInstance<EmotionsRepository>();
        manager.emotionsRepository.SetEmotions(emotions);
        Set(manager, "emotionTasks", Enumerable.Range(0, tasks).Select(i => new GameObject($"Task{i}").AddComponent<EmotionTask>()).ToList());
        return manager;
    }

    /// <summary>
    /// Unlike BackendHarness.Set, this goes through Field, which also finds fields declared in base
    /// classes.
    /// </summary>
    private static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    /// <summary>
    /// The method is found by its name alone, public or not. The return value comes back boxed,
    /// hence the casts and the boxed Assert.Equal calls.
    /// </summary>
    private static object Call(object target, string method, params object[] arguments) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);

    /// <summary>
    /// Searches the type, then its base types in turn. When no type declares the field, the search
    /// reaches a null BaseType and the call throws.
    /// </summary>
    private static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) ?? Field(type.BaseType, name);

    [Fact]
    public void Level1_lists_an_emotion_per_task_without_Neutru_each_as_often_and_shows_Neutru_clips_on_the_enforced_count()
    {
        var emotions = Emotions("Neutru", "Bucurie", "Tristețe", "Furie");
        var manager = Level1(emotions, 5);
        // With three emotions besides Neutru and 5 tasks, the list has 6 entries: each of the
        // three appears twice, and Neutru not at all.
        var chosen = (List<Emotion>)Call(manager, "GenerateRandomEmotionList");
        Assert.Equal(6, chosen.Count);
        Assert.All(emotions.Skip(1), emotion => Assert.Equal(2, chosen.Count(e => e == emotion)));

        // The warm-up shows a neutral clip on 2 of the tasks and a clip of its chosen emotion, never twice the same, on the others.
        var clips = ScriptableObject.CreateInstance<EmotionClipsRepository>();
        // Two clips per emotion, 8 in all, with no video attached to them.
        clips.emotionClips = emotions.SelectMany(emotion => Enumerable.Range(0, 2).Select(i =>
        {
            var clip = ScriptableObject.CreateInstance<EmotionClip>();
            clip.SetEmotionAndClip(emotion, null);
            return clip;
        })).ToList();
        var scene = new GameObject("LevelInitializer");
        // The object is made inactive before the LevelInitializer is added to it. The test only
        // uses that component's _sublevel field, which is set to SubLevel1 just below.
        scene.SetActive(false);
        var sublevel = scene.AddComponent<LevelInitializer>();
        Set(sublevel, "_sublevel", ESubLevelCode.SubLevel1);
        manager.emotionClipsRepository = clips;
        Set(manager, "_levelIdentifier", sublevel);
        // A range of (2, 2) makes the number of neutral clips exactly 2.
        Set(manager, "_enforcedEmotionsRange", new Vector2Int(2, 2));
        // The chosen order is emotions 1, 2, 3, 1, 2, 3. Task i, when it is not neutral, must show
        // order[i].
        var order = emotions.Skip(1).Concat(emotions.Skip(1)).ToList();
        Set(manager, "_chosenEmotions", order);
        manager.AssignEmotionClipsToTasks();

        var tasks = (List<EmotionTask>)Field(typeof(Level1Manager), "emotionTasks").GetValue(manager);
        var shown = tasks.Select(task => (EmotionClip)Field(typeof(EmotionTask), "emotionClip").GetValue(task)).ToList();
        // Five tasks get five different clips. Both neutral clips are used, and the other three
        // tasks follow the order by index: if tasks 1 and 3 are neutral, tasks 0, 2 and 4 show
        // emotions 1, 3 and 2.
        Assert.Equal(5, shown.Distinct().Count());
        Assert.Equal(2, shown.Count(clip => clip.emotion == emotions[0]));
        Assert.All(Enumerable.Range(0, 5).Where(i => shown[i].emotion != emotions[0]), i => Assert.Same(order[i], shown[i].emotion));
    }

    [Fact]
    public void Level1_task_options_hold_the_enforced_and_the_right_emotion_once_and_pairs_give_the_opposite()
    {
        var emotions = Emotions("Neutru", "Bucurie", "Tristețe", "Furie", "Frică");
        var manager = Level1(emotions, 1);

        // PC warm-up: "Neutru" and the chosen emotion, which is the right one, plus one other.
        var options = manager.GenerateRandomTaskEmotions(emotions[1], new List<Emotion> { emotions[0], emotions[1] }, 3);
        Assert.Equal(3, options.Distinct().Count());
        Assert.Contains(emotions[0], options);
        Assert.Contains(emotions[1], options);
        // VR warm-up: only "Neutru" enforced, so the right one is added.
        options = manager.GenerateRandomTaskEmotions(emotions[3], new List<Emotion> { emotions[0] }, 4);
        Assert.Equal(4, options.Distinct().Count());
        Assert.Contains(emotions[0], options);
        Assert.Contains(emotions[3], options);

        // The opposite-emotion sublevel enforces the other emotion of the right one's pair.
        var pair = ScriptableObject.CreateInstance<EmotionPair>();
        Set(pair, "emotionA", emotions[1]);
        Set(pair, "emotionB", emotions[2]);
        // A pair gives B for A and A for B, and null for an emotion that is not in the pair.
        Assert.Equal((emotions[2], emotions[1], null), (pair.TryGetOppositeEmotion(emotions[1]), pair.TryGetOppositeEmotion(emotions[2]), pair.TryGetOppositeEmotion(emotions[3])));
    }

    [Fact]
    public void Score_formulas_of_the_emotion_task_the_count_form_and_the_breathing()
    {
        // A right answer: 20 and a bonus of 20 less the seconds after the first two, none after 22 s.
        var level1 = new GameObject("Level1Manager").AddComponent<Level1Manager>();
        // The task started 5 s ago, so the score is 20 + (20 − (5 − 2)) = 37. At 30 s the bonus is
        // used up and only the 20 remains.
        Set(level1, "_currentTaskStartedTime", Time.time - 5f);
        Assert.Equal(37, Call(level1, "GetTaskScore", true));
        Set(level1, "_currentTaskStartedTime", Time.time - 30f);
        Assert.Equal(20, Call(level1, "GetTaskScore", true));

        // The count: 375 less 15 per butterfly off, never below 0; five stars up to 12 off.
        var form = new GameObject("Form").AddComponent<Level2FormManager>();
        // An answer of 20 gives 300 = 375 − 15 × 5, so the bare form's right count is 25. Being 5
        // off is within 12, so the answer counts as correct.
        Set(form, "_answer", 20);
        var result = (FirebaseLevelProgressModel)Call(form, "GetFirebaseLevelData");
        Assert.Equal((300, 1, 0), (result.ScoreLevel, result.AnswersCorrect, result.AnswersWrong));
        // An answer of 50 is 25 off: 375 − 15 × 25 = 0. That is past 12 off, so it is counted as
        // wrong.
        Set(form, "_answer", 50);
        result = (FirebaseLevelProgressModel)Call(form, "GetFirebaseLevelData");
        Assert.Equal((0, 0, 1), (result.ScoreLevel, result.AnswersCorrect, result.AnswersWrong));

        // The breathing: five stars from 5 points a second of the guide's (4 + 4 + 4) s x 15 cycles.
        var breathing = new GameObject("Breathing").AddComponent<Level2DandelionManager>();
        // A bare guide component is enough here. Its timings give 180 s, so the bar for a correct
        // answer is 5 × 180 = 900: a score of 899 fails and 900 passes.
        Set(breathing, "_dandelionTaskManager", new GameObject("Guide").AddComponent<DandelionTaskManager>());
        Set(breathing, "_score", 899);
        result = (FirebaseLevelProgressModel)Call(breathing, "GetFirebaseLevelData");
        Assert.Equal((180f, 0, 1), (result.ReactionTime, result.AnswersCorrect, result.AnswersWrong));
        Set(breathing, "_score", 900);
        Assert.Equal(1, ((FirebaseLevelProgressModel)Call(breathing, "GetFirebaseLevelData")).AnswersCorrect);
    }
}
