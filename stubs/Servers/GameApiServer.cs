// Stand-in for the game API server (Rethink.Sdk): user state, active user group, collections push and list, per user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    internal sealed class GameApiServer
    {
        private sealed record Entry(long Id, DateTimeOffset CreatedAt, Guid GroupId, Guid SessionId, Guid? SubSessionId, string Json);

        private readonly object _lock = new object();
        private readonly Dictionary<string, int> _scores = new Dictionary<string, int>();
        private readonly Dictionary<(string User, string Collection), List<Entry>> _collections = new Dictionary<(string, string), List<Entry>>();
        private long _lastId;

        /// <summary>Routes under the API's base path; the bearer token's sub names the user.</summary>
        public void Map(RouteGroupBuilder api, Settings settings)
        {
            api.MapGet("/user/state", (HttpContext http) => State(http.UserId()));
            api.MapPost("/user/state", async (HttpContext http) =>
            {
                var body = await http.Request.ReadObjectAsync(http.RequestAborted);
                if (body?["GlobalScore"] is not JsonValue score || !score.TryGetValue(out int globalScore))
                {
                    return Problem("GlobalScore must be a number.");
                }

                lock (_lock)
                {
                    _scores[http.UserId()] = globalScore;
                }
                return State(http.UserId());
            });

            api.MapGet("/groups/active-user-group", () => StandInServers.Json(new
            {
                settings.Group.Id,
                Json = settings.Group.Settings.ToJsonString(),
                settings.Group.Name,
            }));

            // The body is the entry's own JSON; it is kept as sent, with the group the user is in now.
            api.MapPost("/collections/{name}/push", async (HttpContext http, string name) =>
            {
                string json = await new StreamReader(http.Request.Body).ReadToEndAsync(http.RequestAborted);
                if (!Guid.TryParse(http.Request.Query["SessionId"], out var sessionId))
                {
                    return Problem("SessionId is required.");
                }
                Guid? subSessionId = Guid.TryParse(http.Request.Query["SubSessionId"], out var sub) ? sub : null;
                try
                {
                    // A body sent as a JSON string holds the entry's JSON inside it.
                    var node = JsonNode.Parse(json);
                    node = node is JsonValue value && value.TryGetValue(out string inner) ? JsonNode.Parse(inner) : node;
                    json = node?.ToJsonString() ?? throw new JsonException();
                }
                catch (JsonException)
                {
                    return Problem("The body must be JSON.");
                }

                Entry entry;
                lock (_lock)
                {
                    entry = new Entry(++_lastId, DateTimeOffset.UtcNow, settings.Group.Id, sessionId, subSessionId, json);
                    var key = (http.UserId(), name);
                    if (!_collections.TryGetValue(key, out var entries))
                    {
                        _collections[key] = entries = new List<Entry>();
                    }
                    entries.Add(entry);
                }
                return StandInServers.Json(entry, StatusCodes.Status201Created);
            });

            // The user's entries of the collection, oldest first, grouped by the group they were pushed in.
            api.MapGet("/collections/{name}/list", (HttpContext http, string name) =>
            {
                var result = new JsonObject();
                lock (_lock)
                {
                    if (_collections.TryGetValue((http.UserId(), name), out var entries))
                    {
                        foreach (var group in entries.GroupBy(e => e.GroupId))
                        {
                            result[group.Key.ToString()] = new JsonArray(group.Select(e => JsonNode.Parse(e.Json)).ToArray());
                        }
                    }
                }
                return Results.Text(result.ToJsonString(), "application/json");
            });
        }

        private IResult State(string user)
        {
            lock (_lock)
            {
                return StandInServers.Json(new { GlobalScore = _scores.TryGetValue(user, out var score) ? score : (int?)null });
            }
        }

        private static IResult Problem(string detail) => Results.Problem(detail, statusCode: StatusCodes.Status400BadRequest);
    }
}
