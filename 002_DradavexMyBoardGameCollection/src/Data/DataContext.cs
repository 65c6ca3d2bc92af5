/*
 * Builds the app's Entity Framework Core context over a SQLite file and acts as a factory for
 * hand-written SQL. The constructor initializes the SQLite provider and applies migrations, so a
 * context is ready as soon as it exists. The four keyless sets describe result shapes, and the
 * many GetSqlBuilder methods return SqlBuilder objects holding SQL text plus positional parameters
 * for those shapes or for bulk updates and deletes. Multi-valued columns are flattened with
 * GROUP_CONCAT using '^o^' as the item separator, so readers of these queries must split on that
 * string.
 */
namespace Dradavex.MyBoardGameCollection.Data
{
    using Microsoft.EntityFrameworkCore;
    using Dradavex.MyBoardGameCollection.Data.Objects;
    using Dradavex.MyBoardGameCollection.Models.Enumerations;
    using Dradavex.MyBoardGameCollection.Models.Extended;
    using Dradavex.MyBoardGameCollection.Models.HelperModels;
    using Dradavex.MyBoardGameCollection.Models.System;
    using Dradavex.MyBoardGameCollection.Models.User;
    using Dradavex.MyBoardGameCollection.Objects;
    using Dradavex.MyBoardGameCollection.Extensions;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using System.Diagnostics;
    using SQLitePCL;
    using System.Linq;

    public class DataContext : DbContext
    {
        /// <summary>
        /// Path to the SQLite file, read by OnConfiguring; it must be set before anything touches
        /// Database, because Migrate in the constructor is what first triggers configuration.
        /// </summary>
        string DatabasePath;


        /// <summary>
        /// Lookup sets; GetSqlBuilderForPurgingAllUserData leaves their tables untouched.
        /// </summary>
        public DbSet<Category> Categories { get; set; }
        public DbSet<Complexity> Complexities { get; set; }
        public DbSet<LanguageDependency> LanguageDependencies { get; set; }
        public DbSet<Mechanic> Mechanics { get; set; }
        public DbSet<GameType> Types { get; set; }

        /// <summary>
        /// User-owned data; every table behind these sets is emptied by
        /// GetSqlBuilderForPurgingAllUserData.
        /// </summary>
        public DbSet<BoardGame> BoardGames { get; set; }
        public DbSet<BoardGameLink> BoardGameLinks { get; set; }
        public DbSet<Collection> Collections { get; set; }
        public DbSet<Models.User.Language> Languages { get; set; }
        public DbSet<Media> Media { get; set; }
        public DbSet<Tag> Tags { get; set; }
        public DbSet<Location> Locations { get; set; }
        public DbSet<Person> Persons { get; set; }
        public DbSet<PlaySessionPlayer> PlaySessionPlayers { get; set; }
        public DbSet<PlaySession> PlaySessions { get; set; }

        /// <summary>
        /// Marked keyless in OnModelCreating, so EF treats these as read-only result shapes for the
        /// SQL built below rather than tracked tables.
        /// </summary>
        public DbSet<BoardGameDetail> BoardGameDetail { get; set; }
        public DbSet<BoardGameBasic> BoardGameBasic { get; set; }
        public DbSet<BoardGameBasicWithCollectionColor> BoardGameBasicWithCollectionColor { get; set; }
        public DbSet<PlaySessionWithPlayers> PlaySessionWithPlayers { get; set; }

        /// <summary>
        /// Does all setup eagerly: registers the native SQLite provider, then migrates the schema,
        /// logging elapsed time after each phase.
        /// </summary>
        public DataContext(string databasePath)
        {
            Stopwatch s = Stopwatch.StartNew();
            // Assigned first because Database.Migrate below calls OnConfiguring, which builds the
            // connection string from this field.
            this.DatabasePath = databasePath;

            // Batteries_V2.Init registers the SQLitePCL native provider; it has to run before EF
            // opens its first connection.
            Batteries_V2.Init();
            Helper.LogDebug($"DataContext constr (Part1) took {s.ElapsedMilliseconds}ms.");

            // Applies any pending migrations, creating the file and schema if needed, on every
            // construction of the context.
            Database.Migrate();
            Helper.LogDebug($"DataContext constr took {s.ElapsedMilliseconds}ms.");
        }

        /// <summary>
        /// Builds a "Filename=&lt;path&gt;" connection string from the path passed to the
        /// constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseSqlite($"Filename={this.DatabasePath}");

        /// <summary>
        /// Only configures the result-shape types; the tables themselves come from the entity types
        /// and migrations.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            Stopwatch s = Stopwatch.StartNew();

            // HasNoKey lets EF materialize rows without an Id, which these joined and aggregated
            // projections do not guarantee to have.
            modelBuilder.Entity<BoardGameDetail>().HasNoKey();
            modelBuilder.Entity<BoardGameBasic>().HasNoKey();
            modelBuilder.Entity<BoardGameBasicWithCollectionColor>().HasNoKey();
            modelBuilder.Entity<PlaySessionWithPlayers>().HasNoKey();

            Helper.LogDebug($"OnModelCreating took {s.ElapsedMilliseconds}ms.");
        }



        /// <summary>
        /// Builds the list query for board games: a fixed column list plus flattened tags, then
        /// either a lookup by id or a WHERE built from the filter and an ORDER BY chosen by sortBy.
        /// </summary>
        public SqlBuilder GetSqlBuilderForBoardGamesForList(BoardGameFilter filter, SortBy sortBy, string id)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();
            sqlBuilder.Append("SELECT bg.Id, bg.IsDigital, bg.IsFavorite, bg.Name, bg.NameToSortOn, bg.PublishedYear, COALESCE(bg.ImageUrlThumb, bg.ImageUrl) 'ImageUrl', " +
                              "       bg.AveragePlayTimeInMinutesLow, bg.AveragePlayTimeInMinutesHigh, bg.NumberOfPlayersMinimum, bg.NumberOfPlayersMaximum, " +
                              "       bg.MinimumAge, bg.ScoreInPercent, bg.Weight_x1000, bg.ParentGameId, bg.Edition ");
            // Each tag becomes "name¨textColor¨backgroundColor", with missing colors as empty
            // strings, and tags are joined with '^o^', so a game with two tags yields two such
            // triples separated by '^o^'.
            sqlBuilder.Append($" ,(SELECT GROUP_CONCAT(ta.Name || '¨' || COALESCE(ta.TextColorAsHex, '') || '¨' || COALESCE(ta.BackgroundColorAsHex, ''), '^o^') FROM _bg_Tag ta WHERE ta.Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE BoardGameId = bg.Id AND LinkType = {(int)LinkTypes.Tag}) ORDER BY ta.Name) 'Tags' ");
            sqlBuilder.Append("FROM _bg_BoardGame bg");

            if (AppSettings.IndentExpansions == true)
            {
                // With the IndentExpansions setting on, each game's parent game row is joined in
                // as bg2.
                sqlBuilder.Append(" LEFT JOIN _bg_BoardGame bg2 ON bg.ParentGameId = bg2.Id");
            }

            // A non-empty id short-circuits the method: no collection, filter or sort clauses are
            // added, and the result has at most one row.
            if (!string.IsNullOrEmpty(id))
            {
                sqlBuilder.Append("WHERE bg.Id = ?", id);
                return sqlBuilder;
            }

            // A null collection or an Id of "?" selects games outside any collection: CollectionId
            // null, empty, or pointing to a collection row that no longer exists.
            if ((filter.Collection?.Id ?? "?") == "?")
            {
                sqlBuilder.Append("WHERE (bg.CollectionId NOT IN (SELECT Id FROM _bg_Collection) OR bg.CollectionId IS NULL OR bg.CollectionId = '') ");
            }
            else
            {
                sqlBuilder.Append("WHERE bg.CollectionId = ?", filter.Collection.Id);
            }

            sqlBuilder.AppendConditional(!string.IsNullOrEmpty(filter.Name), "AND bg.Name LIKE ?", filter.Name.ToLikeParameter());
            // Each numeric filter is applied only when its text parses as an int, so empty or
            // non-numeric input such as "abc" adds no condition.
            sqlBuilder.AppendConditional(int.TryParse(filter.ReleaseYear, out int releaseYear), "AND bg.PublishedYear = ?", releaseYear);
            // A game matches when its low playtime fits within the given minutes; with 60, a game
            // listed as 45–90 minutes is included.
            sqlBuilder.AppendConditional(int.TryParse(filter.PlaytimeInMinutes, out int playtimeInMinutes), "AND bg.AveragePlayTimeInMinutesLow <= ?", playtimeInMinutes);
            // Keeps games whose minimum age is at or below the given rating.
            sqlBuilder.AppendConditional(int.TryParse(filter.AgeRating, out int ageRating), "AND bg.MinimumAge <= ?", ageRating);
            // Exact mode keeps games whose minimum and maximum both equal the count; otherwise the
            // count must fall within the range, so 3 matches a 2–4 player game.
            if (int.TryParse(filter.NumberOfPlayers, out int numberOfPlayers))
            {
                sqlBuilder.AppendConditional(filter.UseNumberOfPlayersExact == true, "AND (bg.NumberOfPlayersMinimum = ? AND ? = bg.NumberOfPlayersMaximum)", numberOfPlayers);
                sqlBuilder.AppendConditional(filter.UseNumberOfPlayersExact == false, "AND (bg.NumberOfPlayersMinimum <= ? AND ? <= bg.NumberOfPlayersMaximum)", numberOfPlayers);
            }
            // IsFavorite and IsDigital are tri-state: null skips the condition, true or false
            // filters on that value.
            sqlBuilder.AppendConditional(filter.IsFavorite != null, "AND bg.IsFavorite = ?", filter.IsFavorite.GetValueOrDefault());
            sqlBuilder.AppendConditional(filter.HideExpansions, "AND (bg.ParentGameId IS NULL OR bg.ParentGameId = '')", null);
            sqlBuilder.AppendConditional(filter.OnlyLoaned, "AND (bg.LoanedByPersonId IS NOT NULL AND bg.LoanedByPersonId != '')", null);

            sqlBuilder.AppendConditional(filter.IsDigital != null, "AND bg.IsDigital = ?", filter.IsDigital.GetValueOrDefault());
            // IsCoop true keeps games linked to the cooperative-play mechanic, false keeps games
            // without that link, and null adds neither.
            sqlBuilder.AppendConditional(filter.IsCoop == true, $"AND bg.Id IN (SELECT BoardGameId FROM _bg_BoardGameLink WHERE LinkType = {(int)LinkTypes.Mechanic} AND LinkId = '{Mechanic.CooperativePlayId}')", null);
            sqlBuilder.AppendConditional(filter.IsCoop == false, $"AND bg.Id NOT IN (SELECT BoardGameId FROM _bg_BoardGameLink WHERE LinkType = {(int)LinkTypes.Mechanic} AND LinkId = '{Mechanic.CooperativePlayId}')", null);

            // Every selected tag adds its own IN clause, so a game must carry all selected tags;
            // choosing two tags keeps only games linked to both. Mechanics and categories below
            // follow the same rule.
            foreach (Tag tag in filter.Tags ?? new Tag[] { })
            {
                sqlBuilder.Append($"AND bg.Id IN (SELECT BoardGameId FROM _bg_BoardGameLink WHERE LinkType = {(int)LinkTypes.Tag} AND LinkId = ?)", tag.Id);
            }

            foreach (Mechanic mechanic in filter.Mechanics ?? new Mechanic[] { })
            {
                sqlBuilder.Append($"AND bg.Id IN (SELECT BoardGameId FROM _bg_BoardGameLink WHERE LinkType = {(int)LinkTypes.Mechanic} AND LinkId = ?)", mechanic.Id);
            }

            foreach (Category category in filter.Categories ?? new Category[] { })
            {
                sqlBuilder.Append($"AND bg.Id IN (SELECT BoardGameId FROM _bg_BoardGameLink WHERE LinkType = {(int)LinkTypes.Category} AND LinkId = ?)", category.Id);
            }

            // Weights are stored multiplied by 1000, so the entered whole number is scaled the
            // same way; a minimum of "2" becomes Weight_x1000 >= 2000.
            sqlBuilder.AppendConditional(int.TryParse(filter.MinWeightAsString, out int minWeight), "AND bg.Weight_x1000 >= ?", minWeight * 1000);
            sqlBuilder.AppendConditional(int.TryParse(filter.MaxWeightAsString, out int maxWeight), "AND bg.Weight_x1000 <= ?", maxWeight * 1000);

            // Shared tie-breaker: NameToSortOn when non-empty, otherwise Name with colons replaced
            // by spaces.
            string orderByClause = $"COALESCE(NULLIF(bg.NameToSortOn,''), replace(bg.Name, ':', ' ')) ASC";
            // A SortBy value not handled here adds no ORDER BY, leaving row order to SQLite.
            switch (sortBy)
            {
                case SortBy.Name_Asc:
                    sqlBuilder.Append("ORDER BY " + orderByClause);
                    break;
                case SortBy.Score_Desc:
                    sqlBuilder.Append("ORDER BY bg.ScoreInPercent DESC, " + orderByClause);
                    break;
                case SortBy.PurchasedOn_Desc:
                    sqlBuilder.Append("ORDER BY bg.PurchasedOn DESC, " + orderByClause);
                    break;
                case SortBy.Year_Desc:
                    sqlBuilder.Append("ORDER BY bg.PublishedYear DESC, " + orderByClause);
                    break;
                case SortBy.Complexity_Asc:
                    sqlBuilder.Append("ORDER BY bg.Weight_x1000 ASC, " + orderByClause);
                    break;
            }

            return sqlBuilder;
        }



        /// <summary>
        /// Builds the detail query for one game: all its columns plus resolved lookup texts,
        /// flattened link names, parent and expansion names, play counts and the borrower's name.
        /// </summary>
        public SqlBuilder GetSqlBuilderForBoardGameForDetail(string boardgameId)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            // Prefers the explicit complexity from c and falls back to c2, the complexity whose
            // weight range contains the game's weight.
            sqlBuilder.Append("SELECT COALESCE(c.Name, c2.Name) 'ComplexityText', l.Name 'LanguageText', ld.TextLong 'LanguageDependencyText',");
            sqlBuilder.Append($"(SELECT GROUP_CONCAT(Name, '^o^') FROM _bg_Category ca WHERE ca.Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE BoardGameId = bg.Id AND LinkType = {(int)LinkTypes.Category}) ORDER BY ca.Name) 'Categories',");
            sqlBuilder.Append($"(SELECT GROUP_CONCAT(Name, '^o^') FROM _bg_Mechanic me WHERE me.Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE BoardGameId = bg.Id AND LinkType = {(int)LinkTypes.Mechanic}) ORDER BY me.Name) 'Mechanics', ");
            sqlBuilder.Append($"(SELECT GROUP_CONCAT(Name, '^o^') FROM _bg_Type ty WHERE ty.Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE BoardGameId = bg.Id AND LinkType = {(int)LinkTypes.Type}) ORDER BY ty.Name) 'Types', ");
            sqlBuilder.Append($"(SELECT GROUP_CONCAT(Name, '^o^') FROM _bg_Tag ta WHERE ta.Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE BoardGameId = bg.Id AND LinkType = {(int)LinkTypes.Tag}) ORDER BY ta.Name) 'Tags',");
            // Expansions are the games whose ParentGameId points to this game, joined by '^o^'.
            sqlBuilder.Append("(SELECT GROUP_CONCAT(Name, '^o^') FROM _bg_BoardGame bgChild WHERE bgChild.ParentGameId = bg.Id) 'Expansions',");
            sqlBuilder.Append("bg2.Name 'ParentGameName',");
            // A session counts toward this game when it references its id or has a title equal to
            // its name.
            sqlBuilder.Append("(SELECT COUNT(*) FROM _bg_PlaySession ps WHERE ps.PlayedGameId = bg.id OR ps.PlayedGameTitle = bg.Name) 'PlayedCount',");
            sqlBuilder.Append("(SELECT max(ps.PlayedOn) FROM _bg_PlaySession ps WHERE ps.PlayedGameId = bg.id OR ps.PlayedGameTitle = bg.Name) 'LastPlayedOn',");
            sqlBuilder.Append("(SELECT Name FROM _bg_Person p WHERE p.Id = bg.LoanedByPersonId) 'LoanedByPersonName',");
            sqlBuilder.Append("bg.*");
            sqlBuilder.Append("FROM _bg_BoardGame bg");
            sqlBuilder.Append("  LEFT JOIN _bg_Complexity c ON bg.ComplexityId = c.Id");
            sqlBuilder.Append("  LEFT JOIN _bg_Language l ON bg.LanguageId = l.Id");
            // Language dependency is matched on DependencyLevel, not on an Id column.
            sqlBuilder.Append("  LEFT JOIN _bg_LanguageDependency ld ON bg.LanguageDependency = ld.DependencyLevel");
            // When no complexity is set explicitly, the complexity is derived from the weight
            // range. Min and Max are both inclusive. The COALESCE above prefers the explicit
            // complexity.
            sqlBuilder.Append("  LEFT JOIN _bg_Complexity c2 ON c2.Min_x1000 <= bg.Weight_x1000 AND bg.Weight_x1000 <= c2.Max_x1000");
            // bg2 is the parent game; its name becomes ParentGameName and stays null for base
            // games.
            sqlBuilder.Append("  LEFT JOIN _bg_BoardGame bg2 ON bg2.Id = bg.ParentGameId");
            sqlBuilder.Append("WHERE bg.id = ?", boardgameId);

            return sqlBuilder;
        }



        /// <summary>
        /// Stamps UpdatedOn with SQLite's current date in the table named by the attribute; with
        /// ids null every row of that table is stamped.
        /// </summary>
        public SqlBuilder GetSqlBuilderForSetUpdatedOnToNowByTableAndIds(TableAttribute tableAttribute, List<string> ids = null)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            // Each id is wrapped in single quotes with embedded quotes doubled, so O'Neil becomes
            // 'O''Neil', and the results are joined with commas.
            string stringifiedIds = string.Join(",", (ids ?? new List<string>()).Select(x => "'" + x?.Replace("'", "''") + "'"));

            sqlBuilder.Append($"UPDATE {tableAttribute.Name} SET UpdatedOn = DATE()");
            if (ids != null)
            {
                sqlBuilder.Append($" WHERE Id IN ({stringifiedIds})");
            }

            return sqlBuilder;
        }



        /// <summary>
        /// Lists collections with the number of games in each appended to the name, so a collection
        /// called Shelf holding 12 games reads "Shelf (12)".
        /// </summary>
        public SqlBuilder GetSqlBuilderForCollectionsWithBoardGameCountInName()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append(" SELECT Id, Description, Name || ' (' || (SELECT COUNT(*) FROM _bg_BoardGame b WHERE b.CollectionId = c.Id) || ')' AS 'Name'");
            sqlBuilder.Append(" FROM _bg_Collection c");
            sqlBuilder.Append(" ORDER BY Name");

            return sqlBuilder;
        }

        /// <summary>
        /// LEFT JOIN keeps games without a matching collection; their CollectionName is null.
        /// </summary>
        public SqlBuilder GetSqlBuilderForBoardGameNamesWithCollectionName()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append(" SELECT b.Id, b.Name AS 'BoardGameName', c.Name AS 'CollectionName', b.CollectionId");
            sqlBuilder.Append(" FROM _bg_BoardGame b");
            sqlBuilder.Append("     LEFT JOIN _bg_Collection c ON b.CollectionId = c.Id");
            sqlBuilder.Append(" ORDER BY b.Name, c.Name");

            return sqlBuilder;
        }

        /// <summary>
        /// Returns only collections referenced by at least one game's CollectionId.
        /// </summary>
        public SqlBuilder GetSqlBuilderForCollectionsWithBoardGames()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append(" SELECT *");
            sqlBuilder.Append(" FROM _bg_Collection");
            sqlBuilder.Append(" WHERE Id IN (SELECT CollectionId FROM _bg_BoardGame)");
            sqlBuilder.Append(" ORDER BY Name");

            return sqlBuilder;
        }



        /// <summary>
        /// INNER JOIN drops games whose collection is missing; the remaining ones carry their
        /// collection's color as BackgroundColorAsHex.
        /// </summary>
        public SqlBuilder GetSqlBuilderForBoardGameBasicColor()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("SELECT bg.Id, bg.CreatedOn, bg.UpdatedOn, bg.Name, bg.PublishedYear, bg.CloudId, c.ColorAsHex 'BackgroundColorAsHex'");
            sqlBuilder.Append("FROM _bg_BoardGame bg");
            sqlBuilder.Append("  INNER JOIN _bg_Collection c ON bg.CollectionId = c.Id");

            return sqlBuilder;
        }

        /// <summary>
        /// Lists play sessions newest first, each with player names sorted and joined by ", "; a
        /// non-empty id narrows the result to that session.
        /// </summary>
        public SqlBuilder GetSqlBuilderForPlaySessionWithPlayers(string playsessionId = null)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("SELECT Id, Notes, PlayedOn, HasFinishedGame, TimePlayedInMinutes, PlayedGameTitle, PlayedGameId, LocationId, LocationName, NumberOfPlays, " +
                              "       (SELECT GROUP_CONCAT(PlayerName, ', ') FROM _bg_PlaySessionPlayer WHERE PlaySessionId = ps.Id ORDER BY PlayerName) 'PlayersAsString'");
            sqlBuilder.Append("FROM _bg_PlaySession ps");

            if (!string.IsNullOrEmpty(playsessionId))
            {
                sqlBuilder.Append("WHERE ps.Id = ?", playsessionId);
            }

            sqlBuilder.Append("ORDER BY PlayedOn DESC");

            return sqlBuilder;
        }


        /// <summary>
        /// Produces a single row of play statistics; the three top-five lists are formatted "Title
        /// (count)" and joined by '^o^'.
        /// </summary>
        internal SqlBuilder GetSqlBuilderForStatistics()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("SELECT(SELECT COUNT(DISTINCT(PlayedGameTitle)) FROM _bg_PlaySession) 'UniqueGamesPlayed', ");
            // A session with NumberOfPlays 3 counts three times.
            sqlBuilder.Append("      (SELECT SUM(COALESCE(NumberOfPlays, 1)) FROM _bg_PlaySession) 'GamesPlayed', ");
            sqlBuilder.Append("      (SELECT SUM(TimePlayedInMinutes) FROM _bg_PlaySession) 'TimePlayedInMin', ");
            sqlBuilder.Append("      (SELECT GROUP_CONCAT(Title, '^o^')");
            sqlBuilder.Append("       FROM (");
            // Counts sessions rather than plays, unlike GamesPlayed, so a game logged in three
            // sessions shows as "Chess (3)". Ties are broken alphabetically and only five entries
            // are kept.
            sqlBuilder.Append("         SELECT PlayedGameTitle || ' (' || COUNT(PlayedGameTitle) || ')' 'Title'");
            sqlBuilder.Append("         FROM _bg_PlaySession");
            sqlBuilder.Append("         GROUP BY PlayedGameTitle");
            sqlBuilder.Append("         ORDER BY COUNT(PlayedGameTitle) DESC, PlayedGameTitle");
            sqlBuilder.Append("         LIMIT 5)");
            sqlBuilder.Append("       ) 'MostPopularGames',");
            sqlBuilder.Append("      (SELECT GROUP_CONCAT(Name, '^o^')");
            sqlBuilder.Append("       FROM(");
            // Locations are ranked the same way as games, by number of sessions per location name.
            sqlBuilder.Append("         SELECT LocationName || ' (' || COUNT(LocationName) || ')' 'Name'");
            sqlBuilder.Append("         FROM _bg_PlaySession");
            sqlBuilder.Append("         GROUP BY LocationName");
            sqlBuilder.Append("         ORDER BY COUNT(LocationName) DESC, LocationName");
            sqlBuilder.Append("         LIMIT 5)");
            sqlBuilder.Append("       ) 'MostPopularLocations',");
            sqlBuilder.Append("      (SELECT GROUP_CONCAT(Name, '^o^')");
            sqlBuilder.Append("       FROM (");
            // Players are ranked by how many session-player rows carry their name.
            sqlBuilder.Append("       SELECT PlayerName || ' (' || COUNT(PlayerName) || ')' 'Name'");
            sqlBuilder.Append("       FROM _bg_PlaySessionPlayer");
            sqlBuilder.Append("       GROUP BY PlayerName");
            sqlBuilder.Append("       ORDER BY COUNT(PlayerName) DESC, PlayerName");
            sqlBuilder.Append("       LIMIT 5)");
            sqlBuilder.Append("      ) 'MostPopularPlayers'");

            return sqlBuilder;
        }



        /// <summary>
        /// The four public wrappers differ only in the table and link type they pass to
        /// GetSqlBuilderForUsed.
        /// </summary>
        public SqlBuilder GetSqlBuilderForUsedMechanics(string boardgameId = null)
        {
            return GetSqlBuilderForUsed("_bg_Mechanic", LinkTypes.Mechanic, boardgameId);
        }

        public SqlBuilder GetSqlBuilderForUsedCategories(string boardgameId = null)
        {
            return GetSqlBuilderForUsed("_bg_Category", LinkTypes.Category, boardgameId);
        }

        public SqlBuilder GetSqlBuilderForUsedTags(string boardgameId = null)
        {
            return GetSqlBuilderForUsed("_bg_Tag", LinkTypes.Tag, boardgameId);
        }

        public SqlBuilder GetSqlBuilderForUsedTypes(string boardgameId = null)
        {
            return GetSqlBuilderForUsed("_bg_Type", LinkTypes.Type, boardgameId);
        }

        /// <summary>
        /// Returns rows of tableName linked to any game through the given link type, or to a single
        /// game when boardgameId is non-empty.
        /// </summary>
        private SqlBuilder GetSqlBuilderForUsed(string tableName, LinkTypes linkType, string boardgameId)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            // The IN subquery is left open here so the optional game condition can be added before
            // the closing parenthesis below.
            sqlBuilder.Append($"SELECT * FROM {tableName} WHERE Id IN (SELECT LinkId FROM _bg_BoardGameLink WHERE LinkType = {(int)linkType}");
            if (!string.IsNullOrEmpty(boardgameId))
            {
                sqlBuilder.Append("   AND BoardGameId = ?", boardgameId);
            }
            sqlBuilder.Append(")");

            return sqlBuilder;
        }



        /// <summary>
        /// Empties every user-data table in one semicolon-separated batch; categories,
        /// complexities, language dependencies, mechanics and types remain.
        /// </summary>
        public SqlBuilder GetSqlBuilderForPurgingAllUserData()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("DELETE FROM _bg_BoardGame;");
            sqlBuilder.Append("DELETE FROM _bg_BoardGameLink;");
            sqlBuilder.Append("DELETE FROM _bg_Collection;");
            sqlBuilder.Append("DELETE FROM _bg_Language;");
            sqlBuilder.Append("DELETE FROM _bg_Media;");
            sqlBuilder.Append("DELETE FROM _bg_Tag;");
            sqlBuilder.Append("DELETE FROM _bg_PlaySession;");
            sqlBuilder.Append("DELETE FROM _bg_Person;");
            sqlBuilder.Append("DELETE FROM _bg_Location;");
            sqlBuilder.Append("DELETE FROM _bg_PlaySessionPlayer;");
            return sqlBuilder;
        }

        /// <summary>
        /// Moves every game from one collection to another without deleting either collection.
        /// </summary>
        public SqlBuilder GetSqlBuilderForSetBoardGameCollectionIdByCollectionId(string fromId, string toId)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("UPDATE _bg_BoardGame SET CollectionId = ? ", toId);
            sqlBuilder.Append("WHERE CollectionId = ? ", fromId);

            return sqlBuilder;
        }

        /// <summary>
        /// Reassigns games to the new language before deleting the old one, so no game keeps an id
        /// of a deleted language.
        /// </summary>
        public SqlBuilder GetSqlBuilderForReplacingLanguageIdByLanguageId(string oldLanguageId, string newLanguageId)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("UPDATE _bg_BoardGame SET LanguageId = ? ", newLanguageId);
            sqlBuilder.Append("WHERE LanguageId = ?; ", oldLanguageId);
            sqlBuilder.Append("DELETE FROM _bg_Language WHERE Id = ?; ", oldLanguageId);

            return sqlBuilder;
        }

        /// <summary>
        /// Updating first matters here: games left pointing at the deleted collection would match
        /// the "no collection" branch of the list query.
        /// </summary>
        public SqlBuilder GetSqlBuilderForReplacingCollectionIdByCollectionId(string oldCollectionId, string newCollectionId)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("UPDATE _bg_BoardGame SET CollectionId = ? ", newCollectionId);
            sqlBuilder.Append("WHERE CollectionId = ?; ", oldCollectionId);
            sqlBuilder.Append("DELETE FROM _bg_Collection WHERE Id = ?; ", oldCollectionId);

            return sqlBuilder;
        }

        /// <summary>
        /// Groups collection names case-insensitively and returns one row for each name used more
        /// than once, so "Shelf" and "shelf" yield a single row.
        /// </summary>
        public SqlBuilder GetSqlBuilderForNotUniqueCollectionNames()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("SELECT * ");
            sqlBuilder.Append("FROM _bg_Collection ");
            sqlBuilder.Append("GROUP BY Name COLLATE NOCASE ");
            sqlBuilder.Append("HAVING COUNT(Name) > 1;");

            return sqlBuilder;
        }

        /// <summary>
        /// Same grouping as for collections, applied to language names.
        /// </summary>
        public SqlBuilder GetSqlBuilderForNotUniqueLanguageNames()
        {
            SqlBuilder sqlBuilder = new SqlBuilder();

            sqlBuilder.Append("SELECT * ");
            sqlBuilder.Append("FROM _bg_Language ");
            sqlBuilder.Append("GROUP BY Name COLLATE NOCASE ");
            sqlBuilder.Append("HAVING COUNT(Name) > 1;");

            return sqlBuilder;
        }
    }
}
