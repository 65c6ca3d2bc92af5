/*
 * Keeps a newest-first list of past searches in memory and persists it as JSON in
 * Xamarin.Essentials Preferences. GetHistoryItems loads the list once and returns that same
 * instance afterwards. Push changes that instance in place and then saves it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection
{
    public class SearchHistory
    {
        private const string key = "search-history";
        private static int MaxHistory = Device.RuntimePlatform == "UWP" ? 20 : 100;

        private static List<HistoryItem> _historyItems = null;

        public static void Push(SearchOptions searchOption)
        {
            var search = HistoryItem.ConvertFrom(searchOption);
            var items = GetHistoryItems();
            items.Insert(0, search);

            // Trimming runs before duplicates are removed, so a full list that also drops a match
            // ends one entry short, for example 100 + 1 -> 100 -> 99.
            while (items.Count > MaxHistory)
                items.RemoveAt(items.Count - 1);

            // An older entry counts as a duplicate when its summary text matches ignoring case.
            // The loop runs backwards and stops at index 1, so removals do not shift items not yet
            // checked, and the new entry stays.
            var item0 = items[0].ToString();
            for (int i = items.Count - 1; i > 0; i--)
            {
                if (items[i].ToString().Equals(item0, StringComparison.OrdinalIgnoreCase))
                    items.RemoveAt(i);
            }

            // Null properties are left out of the saved JSON.
            var json = JsonConvert.SerializeObject(items.ToArray(), new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
            });

            Preferences.Set(key, json);
        }

        public static bool HasHistoryItems()
        {
            return GetHistoryItems().Count > 0;
        }

        public static List<HistoryItem> GetHistoryItems()
        {
            if (_historyItems != null)
                return _historyItems;

            var json = Preferences.Get(key, "");
            if (string.IsNullOrWhiteSpace(json))
                return (_historyItems = new List<HistoryItem>());

            try
            {
                // JSON that fails to parse, or parses to null, throws here and leaves an empty
                // history.
                _historyItems = new List<HistoryItem>(JsonConvert.DeserializeObject<HistoryItem[]>(json));
            }
            catch
            {
                _historyItems = new List<HistoryItem>();
            }

            return _historyItems;
        }
    }
}
