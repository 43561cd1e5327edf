using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Servers;
using Torranor.OIDC;
using UnityEngine;

/// <summary>
/// The stand-in servers and a fresh engine with the Systems objects the sign-in and backend code
/// use (BackendManager with its URL fields pointing at the servers, LevelsScoreManager), built as
/// the Systems prefab would set them.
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
        EngineHost.Boot();
        EngineHost.PersistentDataPath = DataPath;
        Backend = CreateBackend(levels);
    }

    public AuthHelper Auth => Backend.AuthHelper;

    /// <summary>A new BackendManager (and so a new AuthHelper reading the cache), as on the next start.</summary>
    public BackendManager CreateBackend(params LevelsScoreManager.LevelData[] levels)
    {
        var systems = new GameObject("Systems");
        systems.SetActive(false);
        var backend = systems.AddComponent<BackendManager>();
        var urlsType = typeof(BackendManager).GetNestedType("EnvUrls", BindingFlags.NonPublic);
        var urls = Activator.CreateInstance(urlsType);
        urlsType.GetField("ApiUrl").SetValue(urls, Server.ApiUrl);
        urlsType.GetField("AuthUrl").SetValue(urls, Server.AuthUrl);
        urlsType.GetField("AiUrl").SetValue(urls, Server.AiUrl);
        urlsType.GetField("LocalizationUrl").SetValue(urls, Server.LocalizationUrl);
        foreach (var field in new[] { "_editorUrls", "_devUrls", "_prodUrls" })
            Set(backend, field, urls);
        Set(backend, "_authClient", "brivonor-game");
        Set(systems.AddComponent<LevelsScoreManager>(), "_levelsData", levels);
        systems.SetActive(true);
        return backend;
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
