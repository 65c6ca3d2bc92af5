// Part of the local server stand-in: the BoardGameGeek routes (XML API, geekdo JSON API, the search/browse/plays pages), in the formats the app's parsers read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class Bgg
    {
        static readonly string[] LanguageLevels =
        {
            "No necessary in-game text", "Some necessary text - easily memorized or small crib sheet", "Moderate in-game text - needs crib sheet or paste ups",
            "Extensive use of text - massive conversion needed to be playable", "Unplayable in another language"
        };

        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        static Catalogue _catalogue;

        public static void Map(WebApplication app, Catalogue catalogue)
        {
            _catalogue = catalogue;
            app.MapGet("/xmlapi2/thing", (HttpRequest r) => Xml(new XElement("items", Games(r.Query["id"]).Select(g => Thing(r, g)))));
            app.MapGet("/xmlapi/boardgame/{ids}", (string ids) => Xml(new XElement("boardgames", Games(ids).Select(Old))));
            app.MapGet("/xmlapi2/hot", (HttpRequest r) => Xml(new XElement("items", _catalogue.InOrder(_catalogue.Lists.Hot).Select((g, i) => new XElement("item",
                new XAttribute("id", g.Id), new XAttribute("rank", i + 1), Value("thumbnail", Pic(r, g.Id + "_t")), Value("name", g.Name), Value("yearpublished", g.Year))))));
            app.MapGet("/search/boardgame/page/{page:int}", (HttpRequest r, int page) =>
            {
                var q = ((string)r.Query["q"] ?? "").Trim();
                var found = r.Query["advsearch"] == "1" ? AdvancedSearch.Filter(r, _catalogue) : _catalogue.Games.Where(g => q.Length > 0 && g.Names.Any(n => n.Contains(q, StringComparison.OrdinalIgnoreCase)));
                return Rows(r, Catalogue.Page(found, page, _catalogue.Lists.PageSize));
            });
            app.MapGet("/browse/boardgame/page/{page:int}", (HttpRequest r, int page) => Rows(r, Catalogue.Page(_catalogue.InOrder(_catalogue.Lists.Best), page, _catalogue.Lists.PageSize)));
            // The start and end segments of the path are matched but never read, so any dates give
            // the same list of played games, where the real page lists the plays in that span.
            app.MapGet("/plays/thumbs/subtype/all/start/{from}/end/{until}/page/{page:int}", (HttpRequest r, int page) => Html("<table class=\"forum_table\"><tr>"
                + string.Concat(Catalogue.Page(_catalogue.InOrder(_catalogue.Lists.Played), page, _catalogue.Lists.PageSize).Select(g =>
                    $"<td><a href=\"{Href(g)}\"><img src=\"{Pic(r, g.Id + "_t")}\"/></a><div class=\"sf b\"><a href=\"{Href(g)}\">{Enc(g.Name)}</a></div></td>"))
                + "</tr></table>"));
            app.MapGet("/api/geekitem/recs", (HttpRequest r) => Results.Json(new
            {
                recs = _catalogue.InOrder(Games(r.Query["objectid"]).SelectMany(g => g.Recs ?? new int[0])).Select(g => new
                {
                    item = new { id = g.Id.ToString(), name = g.Name }, image = new { src = Pic(r, g.Id + "_t") }, description = g.Summary, yearpublished = g.Year.ToString()
                })
            }));
            app.MapGet("/api/images", (HttpRequest r) => Results.Json(new
            {
                images = Games(r.Query["objectid"]).SelectMany(g => (g.Images ?? new string[0]).Select((caption, i) => new
                {
                    caption, imageurl = Pic(r, $"{g.Id}_{i + 1}_t"), imageurl_lg = Pic(r, $"{g.Id}_{i + 1}")
                })).Take(Int(r, "showcount", 17))
            }));
            app.MapGet("/api/videos", (HttpRequest r) => Results.Json(new
            {
                videos = Catalogue.Page(Games(r.Query["objectid"]).SelectMany(g => g.Videos ?? new Video[0]), Int(r, "pageid", 1), Int(r, "showcount", 36)).Select(v => new
                {
                    title = v.Title, duration = v.Duration, language = v.Language, extvideoid = v.ExtVideoId,
                    images = new { square = Pic(r, "yt_" + v.ExtVideoId + "_sq"), thumb = Pic(r, "yt_" + v.ExtVideoId + "_t") }
                })
            }));
            // Every picture name gets the same fixed PNG, where the real site serves each game's
            // own image.
            app.MapGet("/pic/{name}", () => Results.Bytes(Png, "image/png"));
        }

        /// <summary>The catalogue games of a comma-separated id list, in request order; unknown ids are left out.</summary>
        static IEnumerable<Game> Games(string ids) => (ids ?? "").Split(',').Select(id => int.TryParse(id, out var n) ? _catalogue.Find(n) : null).Where(g => g != null);

        static int Int(HttpRequest r, string name, int fallback) => int.TryParse(r.Query[name], out var n) ? n : fallback;

        static string Pic(HttpRequest r, string name) => $"{r.Scheme}://{r.Host}/pic/{name}.png";

        static string Href(Game g) => $"/{(g.Expands > 0 ? "boardgameexpansion" : "boardgame")}/{g.Id}/{g.Slug}";

        static string Enc(string s) => WebUtility.HtmlEncode(s);

        static XElement Value(string name, object value) => new XElement(name, new XAttribute("value", value));

        static IResult Xml(XElement root) => Results.Content(root.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");

        static IResult Html(string body) => Results.Content("<html><body>" + body + "</body></html>", "text/html; charset=utf-8");

        /// <summary>xmlapi2/thing: the item, with statistics for stats=1 and one page of comments for comments=1 (page, pagesize).</summary>
        static XElement Thing(HttpRequest r, Game g)
        {
            var links = new[] { ("boardgamecategory", g.Categories), ("boardgamemechanic", g.Mechanics), ("boardgamedesigner", g.Designers), ("boardgameartist", g.Artists), ("boardgamepublisher", g.Publishers) }
                .SelectMany(t => (t.Item2 ?? new Dictionary<string, string>()).Select(l => new XElement("link", new XAttribute("type", t.Item1), new XAttribute("id", l.Key), new XAttribute("value", l.Value))));
            var item = new XElement("item", new XAttribute("type", g.Expands > 0 ? "boardgameexpansion" : "boardgame"), new XAttribute("id", g.Id),
                new XElement("thumbnail", Pic(r, g.Id + "_t")), new XElement("image", Pic(r, g.Id.ToString())),
                g.Names.Select((n, i) => new XElement("name", new XAttribute("type", i == 0 ? "primary" : "alternate"), new XAttribute("value", n))),
                new XElement("description", g.Description), Value("yearpublished", g.Year), Value("minplayers", g.Players[0]), Value("maxplayers", g.Players[1]),
                new XElement("poll", new XAttribute("name", "language_dependence"), new XAttribute("totalvotes", g.Language.Sum()), new XElement("results",
                    g.Language.Select((votes, i) => new XElement("result", new XAttribute("level", i + 1), new XAttribute("value", LanguageLevels[i]), new XAttribute("numvotes", votes))))),
                Value("playingtime", g.Playtime[1]), Value("minplaytime", g.Playtime[0]), Value("maxplaytime", g.Playtime[1]), Value("minage", g.MinAge), links);
            // Here usersrated is the game's comment count, and only three rating values are given.
            // The real statistics also carry bayesaverage, ranks and other counts, and there
            // usersrated counts ratings.
            if (r.Query["stats"] == "1")
                item.Add(new XElement("statistics", new XAttribute("page", 1), new XElement("ratings",
                    Value("usersrated", g.Comments?.Length ?? 0), Value("average", g.Rating), Value("averageweight", g.Weight))));
            if (r.Query["comments"] == "1")
            {
                var page = Math.Max(Int(r, "page", 1), 1);
                var comments = g.Comments ?? new Comment[0];
                item.Add(new XElement("comments", new XAttribute("page", page), new XAttribute("totalitems", comments.Length),
                    Catalogue.Page(comments, page, Int(r, "pagesize", 100)).Select(c => new XElement("comment",
                        new XAttribute("username", c.Username), new XAttribute("rating", c.Rating), new XAttribute("value", c.Value)))));
            }
            return item;
        }

        /// <summary>xmlapi/boardgame: description with &lt;br/&gt; line breaks, honours, subdomains and expansion links (inbound="true" to the game expanded).</summary>
        static XElement Old(Game g)
        {
            IEnumerable<XElement> Linked(string name, Dictionary<string, string> items) => (items ?? new Dictionary<string, string>()).Select(l => new XElement(name, new XAttribute("objectid", l.Key), l.Value));
            return new XElement("boardgame", new XAttribute("objectid", g.Id),
                new XElement("yearpublished", g.Year), new XElement("name", new XAttribute("primary", "true"), g.Name),
                new XElement("description", g.Description.Replace("\n", "<br/>")),
                _catalogue.Games.Where(e => e.Expands == g.Id).Select(e => new XElement("boardgameexpansion", new XAttribute("objectid", e.Id), e.Name)),
                g.Expands > 0 ? new XElement("boardgameexpansion", new XAttribute("objectid", g.Expands), new XAttribute("inbound", "true"), _catalogue.Find(g.Expands)?.Name) : null,
                Linked("boardgamehonor", g.Honors), Linked("boardgamesubdomain", g.Types));
        }

        /// <summary>Rows of the search and browse pages: rank, thumbnail, name link with year, and three rating cells (geek rating, average, voters).</summary>
        static IResult Rows(HttpRequest r, IEnumerable<Game> games) => Html("<table id=\"collectionitems\">" + string.Concat(games.Select(g =>
            $"<tr id=\"row_\"><td class=\"collection_rank\">{Array.IndexOf(_catalogue.Lists.Best, g.Id) + 1}</td>"
            + $"<td class=\"collection_thumbnail\"><a href=\"{Href(g)}\"><img src=\"{Pic(r, g.Id + "_t")}\"/></a></td>"
            + $"<td class=\"collection_objectname\"><div><a href=\"{Href(g)}\">{Enc(g.Name)}</a> <span class=\"smallerfont dull\">({g.Year})</span></div><p>{Enc(g.Summary)}</p></td>"
            + $"<td class=\"collection_bggrating\">{Math.Round(g.Rating * 0.9, 3).ToString(System.Globalization.CultureInfo.InvariantCulture)}</td>"
            + $"<td class=\"collection_bggrating\">{g.Rating.ToString(System.Globalization.CultureInfo.InvariantCulture)}</td>"
            + $"<td class=\"collection_bggrating\">{g.Comments?.Length ?? 0}</td></tr>")) + "</table>");
    }
}
