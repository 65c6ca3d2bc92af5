/*
 * Holds ten lists of user records for a backup, each created empty on construction. HasAny reports
 * whether anything is stored, and ToString sums up the count of every list. Migrate builds
 * BoardgameLinks from each game's category, mechanic, type and tag id strings, but only when no
 * links are present yet. Players exists only so that data assigned under that name lands in
 * Persons.
 */
using System.Linq;
using System.Collections.Generic;

using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Helpers;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    /// <summary>
    /// Snapshot of all user data written to and read from a backup; a list missing from an older
    /// backup stays empty.
    /// </summary>
    public class BackupData
    {
        public List<Collection> Collections { get; set; } = new List<Collection>();
        public List<Language> Languages { get; set; } = new List<Language>();
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public List<Media> Medias { get; set; } = new List<Media>();
        public List<BoardGame> Boardgames { get; set; } = new List<BoardGame>();
        public List<BoardGameLink> BoardgameLinks { get; set; } = new List<BoardGameLink>();
        public List<Person> Persons { get; set; } = new List<Person>();
        public List<Location> Locations { get; set; } = new List<Location>();
        public List<PlaySession> PlaySessions { get; set; } = new List<PlaySession>();
        public List<PlaySessionPlayer> PlaySessionPlayers { get; set; } = new List<PlaySessionPlayer>();

        /// <summary>
        /// Reading this property always yields null. Assigning it replaces Persons, so records
        /// supplied as Players end up as persons.
        /// </summary>
        [System.Obsolete]
        public List<Person> Players
        {
            get { return null; }
            set
            {
                Persons = value;
            }
        }

        /// <summary>
        /// True as soon as any list has an entry.
        /// </summary>
        public bool HasAny()
        {
            // Checks stop at the first non-empty list, so the order of the checks does not change
            // the result.
            if (Boardgames.Any())
            {
                return true;
            }
            if (BoardgameLinks.Any())
            {
                return true;
            }
            if (Collections.Any())
            {
                return true;
            }
            if (Languages.Any())
            {
                return true;
            }
            if (Tags.Any())
            {
                return true;
            }
            if (Medias.Any())
            {
                return true;
            }
            if (Persons.Any())
            {
                return true;
            }
            if (Locations.Any())
            {
                return true;
            }
            if (PlaySessions.Any())
            {
                return true;
            }
            if (PlaySessionPlayers.Any())
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return $"Boardgames: {Boardgames.Count}. BoardgameLinks: {BoardgameLinks.Count}. Collections: {Collections.Count}. Languages: {Languages.Count}. Tags: {Tags.Count}. Medias: {Medias.Count}. " +
                $"Persons: {Persons.Count}. Locations: {Locations.Count}. PlaySessions: {PlaySessions.Count}. PlaySessionPlayers: {PlaySessionPlayers.Count}.";
        }

        public void Migrate()
        {
            // Existing links are taken as already migrated and the id strings are ignored; for
            // example, a backup with three links keeps exactly those three.
            if (BoardgameLinks != null && BoardgameLinks.Count > 0) //no need to migrate. Already done or backuped from newer app version.
            {
                return;
            }
            // A null or empty list is replaced by a fresh one before filling, so the helper calls
            // below always append to a live list.
            BoardgameLinks = new List<BoardGameLink>();
            foreach (var boardgame in Boardgames)
            {
                // Null game entries are skipped rather than passed to the helper.
                if (boardgame == null)
                {
                    continue;
                }
                // Each call receives the shared list, one link type, that type's id string and the
                // game's Id, so links of all four types for every game collect in the same list.
                MigrationHelper.ConvertToBoardGameLink(BoardgameLinks, Models.Enumerations.LinkTypes.Category, boardgame.CategoryIdsAsString, boardgame.Id);
                MigrationHelper.ConvertToBoardGameLink(BoardgameLinks, Models.Enumerations.LinkTypes.Mechanic, boardgame.MechanicIdsAsString, boardgame.Id);
                MigrationHelper.ConvertToBoardGameLink(BoardgameLinks, Models.Enumerations.LinkTypes.Type, boardgame.TypeIdsAsString, boardgame.Id);
                MigrationHelper.ConvertToBoardGameLink(BoardgameLinks, Models.Enumerations.LinkTypes.Tag, boardgame.TagIdsAsString, boardgame.Id);
            }
        }
    }
}
