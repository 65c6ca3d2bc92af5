/*
 * Moves user data from the legacy database file into the newer data store and lets that move be
 * redone. Two files drive the state: the legacy database at DatabaseLocation, and its renamed copy
 * at DatabaseLocationMigrated, whose existence marks the migration as done. Migration reads each
 * legacy table, maps the rows into a BackupData and restores that into DataRepository. It then
 * renames the legacy file to the migrated path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Data.v1;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Helpers
{
    public static class MigrationHelper
    {
        /// <summary>
        /// True only when no migrated copy exists yet and a legacy file is present. With neither
        /// file, or after a completed migration, there is nothing to do.
        /// </summary>
        public static bool NeedsMigrate()
        {
            var isMigrated = System.IO.File.Exists(Repository.DatabaseLocationMigrated);
            if (isMigrated) return false;
            var hasLegacyDatabase = System.IO.File.Exists(Repository.DatabaseLocation);
            if (!hasLegacyDatabase) return false;
            return true;
        }
        
        /// <summary>
        /// Returns true when the legacy database has no tables, after closing it and deleting its
        /// file. A failure during that cleanup is logged, and the method still returns true.
        /// </summary>
        public static async Task<bool> HasEmptyDatabase(Repository repository)
        {
            var tables = await repository.GetTables();
            // A null table list makes this comparison false, so the method then returns false and
            // deletes nothing.
            if (tables?.Count == 0)
            {
                try
                {
                    await repository.CloseDatabase();
                    if (System.IO.File.Exists(Repository.DatabaseLocation)) System.IO.File.Delete(Repository.DatabaseLocation);
                }
                catch(Exception ex)
                {
                    Crashes.TrackError(ex);
                    Helper.LogDebug(ex);
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Appends one link of the given type to boardgameLinks for each id parsed from idsString,
        /// and a null or empty string adds nothing. Each link gets a fresh id and local-time
        /// creation and update stamps.
        /// </summary>
        public static void ConvertToBoardGameLink(List<BoardGameLink> boardgameLinks, LinkTypes linkType, string idsString, string boardgameId)
        {
            if (string.IsNullOrEmpty(idsString)) return;
            var ids = Helper.ConvertFromString(idsString);
            foreach (var id in ids)
            {
                boardgameLinks.Add(new BoardGameLink
                {
                    Id = Helper.NewBase64(),
                    CreatedOn = DateTime.Now,
                    UpdatedOn = DateTime.Now,
                    BoardGameId = boardgameId,
                    LinkType = linkType,
                    LinkId = id
                });
            }
        }
        
        /// <summary>
        /// Returns null when there was nothing to migrate or the migration finished. Returns
        /// "ERROR: " plus the exception message when deleting or renaming a file fails. Exceptions
        /// from reading, restoring or closing are not caught here and reach the caller.
        /// </summary>
        public static async Task<string> EnsureMigratedToEFCoreDatabaseAsync(Repository repository, DataRepository dataRepository)
        {
            if (!NeedsMigrate()) return null;
            var tables = await repository.GetTables();
            // Same empty-database cleanup as HasEmptyDatabase, except that a failure here is
            // returned as an error string instead of being swallowed.
            if (tables?.Count == 0)
            {
                try
                {
                    await repository.CloseDatabase();
                    if (System.IO.File.Exists(Repository.DatabaseLocation)) System.IO.File.Delete(Repository.DatabaseLocation);
                }
                catch(Exception ex)
                {
                    Crashes.TrackError(ex);
                    Helper.LogDebug(ex);
                    return "ERROR: " + ex.Message;
                }
                return null;
            }
            var oldBoardGames = await repository.GetBoardGames();
            var boardgameLinks = new List<BoardGameLink>();
            // A game whose category string parses to two ids, and whose other three id strings are
            // empty, yields two Category links carrying that game's Id.
            foreach (var item in oldBoardGames)
            {
                ConvertToBoardGameLink(boardgameLinks, LinkTypes.Category, item.CategoryIdsAsString, item.Id);
                ConvertToBoardGameLink(boardgameLinks, LinkTypes.Mechanic, item.MechanicIdsAsString, item.Id);
                ConvertToBoardGameLink(boardgameLinks, LinkTypes.Type, item.TypeIdsAsString, item.Id);
                ConvertToBoardGameLink(boardgameLinks, LinkTypes.Tag, item.TagIdsAsString, item.Id);
            }
            var backup = new BackupData();
            backup.Collections = (await repository.GetCollections()).Select(x => new Collection
            {
                ColorAsHex = x.ColorAsHex,
                Description = x.Description,
                Id = x.Id,
                Name = x.Name
            }).ToList();
            backup.Languages = (await repository.GetLanguages()).Select(x => new Language
            {
                Id = x.Id,
                Name = x.Name,
                TwoLetterCode = x.TwoLetterCode
            }).ToList();
            backup.Tags = (await repository.GetTags()).Select(x => new Tag
            {
                BackgroundColorAsHex = x.BackgroundColorAsHex,
                Description = x.Description,
                Id = x.Id,
                Name = x.Name,
                TextColorAsHex = x.TextColorAsHex
            }).ToList();
            backup.Medias = (await repository.GetMedias()).Select(x => new Media
            {
                Id = x.Id,
                BoardGameId = x.BoardGameId,
                IsCustom = x.IsCustom,
                Name = x.Name,
                Type = x.Type,
                Url = x.Url,
                UrlThumb = x.UrlThumb
            }).ToList();
            backup.Boardgames = oldBoardGames.Select(x => new BoardGame
            {
                AlternativeNamesAsString = x.AlternativeNamesAsString,
                ArtistsAsString = x.ArtistsAsString,
                AveragePlayTimeInMinutesHigh = x.AveragePlayTimeInMinutesHigh,
                AveragePlayTimeInMinutesLow = x.AveragePlayTimeInMinutesLow,
                AwardsAsString = x.AwardsAsString,
                Barcode = x.Barcode,
                CloudId = x.CloudId,
                CollectionId = x.CollectionId,
                ComplexityId = x.ComplexityId,
                Description = x.Description,
                DesignersAsString = x.DesignersAsString,
                Id = x.Id,
                ImageUrl = x.ImageUrl,
                ImageUrlThumb = x.ImageUrlThumb,
                IsDigital = x.IsDigital,
                IsFavorite = x.IsFavorite,
                LanguageDependency = x.LanguageDependency,
                LanguageId = x.LanguageId,
                MinimumAge = x.MinimumAge,
                Name = x.Name,
                NameToSortOn = x.NameToSortOn,
                Notes = x.Notes,
                NumberOfPlayersMaximum = x.NumberOfPlayersMaximum,
                NumberOfPlayersMinimum = x.NumberOfPlayersMinimum,
                ParentGameId = x.ParentGameId,
                PublishedYear = x.PublishedYear,
                PublishersAsString = x.PublishersAsString,
                PurchasedOn = x.PurchasedOn,
                PurchasedPrice_x1000  = x.PurchasedPrice_x1000,
                PurchasedPriceCurrency = x.PurchasedPriceCurrency,
                ScoreInPercent  = x.ScoreInPercent,
                Weight_x1000 = x.Weight_x1000
            }).ToList();
            backup.BoardgameLinks = boardgameLinks;
            // Legacy players become Person rows with the same ids, so the PlayerId values copied
            // into PlaySessionPlayer below still match them.
            backup.Persons = (await repository.GetPlayers()).Select(x => new Person
            {
                Id = x.Id,
                Name = x.Name,
                Notes = x.Notes
            }).ToList();
            backup.Locations = (await repository.GetLocations()).Select(x => new Location
            {
                Id = x.Id,
                Name = x.Name,
                Notes = x.Notes
            }).ToList();
            backup.PlaySessions = (await repository.GetPlaySessions()).Select(x => new PlaySession
            {
                Id = x.Id,
                HasFinishedGame = x.HasFinishedGame,
                LocationId = x.LocationId,
                LocationName = x.LocationName,
                Notes = x.Notes,
                NumberOfPlays = x.NumberOfPlays,
                PlayedGameId = x.PlayedGameId,
                PlayedGameTitle = x.PlayedGameTitle,
                PlayedOn = x.PlayedOn,
                TimePlayedInMinutes = x.TimePlayedInMinutes
            }).ToList();
            backup.PlaySessionPlayers = (await repository.GetPlaySessionPlayers()).Select(x => new PlaySessionPlayer
            {
                ColorName = x.ColorName,
                HasWon  = x.HasWon,
                Id = x.Id,
                Notes = x.Notes,
                PlayerId  = x.PlayerId,
                PlayerName = x.PlayerName,
                PlaySessionId = x.PlaySessionId,
                Score = x.Score
            }).ToList();
            BackupRestoreHelper.Backup(backup, null);
            // The new store is filled before the legacy file is closed and renamed. If this step
            // fails, the legacy file stays where it was and NeedsMigrate is still true on the next
            // run.
            await dataRepository.RestoreBackupAsync(backup, true);
            // The legacy database has to be closed before its file can be moved.
            await repository.CloseDatabase();
            try
            {
                var newLocation = Repository.DatabaseLocationMigrated;
                // File.Move throws when the destination already exists, so a leftover migrated
                // file is removed first.
                if (System.IO.File.Exists(newLocation)) System.IO.File.Delete(newLocation);
                // The legacy file is renamed rather than deleted, and this kept copy is what
                // ReUpgradedDatabase later moves back to rerun the migration.
                System.IO.File.Move(Repository.DatabaseLocation, newLocation);
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                Helper.LogDebug(ex);
                return "ERROR: " + ex.Message;
            }
            return null;
        }
        
        /// <summary>
        /// Does nothing and returns null unless a migrated copy exists. Otherwise it purges user
        /// data from the new store, moves the migrated file back to the legacy path so NeedsMigrate
        /// becomes true again, and returns the result of a fresh migration.
        /// </summary>
        internal static async Task<string> ReUpgradedDatabase(DataRepository dataRepository)
        {
            var isMigrated = System.IO.File.Exists(Repository.DatabaseLocationMigrated);
            if (!isMigrated) return null;
            await dataRepository.PurgeUserDataAsync();
            var hasLegacyDatabase = System.IO.File.Exists(Repository.DatabaseLocation);
            // When both files exist, the legacy one is the empty file made at start, so the
            // migrated copy replaces it.
            if (hasLegacyDatabase) System.IO.File.Delete(Repository.DatabaseLocation);
            System.IO.File.Move(Repository.DatabaseLocationMigrated, Repository.DatabaseLocation);
            // No Repository is passed in, so a new one is created for the rerun. Exceptions from
            // the purge or the move above are not caught and reach the caller.
            return await EnsureMigratedToEFCoreDatabaseAsync(new Repository(), dataRepository);
        }
    }
}
