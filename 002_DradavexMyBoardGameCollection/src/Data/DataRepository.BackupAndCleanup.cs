/*
 * Repository operations for backup restore, lookup-data bundles, play statistics, default seed
 * rows and repair of duplicate collections and languages. Most methods either query the shared
 * DataContext through GetAsync or run SQL built by DataContext builders through
 * ExecuteSqlBuilderAsync or FromSqlBuilder. Methods that change user data finish by saving and
 * then calling CloudSyncManager.Sync, unless the caller passes surpressSync. RestoreBackupAsync
 * can purge the current user data before inserting backup rows, and the repair methods rewrite ids
 * or names in place.
 */
using Dotmim.Sync.Enumerations;
using Microsoft.EntityFrameworkCore;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Data
{
  public partial class DataRepository : IDisposable
  {
    #region Restore backup

    /// <summary>
    /// Adds every non-empty entity set from the backup to the context and saves once at the end, so
    /// nothing is written until Commit runs. The return value is always true; failures surface as
    /// exceptions.
    /// </summary>
    public async Task<bool> RestoreBackupAsync(BackupData data, bool purgeCurrent = true)
    {
      // With the default of true, the existing user data is purged first, so the backup replaces
      // the current data rather than merging with it.
      if (purgeCurrent)
        await PurgeUserDataAsync();

      // Each Any() check skips AddRangeAsync for an empty set; the sets are added in a fixed
      // order, and play session players come last.
      if (data.Boardgames.Any())
        await DataContext.AddRangeAsync(data.Boardgames);
      if (data.BoardgameLinks.Any())
        await DataContext.AddRangeAsync(data.BoardgameLinks);
      if (data.Collections.Any())
        await DataContext.AddRangeAsync(data.Collections);
      if (data.Languages.Any())
        await DataContext.AddRangeAsync(data.Languages);
      if (data.Medias.Any())
        await DataContext.AddRangeAsync(data.Medias);
      if (data.Tags.Any())
        await DataContext.AddRangeAsync(data.Tags);
      if (data.PlaySessions.Any())
        await DataContext.AddRangeAsync(data.PlaySessions);
      if (data.Persons.Any())
        await DataContext.AddRangeAsync(data.Persons);
      if (data.Locations.Any())
        await DataContext.AddRangeAsync(data.Locations);
      if (data.PlaySessionPlayers.Any())
        await DataContext.AddRangeAsync(data.PlaySessionPlayers);

      await Commit(false);

      return true;
    }

    #endregion


    #region Related Data

    /// <summary>
    /// Resolves cloud ids from an imported game into local Category, Mechanic, Type, parent
    /// BoardGame and StatWeight rows. Each lookup is skipped and replaced by an empty list when its
    /// input is empty or not positive.
    /// </summary>
    public async Task<SupportingDataForCloudToBoardGame> GetSupportingDataForCloudToBoardGame(int[] categoryCloudIds, int[] mechanicCloudIds, int[] typeCloudIds, int parentCloudId, double weight)
    {
      SupportingDataForCloudToBoardGame result = new SupportingDataForCloudToBoardGame();

      // Weights are compared as integers in thousandths; Convert.ToInt32 rounds, so a weight of
      // 2.3456 becomes 2346.
      int weight_x1000 = Convert.ToInt32(weight * 1000);

      result.Categories = categoryCloudIds.Any() ? (await this.GetAsync<Category>(x => categoryCloudIds.Contains(x.CloudId))) : new List<Category>();
      result.Mechanics = mechanicCloudIds.Any() ? (await this.GetAsync<Mechanic>(x => mechanicCloudIds.Contains(x.CloudId))) : new List<Mechanic>();
      result.Types = typeCloudIds.Any() ? (await this.GetAsync<Type>(x => typeCloudIds.Contains(x.CloudId))) : new List<Type>();
      result.Expansions = parentCloudId > 0 ? (await this.GetAsync<BoardGame>(x => x.CloudId == parentCloudId)) : new List<BoardGame>();

      // A weight of zero or less gives no StatWeight; otherwise every row whose inclusive range
      // contains the scaled weight is returned, e.g. 2346 matches a row with minimum 2000 and
      // maximum 2999.
      result.StatWeights = weight > 0 ? (await this.GetAsync<StatWeight>(x => x.MinimumWeight_x1000 <= weight_x1000 && weight_x1000 <= x.MaximumWeight_x1000)) : new List<StatWeight>();

      return result;
    }

    public async Task<SupportingDataForBoardGameEdit> GetSupportingDataForEditBoardGameScreenAsync()
    {
      SupportingDataForBoardGameEdit result = new SupportingDataForBoardGameEdit();

      result.Collections = await this.GetAsync<Collection>();
      result.Languages = await this.GetAsync<Language>();

      return result;
    }

    public async Task<SupportingDataForPlaySessionEdit> GetSupportingDataForPlaySessionEditAsync()
    {
      SupportingDataForPlaySessionEdit result = new SupportingDataForPlaySessionEdit();

      result.Locations = await this.GetAsync<Location>();
      result.Players = await this.GetAsync<Person>();
      result.Boardgames = await this.GetAsync<BoardGame>();

      return result;
    }

    /// <summary>
    /// Loads every row of each lookup table, unfiltered, so the import can match its data against
    /// what is stored locally.
    /// </summary>
    public async Task<SupportingDataForImportBoardGameGeek> GetSupportingDataForImportBoardGameGeek()
    {
      SupportingDataForImportBoardGameGeek result = new SupportingDataForImportBoardGameGeek();

      result.Categories = await this.GetAsync<Category>();
      result.Mechanics = await this.GetAsync<Mechanic>();
      result.Publishers = await this.GetAsync<Publisher>();
      result.Designers = await this.GetAsync<Designer>();
      result.Artists = await this.GetAsync<Artist>();
      result.Types = await this.GetAsync<Type>();
      result.Translators = await this.GetAsync<Translator>();
      result.Families = await this.GetAsync<Family>();
      result.Collections = await this.GetAsync<Collection>();
      result.Expansions = await this.GetAsync<BoardGame>();
      result.StatWeights = await this.GetAsync<StatWeight>();

      return result;
    }

    #endregion


    #region Statistics

    /// <summary>
    /// Returns an empty StatisticsData without running the SQL when there are no play sessions at
    /// all.
    /// </summary>
    public async Task<StatisticsData> GetPlaySessionStatisticsAsync()
    {
      if (!await DataContext.PlaySessions.AnyAsync())
        return new StatisticsData();

      var sqlBuilder = DataContext.GetSqlBuilderForStatistics();

      // Columns are read by position (0 to 5), so the order of the builder's SELECT must stay the
      // same; database nulls become 0 for counts and null for the text lists.
      return await DataContext.ExecuteSqlBuilderAsync(sqlBuilder, x => new StatisticsData
      {
        UniqueGamesPlayed = x.IsDBNull(0) ? 0 : x.GetInt32(0),
        GamesPlayed = x.IsDBNull(1) ? 0 : x.GetInt32(1),
        TimePlayedInMinutes = x.IsDBNull(2) ? 0 : x.GetInt32(2),
        MostPopularGames = x.IsDBNull(3) ? null : x.GetString(3).Replace(Helper.StringSplitString, "\n"),
        MostPopularLocations = x.IsDBNull(4) ? null : x.GetString(4).Replace(Helper.StringSplitString, "\n"),
        MostPopularPlayers = x.IsDBNull(5) ? null : x.GetString(5).Replace(Helper.StringSplitString, "\n")
      });
    }

    #endregion


    #region Base version

    /// <summary>
    /// Seeds a default language and the default collections only when the matching table is empty,
    /// so calling it again adds nothing.
    /// </summary>
    private async Task EnsureBaseData()
    {
      if (!await HasAsync<Language>())
        await CreateDefaultLanguage();

      if (!await HasAsync<Collection>())
        await CreateDefaultCollection();
    }

    public async Task CreateDefaultLanguage()
    {
      var language = new Language { Name = "English", TwoLetterCode = "EN" };
      // The language goes through UpsertAsync with sync enabled, so it is saved and raises
      // LanguageSavedEvent.
      await UpsertAsync<Language, LanguageSavedEvent>(language, writeDebug: false, surpressSync: false);
    }

    public async Task CreateDefaultCollection()
    {
      // Three starter collections with fresh ids, colours and descriptions, stamped with the local
      // time.
      Collection[] collections = new Collection[] {
        new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#C8E6C9"), Name = "Owned", Description = "Your board game collection. Your pride and joy :)" },
        new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#FFE082"), Name = "Wishlist", Description = "Track what board games you would want to see in your collection." },
        new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#81D4FA"), Name = "Played", Description = "Board games you have played but do not own or have on you wishlist. This allows you to still keep track what you play." },
      };

      await DataContext.AddRangeAsync(collections);
      await DataContext.SaveChangesAsync();

      // Sync runs after the save so the new rows exist locally; the refresh event is published
      // only after the sync completes.
      await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);

      EventAggregator.GetEvent<DatabaseRefreshEvent>().Publish();
    }

    #endregion


    #region Extra methods

    /// <summary>
    /// Reads the table name from T's TableAttribute and updates the ids in batches of
    /// MAX_ID_COUNT_USED. For 1,200 ids and a batch size of 500, GetRange takes 500 from 0, 500
    /// from 500, then 200 from 1,000.
    /// </summary>
    public async Task SetUpdatedOnToNowForTableAndIdsAsync<T>(List<string> ids) where T : UserEntity
    {
      TableAttribute tableAttribute = (TableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TableAttribute));

      for (int i = 0; i < ids.Count; i = i + MAX_ID_COUNT_USED)
      {
        await DataContext.ExecuteSqlBuilderAsync(DataContext.GetSqlBuilderForSetUpdatedOnToNowByTableAndIds(tableAttribute, ids.GetRange(i, i + MAX_ID_COUNT_USED < ids.Count ? MAX_ID_COUNT_USED : (ids.Count - i))));
      }
    }

    public async Task SetUpdatedOnToNowForTableAsync<T>() where T : UserEntity
    {
      TableAttribute tableAttribute = (TableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TableAttribute));

      // Passes null for the id list, in one call with no batching.
      await DataContext.ExecuteSqlBuilderAsync(DataContext.GetSqlBuilderForSetUpdatedOnToNowByTableAndIds(tableAttribute, null));
    }

    public async Task ReplaceLanguageIdByLanguageId(string oldLanguageId, string newLanguageId)
    {
      await DataContext.ExecuteSqlBuilderAsync(DataContext.GetSqlBuilderForReplacingLanguageIdByLanguageId(oldLanguageId, newLanguageId));
    }

    public async Task ReplaceCollectionIdByCollectionId(string oldCollectionId, string newCollectionId)
    {
      await DataContext.ExecuteSqlBuilderAsync(DataContext.GetSqlBuilderForReplacingCollectionIdByCollectionId(oldCollectionId, newCollectionId));
    }

    #endregion

    #region Linked users fix

    /// <summary>
    /// Finds collections that the builder's SQL returns as empty doubles, points their references
    /// to another collection with the same name, and then syncs unless surpressSync is set.
    /// </summary>
    public async Task RemoveEmptyCollectionDoubles(bool surpressSync = false)
    {
      List<string> oldCollection = (await DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForFindEmptyCollectionDoubles()).ToListAsync()).Select(x => x.Id).ToList();

      for (int i = 0; i < oldCollection.Count; i++)
      {
        // Picks the id of a collection that has the same name, is already linked to a board game
        // and differs from the old id; FirstOrDefault yields null when none is found.
        string newCollectionId = (from c in DataContext.Collections
                                  from bc in DataContext.BoardgameCollections
                                  where c.Id == oldCollection[i]
                                  where c.Name == bc.Collection.Name
                                  where bc.CollectionId != c.Id
                                  select bc.CollectionId).FirstOrDefault();

        await ReplaceCollectionIdByCollectionId(oldCollection[i], newCollectionId);
        // Removing every copy of the handled id and stepping i back keeps the index on the next
        // unhandled entry after the list shrinks.
        oldCollection.RemoveAll(x => x == oldCollection[i]);
        i--;
      }

      if (!surpressSync)
        await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
    }

    /// <summary>
    /// Same process as RemoveEmptyCollectionDoubles, applied to languages and their board game
    /// links.
    /// </summary>
    public async Task RemoveEmptyLanguageDoubles(bool surpressSync = false)
    {
      List<string> oldLanguage = (await DataContext.Languages.FromSqlBuilder(DataContext.GetSqlBuilderForFindEmptyLanguageDoubles()).ToListAsync()).Select(x => x.Id).ToList();

      for (int i = 0; i < oldLanguage.Count; i++)
      {
        string newLanguageId = (from l in DataContext.Languages
                                from bc in DataContext.BoardgameLanguages
                                where l.Id == oldLanguage[i]
                                where l.Name == bc.Language.Name
                                where bc.LanguageId != l.Id
                                select bc.LanguageId).FirstOrDefault();

        await ReplaceLanguageIdByLanguageId(oldLanguage[i], newLanguageId);
        oldLanguage.RemoveAll(x => x == oldLanguage[i]);
        i--;
      }

      if (!surpressSync)
        await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
    }

    #endregion

    #region Name duplication fix

    /// <summary>
    /// Suffixes every collection whose name, ignoring case, occurs more than once, including its
    /// first occurrence. For example, "Owned" and "owned" become "Owned #1" and "owned #2".
    /// </summary>
    public async Task EnsureUniqueCollectionNamesAsync(bool surpressSync = false)
    {
      List<Collection> doubles = await DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueCollectionNames()).ToListAsync();

      if (doubles.Count == 0)
        return;

      // Names are upper-cased with the invariant culture so the duplicate check ignores case.
      var doubleHash = new HashSet<string>();

      foreach (Collection item in doubles)
        doubleHash.Add(item.Name.ToUpperInvariant());

      var titleHash = new Dictionary<string, int>();
      // The collections are loaded with change tracking so the name edits below are written by
      // SaveChangesAsync.
      List<Collection> items = await GetAsync<Collection>(trackingChanges: true);

      for (int i = 0; i < items.Count; i++)
      {
        // Rows whose name is not in the duplicate set keep their name unchanged.
        string title = items[i].Name.ToUpperInvariant();

        if (doubleHash.Contains(title))
        {
          if (titleHash.ContainsKey(title))
            titleHash[title] += 1;
          else
            titleHash.Add(title, 1);

          items[i].Name += $" #{titleHash[title]}";
        }
      }

      await DataContext.SaveChangesAsync();

      if (!surpressSync)
        await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
    }

    /// <summary>
    /// Same renaming as EnsureUniqueCollectionNamesAsync, applied to languages, followed by an
    /// optional sync.
    /// </summary>
    public async Task EnsureUniqueLanguageNamesAsync(bool surpressSync = false)
    {
      List<Language> doubles = await DataContext.Languages.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueLanguageNames()).ToListAsync();

      if (doubles.Count == 0)
        return;

      var doubleHash = new HashSet<string>();

      foreach (Language item in doubles)
        doubleHash.Add(item.Name.ToUpperInvariant());

      var titleHash = new Dictionary<string, int>();
      List<Language> items = await GetAsync<Language>(trackingChanges: true);

      for (int i = 0; i < items.Count; i++)
      {
        string title = items[i].Name.ToUpperInvariant();

        if (doubleHash.Contains(title))
        {
          if (titleHash.ContainsKey(title))
            titleHash[title] += 1;
          else
            titleHash.Add(title, 1);

          items[i].Name += $" #{titleHash[title]}";
        }
      }

      await DataContext.SaveChangesAsync();

      if (!surpressSync)
        await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
    }

    #endregion
  }
}
