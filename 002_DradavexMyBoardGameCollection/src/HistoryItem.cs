/*
 * Stores a snapshot of one board game search so it can be listed and run again later. ConvertFrom
 * copies a SearchOptions into new HistoryItem, Playtime and CloudItem objects, so later changes to
 * the source SearchOptions do not alter the stored entry. ToString builds a one-line summary of
 * the filters that are set and caches it, and Text exposes that same string. LoadInto goes the
 * other way: it writes each stored filter back into a SearchOptions and resets it to the first
 * page.
 */
using System.Linq;
using System.Text;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection
{
    public class HistoryItem
    {
        /// <summary>
        /// Mechanics, Categories and Types stay null when the source list is null; otherwise each
        /// element is copied by CloudId and Name. MinPlaytime and MaxPlaytime are read without a
        /// null check, so both must be set on the source.
        /// </summary>
        public static HistoryItem ConvertFrom(SearchOptions searchOptions)
        {
            return new HistoryItem()
            {
                Query = searchOptions.Query,
                MinPlayersAsString = searchOptions.MinPlayersAsString,
                MaxPlayersAsString = searchOptions.MaxPlayersAsString,
                MinWeightAsString = searchOptions.MinWeightAsString,
                MaxWeightAsString = searchOptions.MaxWeightAsString,
                MinAgeAsString = searchOptions.MinAgeAsString,
                PublishedYearAsString = searchOptions.PublishedYearAsString,
                MinPlaytime = new Playtime()
                {
                    Minutes = searchOptions.MinPlaytime.Minutes,
                    Name = searchOptions.MinPlaytime.Name
                },
                MaxPlaytime = new Playtime()
                {
                    Minutes = searchOptions.MaxPlaytime.Minutes,
                    Name = searchOptions.MaxPlaytime.Name
                },
                Mechanics = searchOptions.Mechanics == null ? null : searchOptions.Mechanics.Select(x => new CloudItem()
                {
                    CloudId = x.CloudId,
                    Name = x.Name
                }).ToArray(),
                Categories = searchOptions.Categories == null ? null : searchOptions.Categories.Select(x => new CloudItem()
                {
                    CloudId = x.CloudId,
                    Name = x.Name
                }).ToArray(),
                Types = searchOptions.Types == null ? null : searchOptions.Types.Select(x => new CloudItem()
                {
                    CloudId = x.CloudId,
                    Name = x.Name
                }).ToArray(),
            };
        }

        public string Query { get; set; }
        public CloudItem[] Mechanics { get; set; }
        public CloudItem[] Categories { get; set; }
        public CloudItem[] Types { get; set; }

        public string MinPlayersAsString { get; set; }
        public string MaxPlayersAsString { get; set; }
        public string MinWeightAsString { get; set; }
        public string MaxWeightAsString { get; set; }
        public string MinAgeAsString { get; set; }
        /// <summary>
        /// ToString shows only Name. Minutes is kept so that LoadInto can restore the numeric
        /// value.
        /// </summary>
        public Playtime MinPlaytime { get; set; }
        public Playtime MaxPlaytime { get; set; }
        public string PublishedYearAsString { get; set; }

        /// <summary>
        /// Delegates to ToString, so it returns the same cached summary.
        /// </summary>
        public string Text => ToString();

        /// <summary>
        /// Holds the first non-blank summary. Once it is set, later calls return it even if
        /// properties have changed since.
        /// </summary>
        private string _stringVersion;
        public override string ToString()
        {
            // An empty summary is never cached, so an item with no filters set is rebuilt, to the
            // same empty string, on every call.
            if (!string.IsNullOrWhiteSpace(_stringVersion))
                return _stringVersion;

            var sb = new StringBuilder();

            // Each filter that is set appends "label: value, ". List filters join their item names
            // with plain commas.
            if (!string.IsNullOrEmpty(Query))
                sb.Append($"name: {Query}, ");
            if (Mechanics?.Length > 0)
                sb.Append($"mechanics: {string.Join(",", Mechanics?.Select(x => x.Name))}, ");
            if (Categories?.Length > 0)
                sb.Append($"categories: {string.Join(",", Categories?.Select(x => x.Name))}, ");
            if (Types?.Length > 0)
                sb.Append($"types: {string.Join(",", Types?.Select(x => x.Name))}, ");
            if (!string.IsNullOrWhiteSpace(MinPlayersAsString))
                sb.Append($"min-players: {MinPlayersAsString}, ");
            if (!string.IsNullOrWhiteSpace(MaxPlayersAsString))
                sb.Append($"max-players: {MaxPlayersAsString}, ");
            if (!string.IsNullOrWhiteSpace(MinWeightAsString))
                sb.Append($"min-weight: {MinWeightAsString}, ");
            if (!string.IsNullOrWhiteSpace(MaxWeightAsString))
                sb.Append($"max-weight: {MaxWeightAsString}, ");
            if (!string.IsNullOrWhiteSpace(MinAgeAsString))
                sb.Append($"min-age: {MinAgeAsString}, ");
            if (!string.IsNullOrWhiteSpace(MinPlaytime?.Name))
                sb.Append($"min-playtime: {MinPlaytime?.Name}, ");
            if (!string.IsNullOrWhiteSpace(MaxPlaytime?.Name))
                sb.Append($"max-playtime: {MaxPlaytime?.Name}, ");
            if (!string.IsNullOrWhiteSpace(PublishedYearAsString))
                sb.Append($"published-year: {PublishedYearAsString}, ");

            // Example: Query "catan" and MinPlayersAsString "3" build "name: catan, min-players:
            // 3, ". Trim drops the final space, and the comma check then removes the trailing
            // comma, leaving "name: catan, min-players: 3".
            var result = sb.ToString().Trim();
            if (result.EndsWith(","))
                result = result.Substring(0, result.Length - 1);

            return _stringVersion = result;
        }

        /// <summary>
        /// Missing or empty lists become empty Category, GameType and Mechanic arrays, never null.
        /// The string filters are copied as they are, including nulls. MinPlaytime and MaxPlaytime
        /// must be non-null, or this throws.
        /// </summary>
        public void LoadInto(SearchOptions searchOptions)
        {
            // Running a stored search again always starts from page one.
            searchOptions.Page = 1;
            searchOptions.Query = Query;
            searchOptions.Categories = Categories == null || Categories.Length == 0 ? new Category[0] : Categories.Select(x => new Category()
            {
                Name = x.Name,
                CloudId = x.CloudId,
            }).ToArray();
            searchOptions.Types = Types == null || Types.Length == 0 ? new GameType[0] : Types.Select(x => new GameType()
            {
                Name = x.Name,
                CloudId = x.CloudId,
            }).ToArray();
            searchOptions.Mechanics = Mechanics == null || Mechanics.Length == 0 ? new Mechanic[0] : Mechanics.Select(x => new Mechanic()
            {
                Name = x.Name,
                CloudId = x.CloudId,
            }).ToArray();
            searchOptions.MinPlayersAsString = MinPlayersAsString;
            searchOptions.MaxPlayersAsString = MaxPlayersAsString;
            searchOptions.MinWeightAsString = MinWeightAsString;
            searchOptions.MaxWeightAsString = MaxWeightAsString;
            searchOptions.MinAgeAsString = MinAgeAsString;
            searchOptions.MinPlaytime = new SearchOptions.Playtime()
            {
                Minutes = MinPlaytime.Minutes,
                Name = MinPlaytime.Name
            };
            searchOptions.MaxPlaytime = new SearchOptions.Playtime()
            {
                Minutes = MaxPlaytime.Minutes,
                Name = MaxPlaytime.Name
            };
            searchOptions.PublishedYearAsString = PublishedYearAsString;
        }

        /// <summary>
        /// Stored copy of a playtime choice: a minute count plus the label shown for it.
        /// </summary>
        public class Playtime
        {
            public int Minutes { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Stored copy of one mechanic, category or type, keeping its CloudId and display Name.
        /// LoadInto turns each one back into the matching model type.
        /// </summary>
        public class CloudItem
        {
            public int CloudId { get; set; }
            public string Name { get; set; }
        }
    }
}
