// Stand-in for the game's servers (sign-in, game API, AI coach, localization): settings, host and Main.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Servers
{
    /// <summary>What the servers do (servers.settings.json beside the program); read on every request, so tests may
    /// change it while the servers run.</summary>
    public sealed class Settings
    {
        /// <summary>The loopback port; 0 picks a free one.</summary>
        public int Port { get; set; }
        public string Realm { get; set; }
        /// <summary>The HS256 key of every token the sign-in server issues.</summary>
        public string SigningKey { get; set; }
        /// <summary>The user the sign-in server signs in (and registers).</summary>
        public SignInUser User { get; set; }
        /// <summary>The provider refuses: authorize and registration redirect with error=access_denied, refreshes fail.</summary>
        public bool RefuseSignIn { get; set; }
        public int AccessTokenSeconds { get; set; }
        public int RefreshTokenSeconds { get; set; }
        /// <summary>The group every user is in, with the settings JSON the game reads.</summary>
        public UserGroup Group { get; set; }
        /// <summary>The coach sets level_finished from this turn of a chat on.</summary>
        public int CoachTurns { get; set; }
        /// <summary>Project id -> export (TranslationManager's shape); relative to the program's folder.</summary>
        public string LocalizationFile { get; set; }

        public static Settings Load() =>
            JsonSerializer.Deserialize<Settings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "servers.settings.json")));
    }

    public sealed class SignInUser
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }

    public sealed class UserGroup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public JsonObject Settings { get; set; }
    }

    /// <summary>The running servers: one loopback port, a base path per service.</summary>
    public sealed class StandInServer : IDisposable, IAsyncDisposable
    {
        private readonly WebApplication _app;

        internal StandInServer(WebApplication app, Settings settings, string baseUrl)
        {
            _app = app;
            Settings = settings;
            BaseUrl = baseUrl;
        }

        public Settings Settings { get; }
        /// <summary>http://127.0.0.1:port</summary>
        public string BaseUrl { get; }
        /// <summary>The realm URL (BackendManager's AuthUrl).</summary>
        public string AuthUrl => $"{BaseUrl}/auth/realms/{Settings.Realm}";
        public string ApiUrl => BaseUrl + "/game";
        public string AiUrl => BaseUrl + "/coach";
        public string LocalizationUrl => BaseUrl + "/localization";

        public Task StopAsync() => _app.StopAsync();

        /// <summary>Until Ctrl+C or SIGTERM.</summary>
        internal Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        public void Dispose() => Task.Run(() => DisposeAsync().AsTask()).GetAwaiter().GetResult();
    }

    public static class StandInServers
    {
        /// <summary>Starts the four servers on 127.0.0.1:port with servers.settings.json, changed by configure.</summary>
        public static StandInServer Start(int port = 0, Action<Settings> configure = null)
        {
            var settings = Settings.Load();
            settings.Port = port;
            configure?.Invoke(settings);

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseKestrel(options => options.Listen(IPAddress.Loopback, settings.Port));
            var app = builder.Build();

            var tokens = new Tokens(settings);
            // The realm's public information, as Keycloak serves it; the game's connection check polls it.
            app.MapGet($"/auth/realms/{settings.Realm}", () => Results.Json(new { realm = settings.Realm }));
            new SignInServer(settings, tokens).Map(app.MapGroup($"/auth/realms/{settings.Realm}/protocol/openid-connect"));
            new GameApiServer().Map(RequireUser(app.MapGroup("/game"), tokens), settings);
            new CoachServer(settings).Map(RequireUser(app.MapGroup("/coach/api"), tokens));
            LocalizationServer.Map(app.MapGroup("/localization/api"), settings);

            Task.Run(() => app.StartAsync()).GetAwaiter().GetResult();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            var baseUrl = "http://127.0.0.1:" + new Uri(address).Port;
            tokens.Issuer = $"{baseUrl}/auth/realms/{settings.Realm}";
            return new StandInServer(app, settings, baseUrl);
        }

        public static async Task Main(string[] args)
        {
            await using var server = Start(Settings.Load().Port);
            Console.WriteLine($"Sign-in:      {server.AuthUrl}");
            Console.WriteLine($"Game API:     {server.ApiUrl}");
            Console.WriteLine($"AI coach:     {server.AiUrl}");
            Console.WriteLine($"Localization: {server.LocalizationUrl}");
            Console.WriteLine("Ctrl+C stops the servers.");
            await server.WaitForShutdownAsync();
        }

        /// <summary>The group's routes need a live access token of the sign-in server; its sub names the user.</summary>
        private static RouteGroupBuilder RequireUser(RouteGroupBuilder group, Tokens tokens)
        {
            group.AddEndpointFilter(async (context, next) =>
            {
                var http = context.HttpContext;
                string header = http.Request.Headers.Authorization;
                var claims = header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                    ? tokens.Read(header.Substring(7).Trim(), "Bearer")
                    : null;
                if (claims == null)
                {
                    return Results.Unauthorized();
                }

                http.Items["claims"] = claims;
                return await next(context);
            });
            return group;
        }

        internal static JsonObject Claims(this HttpContext http) => (JsonObject)http.Items["claims"];

        internal static string UserId(this HttpContext http) => (string)http.Claims()["sub"];

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        /// <summary>JSON with the property names as written (the SDKs' wire names), nulls left out.</summary>
        internal static IResult Json(object value, int status = 200) => Results.Json(value, JsonOptions, statusCode: status);

        /// <summary>The request body as a JSON object, or null when it is not one.</summary>
        internal static async Task<JsonObject> ReadObjectAsync(this HttpRequest request, CancellationToken cancellationToken)
        {
            try
            {
                return await JsonNode.ParseAsync(request.Body, cancellationToken: cancellationToken) as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
