/*
 * Runs fixed read queries against a v1 SQLite file through sqlite-net's async connection and maps
 * the rows onto the v1 model classes. The connection lives in a static field, so every instance
 * shares it: constructing a second SqlData replaces it for all, and closing one closes it for all.
 * Each query names its columns, so any property left out keeps its default value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;
using Dradavex.MyBoardGameCollection.Data.v1.Models;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Data.v1
{
    public class SqlData : IDisposable
    {
        private static SQLiteAsyncConnection _dbConnection;

        private string DatabaseLocation { get; }

        public SqlData(string databaseLocation)
        {
            DatabaseLocation = databaseLocation;
            CreateAndOpenDb(DatabaseLocation);
        }

        /// <summary>
        /// Failures are logged and swallowed, so _dbConnection keeps its previous value, which may
        /// be null or a connection to another file.
        /// </summary>
        private void CreateAndOpenDb(string databaseLocation)
        {
            try
            {
                // The second argument makes sqlite-net store DateTime values as ticks, which is
                // why the board game query clamps negative values before they become DateTime.
                _dbConnection = new SQLiteAsyncConnection(databaseLocation, true);
            }
            catch (Exception ex)
            {
                Helper.LogDebug(ex);
            }
        }

        /// <summary>
        /// Dispose returns before the close finishes; the connection is disposed and the field
        /// cleared only in the continuation, once CloseAsync completes.
        /// </summary>
        public void Dispose()
        {
            _dbConnection.CloseAsync().ContinueWith(t =>
            {
                _dbConnection.GetConnection()?.Dispose();
                _dbConnection = null;
            });
        }

        public async Task CloseConnection()
        {
            // The pooled connection is taken before CloseAsync; after it, GetConnection would
            // open a new pooled one that a later instance on the same file finds closed.
            _dbConnection.GetConnection()?.Dispose();
            await _dbConnection.CloseAsync();
            _dbConnection = null;
        }

        public async Task<List<Table>> GetTables()
        {
            // Reads table names from sqlite_master; sqlite-net matches the lowercase name column
            // to Table.Name because its column matching ignores case.
            return await _dbConnection.QueryAsync<Table>("SELECT name FROM sqlite_master WHERE type='table';");
        }

        public async Task<List<BoardGame>> GetBoardGames()
        {
            // The three CASE expressions turn a negative tick count into 0, e.g. a stored -1 loads
            // as DateTime.MinValue, since a negative tick count cannot make a DateTime. There is
            // no ORDER BY, so SQLite decides the row order.
            return await _dbConnection.QueryAsync<BoardGame>(" SELECT Id, IsDigital, Barcode, CloudId, Name, Description, PublishedYear, AlternativeNamesAsString, AwardsAsString, DesignersAsString, ArtistsAsString, PublishersAsString, MechanicIdsAsString, CategoryIdsAsString, TagIdsAsString, LanguageId, ParentGameId, LanguageDependency, MinimumAge, ImageUrl, ImageUrlThumb, NumberOfPlayersMinimum, NumberOfPlayersMaximum, AveragePlayTimeInMinutesLow, AveragePlayTimeInMinutesHigh,  ScoreInPercent, Weight_x1000, ComplexityId, CollectionId, PurchasedPrice_x1000, PurchasedPriceCurrency, Notes, IsFavorite, CASE WHEN CreatedAt < 0 THEN 0 ELSE CreatedAt END AS 'CreatedAt', CASE WHEN UpdatedAt < 0 THEN 0 ELSE UpdatedAt END AS 'UpdatedAt',  CASE WHEN PurchasedOn < 0 THEN 0 ELSE PurchasedOn END AS 'PurchasedOn' FROM BoardGame ");
        }

        public async Task<List<Collection>> GetCollections()
        {
            return await _dbConnection.QueryAsync<Collection>("SELECT Id, Name, Description, ColorAsHex FROM Collection ORDER BY Name");
        }

        public async Task<List<Language>> GetLanguages()
        {
            return await _dbConnection.QueryAsync<Language>("SELECT Id, Name, TwoLetterCode FROM Language ORDER BY Name");
        }

        public async Task<List<Location>> GetLocations()
        {
            return await _dbConnection.QueryAsync<Location>("SELECT Id, Name, Notes FROM Location ORDER BY Name");
        }

        public async Task<List<Media>> GetMedias()
        {
            return await _dbConnection.QueryAsync<Media>("SELECT Id, Name, Type, UrlThumb, Url, IsCustom, BoardGameId FROM Media");
        }

        public async Task<List<Player>> GetPlayers()
        {
            return await _dbConnection.QueryAsync<Player>("SELECT Id, Name, Notes FROM Player ORDER BY Name");
        }

        public async Task<List<PlaySession>> GetPlaySessions()
        {
            return await _dbConnection.QueryAsync<PlaySession>("SELECT Id, Notes, PlayedOn, HasFinishedGame, TimePlayedInMinutes, PlayedGameTitle, PlayedGameId, LocationId, LocationName, NumberOfPlays FROM PlaySession ORDER BY PlayedOn DESC");
        }

        public async Task<List<PlaySessionPlayer>> GetPlaySessionPlayers()
        {
            // SQLite compares with BINARY collation by default, so in this descending order "anna"
            // comes before "Zoe", and "Zoe" before "Anna".
            return await _dbConnection.QueryAsync<PlaySessionPlayer>("SELECT Id, Score, HasWon, Notes, ColorName, PlayerId, PlayerName, PlaySessionId FROM PlaySessionPlayer ORDER BY PlayerName DESC");
        }

        public async Task<List<Tag>> GetTags()
        {
            return await _dbConnection.QueryAsync<Tag>("SELECT Id, Name, Description, TextColorAsHex, BackgroundColorAsHex FROM Tag ORDER BY Name");
        }

        /// <summary>
        /// Receives one table name per row from GetTables, and ToString returns that name so the
        /// object displays as it.
        /// </summary>
        public class Table
        {
            public string Name { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
