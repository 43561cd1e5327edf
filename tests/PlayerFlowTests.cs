using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BrivoNor.Sdk.Models;
using Firebase;
using Player;
using Servers;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs J13, J14 and J24-J26 played through the player's intro, quiz and feedback room scenes on a fixed frame step,
/// with the stand-in servers in-process.
/// </summary>
public sealed class PlayerFlowTests : IDisposable
{
    private readonly StandInServer _servers = StandInServers.Start();
    private readonly List<string> _logs = new List<string>();
    private readonly PlayerHost _game;

    public PlayerFlowTests()
    {
        // The headphones popup shows once per level in a run of the program.
        ((HashSet<ELevelCode>)typeof(IntroManager).GetField("_headphonePopupsShown", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // A failed level of an earlier test may have left its detour flag, which a new run of the program starts without.
        FeedbackManager.IsForceLoadedFromFailedLevel = false;
        // A fresh folder under the temp path keeps each test's saved data apart from the others'.
        _game = PlayerHost.Start(_servers, 1 / 30f, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brivonor-flow", Guid.NewGuid().ToString("N")));
        Application.logMessageReceived += (message, _, _) => _logs.Add(message);
        // One step lets the first scene start before a test clicks anything.
        _game.Step();
    }

    public void Dispose()
    {
        _game.Dispose();
        _servers.Dispose();
        // J26 sets this static, which would otherwise carry into later tests.
        FeedbackManager.LastLevelProgress = null;
    }

    private static string Scene => SceneManager.GetActiveScene().name;

    private string Screen => _game.Screen();

    private void Until(string text) => _game.RunUntil(() => Screen.Contains(text));

    private void SignIn()
    {
        _game.Click("SignIn");
        // Sign-in is done once the level selector shows the signed-in player's email.
        _game.RunUntil(() => Scene == "LevelSelector" && Screen.Contains("ana.popescu@example.com"));
    }

    /// <summary>The scenes the level selector's button queues for a level.</summary>
    private static LevelScene[] LevelScenes(int level)
    {
        // Reads the private _gameModeLevels of the level selector in the scene, so that scene must
        // be loaded. level is 1-based, so level 1 is PerLevelData[0].
        var modes = (GameModeLevels[])typeof(PC.LevelSelector.LevelSelector).GetField("_gameModeLevels", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectOfType<PC.LevelSelector.LevelSelector>());
        return modes.First(m => m.GameMode == SettingsManager.GameMode).PerLevelData[level - 1].Scenes;
    }

    private void Play(IEnumerable<LevelScene> scenes)
    {
        var queue = new Queue<LevelScene>(scenes);
        // The scene name is read before the queue is handed over, and the wait ends when that
        // first scene is active.
        string first = queue.Peek().SceneTag.SceneName;
        StaticLevelSwitching.SetSceneQueue(queue);
        StaticLevelSwitching.LoadNextScene();
        _game.RunUntil(() => Scene == first);
    }

    /// <summary>A level's scenes from the one named on, as if the ones before had been played.</summary>
    private void PlayFrom(int level, string scene) => Play(LevelScenes(level).SkipWhile(s => s.SceneTag.SceneName != scene));

    /// <summary>Next, refused with the error shown.</summary>
    private void Next(string error)
    {
        _game.Click("Next");
        Assert.Contains("Error: " + error, Screen);
    }

    /// <summary>Waits for the calendar panel to show the challenge (its buttons take clicks once it has slid in).</summary>
    private void Challenge()
    {
        Until("Challenge: ");
        _game.Run(0.5f);
    }

    /// <summary>
    /// The task may need frames to complete, so the game is stepped until it does. GetResult then
    /// rethrows a failure unwrapped, not as AggregateException.
    /// </summary>
    private T Await<T>(Task<T> task)
    {
        _game.RunUntil(() => task.IsCompleted);
        return task.GetAwaiter().GetResult();
    }

    [Fact]
    public void J13_An_intro_plays_with_subtitles_keeps_the_skip_rules_and_ends_in_the_next_scene()
    {
        _game.Click("SignIn");
        _game.RunUntil(() => Scene == "Intro");
        Until("Subtitle: Bine ai venit în Rethink Life.");
        Until("(Rethink Life logo)");
        Until("Subtitle: Alege un nivel când ești pregătit.");
        _game.RunUntil(() => Scene == "LevelSelector");

        _game.Click("Level1");
        _game.RunUntil(() => Scene == "Intro");
        Until("HeadphonesText: Put on your headphones");
        _game.Click("Ready");
        Until("Subtitle: Nivelul 1");
        // Even two seconds into a first viewing, the intro offers no Skip.
        _game.Run(2f);
        Assert.DoesNotContain("[Skip]", Screen);
        Challenge();
        _game.Click("Close");
        _game.RunUntil(() => Scene == "Level1");

        // A recorded Level1 result makes the level count as played, so the next intro offers Skip.
        // The headphones popup, already shown this run, does not come back.
        BackendManager.Instance.AddLevelProgress(
            new FirebaseLevelProgressModel { CodeLevel = "Level1", CodeSubLevel = "SubLevel1", ScoreLevel = 250, TimeStart = DateTime.Now }, Guid.NewGuid());
        _game.Key("Escape");
        _game.RunUntil(() => Scene == "LevelSelector");
        _game.Click("Level1");
        Until("[Skip] Skip");
        Assert.DoesNotContain("HeadphonesText", Screen);
        _game.Click("Skip");
        Challenge();
        _game.Click("Close");
        _game.RunUntil(() => Scene == "Level1");
    }

    [Fact]
    public void J14_After_an_intro_the_challenge_is_reported_reminded_and_offered_for_the_calendar()
    {
        SignIn();
        _game.Click("Level1");
        Until("HeadphonesText");
        _game.Click("Ready");
        Challenge();

        var chat = Await(BackendManager.Instance.AiClient.Api.Chats.PostAsync(new ChatCreateRequest { Level = 1 }));
        Assert.Contains("Observă azi trei emoții la oamenii din jurul tău.", chat.IntroMessage);
        // The reminder is found by the id stored in PlayerPrefs and is due more than 23 hours from
        // now.
        var reminder = AndroidNotificationCenter.Scheduled[PlayerPrefs.GetInt("ChallengeNotificationId")];
        Assert.Equal(("Provocarea ta zilnică", "Ana, provocarea ta zilnică te așteaptă."), (reminder.Title, reminder.Text));
        Assert.True(reminder.FireTime > DateTime.Now.AddHours(23));

        _game.Click("AddToCalendar");
        // On this platform, adding to the calendar ends in a log line starting with Unsupported: .
        _game.RunUntil(() => _logs.Any(line => line.StartsWith("Unsupported: ")));
        _game.Click("Close");
        _game.RunUntil(() => Scene == "Level1");
    }

    [Fact]
    public void J24_A_quiz_validates_each_answer_kind_and_pushes_the_answers()
    {
        SignIn();
        PlayFrom(1, "Quiz");
        Until("QuestionText: 1/5. Ce ai învățat în acest nivel?");
        Next("Trebuie să răspunzi la această întrebare.");
        _game.Type("Am învățat să respir");
        _game.Click("Next");
        // The multiple-choice question needs two options; the second one, Sportul, is on the next
        // page.
        _game.Click("Respirația");
        Next("Alege cel puțin 2 opțiuni.");
        _game.Click("NextPage");
        _game.Click("Sportul");
        _game.Click("Next");
        Next("Trebuie să alegi cel puțin o emoție.");
        _game.Click("Bucurie");
        _game.Click("Intensity2");
        _game.Click("Next");
        Next("Trebuie să muți cursorul.");
        _game.Click("Slider 7");
        _game.Click("Next");
        _game.Click("Finish");
        Assert.Contains("Error: Alege o opțiune.", Screen);
        _game.Click("Scale Option 3");
        _game.Click("Finish");
        Until("QuestionText: 1/5. M-am simțit vesel și bine dispus.");

        // The answers are stored in English while the screens show Romanian. Options are joined by
        // " ; ", and an emotion is stored with its intensity as "Joy: 2 ;".
        var answers = new[] { ("1", "Am învățat să respir"), ("2", "Breathing ; Sport"), ("3", "Joy: 2 ;"), ("4", "7"), ("5", "3") };
        var backend = BackendManager.Instance;
        // A fresh pull reads back what the server holds.
        _game.RunUntil(() =>
        {
            // ContinueWith turns a failed pull into a completed task, so a failure does not throw
            // and the loop pulls again until the server holds every answer.
            Await(backend.PullFullStateAsync().ContinueWith(t => true));
            return answers.All(a => backend.GetLatestResponseForQuizWithId("Reflection 1." + a.Item1) == a.Item2);
        });
    }

    [Fact]
    public void J25_The_report_scores_the_given_answers_then_moves_on()
    {
        SignIn();
        // The level's quiz scene, with the three bundles the report scores.
        var quiz = LevelScenes(1).SkipWhile(s => s.SceneTag.SceneName != "Quiz").ToList();
        var scored = ScriptableObject.CreateInstance<QuizGroup>();
        // Skip(1) drops the first bundle, leaving the three bundles the report scores.
        scored.QuizQuestionsBundles = quiz[0].GetArgument<QuizGroup>().QuizQuestionsBundles.Skip(1).ToArray();
        quiz[0] = new LevelScene(quiz[0].SceneTag) { Arguments = { scored } };
        Play(quiz);

        // Well-being 13 (x4 = 52), mental health 3, resilience 2.
        foreach (var answer in new[] { 3, 3, 3, 3, 1, 2, 1, 0, 2 })
        {
            // The answers go in order: the first five to well-being (3+3+3+3+1 = 13), the next
            // three to mental health (2+1+0 = 3) and the last to resilience (2).
            _game.Click($"Scale Option {answer}");
            _game.Click(Screen.Contains("[Finish]") ? "Finish" : "Next");
        }
        Until("ReportIntro: Ana, iată rezultatele tale.");
        Assert.Contains("WellBeingReport: Stare de bine: peste medie", Screen);
        Assert.Contains("MentalHealthReport: Sănătate mintală: moderat", Screen);
        Assert.Contains("ResilienceReport: Reziliență: sub medie", Screen);

        _game.Click("Continue");
        _game.RunUntil(() => Scene == "FeedbackRoom");
    }

    [Fact]
    public void J26_The_feedback_room_sums_up_then_the_coach_talks_over_the_quiz_results()
    {
        SignIn();
        var backend = BackendManager.Instance;
        var answers = new[] { ("Well-Being", new[] { 4, 4, 4, 4, 4 }), ("Mental-Health", new[] { 0, 0, 1 }), ("Resilience", new[] { 5 }) };
        foreach (var (bundle, values) in answers)
        {
            for (int i = 0; i < values.Length; i++)
            {
                backend.AddQuizResponse(new FirebaseQuizResponseModel { QuestionId = $"{bundle} 1.{i + 1}", Answer = values[i].ToString(), Time = DateTime.Now }, Guid.NewGuid());
            }
        }
        // As level 1 leaves them.
        StaticLevelSwitching.CurrentLevelCode = ELevelCode.Level1;
        FeedbackManager.LastLevelProgress = new FirebaseLevelProgressModel { AnswersCorrect = 4, AnswersWrong = 1, ScoreLevel = 180 };
        Play(LevelScenes(1).SkipWhile(s => s.SceneTag.SceneName != "FeedbackRoom"));
        Until("Summary: Răspunsuri corecte: 4 Răspunsuri greșite: 1 Scor: 180 Scor total: 0");

        _game.Click("Continue");
        Until("Coach: ");
        // The answers stored above sum to 20 for well-being, 1 for mental health and 5 for
        // resilience.
        Assert.Contains("Rezultatele nivelului 1 (3): Stare de bine: peste medie; Sănătate mintală: scăzut; Reziliență: peste medie.", Screen);
        Assert.DoesNotContain("Summary: ", Screen);
        _game.Click("Continue");
        _game.RunUntil(() => Scene == "LevelSelector");
    }
}
