// Stand-in for the Keycloak sign-in server: authorization code with PKCE, token and refresh, registration, logout.
using System;
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;

namespace Servers
{
    /// <summary>HS256 JWTs: access ("Bearer"), identity ("ID") and refresh ("Refresh") tokens.</summary>
    internal sealed class Tokens
    {
        private readonly Settings _settings;

        public Tokens(Settings settings) => _settings = settings;

        public string Issuer { get; set; }

        public string Sign(JsonObject claims)
        {
            // Tokens are signed with HS256 and the shared SigningKey, and Read checks them with
            // the same key; Keycloak signs with an RS256 realm key by default and publishes its
            // public keys.
            string header = Base64Url.EncodeToString(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            string body = header + "." + Base64Url.EncodeToString(Encoding.UTF8.GetBytes(claims.ToJsonString()));
            return body + "." + Base64Url.EncodeToString(Hash(body));
        }

        /// <summary>The claims of a token this server signed, of the given type, from this issuer; null otherwise.
        /// An expired token reads only with allowExpired.</summary>
        public JsonObject Read(string token, string type, bool allowExpired = false)
        {
            try
            {
                var parts = token.Split('.');
                if (parts.Length != 3 || !CryptographicOperations.FixedTimeEquals(Hash(parts[0] + "." + parts[1]), Base64Url.DecodeFromChars(parts[2])))
                {
                    return null;
                }

                var claims = JsonNode.Parse(Base64Url.DecodeFromChars(parts[1])).AsObject();
                bool live = allowExpired || (long)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                return live && (string)claims["typ"] == type && (string)claims["iss"] == Issuer ? claims : null;
            }
            catch (Exception e) when (e is FormatException or JsonException or InvalidOperationException or NullReferenceException)
            {
                return null;
            }
        }

        private byte[] Hash(string text) => HMACSHA256.HashData(Encoding.UTF8.GetBytes(_settings.SigningKey), Encoding.ASCII.GetBytes(text));
    }

    internal sealed class SignInServer
    {
        private sealed record Grant(string ClientId, string RedirectUri, string Challenge, string Nonce, DateTimeOffset Expires);

        private readonly Settings _settings;
        private readonly Tokens _tokens;
        private readonly ConcurrentDictionary<string, Grant> _codes = new ConcurrentDictionary<string, Grant>();
        private readonly ConcurrentDictionary<string, bool> _endedSessions = new ConcurrentDictionary<string, bool>();

        public SignInServer(Settings settings, Tokens tokens)
        {
            _settings = settings;
            _tokens = tokens;
        }

        /// <summary>openid-connect: the Keycloak endpoint paths under the realm.</summary>
        public void Map(RouteGroupBuilder openIdConnect)
        {
            openIdConnect.MapGet("/auth", Authorize);
            openIdConnect.MapGet("/registrations", Authorize);
            openIdConnect.MapPost("/token", (Delegate)TokenAsync);
            openIdConnect.MapGet("/logout", (Delegate)LogoutAsync);
            openIdConnect.MapPost("/logout", (Delegate)LogoutAsync);
        }

        /// <summary>No login page: the settings' user signs in (or registers) at once, and the browser is sent back
        /// to the loopback redirect with a code, or with error=access_denied when the provider refuses.</summary>
        private IResult Authorize(HttpContext http)
        {
            var query = http.Request.Query;
            string redirectUri = query["redirect_uri"];
            string clientId = query["client_id"];
            // Any non-empty client_id is accepted here; Keycloak refuses a client that is not
            // registered in the realm.
            if (string.IsNullOrEmpty(clientId))
            {
                return Results.Text("Client not found.", statusCode: StatusCodes.Status400BadRequest);
            }
            // The redirect only has to be an absolute http loopback address; Keycloak instead
            // matches it against the redirect URIs registered for the client.
            if (!Uri.TryCreate(redirectUri, UriKind.Absolute, out var redirect) || redirect.Scheme != "http" || !redirect.IsLoopback)
            {
                return Results.Text("Invalid parameter: redirect_uri", statusCode: StatusCodes.Status400BadRequest);
            }

            var reply = new Dictionary<string, string> { ["state"] = query["state"], ["iss"] = _tokens.Issuer };
            if (query["response_type"] != "code")
            {
                reply["error"] = "unsupported_response_type";
            }
            else if (query["code_challenge_method"] != "S256" || string.IsNullOrEmpty(query["code_challenge"]))
            {
                // Every client must send an S256 code challenge here; Keycloak requires PKCE only
                // of clients configured to require it.
                reply["error"] = "invalid_request";
                reply["error_description"] = "Missing parameter: code_challenge_method";
            }
            else if (_settings.RefuseSignIn)
            {
                reply["error"] = "access_denied";
            }
            else
            {
                var code = Guid.NewGuid().ToString("N");
                _codes[code] = new Grant(clientId, redirectUri, query["code_challenge"], query["nonce"], DateTimeOffset.UtcNow.AddMinutes(1));
                reply["code"] = code;
            }

            return Results.Redirect(QueryHelpers.AddQueryString(redirectUri, reply));
        }

        private async Task<IResult> TokenAsync(HttpContext http)
        {
            if (!http.Request.HasFormContentType)
            {
                return Error("invalid_request", "Form body expected");
            }

            var form = await http.Request.ReadFormAsync(http.RequestAborted);
            string clientId = form["client_id"];
            switch ((string)form["grant_type"])
            {
                case "authorization_code":
                    if (!_codes.TryRemove((string)form["code"] ?? "", out var grant) || grant.Expires < DateTimeOffset.UtcNow || grant.ClientId != clientId)
                    {
                        return Error("invalid_grant", "Code not valid");
                    }
                    if (grant.RedirectUri != form["redirect_uri"])
                    {
                        return Error("invalid_grant", "Incorrect redirect_uri");
                    }
                    string verifier = form["code_verifier"];
                    if (string.IsNullOrEmpty(verifier) || Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) != grant.Challenge)
                    {
                        return Error("invalid_grant", "PKCE verification failed");
                    }
                    return Issue(UserClaims(), clientId, Guid.NewGuid().ToString(), grant.Nonce);

                case "refresh_token":
                    var refresh = _tokens.Read((string)form["refresh_token"] ?? "", "Refresh");
                    if (refresh == null || (string)refresh["azp"] != clientId || _endedSessions.ContainsKey((string)refresh["sid"]))
                    {
                        return Error("invalid_grant", "Invalid refresh token");
                    }
                    if (_settings.RefuseSignIn)
                    {
                        return Error("invalid_grant", "Account disabled");
                    }
                    var user = new JsonObject();
                    foreach (var name in new[] { "sub", "email", "name", "preferred_username", "given_name", "family_name" })
                    {
                        if (refresh[name] != null)
                        {
                            user[name] = refresh[name].DeepClone();
                        }
                    }
                    return Issue(user, clientId, (string)refresh["sid"], null);

                default:
                    return Error("unsupported_grant_type", "Unsupported grant_type");
            }
        }

        /// <summary>Ends the session named by refresh_token or id_token_hint; later refreshes of it fail.</summary>
        private async Task<IResult> LogoutAsync(HttpContext http)
        {
            var values = http.Request.HasFormContentType ? (IEnumerable<KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues>>)await http.Request.ReadFormAsync() : http.Request.Query;
            var parameters = new Dictionary<string, string>();
            foreach (var pair in values)
            {
                parameters[pair.Key] = pair.Value;
            }

            var session = (parameters.TryGetValue("refresh_token", out var refresh) ? _tokens.Read(refresh, "Refresh", true) : null)
                ?? (parameters.TryGetValue("id_token_hint", out var hint) ? _tokens.Read(hint, "ID", true) : null);
            if (session != null)
            {
                _endedSessions[(string)session["sid"]] = true;
            }

            if (parameters.TryGetValue("post_logout_redirect_uri", out var redirect))
            {
                return Results.Redirect(parameters.TryGetValue("state", out var state) ? QueryHelpers.AddQueryString(redirect, "state", state) : redirect);
            }
            return HttpMethods.IsGet(http.Request.Method) ? Results.Text("You are signed out.") : Results.NoContent();
        }

        /// <summary>The settings' user; the sub is derived from the e-mail, so it stays the same across runs.</summary>
        private JsonObject UserClaims()
        {
            var user = _settings.User;
            // Keycloak gives each user a random id when the account is created; here the sub is
            // the MD5 hash of the lower-cased e-mail, read as a Guid.
            var claims = new JsonObject
            {
                ["sub"] = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(user.Email.ToLowerInvariant()))).ToString(),
                ["email"] = user.Email,
                ["preferred_username"] = user.Email.ToLowerInvariant(),
            };
            var names = (user.Name ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length > 0)
            {
                claims["name"] = user.Name.Trim();
                claims["given_name"] = names[0];
            }
            if (names.Length > 1)
            {
                claims["family_name"] = names[1];
            }
            return claims;
        }

        private IResult Issue(JsonObject user, string clientId, string sessionId, string nonce)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string Token(string type, string audience, int seconds)
            {
                var claims = user.DeepClone().AsObject();
                claims["iss"] = _tokens.Issuer;
                claims["aud"] = audience;
                claims["azp"] = clientId;
                claims["typ"] = type;
                claims["sid"] = sessionId;
                claims["iat"] = now;
                claims["exp"] = now + seconds;
                if (type == "ID" && nonce != null)
                {
                    claims["nonce"] = nonce;
                }
                return _tokens.Sign(claims);
            }

            return StandInServers.Json(new
            {
                access_token = Token("Bearer", "account", _settings.AccessTokenSeconds),
                expires_in = _settings.AccessTokenSeconds,
                refresh_token = Token("Refresh", _tokens.Issuer, _settings.RefreshTokenSeconds),
                refresh_expires_in = _settings.RefreshTokenSeconds,
                id_token = Token("ID", clientId, _settings.AccessTokenSeconds),
                token_type = "Bearer",
                session_state = sessionId,
                scope = "openid email profile",
            });
        }

        private static IResult Error(string error, string description) =>
            StandInServers.Json(new { error, error_description = description }, StatusCodes.Status400BadRequest);
    }
}
