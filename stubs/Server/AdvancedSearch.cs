// Part of the local server stand-in: BGG's advanced search (advsearch=1) over the catalogue: words, property/family ids and the ranges the app sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class AdvancedSearch
    {
        /// <summary>The catalogue games that meet every given condition, in the asked order (rank, title, else catalogue order).</summary>
        public static IEnumerable<Game> Filter(HttpRequest r, Catalogue c)
        {
            double? Num(string key) => double.TryParse(r.Query[key], NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : (double?)null;
            bool In(string key, double value, bool max) => !(Num(key) is double n) || (max ? value <= n : value >= n);
            var q = ((string)r.Query["q"] ?? "").Trim();
            var properties = r.Query["propertyids[]"].Where(p => p.Length > 0).ToList();
            var families = r.Query["familyids[]"].Where(p => p.Length > 0).ToList();
            var found = c.Games.Where(g => (q.Length == 0 || g.Names.Any(n => n.Contains(q, StringComparison.OrdinalIgnoreCase)))
                && properties.All(p => (g.Mechanics?.ContainsKey(p) ?? false) || (g.Categories?.ContainsKey(p) ?? false))
                && families.All(p => g.Types?.ContainsKey(p) ?? false)
                && In("range[minage][max]", g.MinAge, true) && In("range[yearpublished][min]", g.Year, false) && In("range[yearpublished][max]", g.Year, true)
                && In("range[maxplayers][min]", g.Players[1], false) && In("range[minplayers][max]", g.Players[0], true)
                && In("range[leastplaytime][min]", g.Playtime[0], false) && In("range[playtime][max]", g.Playtime[1], true)
                && In("floatrange[avgweight][min]", g.Weight, false) && In("floatrange[avgweight][max]", g.Weight, true));
            switch ((string)r.Query["sort"])
            {
                case "rank":
                    return found.OrderBy(g => Array.IndexOf(c.Lists.Best, g.Id) is var i && i < 0 ? int.MaxValue : i);
                case "title":
                    return found.OrderBy(g => g.Name, StringComparer.OrdinalIgnoreCase);
                default:
                    return found;
            }
        }
    }
}
