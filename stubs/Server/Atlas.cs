// Part of the local server stand-in: reddit posts about a game (the app's BoardGameAtlas client), a JSON list of {title, body, url}.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class Atlas
    {
        public static void Map(WebApplication app, Catalogue catalogue)
        {
            app.MapGet("/api/reddit", (string name, int? page, int? limit) =>
                Results.Json(Catalogue.Page(catalogue.Find(name ?? "")?.Reddit ?? new Post[0], page ?? 1, limit ?? 50)
                    .Select(p => new { title = p.Title, body = p.Body, url = p.Url })));
        }
    }
}
