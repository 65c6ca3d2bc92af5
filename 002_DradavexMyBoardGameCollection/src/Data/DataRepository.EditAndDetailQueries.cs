/*
 * Loads and saves board game data through the Entity Framework context for the edit and detail
 * screens, play-session logs, collection lists, cloud id lookups, purge and backup. The edit
 * loader keeps the tracked entity as Source, so changes to it and link rows queued by
 * InsertAndDeleteBoardGameLinks reach the database only when Commit runs. Commit then starts a
 * cloud sync if anything was written. The detail loader works on an untracked entity and builds
 * display strings and related lists from SQL builders. All methods share one DataContext and await
 * each query in turn, because a single context cannot run overlapping operations.
 */
using Microsoft.EntityFrameworkCore;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.Models.HelperModels;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameEditFull;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;

namespace Dradavex.MyBoardGameCollection.Data
{
    public partial class DataRepository : IDisposable
    {
        #region BoardGameEdit

        /// <summary>
        /// Builds the edit view model for one board game: scalar fields are copied or turned into
        /// text first, then media, complexity, language dependency and the linked tags, categories,
        /// mechanics and types are loaded and attached.
        /// </summary>
        public async Task<BoardGameForEdit> GetBoardGameForEditByIdAsync(string id)
        {
            // The entity is tracked (no AsNoTracking), so changes made to Source can be saved by a
            // later Commit.
            var source = DataContext.BoardGames.FirstOrDefault(x => x.Id == id);
            // Numeric fields that are zero or negative become null, so the edit form shows an
            // empty box instead of 0. Price text uses the invariant culture, so 12.5 always
            // becomes "12.5" whatever the UI culture. A purchase date before 1950, or a loan date
            // in or before 1950, counts as unset and becomes null.
            var mapped = new BoardGameForEdit
            {
                Source = source,
                Id = source.Id,
                CloudId = source.CloudId,
                CollectionId = source.CollectionId,
                ParentGameId = source.ParentGameId,
                AlternativeNamesAsString = Helper.JoinForEdit(source.AlternativeNames),
                ArtistsAsString = Helper.JoinForEdit(source.Artists),
                AwardsAsString = Helper.JoinForEdit(source.Awards),
                DesignersAsString = Helper.JoinForEdit(source.Designers),
                PublishersAsString = Helper.JoinForEdit(source.Publishers),
                Notes = source.Notes,
                Description = source.Description,
                ImageUrl = source.ImageUrl,
                ImageUrlThumb = source.ImageUrlThumb,

                PurchasedPrice = source.PurchasedPrice > 0 ? source.PurchasedPrice.ToString(CultureInfo.InvariantCulture) : null,
                PurchasedPriceCurrency = source.PurchasedPriceCurrency,
                PurchasedOn = source.PurchasedOn.Year < 1950 ? null : (DateTime?)source.PurchasedOn.Date,

                MinPlayersAsString = source.NumberOfPlayersMinimum > 0 ? source.NumberOfPlayersMinimum.ToString() : null,
                MaxPlayersAsString = source.NumberOfPlayersMaximum > 0 ? source.NumberOfPlayersMaximum.ToString() : null,
                MinPlaytimeAsString = source.AveragePlayTimeInMinutesLow > 0 ? source.AveragePlayTimeInMinutesLow.ToString() : null,
                MaxPlaytimeAsString = source.AveragePlayTimeInMinutesHigh > 0 ? source.AveragePlayTimeInMinutesHigh.ToString() : null,
                MinAgeAsString = source.MinimumAge > 0 ? source.MinimumAge.ToString() : null,
                Name = source.Name,
                Edition = source.Edition,
                NameToSortOn = source.NameToSortOn,

                LoanedByPersonId = source.LoanedByPersonId,
                LoanedOn = source.LoanedOn.Year <= 1950 ? null : (DateTime?)source.LoanedOn.Date,

                IsDigital = source.IsDigital,
                Barcode = source.Barcode,
                PublishedYearAsString = source.PublishedYear > 0 ? source.PublishedYear.ToString() : null,
                ScoreInPercentAsString = source.ScoreInPercent > 0 ? source.ScoreInPercent.ToString() : null,
                Media = new System.Collections.ObjectModel.ObservableCollection<Media>(source.Media ?? new List<Media>()),
                LanguageId = source.LanguageId,
            };

            // Media rows are read from their own table here and replace the navigation-based
            // collection set above.
            var media = await DataContext.Media.Where(x => x.BoardGameId == id).ToListAsync();

            Complexity complexity = null;
            // An explicit ComplexityId wins; otherwise the band is found from the stored weight.
            if(!string.IsNullOrEmpty(source.ComplexityId))
            {
                complexity = await DataContext.Complexities.AsNoTracking().FirstOrDefaultAsync(x => x.Id == source.ComplexityId);
            }
            else
            {
                // The lower bound is inclusive and the upper exclusive. Given bands [1500, 2500)
                // and [2500, 3500), a Weight_x1000 of 2500 falls only in the second.
                complexity = await DataContext.Complexities.AsNoTracking()
                    .FirstOrDefaultAsync(x => x.Min_x1000 <= source.Weight_x1000 && source.Weight_x1000 < x.Max_x1000);
            }

            LanguageDependency languageDependency = null;
            // Level zero or below means no dependency is set, and no lookup is made.
            if (source.LanguageDependency > 0)
            {
                languageDependency = await DataContext.LanguageDependencies.AsNoTracking()
                    .FirstOrDefaultAsync(x => x.DependencyLevel == source.LanguageDependency);
            }

            // Each builder returns only the items linked to this game id; the four queries run one
            // after another on the shared context.
            var tag = await DataContext.Tags.FromSqlBuilder(DataContext.GetSqlBuilderForUsedTags(id)).AsNoTracking().ToArrayAsync();
            var category = await DataContext.Categories.FromSqlBuilder(DataContext.GetSqlBuilderForUsedCategories(id)).AsNoTracking().ToArrayAsync();
            var mechanic = await DataContext.Mechanics.FromSqlBuilder(DataContext.GetSqlBuilderForUsedMechanics(id)).AsNoTracking().ToArrayAsync();
            var type = await DataContext.Types.FromSqlBuilder(DataContext.GetSqlBuilderForUsedTypes(id)).AsNoTracking().ToArrayAsync();

            // The queried media list goes onto both the entity and the view model, so both hold
            // the same items.
            source.Media = media;
            mapped.Media = new System.Collections.ObjectModel.ObservableCollection<Media>(source.Media);

            // The weight text uses two decimals in the current culture, so 2.5 shows as "2.50" or
            // "2,50".
            if (complexity != null)
                mapped.SetWeigh(complexity, string.Format("{0:0.00}", source.Weight));

            if(languageDependency != null)
                mapped.LanguageDependency = languageDependency;

            if(tag != null)
                mapped.Tags = tag;

            if(category != null)
                mapped.Categories = category;

            if(mechanic != null)
                mapped.Mechanics = mechanic;

            if(type != null)
                mapped.Types = type;

            return mapped;
        }
        #endregion

        /// <summary>
        /// Works out the link changes for one link type, so the caller can pass the stored ids and
        /// the edited ids. Example: old [a, b] and new [b, c] leave b alone, add c and delete a.
        /// oldCollection is changed in place, and nothing is saved until Commit.
        /// </summary>
        public async Task InsertAndDeleteBoardGameLinks(string boardgameId, LinkTypes type, List<string> oldCollection, List<string> newCollection)
        {
            foreach (var itemId in newCollection)
            {
                // Remove both tests membership and takes the id out of the old list, so whatever
                // is left in oldCollection after the loop is exactly the ids to delete. Each id in
                // newCollection that finds no remaining match in oldCollection adds a link.
                if (!oldCollection.Remove(itemId))
                {
                    await DataContext.BoardGameLinks.AddAsync(new BoardGameLink
                    {
                        BoardGameId = boardgameId,
                        LinkType = type,
                        LinkId = itemId
                    }, CancellationToken.None);
                }
            }

            // Only rows of this game and link type whose ids were not matched above are marked for
            // deletion.
            DataContext.BoardGameLinks.RemoveRange(await DataContext.BoardGameLinks
                  .Where(x => x.LinkType == type && x.BoardGameId == boardgameId && oldCollection.Contains(x.LinkId)).ToListAsync());
        }

        /// <summary>
        /// SaveChangesAsync returns the number of entries written. A cloud sync runs only when that
        /// number is above zero and suppressSync is false, so a commit with no changes never syncs.
        /// </summary>
        public async Task Commit(bool suppressSync = false)
        {
            if (await DataContext.SaveChangesAsync() > 0 && !suppressSync)
            {
                await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator);
            }
        }

        /// <summary>
        /// Builds the read-only detail view model: header, summary, money, special-feature and
        /// barcode strings, then the people links, related games, tag-like lists and play
        /// statistics.
        /// </summary>
        public async Task<BoardGameForDetail> GetBoardGameForDetailById(string id)
        {
            // Read untracked, so the play statistics set on source near the end are never saved.
            var source = await DataContext.BoardGames.AsNoTracking().FirstOrDefaultAsync(x => x.Id == id);
            Complexity complexityInfo = null;
            // The complexity is chosen the same way as in the edit loader: the explicit id first,
            // else the weight band with an inclusive lower and exclusive upper bound.
            if (!string.IsNullOrEmpty(source.ComplexityId))
                complexityInfo = await DataContext.Complexities.AsNoTracking().FirstOrDefaultAsync(x => x.Id == source.ComplexityId);
            else
                complexityInfo = await DataContext.Complexities.AsNoTracking().FirstOrDefaultAsync(x => x.Min_x1000 <= source.Weight_x1000 && source.Weight_x1000 < x.Max_x1000);

            var mapped = new BoardGameForDetail
            {
                Source = source,
                CloudId = source.CloudId,
                Id = source.Id,
                ImageUrl = source.ImageUrl,
                ImageUrlThumb = source.ImageUrlThumb
            };

            // Edition and year are each added in parentheses after the name; the year is added
            // only when above zero.
            mapped.HeaderText = new System.Text.StringBuilder()
                .AppendIfExists(source.Name, (string.IsNullOrEmpty(source.Edition) ? string.Empty : $" ({source.Edition})"))
                .AppendIfExists(source.PublishedYear, $" ({source.PublishedYear})", source.PublishedYear > 0)
                .ToString();

            mapped.SubHeaderText = new System.Text.StringBuilder()
                .AppendIfExists("Winner: " + source.LoanedByPersonId, source.LoanedByPersonId, !string.IsNullOrEmpty(source.LoanedByPersonId))
                .AppendIfExists("Score: " + source.ScoreInPercent, $"\nScore: " + source.ScoreInPercent + "%", source.ScoreInPercent > 0)
                .ToString();

            // Each part depends on its own value, so missing player counts, times or age simply
            // drop out of the line.
            mapped.SummaryText = new System.Text.StringBuilder()
                .AppendIfExists(source.NumberOfPlayersMinimum, $"#{source.NumberOfPlayersMinimum}")
                .AppendIfExists(source.NumberOfPlayersMaximum, $", # {source.NumberOfPlayersMaximum}")
                .AppendIfExists(source.AveragePlayTimeInMinutesLow, $" - Time {source.AveragePlayTimeInMinutesLow}min")
                .AppendIfExists(source.AveragePlayTimeInMinutesHigh, $", {source.AveragePlayTimeInMinutesHigh}min")
                .AppendIfExists(source.MinimumAge, $" - Age {source.MinimumAge}+")
                .AppendLineIfExists(complexityInfo?.Description, $" - {complexityInfo?.Description}")
                .AppendIfExists(source.OwnedSinceText, $" - {source.OwnedSinceText}")
                .ToString();

            // The purchase date is shown only for years after 1950, matching the unset-date rule
            // used in the edit loader.
            mapped.MoneyText = new System.Text.StringBuilder()
                .AppendIfExists(source.PurchasedPrice.FormatWithCurrency(source.PurchasedPriceCurrency), $"{source.PurchasedPrice.FormatWithCurrency(source.PurchasedPriceCurrency)}")
                .AppendIfExists(source.PurchasedOn.ToString("d"), $" - {source.PurchasedOn.ToString("d")}", source.PurchasedOn.Year > 1950)
                .ToString();

            // A game counts as an expansion whenever ParentGameId is not null.
            mapped.SpecialsText = new System.Text.StringBuilder()
                .AppendIfExists(" - Expansion", source.ParentGameId != null)
                .AppendIfExists(" - Digital", source.IsDigital)
                .AppendIfExists($", {source.LanguageDependency} Language Dependency", source.LanguageDependency > 0)
                .ToString();

            mapped.BarcodeText = new System.Text.StringBuilder()
                .AppendIfExists(source.Barcode, $"({source.Barcode})")
                .ToString();


            // One query returns all designer, artist and publisher links for the game.
            var sqlBuilder = DataContext.GetSqlBuilderForBoardGameDetailLinks(source.Id);
            var boardGameDetailLinks = await DataContext.BoardGameDetailLinks.FromSqlBuilder(sqlBuilder).AsNoTracking().ToListAsync();

            // The same list is passed to AddLinks for each link type along with the heading to
            // show.
            mapped.BoardGameDesigners = AddLinks(LinkTypes.Designer, "Designers", boardGameDetailLinks);
            mapped.BoardGameArtists = AddLinks(LinkTypes.Artist, "Artists", boardGameDetailLinks);
            mapped.BoardGamePublishers = AddLinks(LinkTypes.Publisher, "Publishers", boardGameDetailLinks);


            //Extentions
            var boardGameExtension = await DataContext.BoardGames.FromSqlBuilder(DataContext
                .GetSqlBuilderForRelatedBoardGames(source.Id)).AsNoTracking().ToListAsync();

            //Collections
            var languagesQry = DataContext.Languages.AsNoTracking().FromSqlBuilder(DataContext.GetSqlBuilderForUsedLanguageById(source.Id));
            // These queries are only composed here; each one runs when it is awaited below.
            var tagsQry = DataContext.Tags.AsNoTracking().FromSqlBuilder(DataContext.GetSqlBuilderForUsedTags(source.Id));
            var mechanicsQry = DataContext.Mechanics.AsNoTracking().FromSqlBuilder(DataContext.GetSqlBuilderForUsedMechanics(source.Id));
            var typesQry = DataContext.Types.AsNoTracking().FromSqlBuilder(DataContext.GetSqlBuilderForUsedTypes(source.Id));
            var categoriesQry = DataContext.Categories.AsNoTracking().FromSqlBuilder(DataContext.GetSqlBuilderForUsedCategories(source.Id));
            var parentsQry = DataContext.BoardGames.FromSqlBuilder(DataContext.GetSqlBuilderForRelatedBoardGameParent(source.Id)).AsNoTracking();
            var independentsQry = DataContext.BoardGames.FromSqlBuilder(DataContext.GetSqlBuilderForRelatedBoardGameIndependent(source.Id)).AsNoTracking();
            var dependentsQry = DataContext.BoardGames.FromSqlBuilder(DataContext.GetSqlBuilderForRelatedBoardGameDependent(source.Id)).AsNoTracking();

            // The queries are awaited one at a time because the shared context allows only one
            // active operation.
            var languages = (await languagesQry.ToArrayAsync()).ToCollection();
            var tags = (await tagsQry.ToArrayAsync()).ToCollection();
            var mechanics = (await mechanicsQry.ToArrayAsync()).ToCollection();
            var types = (await typesQry.ToArrayAsync()).ToCollection();
            var categories = (await categoriesQry.ToArrayAsync()).ToCollection();
            var parents = (await parentsQry.ToArrayAsync()).ToCollection();
            var independents = (await independentsQry.ToArrayAsync()).ToCollection();
            var dependents = (await dependentsQry.ToArrayAsync()).ToCollection();

            // Games returned by the related-games builder are appended to the dependents list. The
            // null check covers ToCollection returning null.
            if (boardGameExtension.Count > 0)
            {
                if (dependents == null)
                {
                    dependents = new System.Collections.ObjectModel.ObservableCollection<BoardGame>();
                }

                foreach (var e in boardGameExtension)
                {
                    dependents.Add(e);
                }
            }

            mapped.BoardGameLanguages = languages;
            mapped.BoardGameTags = tags;
            mapped.BoardGameMechanics = mechanics;
            mapped.BoardGameCategories = categories;
            mapped.BoardGameTypes = types;
            mapped.ParentBoardGames = parents;
            mapped.IndependentBoardGames = independents;
            mapped.DependentBoardGames = dependents;

            // Sums Quantity over sessions where any player is the board game owner; the nullable
            // casts make an empty table give null, which becomes 0. Only sessions of this game id
            // are counted.
            source.NumberOfTimesPlayed = await DataContext.PlaySessions.Include(x => x.PlaySessionPlayers).Where(x => x.PlayedGameId == id)
                     .SumAsync(x => x.PlaySessionPlayers.Any(p => p.IsBoardGameOwner) ? (int?)x.Quantity : (int?)0, CancellationToken.None) ?? 0;
            // Also filtered by this game; with no sessions the value falls back to the year 1000,
            // which lies below the 1950 unset-date threshold used elsewhere.
            source.LastPlayedOn = (await DataContext.PlaySessions.Where(x => x.PlayedGameId == id).MaxAsync(x => (DateTime?)x.PlayedOn)) ?? new DateTime(1000, 6, 1);

            // The play count and last-played date were set on source, which the view model holds
            // as Source.
            return mapped;
        }

        #region Get Ids
        /// <summary>
        /// Get the list of Ids for a list of CloudIds
        /// </summary>
        /// <param name="cloudIds">List that contains CloudIds for a specific Entity that are syncronized with the Cloud</param>
        /// <returns>List of Ids for a list of CloudIds</returns>
        public async Task<List<string>> GetIdsForCloudIdsAsync<T>(IEnumerable<int> cloudIds) where T : CloudSystemEntity
        {
            // A null input gives null rather than an empty list.
            if (cloudIds == null) return null;

            List<string> result = new List<string>();

            foreach (var cloudId in cloudIds)
            {
                // One query per cloud id, matching only the latest version of each entity. Ids
                // with no match are skipped, so the result can be shorter than the input; results
                // keep the input order, and repeated cloud ids give repeated ids.
                T item = await DataContext.Set<T>().AsNoTracking().FirstOrDefaultAsync(x => x.CloudId == cloudId && x.IsLatest);
                if (item != null)
                    result.Add(item.Id);
            }

            return result;
        }
        #endregion


        public async Task<List<BoardGameBasic>> GetBoardGameNamesWithCollectionName()
        {
            var bs = DataContext.GetSqlBuilderForBoardGameNamesWithCollectionName();

            // Rows come straight from the SQL builder, untracked, in the order the SQL returns
            // them.
            return await DataContext.BoardGameBasic.FromSqlBuilder(bs).AsNoTracking().ToListAsync();
        }

        public async Task<List<BoardGameBasicWithCollectionColor>> GetBoardGamesWithCollectionColor()
        {
            var bs = DataContext.GetSqlBuilderForBoardGameBasicColor();

            // The same pattern as the previous method, using the collection-color projection.
            return await DataContext.BoardGameBasicWithCollectionColor.FromSqlBuilder(bs).AsNoTracking().ToListAsync();
        }

        #region PlaySessionLogs

        public async Task<PlaySessionWithPlayers> GetPlaySessionWithPlayersById(string playsessionId)
        {
            var bs = DataContext.GetSqlBuilderForPlaySessionWithPlayers(playsessionId);

            // The builder is given one session id, and the first row or null is returned.
            return await DataContext.PlaySessionWithPlayers.FromSqlBuilder(bs)
                .AsNoTracking()
                .FirstOrDefaultAsync();
        }

        public async Task<List<PlaySessionWithPlayers>> GetPlaySessionsWithPlayers(string filterOn)
        {
            // Passing null to the builder instead of a session id loads every session; any
            // filtering happens in memory below.
            var bs = DataContext.GetSqlBuilderForPlaySessionWithPlayers(null);

            var result = await DataContext.PlaySessionWithPlayers.FromSqlBuilder(bs).AsNoTracking().ToListAsync();


            // A null or empty filter returns every session unchanged.
            if (string.IsNullOrEmpty(filterOn))
            {
                return result;
            }

            filterOn = filterOn.ToLowerInvariant();
            // The filter is split on single spaces. Every part must be found in at least one
            // field, so "anna catan" keeps sessions where "anna" appears somewhere and "catan"
            // appears somewhere. An empty part, from two spaces in a row, matches every row.
            var filterItems = filterOn.Split(' ');

            return result.Where(x =>
            {
                foreach (var part in filterItems)
                {
                    var isOk = false;

                    // Each text field is lowercased before the check so matching ignores case;
                    // null fields never match.
                    if (x.LocationName?.ToLowerInvariant().Contains(part) == true)
                        isOk = true;

                    else if (x.Notes?.ToLowerInvariant().Contains(part) == true)
                        isOk = true;

                    else if (x.PlayedGameTitle?.ToLowerInvariant().Contains(part) == true)
                        isOk = true;

                    else if (x.PlayersAsString?.ToLowerInvariant().Contains(part) == true)
                        isOk = true;

                    else if (x.PlayedOn.ToLongDateString().ToLowerInvariant().Contains(part))
                        isOk = true;

                    else if (x.PlayedOn.ToLongTimeString().ToLowerInvariant().Contains(part))
                        isOk = true;

                    // Stops at the first part that no field contains.
                    if (!isOk)
                        return false;
                }

                return true;

            }).ToList();
        }

        #endregion

        public async Task<List<CollectionForList>> GetCollectionsWithBoardGameCountInNameAsync()
        {
            List<CollectionForList> result = (await GetCollectionsWithBoardGamesAsync());

            // Appends a new line and the game count to each name, so "Shelf" with three games
            // becomes "Shelf" then "(3)". A collection with no games shows (0).
            result.ForEach(x => x.Name = $"{x.Name}{Environment.NewLine}({(x.BoardGames?.Count ?? 0).ToString()})");

            return result;
        }

        public async Task<List<CollectionForList>> GetCollectionsWithBoardGamesAsync()
        {
            List<CollectionForList> result = new List<CollectionForList>();

            // Collections are read untracked and then handled one at a time.
            Collection[] res = await DataContext.Collections.AsNoTracking().ToArrayAsync();

            if (res.Length > 0)
            {
                // Collections are sorted by name. For each one a separate query loads its games,
                // and their names are ordered by NameToSortOn, not by display name.
                foreach (var row in res.OrderBy(x => x.Name))
                {
                    string[] items = (await DataContext.BoardGames.AsNoTracking().Where(x => x.CollectionId == row.Id).ToArrayAsync()).OrderBy(x => x.NameToSortOn).Select(x => x.Name).ToArray();
                    result.Add(new CollectionForList(row)
                    {
                        BoardGames = items,
                        Name = row.Name,
                    });
                }
            }
            // With no collections the result is an empty list, never null.
            return result;
        }

        public async Task<List<Category>> GetCategoriesUsedInBoardGames()
        {
            // Passes null in place of a game id; unlike most queries in this class, the results
            // are tracked.
            return await DataContext.Categories.FromSqlBuilder(DataContext.GetSqlBuilderForUsedCategories(null)).ToListAsync();
        }

        public async Task<List<Mechanic>> GetMechanicsUsedInBoardGames()
        {
            // The same pattern as the categories query, for mechanics.
            return await DataContext.Mechanics.FromSqlBuilder(DataContext.GetSqlBuilderForUsedMechanics(null)).ToListAsync();
        }

        public async Task PurgeUserDataAsync()
        {
            SqlBuilder c = DataContext.GetSqlBuilderForPurgingAllUserData();
            // The purge statement is run at once through the context; this method does not call
            // Commit or start a sync.
            await DataContext.ExecuteSqlBuilderAsync(c);
        }

        public async Task<BackupData> GetBackupDataAsync()
        {
            // Each table is read in full as an untracked list. The awaits run one after another
            // inside the initializer, because the context allows only one operation at a time.
            return new BackupData
            {
                Collections = await DataContext.Collections.AsNoTracking().ToListAsync(),
                Languages = await DataContext.Languages.AsNoTracking().ToListAsync(),
                Tags = await DataContext.Tags.AsNoTracking().ToListAsync(),
                Medias = await DataContext.Media.AsNoTracking().ToListAsync(),
                Boardgames = await DataContext.BoardGames.AsNoTracking().ToListAsync(),
                BoardgameLinks = await DataContext.BoardGameLinks.AsNoTracking().ToListAsync(),
                Persons = await DataContext.Persons.AsNoTracking().ToListAsync(),
                Locations = await DataContext.Locations.AsNoTracking().ToListAsync(),
                PlaySessions = await DataContext.PlaySessions.AsNoTracking().ToListAsync(),
                PlaySessionPlayers = await DataContext.PlaySessionPlayers.AsNoTracking().ToListAsync()
            };
        }
    }
}
