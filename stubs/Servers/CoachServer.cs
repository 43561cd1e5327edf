// Stand-in for the AI coach server (BrivoNor.Sdk): chats, invoke and the active challenge; replies computed from the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    internal sealed class CoachServer
    {
        private sealed class Chat
        {
            public string User;
            public int? Level;
            public int Turns;
        }

        private sealed record Challenge(string Key, string Content, int? Level);

        private readonly Settings _settings;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Chat> _chats = new Dictionary<string, Chat>();
        private readonly Dictionary<string, Challenge> _challenges = new Dictionary<string, Challenge>();
        /// <summary>The language each user last spoke in; a new chat's intro uses it (Romanian before the first turn).</summary>
        private readonly Dictionary<string, string> _languages = new Dictionary<string, string>();

        public CoachServer(Settings settings) => _settings = settings;

        /// <summary>Routes under the coach's base path + /api; the bearer token's sub names the user.</summary>
        public void Map(RouteGroupBuilder api)
        {
            api.MapPost("/chats", async (HttpContext http) =>
            {
                var body = await http.Request.ReadObjectAsync(http.RequestAborted);
                if (body == null)
                {
                    return Invalid("body", "Input should be a valid dictionary");
                }

                int? level = body["level"] is JsonValue value && value.TryGetValue(out int l) ? l : null;
                string user = http.UserId();
                var chatId = Guid.NewGuid().ToString();
                string intro;
                lock (_lock)
                {
                    _chats[chatId] = new Chat { User = user, Level = level };
                    intro = Intro((string)http.Claims()["given_name"], level, _challenges.GetValueOrDefault(user),
                        _languages.GetValueOrDefault(user) ?? "ro");
                }
                return StandInServers.Json(new
                {
                    chat_id = chatId,
                    user_id = user,
                    level,
                    title = level == null ? "Chat" : $"Level {level}",
                    intro_message = intro,
                    checkpoint = 0,
                    created_at = DateTimeOffset.UtcNow,
                });
            });

            api.MapPost("/invoke", async (HttpContext http) =>
            {
                var body = await http.Request.ReadObjectAsync(http.RequestAborted);
                string prompt = Text(body?["user_prompt"]);
                string language = Text(body?["user_language"]) ?? "en";
                if (prompt == null)
                {
                    return Invalid("user_prompt", "Field required");
                }
                if (language != "ro" && language != "en")
                {
                    return Invalid("user_language", "Input should be 'ro' or 'en'");
                }

                Chat chat;
                int turn;
                lock (_lock)
                {
                    if (!_chats.TryGetValue(Text(body["chat_id"]) ?? "", out chat) || chat.User != http.UserId())
                    {
                        return StandInServers.Json(new { detail = "Chat not found" }, StatusCodes.Status404NotFound);
                    }
                    turn = ++chat.Turns;
                    _languages[chat.User] = language;
                }

                bool finished = turn >= _settings.CoachTurns;
                return StandInServers.Json(new
                {
                    agent_response = Reply(language, prompt, ResultLines(body["level_results"]), chat.Level, turn, finished),
                    level_finished = finished,
                });
            });

            api.MapPost("/challenge/set_active", async (HttpContext http) =>
            {
                var body = await http.Request.ReadObjectAsync(http.RequestAborted);
                string key = Text(body?["key"]);
                string content = Text(body?["content"]);
                if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(content))
                {
                    return Invalid(key == null ? "key" : "content", "Field required");
                }

                int? level = body["level"] is JsonValue value && value.TryGetValue(out int l) ? l : null;
                lock (_lock)
                {
                    _challenges[http.UserId()] = new Challenge(key, content, level);
                }
                return StandInServers.Json(new { key, content, level });
            });
        }

        private static string Intro(string name, int? level, Challenge challenge, string language)
        {
            bool ro = language == "ro";
            string text = ro ? $"Bună{(name == null ? "" : ", " + name)}! Sunt antrenorul tău" : $"Hello{(name == null ? "" : " " + name)}! I am your coach";
            text += level == null ? "." : ro ? $" pentru nivelul {level}." : $" for level {level}.";
            if (challenge != null)
            {
                text += ro ? $" Provocarea ta activă: {challenge.Content}" : $" Your active challenge: {challenge.Content}";
            }
            return text;
        }

        /// <summary>An echo of the turn: what the player wrote and what the level results hold.</summary>
        private string Reply(string language, string prompt, List<string> results, int? level, int turn, bool finished)
        {
            bool ro = language == "ro";
            string said = prompt.Trim().Length > 200 ? prompt.Trim().Substring(0, 200) + "…" : prompt.Trim();
            string text = ro ? $"Pasul {turn} din {_settings.CoachTurns}. Ai scris: „{said}”."
                : $"Turn {turn} of {_settings.CoachTurns}. You wrote: \"{said}\".";
            if (results.Count == 0)
            {
                text += ro ? " Nu am rezultatele nivelului." : " I have no level results.";
            }
            else
            {
                string levelName = level == null ? "" : " " + level;
                text += ro ? $" Rezultatele nivelului{levelName} ({results.Count}): {string.Join("; ", results)}."
                    : $" Your level{levelName} results ({results.Count}): {string.Join("; ", results)}.";
            }
            text += finished
                ? ro ? " Am terminat acest nivel. Bravo!" : " We are done with this level. Well done!"
                : ro ? " Spune-mi mai multe." : " Tell me more.";
            return text;
        }

        /// <summary>The level results' non-empty lines (a string), or "name: value" of each property (an object).</summary>
        private static List<string> ResultLines(JsonNode results) => results switch
        {
            JsonValue value when value.TryGetValue(out string text) =>
                text.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToList(),
            JsonObject properties => properties.Select(p => $"{p.Key}: {p.Value?.ToJsonString()}").ToList(),
            _ => new List<string>(),
        };

        private static string Text(JsonNode node) => node is JsonValue value && value.TryGetValue(out string text) ? text : null;

        /// <summary>A 422 in the HTTPValidationError shape.</summary>
        private static IResult Invalid(string field, string message) => StandInServers.Json(new
        {
            detail = new[] { new { loc = new[] { "body", field }, msg = message, type = "value_error" } },
        }, StatusCodes.Status422UnprocessableEntity);
    }
}
