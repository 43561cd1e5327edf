/*
 * Checks two backend behaviours against the in-process harness. The first is how IsLevelDone
 * judges level results that a full-state pull brings back. The second is that GlobalScore uploads
 * stop after a logout until the next player's pull succeeds. Results are pushed straight to the
 * server through the backend's own client, then read back with PullFullStateAsync before any
 * assertion.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Firebase;
using Servers;
using UnityEngine;
using Xunit;

public class BackendTests
{
    /// <summary>
    /// Posts one result as JSON to the gameResults collection with the backend's session id, as an
    /// upload would. daysAgo moves TimeStart back, so 2 gives a result two days old.
    /// </summary>
    private static void Push(BackendHarness host, string level, string sublevel, int score, int daysAgo = 0)
    {
        var entry = new FirebaseLevelProgressModel { CodeLevel = level, CodeSubLevel = sublevel, ScoreLevel = score, TimeStart = DateTime.Now.AddDays(-daysAgo) };
        BackendHarness.Run(host.Backend.Client.Collections["gameResults"].Push.PostAsync(JsonSerializer.Serialize(entry),
            r => r.QueryParameters.SessionId = host.Backend.SessionId));
    }

    [Fact]
    public void IsLevelDoneFollowsItsRulesOnPulledResults()
    {
        using var host = new BackendHarness(null,
            BackendHarness.Level(ELevelCode.Level1, ESubLevelCode.SubLevel1, max: 10, recommended: 8),
            BackendHarness.Level(ELevelCode.Level1, ESubLevelCode.SubLevel2, max: 7, recommended: 6),
            BackendHarness.Level(ELevelCode.Level1, ESubLevelCode.Trial),
            BackendHarness.Level(ELevelCode.Level2, ESubLevelCode.SubLevel1));
        host.SignIn();
        var group = host.Server.Settings.Group;
        var studyGroup = group.Id;
        // The Level2 result is pushed while the server's group has a fresh id. The study group's
        // id is back for the other three pushes, so only the Level2 result belongs to another
        // group.
        group.Id = Guid.NewGuid();
        Push(host, "Level2", "SubLevel1", 10);
        group.Id = studyGroup;
        Push(host, "Level1", "SubLevel1", 5);
        Push(host, "Level1", "SubLevel2", 4, daysAgo: 2);
        Push(host, "Level1", "SubLevel2", 3);

        BackendHarness.Run(host.Backend.PullFullStateAsync());

        var backend = host.Backend;
        Assert.Equal(studyGroup, backend.GroupId);
        // None asks for every sublevel but Trial; Trial only counts when asked for.
        Assert.True(backend.IsLevelDone(ELevelCode.Level1));
        Assert.False(backend.IsLevelDone(ELevelCode.Level1, ESubLevelCode.Trial));
        // Half of 7 is 3.5: the 4 two days ago passes, the 3 today does not.
        Assert.True(backend.IsLevelDone(ELevelCode.Level1, atLeastHalf: true));
        // With both flags the recommended score wins: 4 is half of 7 but short of 6.
        Assert.False(backend.IsLevelDone(ELevelCode.Level1, ESubLevelCode.SubLevel2, atLeastHalf: true, atLeastRecommended: true));
        Assert.True(backend.IsLevelDone(ELevelCode.Level1, ESubLevelCode.SubLevel2, minNrDaysPassed: 2));
        // SubLevel1's only result is from today, so the whole of Level1 fails a one-day minimum
        // even though SubLevel2 has an older result.
        Assert.False(backend.IsLevelDone(ELevelCode.Level1, minNrDaysPassed: 1));
        // Results of another group count only without matchStudyCode.
        Assert.False(backend.IsLevelDone(ELevelCode.Level2));
        Assert.True(backend.IsLevelDone(ELevelCode.Level2, matchStudyCode: false));
    }

    [Fact]
    public void ScoreUploadsWaitForTheNextPlayersPullAfterALogout()
    {
        using var host = new BackendHarness();
        var logs = new List<string>();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        var backend = host.Backend;
        host.SignIn();
        BackendHarness.Run(backend.PullFullStateAsync());
        backend.GlobalScore = 10;
        // Setting GlobalScore starts an upload; its success log shows that uploads are running for
        // the first player.
        BackendHarness.StepUntil(() => logs.Contains("Upload successful."));

        ((Torranor.OIDC.SignedIn)backend.AuthState).LogOut();
        host.Server.Settings.User = new SignInUser { Name = "Ion Ionescu", Email = "ion@example.com" };
        host.SignIn();
        backend.GlobalScore = 99;
        // After the second sign-in no pull has run, so this score must not reach the server. Half
        // a second of frames gives any pending upload time to show up.
        BackendHarness.StepFor(0.5);

        Assert.Null(BackendHarness.Run(backend.Client.User.State.GetAsync()).GlobalScore);
        Assert.Equal("ion@example.com", backend.GetCurrentUserEmail());

        // A pull whose group request fails leaves the uploads off.
        host.Server.Settings.Group = null;
        BackendHarness.Run(backend.PullFullStateAsync());
        backend.GlobalScore = 98;
        BackendHarness.StepFor(0.5);
        Assert.Null(BackendHarness.Run(backend.Client.User.State.GetAsync()).GlobalScore);
    }
}
