/*
 * Turns a scanned barcode into a game title through a barcode web API, reports new barcode and
 * title pairs back to that API, and normalizes product titles for searching. CleanUp lowercases
 * the title and strips a fixed list of publisher and edition words. It drops generic words only
 * when enough text remains, turns dashes and colons into spaces, and removes the first bracketed
 * part of each kind.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch.Objects;

namespace Dradavex.MyBoardGameCollection
{
    public static class BarcodeHelper
    {
        #region Private Fields

        /// <summary>
        /// Each entry is removed as a plain substring after lowercasing, so it also cuts text out
        /// of longer words, and each replacement works on the result of the one before it.
        /// </summary>
        private static string[] RemoveText = new string[] {
            "lello",
            "999games",
            "999 games",
            "white goblin games",
            "z- man games",
            "smart games",
            "asmodée", "asmodee",
            "deluxe edition",
            "identity games",
            "board game",
            "jeux en famille",
            "cocktail games",
            "hasbro",
            "expansion",
            "haba"
        };

        /// <summary>
        /// The order matters: "card game" is tried before "game", so the shorter word does not
        /// leave a stray "card" behind.
        /// </summary>
        private static string[] RemoveTextWhenTextLeft = new string[] {
            "card game",
            "game"
        };

        private static string[] ReplaceWithSpace = new string[] {
            "-", ":"
        };
        #endregion

        public static string CleanUp(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return null;
            }

            title = title.ToLowerInvariant();

            foreach (var text in RemoveText)
            {
                title = title.Replace(text, "");
            }

            foreach (var text in RemoveTextWhenTextLeft)
            {
                // The word is removed only if more than five characters would remain, counting
                // spaces. For "uno card game", dropping "card game" leaves "uno " (4 characters),
                // so that phrase stays, but dropping "game" leaves "uno card " (9 characters), so
                // the result is "uno card".
                if (title.Replace(text, "").Length > 5)
                {
                    title = title.Replace(text, "");
                }
            }

            foreach (var sep in ReplaceWithSpace)
            {
                title = title.Replace(sep, " ");
            }

            // Only the first pair of each bracket type is removed, so a second "(...)" stays in
            // the title.
            title = RemoveBetween(title, '(', ')');
            title = RemoveBetween(title, '[', ']');

            return title.Trim();
        }

        /// <summary>
        /// Removes everything from the first begin char through the first end char after it, both
        /// included, so "a (b) c" gives "a  c". If the end char is never found, the string is
        /// returned unchanged.
        /// </summary>
        public static string RemoveBetween(string s, char begin, char end)
        {
            int beginIndex = s.IndexOf(begin);
            if (beginIndex >= 0)
            {
                int endIndex = s.IndexOf(end, beginIndex + 1);
                if (endIndex > beginIndex)
                {
                    s = s.Remove(beginIndex, endIndex - beginIndex + 1);
                }
            }

            return s;
        }

        public static async Task<string> TranslateBarcode(string barcode)
        {
            // CallJsonApiAsync caches replies by URL, so looking up the same barcode again returns
            // the stored answer without a request. The barcode is inserted into the path without
            // escaping.
            var r = await Helper.CallJsonApiAsync<BarcodeResult>(
                $"{CloudService.CloudServiceSettings.CleverGamer}/api/barcode/{barcode}?type=boardgame");

            // Network errors, empty replies and failed parses all arrive here as null from
            // CallJsonApiAsync.
            if (r == null)
            {
                return null;
            }

            return r.game_name;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it; PostData catches and reports
        /// its own request errors. Null arguments are sent as empty strings.
        /// </summary>
        public static async void PostNewBarcode(string barcode, string gameTitle)
        {
            JObject jsonObject = new JObject
            {
                ["Barcode"] = barcode ?? "",
                ["Name"] = gameTitle ?? "",
                ["Type"] = "boardgame"
            };
            await Helper.PostData(CloudService.CloudServiceSettings.CleverGamer + "/api/barcode", jsonObject);
        }
    }
}
