// Part of the local server stand-in: the games and lists it answers from, read from data/*.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Server
{
    public class Game
    {
        public int Id, Year, MinAge, Expands;
        public int[] Players, Playtime, Language, Recs;
        public double Rating, Weight;
        public string Name, Summary, Description;
        public string[] Alternate, Images;
        public Dictionary<string, string> Designers, Artists, Publishers, Categories, Mechanics, Types, Honors;
        public Comment[] Comments;
        public Video[] Videos;
        public Post[] Reddit;

        public IEnumerable<string> Names => new[] { Name }.Concat(Alternate ?? new string[0]);

        /// <summary>The name as in BGG links: "Catan: Seafarers" gives "catan-seafarers".</summary>
        public string Slug => Regex.Replace(Name.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
    }

    public class Comment
    {
        public string Username, Rating, Value;
    }

    public class Video
    {
        public string Title, Duration, Language, ExtVideoId;
    }

    public class Post
    {
        public string Title, Body, Url;
    }

    /// <summary>Orders of the lists (game ids): hot, best by rank, most played; and the page size of paged answers.</summary>
    public class Lists
    {
        public int PageSize;
        public int[] Hot, Best, Played;
    }

    public class Catalogue
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, IncludeFields = true };

        public string Directory;
        public List<Game> Games;
        public Lists Lists;

        public static Catalogue Load(string directory) => new Catalogue
        {
            Directory = directory,
            Games = Read<List<Game>>(directory, "games.json"),
            Lists = Read<Lists>(directory, "lists.json")
        };

        public static T Read<T>(string directory, string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(directory, file)), Options);

        public Game Find(int id) => Games.FirstOrDefault(g => g.Id == id);

        public Game Find(string name) => Games.FirstOrDefault(g => g.Names.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));

        /// <summary>The games of the id list that the catalogue holds, in list order.</summary>
        public IEnumerable<Game> InOrder(IEnumerable<int> ids) => ids.Select(Find).Where(g => g != null);

        /// <summary>Page n (from 1; below 1 counts as 1) of a list.</summary>
        public static IEnumerable<T> Page<T>(IEnumerable<T> items, int page, int size) => items.Skip((Math.Max(page, 1) - 1) * size).Take(size);
    }
}
