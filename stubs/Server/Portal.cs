// Part of the local server stand-in: the app's portal API (barcode lookup and contribution, image search) and the highlighted games of the content host, from data/barcodes.json and data/highlighted.json.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class Portal
    {
        public static void Map(WebApplication app, Catalogue catalogue)
        {
            var barcodes = new ConcurrentDictionary<string, string>(Catalogue.Read<Dictionary<string, string>>(catalogue.Directory, "barcodes.json"));
            app.MapGet("/api/barcode/{code}", (string code) => barcodes.TryGetValue(code, out var name)
                ? Results.Json(new { barcode = code, game_name = name, platform_name = "", igdb_id_platform = 0, igdb_id_game = 0, error = (object)null })
                : Results.Json(new { barcode = code, error = "not found" }, statusCode: 404));
            app.MapPost("/api/barcode", (JsonObject body) =>
            {
                var code = (string)body["Barcode"];
                var name = (string)body["Name"];
                if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(name))
                    return Results.BadRequest();
                barcodes[code] = name;
                return Results.Ok();
            });
            app.MapGet("/api/imagesearch", (HttpRequest r, string query, int? offset) =>
            {
                var words = (query ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var found = catalogue.Games.Where(g => words.Length > 0 && words.All(w => g.Names.Any(n => n.Contains(w, StringComparison.OrdinalIgnoreCase))))
                    .SelectMany(g => (g.Images ?? new string[0]).Select((caption, i) => new Dictionary<string, string>
                    {
                        ["url_thumb"] = Pic(r, $"{g.Id}_{i + 1}_t"), ["url"] = Pic(r, $"{g.Id}_{i + 1}"), ["name"] = g.Name + " - " + caption,
                        ["description"] = caption, ["content-size"] = "68 B"
                    })).ToList();
                var from = Math.Max(offset ?? 0, 0);
                var page = found.Skip(from).Take(20).ToList();
                return Results.Json(new { images = page, next_offset = from + page.Count });
            });
            app.MapGet("/highlights/highlighted.json", (HttpRequest r) =>
            {
                var items = JsonNode.Parse(File.ReadAllText(Path.Combine(catalogue.Directory, "highlighted.json"))).AsArray();
                foreach (var item in items)
                    foreach (var key in new[] { "ImageUrl", "ActionUrl" })
                        if (item[key] is JsonValue v && !((string)v).Contains("://"))
                            item[key] = $"{r.Scheme}://{r.Host}/{(string)v}";
                return Results.Content(items.ToJsonString(), "application/json");
            });
            app.MapMethods("/highlights/seen/{id}", new[] { "GET", "POST" }, () => Results.Ok());
        }

        static string Pic(HttpRequest r, string name) => $"{r.Scheme}://{r.Host}/pic/{name}.png";
    }
}
