using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Player;
using Player.Scenes;
using Servers;
using Torranor.OIDC;
using UnityEngine;

/// <summary>
/// The stand-in servers and a fresh engine with the player's Systems prefab (BackendManager with its
/// URL fields pointing at the servers, LevelsScoreManager, TranslationManager, ...).
/// </summary>
internal sealed class BackendHarness : IDisposable
{
    public readonly StandInServer Server;
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "brivonor-tests", Guid.NewGuid().ToString("N"));
    public BackendManager Backend;

    public BackendHarness(Action<Settings> configure = null, params LevelsScoreManager.LevelData[] levels)
    {
        Server = StandInServers.Start(0, configure);
        EngineHost.Reset();
        Content.Register(Endpoints.Of(Server));
        EngineHost.Boot();
        EngineHost.PersistentDataPath = DataPath;
        Backend = CreateBackend(levels);
    }

    public AuthHelper Auth => Backend.AuthHelper;

    /// <summary>A new Systems from the player's prefab (and so a new AuthHelper reading the cache), as on the next
    /// start; the levels, when given, replace the prefab's score data.</summary>
    public BackendManager CreateBackend(params LevelsScoreManager.LevelData[] levels)
    {
        var prefab = (GameObject)Resources.Load("Systems");
        if (levels.Length > 0) Set(prefab.GetComponent<LevelsScoreManager>(), "_levelsData", levels);
        return ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<BackendManager>();
    }

    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static object Get(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    public static LevelsScoreManager.LevelData Level(ELevelCode level, ESubLevelCode sublevel, float max = 10, float recommended = 8) =>
        new LevelsScoreManager.LevelData { LevelCode = level, SubLevelCode = sublevel, MaxScore = max, RecommendedScore = recommended };

    /// <summary>Steps frames until the task ends, as the game's main thread would.</summary>
    public static T Run<T>(Task<T> task)
    {
        Run((Task)task);
        return task.GetAwaiter().GetResult();
    }

    public static void Run(Task task) => StepUntil(() => task.IsCompleted);

    public static void StepUntil(Func<bool> done, double seconds = 15)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("The engine did not get there in time.");
            EngineHost.Step(0.02f);
            Thread.Sleep(2);
        }
    }

    /// <summary>Steps frames for a while of real time, so fire-and-forget work gets its chance.</summary>
    public static void StepFor(double seconds)
    {
        var clock = Stopwatch.StartNew();
        StepUntil(() => clock.Elapsed.TotalSeconds >= seconds);
    }

    public SignedIn SignIn()
    {
        if (!Run(((SignedOut)Auth.State).AuthenticateAsync()))
            throw new InvalidOperationException("The sign-in failed.");
        return (SignedIn)Auth.State;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Server.Dispose();
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
