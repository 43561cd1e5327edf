/*
 * Runs the sign-in flow against a BackendHarness, which hosts the backend next to a fake server
 * whose settings can refuse sign-in. Each test signs in, then checks the auth state object, the
 * user's claims and the JSON cache file written under the data path. Some tests rewrite the cached
 * ExpiresAt into the past and start a fresh backend, so that the stored session must be restored
 * and its token refreshed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Torranor.OIDC;
using Xunit;

public class SignInTests
{
    /// <summary>
    /// Single throws unless exactly one cache file exists, so every use also checks that there is
    /// one cache.
    /// </summary>
    private static string CacheFile(BackendHarness host) => Directory.GetFiles(host.DataPath, "auth_cache_*.json").Single();

    [Fact]
    public void SignInThroughTheBrowserGivesTheUsersClaims()
    {
        using var host = new BackendHarness();

        var signedIn = host.SignIn();

        Assert.False(signedIn.IsDoingWork);
        Assert.Equal("ana.popescu@example.com", host.Backend.GetCurrentUserEmail());
        Assert.Equal("Ana", UserNameResolver.Resolve());
        Assert.True(File.Exists(CacheFile(host)));
    }

    [Fact]
    public void RefusedOrCancelledSignInAndRegistrationStaySignedOut()
    {
        using var host = new BackendHarness(settings => settings.RefuseSignIn = true);
        var signedOut = (SignedOut)host.Auth.State;

        // While the server refuses, both attempts return false, and the state stays the very same
        // SignedOut instance.
        Assert.False(BackendHarness.Run(signedOut.AuthenticateAsync()));
        Assert.False(BackendHarness.Run(signedOut.RegisterAsync()));
        Assert.Same(signedOut, host.Auth.State);
        // The data directory may never be created, and either way no file may be left behind.
        Assert.Empty(Directory.Exists(host.DataPath) ? Directory.GetFiles(host.DataPath) : Array.Empty<string>());
    }

    [Fact]
    public void ACachedSessionIsRestoredAndItsExpiredTokenRefreshed()
    {
        using var host = new BackendHarness();
        host.SignIn();
        var cache = JsonNode.Parse(File.ReadAllText(CacheFile(host)));
        // An expiry one minute in the past forces the restarted backend to refresh before using
        // the session.
        cache["ExpiresAt"] = DateTime.UtcNow.AddMinutes(-1);
        File.WriteAllText(CacheFile(host), cache.ToJsonString());

        var restarted = host.CreateBackend();

        var signedIn = Assert.IsType<SignedIn>(restarted.AuthState);
        // Drive pending work until the refresh ends; a refresh keeps the same SignedIn object,
        // gives it a future expiry and writes the new token to the cache.
        BackendHarness.StepUntil(() => !signedIn.IsDoingWork);
        Assert.Same(signedIn, restarted.AuthState);
        Assert.True(signedIn.State.ExpiresAt > DateTime.UtcNow);
        Assert.Contains(signedIn.State.AccessToken, File.ReadAllText(CacheFile(host)));
        BackendHarness.Run(restarted.PullGroupDataAsync());
        Assert.Equal(host.Server.Settings.Group.Id, restarted.GroupId);

        signedIn.LogOut();

        Assert.IsType<SignedOut>(restarted.AuthState);
        Assert.Empty(Directory.GetFiles(host.DataPath, "auth_cache_*.json"));
    }

    [Fact]
    public void AFailedRefreshEndsSignedOut()
    {
        using var host = new BackendHarness();
        host.SignIn();
        var cache = JsonNode.Parse(File.ReadAllText(CacheFile(host)));
        cache["ExpiresAt"] = DateTime.UtcNow.AddMinutes(-1);
        File.WriteAllText(CacheFile(host), cache.ToJsonString());
        // The cache holds a valid session, but refusing sign-in now makes the refresh fail.
        host.Server.Settings.RefuseSignIn = true;

        var restarted = host.CreateBackend();
        BackendHarness.StepUntil(() => !restarted.AuthState.IsDoingWork);

        Assert.IsType<SignedOut>(restarted.AuthState);
        Assert.Empty(Directory.GetFiles(host.DataPath, "auth_cache_*.json"));
    }

    [Fact]
    public void TheTokenProviderGivesNoTokenToOtherHostsAndThrowsWhenSignedOut()
    {
        using var host = new BackendHarness();
        var provider = new AuthHelperTokenProvider(host.Auth, host.Server.ApiUrl);
        var api = new Uri(host.Server.ApiUrl + "/user/state");

        // A host other than the API gets an empty string even while signed out, whereas the API
        // host throws until someone signs in.
        Assert.Equal(string.Empty, BackendHarness.Run(provider.GetAuthorizationTokenAsync(new Uri("http://localhost:1/user/state"))));
        Assert.Throws<InvalidOperationException>(() => BackendHarness.Run(provider.GetAuthorizationTokenAsync(api)));

        var signedIn = host.SignIn();

        Assert.Equal(signedIn.State.AccessToken, BackendHarness.Run(provider.GetAuthorizationTokenAsync(api)));
    }
}
