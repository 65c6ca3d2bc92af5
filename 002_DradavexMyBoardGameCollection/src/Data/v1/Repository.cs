/*
 * Reads each table of the old v1 database file through one SqlData instance, whose connection
 * opens in the constructor. The file path comes from the platform service, and the .migrated and
 * .empty paths are built from it. Each getter just awaits the matching SqlData query, and
 * CloseDatabase ends the instance's use.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.v1.Models;
using Dradavex.MyBoardGameCollection.Interfaces;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Data.v1
{
    public class Repository
    {
        /// <summary>
        /// Resolved once, on first use of Repository, through the Xamarin.Forms DependencyService,
        /// so the platform must have registered an IPlatformSpecific by then.
        /// </summary>
        public static string DatabaseLocation { get; } = DependencyService.Get<IPlatformSpecific>().GetDatabaseOldLocation();

        /// <summary>
        /// Appends a suffix to the same path, e.g. "games.db" gives "games.db.migrated" and
        /// "games.db.empty".
        /// </summary>
        public static string DatabaseLocationMigrated => DatabaseLocation + ".migrated";

        public static string DatabaseLocationEmpty => DatabaseLocation + ".empty";

        private SqlData SqlData { get; set; }

        public Repository()
        {
            SqlData = new SqlData(DatabaseLocation);
        }

        /// <summary>
        /// Drops the SqlData reference after closing, so any later getter call on this instance
        /// throws a NullReferenceException; create a new Repository to read again.
        /// </summary>
        public async Task CloseDatabase()
        {
            await SqlData.CloseConnection();
            SqlData = null;
        }

        public async Task<List<SqlData.Table>> GetTables()
        {
            return await SqlData.GetTables();
        }

        public async Task<List<BoardGame>> GetBoardGames()
        {
            return await SqlData.GetBoardGames();
        }

        public async Task<List<Collection>> GetCollections()
        {
            return await SqlData.GetCollections();
        }

        public async Task<List<Language>> GetLanguages()
        {
            return await SqlData.GetLanguages();
        }

        public async Task<List<Location>> GetLocations()
        {
            return await SqlData.GetLocations();
        }

        public async Task<List<Media>> GetMedias()
        {
            return await SqlData.GetMedias();
        }

        public async Task<List<Player>> GetPlayers()
        {
            return await SqlData.GetPlayers();
        }

        public async Task<List<PlaySession>> GetPlaySessions()
        {
            return await SqlData.GetPlaySessions();
        }

        public async Task<List<PlaySessionPlayer>> GetPlaySessionPlayers()
        {
            return await SqlData.GetPlaySessionPlayers();
        }

        public async Task<List<Tag>> GetTags()
        {
            return await SqlData.GetTags();
        }
    }
}
