/*
 * Checks the generated Kiota clients that BackendManager builds, driven through BackendHarness
 * against in-process servers. Every test creates and disposes its own harness and signs in first,
 * so requests go out with a session. BackendHarness.Run blocks until a task completes and returns
 * its result, or throws its exception. The tests cover user state, collection pushes and the
 * grouped list, a mapped and an unmapped error status, and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using BrivoNor.Sdk.Models;
using Microsoft.Kiota.Abstractions;
using Rethink.Sdk.Models;
using Xunit;

/// <summary>
/// The game's Kiota clients, as BackendManager builds them on UnityWebRequestAdapter, against the stand-in servers.
/// </summary>
public class SdkTests
{
    [Fact]
    public void UserStateRoundTrips()
    {
        using var host = new BackendHarness();
        host.SignIn();
        var state = host.Backend.Client.User.State;

        // A new player has no GlobalScore yet. A post returns the stored 42, and a fresh get must
        // return it as well.
        Assert.Null(BackendHarness.Run(state.GetAsync()).GlobalScore);
        Assert.Equal(42, BackendHarness.Run(state.PostAsync(new UpdateUserStateRequest { GlobalScore = 42 })).GlobalScore);
        Assert.Equal(42, BackendHarness.Run(state.GetAsync()).GlobalScore);
    }

    [Fact]
    public void PushedEntriesComeBackInTheListByGroup()
    {
        using var host = new BackendHarness();
        host.SignIn();
        var collection = host.Backend.Client.Collections["gameResults"];
        var session = Guid.NewGuid();
        var subSession = Guid.NewGuid();

        // The first push carries both a session and a sub-session. The second carries only a
        // session, so it shares the session but leaves SubSessionId unset.
        var stored = BackendHarness.Run(collection.Push.PostAsync("{\"CodeLevel\":\"L1\",\"ScoreLevel\":7}", r =>
        {
            r.QueryParameters.SessionId = session;
            r.QueryParameters.SubSessionId = subSession;
        }));
        BackendHarness.Run(collection.Push.PostAsync("{\"CodeLevel\":\"L2\",\"ScoreLevel\":3}", r => r.QueryParameters.SessionId = session));
        var list = JsonNode.Parse(BackendHarness.Run(collection.List.GetAsync()));

        Assert.Equal(session, stored.SessionId);
        Assert.Equal(subSession, stored.SubSessionId);
        Assert.Equal(host.Server.Settings.Group.Id, stored.GroupId);
        // The list is keyed by the group id as a string, and its entries come back in push order,
        // L1 then L2.
        var entries = list[host.Server.Settings.Group.Id.ToString()].AsArray();
        Assert.Equal(new[] { "L1", "L2" }, new[] { (string)entries[0]["CodeLevel"], (string)entries[1]["CodeLevel"] });
        Assert.Equal(7, (int)entries[0]["ScoreLevel"]);
    }

    [Fact]
    public void AMappedErrorStatusIsReadIntoItsTypedException()
    {
        using var host = new BackendHarness();
        host.SignIn();
        var api = host.Backend.AiClient.Api;
        // A chat is created first so that the invoke request below has a valid ChatId to refer to.
        var chat = BackendHarness.Run(api.Chats.PostAsync(new ChatCreateRequest { Level = 1 }));

        var error = Assert.Throws<HTTPValidationError>(() => BackendHarness.Run(api.Invoke.PostAsync(new InvokeRequest
        {
            ChatId = chat.ChatId,
            UserPrompt = "Hallo",
            UserLanguage = "de",
        })));

        // The 422 body must be parsed into HTTPValidationError with exactly one Detail entry.
        Assert.Equal(422, error.ResponseStatusCode);
        Assert.Single(error.Detail);
    }

    [Fact]
    public void AnUnmappedErrorStatusIsAnApiExceptionWithTheStatus()
    {
        using var host = new BackendHarness();
        host.SignIn();

        // Without a SessionId the server refuses the push; the collections builders map no error bodies.
        var error = Assert.Throws<ApiException>(() =>
            BackendHarness.Run(host.Backend.Client.Collections["quizResponses"].Push.PostAsync("{}")));

        // With no error mapping on this builder, the 400 status arrives as a plain ApiException
        // that keeps the status code.
        Assert.Equal(400, error.ResponseStatusCode);
    }

    [Fact]
    public void ACancelledRequestEndsCancelled()
    {
        using var host = new BackendHarness();
        host.SignIn();
        using var cancel = new CancellationTokenSource();

        // The request is started before the token is cancelled, so it is the request already in
        // flight that must end as cancelled.
        Task<UserStateResponse> request = host.Backend.Client.User.State.GetAsync(cancellationToken: cancel.Token);
        cancel.Cancel();

        // ThrowsAny also accepts TaskCanceledException, which derives from
        // OperationCanceledException.
        Assert.ThrowsAny<OperationCanceledException>(() => BackendHarness.Run(request));
        Assert.True(request.IsCanceled);
    }
}
