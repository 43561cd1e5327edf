/*
 * Keeps the player's sign-in state as an IAuthState that is either SignedOut or SignedIn,
 * restoring a cached session in Awake. A sign-in makes a PKCE verifier and a random state value,
 * then opens the authorization page with a redirect to a loopback HTTP listener. It checks the
 * returned state and trades the code for tokens. Update watches the access token's expiry and
 * starts a refresh, which either replaces the session or signs the player out. Every session
 * change is mirrored in the JSON cache file, and LogOut also ends the provider session in the
 * background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Torranor.OIDC
{
    /// <summary>
    /// Signs the player in against a Keycloak realm with the authorization code flow and PKCE: the
    /// login page opens in the system browser, which comes back to a loopback listener. The session
    /// is cached in persistentDataPath and its access token refreshed before it expires.
    /// ClientId, AuthUrl (the realm URL) and CacheFileName must be set before Awake.
    /// </summary>
    public class AuthHelper : MonoBehaviour
    {
        /// <summary>
        /// One HttpClient shared by every instance and every request: token exchange, refresh and
        /// logout alike.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>How long the browser may take to come back to the redirect.</summary>
        [SerializeField] private float _browserTimeoutSeconds = 300f;
        /// <summary>An access token this close to its expiry is refreshed.</summary>
        [SerializeField] private float _refreshMarginSeconds = 30f;

        public string ClientId { get; set; }
        public string AuthUrl { get; set; }
        public string CacheFileName { get; set; }

        public IAuthState State { get; private set; }

        /// <summary>
        /// A trailing slash on AuthUrl is dropped, so the path gets a single slash either way;
        /// AuthUrl must be non-null by the first call.
        /// </summary>
        private string Endpoint(string name) => $"{AuthUrl.TrimEnd('/')}/protocol/openid-connect/{name}";
        /// <summary>
        /// Uses CacheFileName, which must be set before Awake reads the cache.
        /// </summary>
        private string CachePath => Path.Combine(Application.persistentDataPath, CacheFileName);

        private void Awake()
        {
            // SignedOut is the state whenever the cache file is missing or unusable.
            State = new SignedOut(this);
            if (!File.Exists(CachePath))
                return;

            try
            {
                var session = JsonSerializer.Deserialize<AuthSession>(File.ReadAllText(CachePath));
                // A file holding JSON null deserializes to a null session, which this check also
                // rejects, so the catch deletes that file too.
                if (session?.RefreshToken == null)
                    throw new InvalidDataException("The cached session has no refresh token.");
                State = new SignedIn(this, session);
            }
            catch (Exception e)
            {
                // Any read, parse or validation failure leaves the player signed out and removes
                // the file, so the next start does not trip over it again.
                Debug.LogWarning($"Dropping the cached session: {e.Message}");
                File.Delete(CachePath);
            }

            // Started here, so whoever sees the restored session at Start already sees IsDoingWork.
            Update();
        }

        private void Update()
        {
            // Requiring IsDoingWork to be false keeps one session from running two refreshes at
            // once. With the default 30-second margin, a token with 25 seconds left is refreshed
            // on this frame; one with 40 seconds left waits for a later frame.
            if (State is SignedIn { IsDoingWork: false } signedIn &&
                signedIn.State.ExpiresAt <= DateTime.UtcNow.AddSeconds(_refreshMarginSeconds))
            {
                // Not awaited; RefreshAsync sets IsDoingWork before its first await, so the next
                // frame's check already sees it.
                _ = RefreshAsync(signedIn);
            }
        }

        /// <summary>
        /// Runs the browser part and the code exchange; endpoint is "auth" or "registrations".
        /// </summary>
        internal async Task<bool> SignInThroughBrowserAsync(string endpoint)
        {
            // 32 random bytes give a 43-character verifier. The challenge is the Base64Url SHA-256
            // of its ASCII bytes, also 43 characters. Only the verifier is later sent to the token
            // endpoint.
            var verifier = RandomString();
            var challenge = Base64Url(SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(verifier)));
            // Compared with the state in the redirect, so a redirect not produced by this sign-in
            // attempt is turned away.
            var expectedState = RandomString();

            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint to build the redirect URI.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The same redirectUri string is sent again in the code exchange below.
                var redirectUri = $"http://{IPAddress.Loopback}:{((IPEndPoint)listener.LocalEndpoint).Port}/callback";
                Application.OpenURL(Endpoint(endpoint) + "?" + Form(
                    ("client_id", ClientId),
                    ("response_type", "code"),
                    ("scope", "openid profile email"),
                    ("redirect_uri", redirectUri),
                    ("state", expectedState),
                    ("code_challenge", challenge),
                    ("code_challenge_method", "S256")));

                Dictionary<string, string> reply;
                // The timeout ends the wait by stopping the listener.
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(_browserTimeoutSeconds)))
                using (timeout.Token.Register(listener.Stop))
                {
                    // Only exceptions raised after the timeout fired become false here; any other
                    // listener failure propagates to the caller.
                    try
                    {
                        reply = await ReceiveRedirectAsync(listener, timeout.Token);
                    }
                    catch (Exception) when (timeout.IsCancellationRequested)
                    {
                        Debug.LogWarning("Sign-in timed out: the browser never came back.");
                        return false;
                    }
                }

                // A refusal by the provider arrives as an error parameter on the redirect, and no
                // token request is made.
                if (reply.TryGetValue("error", out var error))
                {
                    Debug.LogWarning($"Sign-in ended by the provider: {error}");
                    return false;
                }
                // Both a state equal to expectedState and a code must be present; otherwise the
                // attempt ends without contacting the token endpoint.
                if (!reply.TryGetValue("state", out var state) || state != expectedState || !reply.TryGetValue("code", out var code))
                {
                    Debug.LogWarning("Sign-in redirect without a matching state or a code.");
                    return false;
                }

                var session = await RequestTokensAsync(
                    ("grant_type", "authorization_code"),
                    ("code", code),
                    ("redirect_uri", redirectUri),
                    ("client_id", ClientId),
                    ("code_verifier", verifier));
                // RequestTokensAsync has already logged why.
                if (session == null)
                    return false;

                // The new session replaces whatever state was current and is written to the cache.
                State = new SignedIn(this, session);
                SaveCache(session);
                return true;
            }
            finally
            {
                // Runs on every exit path, including the timeout, where the listener was already
                // stopped once.
                listener.Stop();
            }
        }

        private async Task RefreshAsync(SignedIn signedIn)
        {
            // Set before the first await, so the Update call that started this refresh cannot
            // start a second one on a later frame.
            signedIn.IsDoingWork = true;
            try
            {
                var session = await RequestTokensAsync(
                    ("grant_type", "refresh_token"),
                    ("refresh_token", signedIn.State.RefreshToken),
                    ("client_id", ClientId));

                // A logout while the refresh ran wins over its result.
                if (State != signedIn)
                    return;

                // Null covers both a refusal and a network failure; either one signs the player
                // out and deletes the cache.
                if (session == null)
                {
                    State = new SignedOut(this);
                    DeleteCache();
                    return;
                }

                // Updates the SignedIn object in place, so anything holding it sees the new
                // tokens.
                signedIn.State = session;
                SaveCache(session);
            }
            finally
            {
                // Cleared on every path, so a later expiry can start another refresh.
                signedIn.IsDoingWork = false;
            }
        }

        internal void LogOut(SignedIn signedIn)
        {
            // A stale SignedIn, one already replaced by a newer sign-in or sign-out, is ignored.
            if (State != signedIn)
                return;

            State = new SignedOut(this);
            DeleteCache();
            // Local sign-out is immediate; the provider call runs in the background and its
            // outcome is only logged.
            _ = EndProviderSessionAsync(signedIn.State.RefreshToken);
        }

        private async Task EndProviderSessionAsync(string refreshToken)
        {
            try
            {
                using var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["client_id"] = ClientId,
                    ["refresh_token"] = refreshToken,
                });
                using var response = await Http.PostAsync(Endpoint("logout"), content);
                if (!response.IsSuccessStatusCode)
                    Debug.LogWarning($"Provider logout answered {(int)response.StatusCode}.");
            }
            catch (Exception e)
            {
                Debug.LogWarning($"Provider logout failed: {e.Message}");
            }
        }

        /// <summary>Null when the provider refuses or cannot be reached.</summary>
        private async Task<AuthSession> RequestTokensAsync(params (string Name, string Value)[] fields)
        {
            try
            {
                // A later field with the same name overwrites an earlier one.
                var form = new Dictionary<string, string>();
                foreach (var (name, value) in fields)
                    form[name] = value;

                using var content = new FormUrlEncodedContent(form);
                using var response = await Http.PostAsync(Endpoint("token"), content);
                var body = await response.Content.ReadAsStringAsync();
                // The body is read before the status check, so a refusal can be logged with the
                // provider's answer.
                if (!response.IsSuccessStatusCode)
                {
                    Debug.LogWarning($"Token request refused ({(int)response.StatusCode}): {body}");
                    return null;
                }

                using var json = JsonDocument.Parse(body);
                var root = json.RootElement;
                // A missing access_token makes GetProperty throw, and the catch turns that into
                // null. A missing expires_in counts as 300 seconds. During the authorization_code
                // exchange State is SignedOut, so a missing id or refresh token stays null there.
                return new AuthSession
                {
                    AccessToken = root.GetProperty("access_token").GetString(),
                    // A refresh answer may omit the id token or refresh token; the old ones stay valid then.
                    IdentityToken = root.TryGetProperty("id_token", out var id) ? id.GetString() : (State as SignedIn)?.State.IdentityToken,
                    RefreshToken = root.TryGetProperty("refresh_token", out var refresh) ? refresh.GetString() : (State as SignedIn)?.State.RefreshToken,
                    ExpiresAt = DateTime.UtcNow.AddSeconds(root.TryGetProperty("expires_in", out var expires) ? expires.GetInt32() : 300),
                };
            }
            catch (Exception e)
            {
                // Any exception, whether from the network or from parsing, becomes a null session.
                Debug.LogWarning($"Token request failed: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Answers requests on the loopback listener until one reaches /callback, and returns its
        /// query parameters.
        /// </summary>
        private static async Task<Dictionary<string, string>> ReceiveRedirectAsync(TcpListener listener, CancellationToken cancellationToken)
        {
            // Requests that do not target /callback get a 404, and the loop waits for the next
            // connection. The token reaches only the write; a stopped listener ends the wait by
            // making AcceptTcpClientAsync throw.
            while (true)
            {
                using var client = await listener.AcceptTcpClientAsync();
                using var stream = client.GetStream();
                // leaveOpen is true, so the stream is closed by its own using rather than by the
                // reader.
                using var reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true);

                // "GET /callback?code=...&state=... HTTP/1.1", then headers up to a blank line.
                var requestLine = await reader.ReadLineAsync() ?? string.Empty;
                // Skips the headers; a null at end of stream also ends this loop.
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                {
                }

                // The target is the second space-separated token: for "GET
                // /callback?code=a&state=b HTTP/1.1" it is "/callback?code=a&state=b".
                var target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : string.Empty;
                var isCallback = target.StartsWith("/callback", StringComparison.Ordinal);
                var page = isCallback ? "<html><body>You can close this window and return to the game.</body></html>" : "Not found";
                // Content-Length counts the UTF-8 bytes of the page, and Connection: close matches
                // disposing the client after this one response.
                var response = $"HTTP/1.1 {(isCallback ? "200 OK" : "404 Not Found")}\r\nContent-Type: text/html; charset=utf-8\r\n" +
                               $"Content-Length: {Encoding.UTF8.GetByteCount(page)}\r\nConnection: close\r\n\r\n{page}";
                var bytes = Encoding.UTF8.GetBytes(response);
                await stream.WriteAsync(bytes, 0, bytes.Length, cancellationToken);

                if (isCallback)
                    return ParseQuery(target);
            }
        }

        private static Dictionary<string, string> ParseQuery(string target)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            // Without a '?', IndexOf gives -1 and the whole target is split, so no state or code
            // key appears and the sign-in returns false.
            var at = target.IndexOf('?');
            foreach (var pair in target.Substring(at + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                // Splits on the first '=' only, so an '=' inside a value is kept. A pair with no
                // '=' maps to an empty string, and a later duplicate key overwrites an earlier
                // one.
                result[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
            }
            return result;
        }

        private void SaveCache(AuthSession session)
        {
            // File.WriteAllText fails when the directory is missing, so it is created first;
            // CreateDirectory does nothing if it already exists.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(CachePath, JsonSerializer.Serialize(session));
        }

        private void DeleteCache()
        {
            if (File.Exists(CachePath))
                File.Delete(CachePath);
        }

        /// <summary>
        /// Builds a query string with names and values percent-encoded; a null value is written as
        /// empty.
        /// </summary>
        private static string Form(params (string Name, string Value)[] fields)
        {
            var builder = new StringBuilder();
            foreach (var (name, value) in fields)
            {
                if (builder.Length > 0) builder.Append('&');
                builder.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
            }
            return builder.ToString();
        }

        private static string RandomString()
        {
            var bytes = new byte[32];
            RandomNumberGenerator.Create().GetBytes(bytes);
            return Base64Url(bytes);
        }

        /// <summary>
        /// Standard Base64 made URL-safe: padding removed, '+' becomes '-' and '/' becomes '_'.
        /// </summary>
        private static string Base64Url(byte[] bytes) =>
            Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
