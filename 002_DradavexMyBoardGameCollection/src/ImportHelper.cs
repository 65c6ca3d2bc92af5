/*
 * Imports a BoardGameGeek user's collection and logged plays into the local repository, then
 * starts a cloud sync. The entry point loads shared supporting data once and passes it first to
 * the game import and then to the play import. Both steps use it to detect earlier imports and to
 * find or create collections, tags, locations, games and people. Imported records are recognised
 * by marker text in their Notes, such as "bgg-boardgame-id: 123." for games and "bgg-play-id:" for
 * plays. onProgress receives a short label for each item as it is processed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Dotmim.Sync.Enumerations;
using Prism.Events;
using System.Diagnostics;
using Microsoft.AppCenter.Crashes;

namespace Dradavex.MyBoardGameCollection
{
    public static class ImportHelper
    {
        public static async Task SyncFromBoardGameGeek(string username, DataRepository dataRepository, IEventAggregator eventAggregator, System.Action<string> onProgress)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Loaded once so that both steps share the same lookups, including games added
                // during the game step.
                var supportingData = await dataRepository.GetSupportingDataForImportBoardGameGeek();

                await SyncGamesFromBoardGameGeek(username, dataRepository, supportingData, onProgress);
                await SyncPlaysFromBoardGameGeek(username, dataRepository, eventAggregator, supportingData, onProgress);

                // Reached only after both import steps finish without an exception escaping them.
                await CloudSyncManager.Sync(eventAggregator, SyncType.Normal, null, false);
            }
            catch (Exception e)
            {
                // Reports the failure with the username attached, then rethrows so the caller
                // still sees it. The finally block logs the elapsed time either way.
                Crashes.TrackError(e, new Dictionary<string, string> { { nameof(username), username } });
                throw;
            }
            finally
            {
                Helper.LogDebug($"Import took {stopWatch.ElapsedMilliseconds}ms.");
            }
        }

        static async Task SyncGamesFromBoardGameGeek(string username, DataRepository dataRepository, SupportingDataForImportBoardGameGeek supportingData, System.Action<string> onProgress)
        {
            List<CloudService.BoardGameGeek.Objects.UserGameResultObjects.UserGame> usergames =
                await BoardGameGeekHelper.GetUserGamesAsync(username, 1);
            if (usergames == null || !usergames.Any())
                return;

            // The marker includes the trailing period, so id 12 does not match a note that holds
            // id 123.
            List<CloudService.BoardGameGeek.Objects.UserGameResultObjects.UserGame> existingUsergames =
                usergames.Where(x => supportingData.IsAlreadyImported(x, $"bgg-boardgame-id: {x.CloudId}.")).ToList();
            List<CloudService.BoardGameGeek.Objects.UserGameResultObjects.UserGame> newUsergames =
                usergames.Where(x => !supportingData.IsAlreadyImported(x, $"bgg-boardgame-id: {x.CloudId}.")).ToList();

            foreach (var existingUsergame in existingUsergames)
            {
                var collection = await supportingData.GetOrCreateCollection(dataRepository, existingUsergame);
                var notes = CreateNote(existingUsergame);
                // Finds the stored game by the same marker that classified it as already imported.
                var item = supportingData.BoardGames.FirstOrDefault(x =>
                    (x.Notes ?? "").Contains($"bgg-boardgame-id: {existingUsergame.CloudId}."));

                onProgress?.Invoke(item.Name);

                // CreateNote stamps today's date, so notes written by an import on an earlier day
                // differ and the game is rewritten even when its collection is unchanged.
                if (item.CollectionId != collection.Id || !string.Equals(item.Notes, notes))
                {
                    // Reloads the full record by id and saves that, not the entry from the shared
                    // list.
                    BoardGame boardGame = await dataRepository.GetByIdAsync<BoardGame>(item.Id);
                    boardGame.CollectionId = collection.Id;
                    boardGame.Notes = notes;
                    await dataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardGame);

                    Helper.LogDebug($"Game Import Updated. Game: {existingUsergame.Name}.");
                }
                else
                {
                    Helper.LogDebug($"Game Import NOT Updated. Game: {existingUsergame.Name}.");
                }
            }

            var svc = new BoardGameGeekCloudService();
            List<Expansion> expansions = new List<Expansion>();

            // New games are requested in batches of at most 25 ids. For example, 60 new games give
            // the ranges 0–24, 25–49 and 50–59.
            var maxCount = 25;
            var index = 0;
            while (index < newUsergames.Count)
            {
                // An exception outside the per-game try below, such as from the detail requests,
                // the image lookup or the id matching, is logged and abandons the rest of this
                // batch. index still advances, so later batches still run.
                try
                {
                    var rangeNewUsergames = newUsergames.GetRange(index, Math.Min(maxCount, newUsergames.Count - index));
                    var ids = rangeNewUsergames.Select(x => x.CloudId).ToList();
                    var detailItems = await svc.GetDetailForIdsAsync(ids);
                    var detailOldItems = await svc.GetDetailOldAsync(ids);


                    for (var rangeIndex = 0; rangeIndex < detailItems.Count; rangeIndex++)
                    {
                        var detailItem = detailItems[rangeIndex];
                        // Each detail record is paired with its old-format record and its user
                        // entry by id, not by position in the responses.
                        var detailOldItem = detailOldItems.FirstOrDefault(x => x.Objectid == detailItem.Id);

                        var images = await BoardGameGeekHelper.GetImages(int.Parse(detailItem.Id));
                        var newUsergame = rangeNewUsergames.First(x => x.CloudId == detailItem.Id);
                        try
                        {
                            onProgress?.Invoke(newUsergame.Name);

                            var collection = await supportingData.GetOrCreateCollection(dataRepository, newUsergame);
                            var tag = await supportingData.GetOrCreateTag(dataRepository, newUsergame);
                            // Builds the board game from the API detail, old detail and images,
                            // then overrides its collection and notes with import-specific values.
                            var item = await (await ViewModels.BoardGameDetail.BoardGameForDetail.FromApi(detailItem,
                                detailOldItem, images, dataRepository)).ConvertCloudObjectsToBoardGame(dataRepository);
                            item.CollectionId = collection.Id;
                            item.Notes = CreateNote(newUsergame);
                            if (tag != null)
                                item.LinkItems.Add(new BoardGameLink() { LinkType = Models.Enumerations.LinkTypes.Tag, LinkId = tag.Id });

                            await dataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(item);
                            // Keeps the shared in-memory list in step with the repository for the
                            // rest of this import.
                            supportingData.BoardGames.Add(item);
                            var expansion =
                                detailOldItem.Boardgameexpansion?.FirstOrDefault(x =>
                                    string.Equals(x.Inbound, "true", StringComparison.OrdinalIgnoreCase));
                            if (expansion != null)
                            {
                                expansions.Add(new Expansion() { Id = item.Id, ParentCloudId = expansion.Objectid, ParentName = expansion.Text });
                            }

                            Helper.LogDebug($"Game Import Added. Game: {newUsergame.Name}.");

                            await Task.Delay(50);
                        }
                        catch (Exception e)
                        {
                            // A failure for one game is logged, and the loop moves on to the next
                            // game in the batch.
                            Helper.LogDebug($"Error synchronizing boardgame (name: {newUsergame.Name}. id: {newUsergame.CloudId}): {e.Message}");
                        }
                    }
                }
                catch (Exception)
                {
                    Helper.LogDebug("Error synchronizing boardgames");
                }

                index += maxCount;
            }

            // Second pass: finds each recorded parent among the stored games by its BoardGameGeek
            // id and sets ParentGameId. Expansions whose parent is not in the repository stay
            // unlinked.
            foreach (var expansion in expansions)
            {
                if (!string.IsNullOrEmpty(expansion.Id) && expansion.ParentCloudId > 0)
                {
                    var parentGame = await dataRepository.GetFirstOrDefaultAsync<BoardGame>(
                        null, x => x.CloudId == expansion.ParentCloudId.ToString());
                    if (parentGame != null)
                    {
                        var item = await dataRepository.GetByIdAsync<BoardGame>(expansion.Id);
                        item.ParentGameId = parentGame.Id;
                        await dataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(item, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Links a newly imported game, with Id as its repository id, to its parent's BoardGameGeek
        /// id until the second pass resolves the link.
        /// </summary>
        private class Expansion
        {
            public string Id { get; internal set; }
            public int ParentCloudId { get; set; }
            public string ParentName { get; set; }
        }

        static async Task SyncPlaysFromBoardGameGeek(string username, DataRepository dataRepository, IEventAggregator eventAggregator, SupportingDataForImportBoardGameGeek supportingData,
            System.Action<string> onProgress)
        {
            List<CloudService.BoardGameGeek.Objects.UserPlayResultObjects.Play> plays =
                await BoardGameGeekHelper.GetUserPlaysAsync(username, 1);


            // A null result ends the play import; an empty list simply skips the loop.
            if (plays == null)
                return;

            foreach (CloudService.BoardGameGeek.Objects.UserPlayResultObjects.Play bggPlay in plays)
            {
                // Each play is imported in its own try, so a bad play is logged and the rest
                // continue. A play that fails after its session is saved keeps the session and any
                // players saved so far.
                try
                {
                    onProgress?.Invoke($"{bggPlay.Date}: {bggPlay.Item?.Name}");

                    if (supportingData.IsAlreadyImported(bggPlay))
                    {
                        continue;
                    }

                    var ps = new PlaySession();

                    var location = await supportingData.GetOrCreateLocation(dataRepository, bggPlay.Location);
                    ps.LocationId = location?.Id;
                    ps.LocationName = location?.Name;

                    var boardGame = await supportingData.GetOrCreateBoardGame(dataRepository, bggPlay.Item);
                    ps.PlayedGameId = boardGame?.Id;
                    ps.PlayedGameTitle = boardGame?.Name;

                    // Incomplete is compared as text, and only "0" marks the game as finished.
                    ps.HasFinishedGame = bggPlay.Incomplete == "0";
                    ps.Notes = bggPlay.Comments ?? "";
                    if (!string.IsNullOrEmpty(ps.Notes))
                        ps.Notes += "\n\n";
                    // Any comment is separated from the marker by a blank line, giving for example
                    // "Fun\n\nbgg-play-id: 42. bgg-imported-on: <short date>".
                    ps.Notes += $"bgg-play-id: {bggPlay.Id}. bgg-imported-on: {DateTime.Now.ToShortDateString()}";
                    // Falls back to 1 play when Quantity is missing or is not an integer.
                    if (int.TryParse(bggPlay.Quantity, out int numberOfPlays))
                    {
                        ps.NumberOfPlays = numberOfPlays;
                    }
                    else
                    {
                        ps.NumberOfPlays = 1;
                    }


                    // Accepts only the exact yyyy-MM-dd form; any other value is recorded as
                    // played today.
                    if (DateTime.TryParseExact(bggPlay.Date, "yyyy-MM-dd", null, DateTimeStyles.None, out var playedDate))
                    {
                        ps.PlayedOn = playedDate;
                    }
                    else
                    {
                        ps.PlayedOn = DateTime.Now.Date;
                    }

                    // A Length that does not parse as an integer gives 0 minutes.
                    if (int.TryParse(bggPlay.Length, out int playTime))
                    {
                        ps.TimePlayedInMinutes = playTime;
                    }
                    else
                    {
                        ps.TimePlayedInMinutes = 0;
                    }

                    // The session is saved before its players, so each player row can reference
                    // ps.Id.
                    await dataRepository.UpsertAsync<PlaySession, PlaySessionSavedEvent>(ps, true);

                    // A play with no players element produces no player rows.
                    foreach (CloudService.BoardGameGeek.Objects.UserPlayResultObjects.Player bggPlayer in bggPlay.Players?.Player ?? new List<CloudService.BoardGameGeek.Objects.UserPlayResultObjects.Player>())
                    {
                        var psp = new PlaySessionPlayer();
                        psp.PlaySessionId = ps.Id;
                        // Win is compared as text, so only "1" counts as a win.
                        psp.HasWon = bggPlayer.Win == "1";
                        psp.ColorName = bggPlayer.Color;

                        if (!string.IsNullOrEmpty(bggPlayer.Startposition))
                        {
                            psp.Notes = $"startposition: {bggPlayer.Startposition}";
                        }

                        var player = await supportingData.GetOrCreatePerson(dataRepository, bggPlayer);
                        psp.PlayerId = player?.Id;
                        psp.PlayerName = player?.Name;

                        psp.Score = bggPlayer.Score;
                        await dataRepository.UpsertAsync<PlaySessionPlayer, PlaySessionPlayerSavedEvent>(psp);
                    }
                    // Published once, after all players are saved, so subscribers see the session
                    // together with its players.
                    eventAggregator.GetEvent<PlaySessionSavedEvent>().Publish(ps);

                    Helper.LogDebug($"Play imported. Date: {bggPlay.Date}. Game: {bggPlay.Item?.Name}");
                }
                catch (Exception e)
                {
                    Helper.LogDebug($"Error synchronizing play (date: {bggPlay.Date}. boardgame: {bggPlay.Item?.Name}. id: {bggPlay.Id}): {e.Message}");
                }
            }
        }

        /// <summary>
        /// Builds the game note from the user's comment, a blank line if there was a comment, then
        /// the marker and today's short date. For example, comment "Great" and id 123 give
        /// "Great\n\nCreated automatically for import from BoardGameGeek.\nbgg-boardgame-id: 123.
        /// bgg-imported-on: &lt;date&gt;".
        /// </summary>
        private static string CreateNote(CloudService.BoardGameGeek.Objects.UserGameResultObjects.UserGame existingUsergame)
        {
            string notes = existingUsergame.Comment ?? "";
            if (!string.IsNullOrEmpty(notes))
                notes += "\n\n";
            notes += $"Created automatically for import from BoardGameGeek.\nbgg-boardgame-id: {existingUsergame.CloudId}. bgg-imported-on: {DateTime.Now.ToShortDateString()}";
            return notes;
        }
    }
}
