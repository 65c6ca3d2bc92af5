/*
 * Exports board game lists as CSV files into a "CSV" folder under the platform application folder,
 * then opens the system share sheet for the result. AskForFilename proposes a timestamped name
 * that the user can edit or cancel. StartExportForBoardGameList maps each game to a fixed set of
 * columns, and CreateCSV writes one line per record through AppendCSVRecord. Failures come back as
 * a message string, and null means success.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Helpers
{
    public static class CsvHelper
    {
        // https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings
        public static string GenerateFilename(string extra)
        {
            // A null or empty extra drops both the underscore and the suffix, which leaves only
            // the timestamp followed by _(my-board-game-collection).csv.
            return $"{DateTime.Now:yyyy-MM-dd_HHmmss}{((!string.IsNullOrEmpty(extra)) ? "_" : "")}{((!string.IsNullOrEmpty(extra)) ? Helper.CleanForFilename(extra) : "")}_(my-board-game-collection).csv";
        }

        public static string GetExportLocation()
        {
            // The IPlatformSpecific implementation is resolved on every call, so it must be
            // registered before any export.
            return Path.Combine(DependencyService.Get<IPlatformSpecific>().GetApplicationFolder(), "CSV");
        }

        public static void EnsureExportLocationExists()
        {
            var exportLocation = GetExportLocation();
            if (!Directory.Exists(exportLocation))
            {
                Directory.CreateDirectory(exportLocation);
            }
        }

        /// <summary>
        /// An existing file with the same name is overwritten, and no header row is written. The
        /// method returns the full path.
        /// </summary>
        public static async Task<string> CreateCSV<T>(IEnumerable<T> records, string filename, Func<T, string[]> toArray)
        {
            EnsureExportLocationExists();

            var filepath = Path.Combine(GetExportLocation(), filename);
            using (var sw = new StreamWriter(filepath, false))
            {
                foreach (var record in records)
                {
                    await AppendCSVRecord(toArray(record), sw);
                }
            }

            return filepath;
        }

        private static async Task AppendCSVRecord(string[] record, StreamWriter sw)
        {
            for (int i = 0; i < record.Length; i++)
            {
                var cleanString = CleanUp(record[i]);

                // Only the first field has no leading comma, so the fields a, b, c are written as
                // "a,b,c" followed by a line break.
                if (i == 0)
                {
                    await sw.WriteAsync(cleanString);
                    continue;
                }
                await sw.WriteAsync($",{cleanString}");
            }

            await sw.WriteLineAsync();
        }

        private static string CleanUp(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            // Commas are replaced rather than quoted, so "2,5" becomes "2.5" and every row keeps
            // its column count.
            value = value.Replace(',', '.');
            return value;
        }

        public static async Task<string> AskForFilename(IUserDialogs userDialogs, string filterString)
        {
            var result = await userDialogs.PromptAsync(new PromptConfig
            {
                Title = AppResources.Export,
                Text = GenerateFilename(filterString)

            });
            // Cancel yields null, while OK returns the edited text, which may be empty.
            return result.Ok ? result.Value : null;
        }

        public static async Task<string> StartExportForBoardGameList(IList<BoardGameForList> items, string filename, IProgressDialog progressDialog)
        {
            try
            {
                var filepath = await CreateCSV(items, filename, item =>
                {
                    // Only the text before the first comma of the player info is kept.
                    var split = (item.GetPlayerInfo() ?? "").Split(',');
                    var players = split.Length > 0 ? split[0] : "";
                    var minimumAge = item.MinimumAge > 0 ? item.MinimumAge + "+" : "";
                    // With no age set, a short plus-suffixed token such as "10+" counts as an age:
                    // it moves to the age column and players is cleared.
                    if (string.IsNullOrEmpty(minimumAge) && !string.IsNullOrEmpty(players) && players.Length <= 4 && players.Contains("+") && !players.Contains(" "))
                    {
                        minimumAge = players;
                        players = "";
                    }

                    return new[]
                    {
                        item.Name,
                        item.PublishedYear.ToString(),
                        item.Weight_x1000 > 0 ? $"{AppResources.ComplexityOf} {item.Weight_x1000 / 1000.0:0.00}" : "",
                        item.ScoreInPercentage > 0 ? $"{item.ScoreInPercentage}%" : "",
                        item.GetPlaytimeInfo(),
                        players,
                        minimumAge,
                        item.IsFavorite ? AppResources.IsFavorite : ""
                    };
                });
                // Sharing is only posted to the main thread, so this returns before the share
                // sheet appears.
                ShareFile(AppResources.Export, new ShareFile(filepath, "text/csv"));
                return null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Helper.LogDebug(ex);
                // The text is returned for the caller to show rather than thrown.
                return $"{"Export Failed"}: {ex.Message}";
            }
            finally
            {
                // Runs on success and failure alike, and a null dialog is skipped.
                progressDialog?.Hide();
            }
        }

        public static void ShareFile(string title, ShareFile shareFile)
        {
            // The lambda is not awaited here, so errors from sharing never reach the catch block
            // in StartExportForBoardGameList.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Share.RequestAsync(new ShareFileRequest
                {
                    Title = title,
                    File = shareFile
                });
            });
        }
    }
}
