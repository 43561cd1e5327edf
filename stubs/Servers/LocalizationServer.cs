// Stand-in for the localization server (Localization.Sdk): a project's export, read from the data file.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    internal static class LocalizationServer
    {
        /// <summary>Routes under the localization base path + /api; no token needed. The data file maps a project id
        /// to its export, [{"Language":"ro","Entries":[{"Key":..,"Value":..}]}, ...], and is read on every request.</summary>
        public static void Map(RouteGroupBuilder api, Settings settings)
        {
            api.MapGet("/projects/{projectId}/export", (string projectId) =>
            {
                string path = Path.Combine(AppContext.BaseDirectory, settings.LocalizationFile);
                var projects = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject : null;
                return projects?[projectId] is JsonArray export
                    ? Results.Text(export.ToJsonString(), "application/json")
                    : Results.Problem($"Project '{projectId}' not found.", statusCode: StatusCodes.Status404NotFound, title: "Not Found");
            });
        }
    }
}
