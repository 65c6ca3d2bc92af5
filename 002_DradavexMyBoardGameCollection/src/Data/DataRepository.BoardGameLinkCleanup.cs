/*
 * Loads lookup lists for editing a play session and tidies collections and board game links
 * through the shared DataContext. It can delete links whose LinkId matches given collection ids,
 * remove same-named collections that hold no board games, and reconcile one board game's links of
 * a given type against a new id list. Duplicate pruning saves at once and may start a cloud sync,
 * while link reconciliation stages its additions and ends with Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AppCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

using Dotmim.Sync;
using Dotmim.Sync.Sqlite;
using Prism.Events;
using Newtonsoft.Json;

using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resx;
using Dradavex.MyBoardGameCollection.Data.Addresses;
using Dradavex.MyBoardGameCollection.Abstracts;
using Dradavex.MyBoardGameCollection.CloudService.Interface;
using Dradavex.MyBoardGameCollection.CloudService.Services;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Data.Objects;
using SQLitePCL;
using Dradavex.MyBoardGameCollection.Services.Interface;
using Dotmim.Sync.Web.Client;

using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Dradavex.MyBoardGameCollection.Helpers;

namespace Dradavex.MyBoardGameCollection.Data
{
  public partial class DataRepository : IDisposable
  {
    public async Task<SupportingDataForPlaySessionEdit> GetSupportingDataForPlaySessionEditAsync()
    {
      // Only Id and Name are projected, sorted by name, and the results are untracked, so edits to
      // them are not saved by SaveChanges.
      List<Collection> collections = await DataContext.Collections.AsNoTracking().Select(x => new Collection() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();

      List<Location> locations = await DataContext.Locations.AsNoTracking().ToListAsync();

      // CollectionId is kept so board games can be matched to their collection.
      List<BoardGame> boardGames = await DataContext.BoardGames.AsNoTracking().Select(x => new BoardGame() { Id = x.Id, Name = x.Name, CollectionId = x.CollectionId }).OrderBy(x => x.Name).ToListAsync();

      List<Person> persons = await DataContext.Persons.AsNoTracking().ToListAsync();

      // Each non-empty colour name used by any player appears once; "Red" recorded in three
      // sessions gives one entry.
      List<string> colors = await DataContext.PlaySessionPlayers.AsNoTracking().Where(x => x.ColorName != null && x.ColorName != "").Select(x => x.ColorName).Distinct().ToListAsync();
      
      return new SupportingDataForPlaySessionEdit()
      {
        DataRepository = this,
        Collections = collections,
        Locations = locations,
        BoardGames = boardGames,
        Persons = persons,
        Colors = colors
      };
    }

    /// <summary>
    /// With null or no ids it returns false without querying; otherwise it deletes and returns
    /// true.
    /// </summary>
    private async Task<bool> ClearBoardGameLinksAsync(IEnumerable<string> collectionIds)
    {
      if (collectionIds == null || !collectionIds.Any())
        return false;

      // Both LinkType branches test the same list, so any link with a non-null LinkId in the list
      // is deleted whatever its type. ExecuteDeleteAsync runs in the database directly, bypassing
      // the change tracker.
      await DataContext.BoardGameLinks.Where(x => x.LinkId != null && ((x.LinkType == LinkTypes.Repress && collectionIds.Contains(x.LinkId)) || (x.LinkType != LinkTypes.Repress && collectionIds.Contains(x.LinkId)))).ExecuteDeleteAsync();

      return true;
    }

    public async Task RemoveUnusedDuplicateCollections(bool surpressSync)
    {
      //Find actual collections
      List<Collection> collections = await DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueCollectionNames()).ToListAsync();

      //Delete nonactual collections
      if (collections.Count > 0)
      {
        foreach (Collection collection in collections)
        {
          // All collections sharing the current name are loaded as tracked entities so they can be
          // removed.
          List<Collection> items = await DataContext.Collections.Where(x => x.Name == collection.Name).ToListAsync();

          for (int i = items.Count - 1; i >= 0; i--)
          {
            if (i == 0 && items.Count == 1)
              break;

            // Collections that still own board games are never removed.
            if (!await DataContext.BoardGames.AnyAsync(x => x.CollectionId == items[i].Id))
            {
              DataContext.Collections.Remove(items[i]);
              items.RemoveAt(i);
            }
          }
        };

        //Save changes to DB
        await DataContext.SaveChangesAsync();

        //Sync to cloud if needed
        if (!surpressSync)
          await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Normal, surpressUI: true);
      }
    }

    /// <summary>
    /// Ids found in both lists are dropped from both, mutating the caller's lists. With old [A,B]
    /// and new [B,C], link A is deleted and C is added.
    /// </summary>
    public async Task RemoveDuplicateBoardGameLinksAsync( List<string> oldCollection, string boardgameId, LinkTypes type, List<string> newCollection)
    {
      //Delete old links
      for (int iOld = oldCollection.Count - 1; iOld >= 0; iOld--)
      {
        //Look for old BoardGameLink in new collection
        int i = newCollection.FindIndex(x => x == oldCollection[iOld]);

        //Found => remove link and boardgame from list
        if (i >= 0)
        {
          newCollection.RemoveAt(i);
          // Removing at iOld is safe because the loop runs backwards.
          oldCollection.RemoveAt(iOld);
        }
      }

      //Remove remaining old BoardGameLink if needed
      await DeleteAsync<BoardGameLink>(x => x.BoardGameId == boardgameId && x.LinkType == type && oldCollection.Contains(x.LinkId));

      //Add new BoardGameLinks if needed
      await DataContext.AddRangeAsync(newCollection.Select(x => new BoardGameLink()
      {
        LinkId = x,
        LinkType = type,
        BoardGameId = boardgameId,
      }).ToList());

      // AddRangeAsync only tracks the new links, so Commit must follow for them to be written.
      await Commit();
    }
  }
}
