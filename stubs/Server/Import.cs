// Part of the local server stand-in: a BGG member's collection pages and plays (xmlapi2/plays), from data/users.json, as the app's import reads them.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public class User
    {
        public UserGame[] Games;
        public UserPlay[] Plays;
    }

    public class UserGame
    {
        public int Id;
        public string Name, Comment, Version;
        public string[] Status;
    }

    public class UserPlay
    {
        public int Id, Game, Quantity, Length;
        public string Date, Location, Comments;
        public bool Incomplete;
        public Dictionary<string, string>[] Players;
    }

    public static class Import
    {
        public static void Map(WebApplication app, Catalogue catalogue)
        {
            var users = Catalogue.Read<Dictionary<string, User>>(catalogue.Directory, "users.json");
            User Find(string name) => users.FirstOrDefault(u => string.Equals(u.Key, name, System.StringComparison.OrdinalIgnoreCase)).Value ?? new User();
            app.MapGet("/collection/user/{name}", (string name, int? pageID) =>
            {
                var page = pageID ?? 1;
                var games = Find(name).Games ?? new UserGame[0];
                var rows = Catalogue.Page(games, page, catalogue.Lists.PageSize).Select((g, i) => $"<tr><td class=\"collection_objectname\"><a href=\"/boardgame/{g.Id}/x\">"
                    + WebUtility.HtmlEncode(g.Name ?? catalogue.Find(g.Id)?.Name) + "</a></td>"
                    + $"<td class=\"collection_status\"><div id=\"results_status_{i}\">" + string.Concat((g.Status ?? new string[0]).Select(s => $"<div class=\"{s}\">{s}</div>")) + "</div></td>"
                    + $"<td class=\"collection_version\"><div id=\"results_version_{i}\"><div>{WebUtility.HtmlEncode(g.Version)}</div></div></td>"
                    + $"<td class=\"collection_comment\"><div id=\"results_comment_{i}\">{WebUtility.HtmlEncode(g.Comment)}</div></td></tr>");
                var next = games.Length > page * catalogue.Lists.PageSize ? $"<script>CE_SetPage( {page + 1} );</script>" : "";
                return Results.Content("<html><body><table id=\"collectionitems\"><tr><th>Title</th></tr>" + string.Concat(rows) + "</table>" + next + "</body></html>", "text/html; charset=utf-8");
            });
            // The plays element carries only a username here, while BGG's xmlapi2/plays answer
            // also sets userid, total and page on it, and nowinstats on each play.
            app.MapGet("/xmlapi2/plays", (string username, int? page) => Results.Content(new XElement("plays", new XAttribute("username", username ?? ""),
                Catalogue.Page(Find(username).Plays ?? new UserPlay[0], page ?? 1, 100).Select(p => new XElement("play", new XAttribute("id", p.Id), new XAttribute("date", p.Date),
                    new XAttribute("quantity", p.Quantity), new XAttribute("length", p.Length), new XAttribute("incomplete", p.Incomplete ? 1 : 0), new XAttribute("location", p.Location ?? ""),
                    new XElement("item", new XAttribute("name", catalogue.Find(p.Game)?.Name ?? ""), new XAttribute("objecttype", "thing"), new XAttribute("objectid", p.Game)),
                    p.Comments == null ? null : new XElement("comments", p.Comments),
                    new XElement("players", (p.Players ?? new Dictionary<string, string>[0]).Select(a => new XElement("player", a.Select(x => new XAttribute(x.Key, x.Value))))))))
                .ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8"));
        }
    }
}
