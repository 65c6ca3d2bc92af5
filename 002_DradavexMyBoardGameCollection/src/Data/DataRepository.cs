using Dotmim.Sync.Enumerations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.Models.HelperModels;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameEditFull;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;
using Xamarin.Essentials;
using Xamarin.Forms;
using BoardGameForDetail = Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail.BoardGameForDetail;
using Language = Dradavex.MyBoardGameCollection.Models.User.Language;
using Location = Dradavex.MyBoardGameCollection.Models.User.Location;
using MediaTypes = Dradavex.MyBoardGameCollection.Models.Enumerations.MediaTypes;

namespace Dradavex.MyBoardGameCollection.Data
{
	public partial class DataRepository : IDisposable
	{
		/// <summary>
		/// Upper bound on how many ids go into one IN query in GetByIdsAsync, which keeps each SQL
		/// parameter list short.
		/// </summary>
		private const int MAX_ID_COUNT_USED = 50;
		private DataContext _dataContext;
		private DataContext DataContext
		{
			get
			{
				// The context is created lazily on first access, and EnsureBaseData runs once
				// right after. It is blocked on with Wait() because a property getter cannot
				// await.
				if (_dataContext == null)
				{
					Helper.LogDebug($"DatabaseLocation: {DatabaseLocation}");
					_dataContext = new DataContext(DatabaseLocation);
					EnsureBaseData().Wait();
				}
				return _dataContext;
			}
			set => _dataContext = value;
		}
		private IEventAggregator EventAggregator { get; }
		public static string DatabaseLocation => $"{Path.Combine(FileSystem.AppDataDirectory, "bg-data.db")}";

		public DataRepository(IEventAggregator eventAggregator)
		{
			EventAggregator = eventAggregator;
		}

		#region Initialization
		public async Task EnsureDatabaseExists()
		{
			// Reading DataContext here forces the context to be created and the base data to be
			// ensured. The AnyAsync query then makes sure the database file opens.
			if (await DataContext.Collections.AnyAsync())
				Helper.LogDebug("Woohoo. Database exists");
		}
		#endregion Initialization

		#region Dispose
		public void Dispose()
		{
			_dataContext?.Dispose();
			DataContext = null;
		}
		#endregion Dispose

		#region Base
		public async Task<int> GetCountAsync<TEntity>(Expression<Func<TEntity, bool>> where = null)
			where TEntity : Entity
		{
			var query = DataContext.Set<TEntity>().AsNoTracking();
			if (where != null)
				query = query.Where(where);
			return await query.CountAsync();
		}

		public async Task<bool> HasAsync<TEntity>(Expression<Func<TEntity, bool>> where = null)
			where TEntity : Entity
		{
			var query = DataContext.Set<TEntity>().AsNoTracking();
			if (where != null)
				query = query.Where(where);
			return await query.AnyAsync();
		}

		public async Task<TForList> GetFirstOrDefaultAsync<TEntity, TForList>(Expression<Func<TEntity, TForList>> select, Expression<Func<TEntity, bool>> where = null,
			Expression<Func<TEntity, object>> orderBy = null, bool trackChanges = false)
			where TEntity : Entity
			where TForList : ForListModel
		{
			// With trackChanges true, the returned entities stay attached, so changes made to them
			// are saved by a later Commit.
			var query = DataContext.Set<TEntity>().AsQueryable();
			if (!trackChanges)
				query = query.AsNoTracking();
			if (where != null)
				query = query.Where(where);
			if (orderBy != null)
				query = query.OrderBy(orderBy);

			return await query.Select(select).FirstOrDefaultAsync();
		}

		public async Task<TEntity> GetFirstOrDefaultAsync<TEntity>(Expression<Func<TEntity, TEntity>> select = null, Expression<Func<TEntity, bool>> where = null,
			Expression<Func<TEntity, object>> orderBy = null, bool trackChanges = false)
			where TEntity : Entity
		{
			// Select is applied before OrderBy, so orderBy runs against the projected entity and
			// not the raw row.
			var query = DataContext.Set<TEntity>().AsQueryable();
			if (!trackChanges)
				query = query.AsNoTracking();
			if (where != null)
				query = query.Where(where);
			if (select != null)
				query = query.Select(select);
			if (orderBy != null)
				query = query.OrderBy(orderBy);

			return await query.FirstOrDefaultAsync();
		}

		public async Task<List<TForList>> GetAsync<TEntity, TForList>(Expression<Func<TEntity, TForList>> select,
			Expression<Func<TEntity, bool>> where = null, Expression<Func<TEntity, object>> orderBy = null, bool trackChanges = false)
			where TEntity : Entity
			where TForList : ForListModel

		{
			var query = DataContext.Set<TEntity>().AsQueryable();
			if (!trackChanges)
				query = query.AsNoTracking();
			if (where != null)
				query = query.Where(where);
			if (orderBy != null)
				query = query.OrderBy(orderBy);

			return await query.Select(select).ToListAsync();
		}

		public async Task<List<TEntity>> GetAsync<TEntity>(Expression<Func<TEntity, TEntity>> select = null, Expression<Func<TEntity, bool>> where = null,
			Expression<Func<TEntity, object>> orderBy = null, bool trackChanges = false)
			where TEntity : Entity
		{
			var query = DataContext.Set<TEntity>().AsQueryable();
			if (!trackChanges)
				query = query.AsNoTracking();
			if (where != null)
				query = query.Where(where);
			if (select != null)
				query = query.Select(select);
			if (orderBy != null)
				query = query.OrderBy(orderBy);

			return await query.ToListAsync();
		}

		public async Task<T> GetByIdAsync<T>(string id, bool trackChanges = false, bool useCache = false)
			where T : SaveableEntity
			=> await GetFirstOrDefaultAsync<T>(where: x => x.Id == id, trackChanges: trackChanges);


		public async Task<List<T>> GetByIdsAsync<T>(IEnumerable<string> ids, bool trackChanges = false, bool useCache = false)
			where T : SaveableEntity
		{
			var responseList = new List<T>();

			// An empty ids sequence returns an empty list without touching the database.
			if (ids.Any())
			{
				// Example: 120 ids gives ceil(120 / 50) = 3 batches of 50, 50 and 20. The decimal
				// cast stops integer division from dropping the last partial batch.
				var idBatches = (int)Math.Ceiling(ids.Count() / (decimal)MAX_ID_COUNT_USED);
				for (int i = 0; i < idBatches; i++)
				{
					var batchIds = ids.Skip(i * MAX_ID_COUNT_USED).Take(MAX_ID_COUNT_USED).ToList();
					var query = from d in DataContext.Set<T>()
								where batchIds.Contains(d.Id)
								select d;
					if (!trackChanges)
						query = query.AsNoTracking();

					var resultBatch = await query.ToListAsync();
					responseList.AddRange(resultBatch);
				}
			}

			return responseList;
		}

		public async Task<bool> DeleteAsync<T, TEvent>(T item)
			where T : UserEntity
			where TEvent : PubSubEvent<string>, new()
			=> await DeleteByIdAsync<T, TEvent>(item.Id);

		/// <summary>
		/// Dependent rows are cleaned up first with saveChanges false, so they are staged in the
		/// same context. The single Commit(false) below then saves them together with the removal
		/// of the item itself. The TEvent with the id is published only after that commit.
		/// </summary>
		public async Task<bool> DeleteByIdAsync<T, TEvent>(string id)
			where T : UserEntity
			where TEvent : PubSubEvent<string>, new()
		{
			if (typeof(T) == typeof(BoardGame))
			{
				await DeleteAsync<Media>(x => x.BoardGameId == id, false, false);
				await DeleteAsync<BoardGameLink>(x => x.BoardGameId == id, false, false);
				await UpdateAsync<PlaySession>(x => x.PlayedGameId == id, x => x.PlayedGameId = null, false, false);
			}
			else if (typeof(T) == typeof(Collection))
			{
				await UpdateAsync<BoardGame>(x => x.CollectionId == id, x => x.CollectionId = null, false, false);
			}
			else if (typeof(T) == typeof(Language))
			{
				await UpdateAsync<BoardGame>(x => x.LanguageId == id, x => x.LanguageId = null, false, false);
			}
			else if (typeof(T) == typeof(Location))
			{
				await UpdateAsync<PlaySession>(x => x.LocationId == id, x => x.LocationId = null, false, false);
			}
			else if (typeof(T) == typeof(Person))
			{
				await UpdateAsync<PlaySessionPlayer>(x => x.PlayerId == id, x => x.PlayerId = null, false, false);
			}
			else if (typeof(T) == typeof(PlaySession))
			{
				await DeleteAsync<PlaySessionPlayer>(x => x.PlaySessionId == id, false, false);
			}
			else if (typeof(T) == typeof(Tag))
			{
				// Tags are not referenced by a foreign key. They live as BoardGameLink rows with
				// LinkType Tag, so those rows are deleted rather than nulled.
				await DeleteAsync<BoardGameLink>(x => x.LinkType == LinkTypes.Tag && x.LinkId == id, false, false);
			}

			DbSet<T> itemSet = DataContext.Set<T>();
			T itemToBeRemoved = await DataContext.Set<T>().FirstOrDefaultAsync(x => x.Id == id);
			itemSet.Remove(itemToBeRemoved);
			await Commit(false);

			EventAggregator.GetEvent<TEvent>().Publish(id);

			return true;
		}

		/// <summary>
		/// Returns the number of matched rows. When nothing matches, nothing is removed and Commit
		/// is not called, even if saveChanges is true.
		/// </summary>
		public async Task<int> DeleteAsync<T>(Expression<Func<T, bool>> where, bool suppressSync = false, bool saveChanges = true)
			where T : UserEntity
		{
			var itemsToBeDeleted = await DataContext.Set<T>().Where(where).ToListAsync();

			int numberAffected = itemsToBeDeleted?.Count ?? 0;
			if (numberAffected > 0)
			{
				DataContext.Set<T>().RemoveRange(itemsToBeDeleted);

				if (saveChanges)
					await Commit(suppressSync);
			}
			return numberAffected;
		}

		/// <summary>
		/// The update action runs on tracked entities, so the changes are written by this Commit or
		/// by a later one when saveChanges is false.
		/// </summary>
		public async Task<int> UpdateAsync<T>(Expression<Func<T, bool>> where, Action<T> update, bool suppressSync = false, bool saveChanges = true)
			where T : UserEntity
		{
			var itemsToBeUpdated = await DataContext.Set<T>().Where(where).ToListAsync();

			int numberAffected = itemsToBeUpdated?.Count ?? 0;
			if (numberAffected > 0)
			{
				itemsToBeUpdated.ForEach(update);

				if (saveChanges)
					await Commit(suppressSync);
			}
			return numberAffected;
		}

		/// <summary>
		/// A null item returns null, without a commit or an event. New items get an Id and both
		/// timestamps, while existing items only get UpdatedOn refreshed. The event is published
		/// after Commit, so subscribers see saved data.
		/// </summary>
		public async Task<DbResult<T>> UpsertAsync<T, TEvent>(T item, bool suppressEvent = false, bool suppressSync = false)
			where T : UserEntity
			where TEvent : PubSubEvent<T>, new()
		{
			if (item == null)
				return null;

			Helper.LogDebug($"{item}");
			if (item.IsNew)
			{
				item.Id = Helper.NewBase64();
				item.CreatedOn = DateTime.Now;
				item.UpdatedOn = DateTime.Now;
				// This must run after item.Id is assigned, because child media and link rows copy
				// it into their BoardGameId.
				await ExtraActionForAddAsync(item);
				await DataContext.AddAsync(item);
			}
			else
			{
				item.UpdatedOn = DateTime.Now;
				// An item loaded without tracking is attached here, or copied onto the tracked copy.
				if (DataContext.Entry(item).State == EntityState.Detached)
				{
					var local = DataContext.Set<T>().Local.FirstOrDefault(x => x.Id == item.Id);
					if (local != null)
						DataContext.Entry(local).CurrentValues.SetValues(item);
					else
						DataContext.Update(item);
				}
			}
			await Commit(suppressSync);

			if (!suppressEvent)
				EventAggregator.GetEvent<TEvent>().Publish(item);

			return new DbResult<T>(item);
		}

		private async Task ExtraActionForAddAsync<T>(T item)
		{
			if (item is BoardGame bg)
				await ExtraActionForAddBoardGameAsync(bg);
		}

		/// <summary>
		/// Each child row gets its own new Id and timestamps and is pointed at the parent game
		/// before being added to the context.
		/// </summary>
		private async Task ExtraActionForAddBoardGameAsync(BoardGame item)
		{
			if (item.Media != null)
			{
				item.Media.ForEach(media =>
				{
					media.Id = Helper.NewBase64();
					media.CreatedOn = DateTime.Now;
					media.UpdatedOn = DateTime.Now;
					media.BoardGameId = item.Id;
				});
				await DataContext.AddRangeAsync(item.Media);
			}
			if (item.LinkItems != null)
			{
				item.LinkItems.ForEach(linkItem =>
				{
					linkItem.Id = Helper.NewBase64();
					linkItem.CreatedOn = DateTime.Now;
					linkItem.UpdatedOn = DateTime.Now;
					linkItem.BoardGameId = item.Id;
				});
				await DataContext.AddRangeAsync(item.LinkItems);
			}
		}
		#endregion Base

		#region Database
		public async Task<bool> HasBoardGamesWithoutCollectionIds(IEnumerable<string> collectionIds)
		{
			// The command is built on EF's underlying connection. EF does not open that connection
			// for raw commands, hence OpenConnection below.
			var command = DataContext.Database.GetDbConnection().CreateCommand();

			var parameterNames = new List<string>();
			int parameterIndex = 0;
			foreach (var collectionId in collectionIds)
			{
				var parameter = command.CreateParameter();
				parameter.ParameterName = $"@p{parameterIndex++}";
				parameter.Value = collectionId;
				command.Parameters.Add(parameter);
				parameterNames.Add(parameter.ParameterName);
			}
			// With no collection ids, NOT IN ('') keeps the SQL valid. In that case every game
			// with a null or non-empty CollectionId is counted.
			var inList = parameterNames.Count > 0 ? string.Join(", ", parameterNames) : "''";

			var sql = $@"SELECT COUNT(bg.{nameof(BoardGame.Id)}) 
							FROM _bg_{nameof(BoardGame)} bg 
							WHERE bg.{nameof(BoardGame.CollectionId)} IS NULL 
							OR bg.{nameof(BoardGame.CollectionId)} NOT IN ({inList})";

			command.CommandText = sql;
			DataContext.Database.OpenConnection();

			// The scalar type of COUNT depends on the provider, so it is converted to long before
			// the comparison.
			var totalCount = Convert.ToInt64(await command.ExecuteScalarAsync());
			return totalCount > 0;
		}

		#endregion

		#region BoardGame Specific
		/// <summary>
		/// No filter is passed and the list is restricted to this one id. If the game does not
		/// exist, the result is null.
		/// </summary>
		public async Task<BoardGameForList> GetBoardGameForListById(string boardgameId)
		{
			var response = await GetBoardGamesForList(null, SortBy.Name_Asc, boardgameId);
			return response?.FirstOrDefault();
		}

		public async Task<List<BoardGameForList>> GetBoardGamesForListByFilter(BoardGameFilter filter, SortBy sortBy)
			=> await GetBoardGamesForList(filter, sortBy);

		private async Task<List<BoardGameForList>> GetBoardGamesForList(BoardGameFilter filter, SortBy sortBy, string boardgameId = null)
		{
			Stopwatch sw = Stopwatch.StartNew();

			try
			{
				var sqlBuilder = DataContext.GetSqlBuilderForBoardGamesForList(filter, sortBy, boardgameId);

				// The ordinals 0 to 16 must match the column order of the SELECT produced by
				// GetSqlBuilderForBoardGamesForList. Reordering either side silently shifts the
				// fields.
				return await DataContext.ExecuteSqlBuilderListAsync(sqlBuilder, (x) => new BoardGameForList
				{
					Id = x.Get<string>(0),
					IsDigital = x.Get<bool>(1),
					IsFavorite = x.Get<bool>(2),
					Name = x.Get<string>(3),
					NameToSortOn = x.Get<string>(4),
					PublishedYear = x.Get<int>(5),
					ImageUrl = x.Get<string>(6),
					AveragePlayTimeInMinutesLow = x.Get<int>(7),
					AveragePlayTimeInMinutesHigh = x.Get<int>(8),
					NumberOfPlayersMinimum = x.Get<int>(9),
					NumberOfPlayersMaximum = x.Get<int>(10),
					MinimumAge = x.Get<int>(11),
					ScoreInPercentage = x.Get<int>(12),
					Weight_x1000 = x.Get<int>(13),
					ParentGameId = x.Get<string>(14),
					Edition = x.Get<string>(15),
					Tags = x.Get<string>(16)
				});
			}
			finally
			{
				// This runs in finally, so the elapsed time is logged even when the query throws.
				Helper.LogDebug($"Get List (BG): {sw.ElapsedMilliseconds}ms.");
			}
		}
		#endregion BoardGame Specific

		#region BoardGameEdit

		public async Task<BoardGameForEdit> GetBoardGameForEditByIdAsync(string id)
		{
			// The board game is loaded tracked on purpose, because it is handed out as Source and
			// later saved through Commit; a missing id leaves source null and the mapping below
			// throws.
			var source = DataContext.BoardGames.FirstOrDefault(x => x.Id == id);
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

			// Media is reloaded from its own table and replaces source.Media further down, so the
			// collection built in the initializer from the navigation property is only a
			// placeholder until then.
			var media = await DataContext.Media.Where(x => x.BoardGameId == id).ToListAsync();

			Complexity complexity = null;
			if(!string.IsNullOrEmpty(source.ComplexityId))
			{
				complexity = await DataContext.Complexities.AsNoTracking().FirstOrDefaultAsync(x => x.Id == source.ComplexityId);
			}
			else
			{
				// Without a stored complexity id, the complexity is found from the weight: the
				// range includes both Min_x1000 and Max_x1000.
				complexity = await DataContext.Complexities.AsNoTracking()
					.FirstOrDefaultAsync(x => x.Min_x1000 <= source.Weight_x1000 && source.Weight_x1000 <= x.Max_x1000);
			}

			LanguageDependency languageDependency = null;
			// Dependency level zero or less means none is set, so no lookup is made and
			// LanguageDependency keeps its default.
			if (source.LanguageDependency > 0)
			{
				languageDependency = await DataContext.LanguageDependencies.AsNoTracking()
					.FirstOrDefaultAsync(x => x.DependencyLevel == source.LanguageDependency);
			}

			// The used-tag, category, mechanic and type queries are scoped to this game id and are
			// untracked, so editing the returned arrays never marks entities as modified in the
			// context.
			var tag = await DataContext.Tags.FromSqlBuilder(DataContext.GetSqlBuilderForUsedTags(id)).AsNoTracking().ToArrayAsync();
			var category = await DataContext.Categories.FromSqlBuilder(DataContext.GetSqlBuilderForUsedCategories(id)).AsNoTracking().ToArrayAsync();
			var mechanic = await DataContext.Mechanics.FromSqlBuilder(DataContext.GetSqlBuilderForUsedMechanics(id)).AsNoTracking().ToArrayAsync();
			var type = await DataContext.Types.FromSqlBuilder(DataContext.GetSqlBuilderForUsedTypes(id)).AsNoTracking().ToArrayAsync();

			source.Media = media;
			mapped.Media = new System.Collections.ObjectModel.ObservableCollection<Media>(source.Media);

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
		/// Computes a set difference in place: every id found in both lists is removed from
		/// oldCollection, new ids are queued as links, and whatever is left in oldCollection is
		/// deleted. The caller's oldCollection is therefore changed by this call, and both are
		/// committed at the end. A game not saved yet has no id to link to; its links go in with
		/// its first save (BoardGame.LinkItems).
		/// </summary>
		public async Task InsertAndDeleteBoardGameLinks(string boardgameId, LinkTypes type, List<string> oldCollection, List<string> newCollection)
		{
			if (string.IsNullOrEmpty(boardgameId))
				return;
			foreach (var itemId in newCollection)
			{
				// List.Remove takes out only one matching entry, so a duplicate id in
				// newCollection that appears once in oldCollection adds a second link.
				if (!oldCollection.Remove(itemId))
				{
					await DataContext.BoardGameLinks.AddAsync(new BoardGameLink
					{
						Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now,
						BoardGameId = boardgameId,
						LinkType = type,
						LinkId = itemId
					}, CancellationToken.None);
				}
			}

			// This must run after the loop, because only then does oldCollection hold just the ids
			// that were dropped.
			DataContext.BoardGameLinks.RemoveRange(await DataContext.BoardGameLinks
				  .Where(x => x.LinkType == type && x.BoardGameId == boardgameId && oldCollection.Contains(x.LinkId)).ToListAsync());
			await Commit();
		}

		/// <summary>
		/// A sync is started only when SaveChanges wrote at least one row and suppressSync is
		/// false, so a commit with no pending changes never reaches the cloud.
		/// </summary>
		public async Task Commit(bool suppressSync = false)
		{
			if (await DataContext.SaveChangesAsync() > 0 && !suppressSync)
			{
				await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator);
			}
		}

		#region Get Ids
		/// <summary>
		/// Get the list of Ids for a list of CloudIds
		/// </summary>
		/// <param name="cloudIds">List that contains CloudIds for a specific Entity that are syncronized with the Cloud</param>
		/// <returns>List of Ids for a list of CloudIds</returns>
		public async Task<List<string>> GetIdsForCloudIdsAsync<T>(IEnumerable<int> cloudIds) where T : CloudSystemEntity
		{
			// A null input returns null instead of an empty list, so callers must check for it.
			// Each cloud id costs one query; ids with
			// no match are skipped, so the result can be shorter than the input.
			if (cloudIds == null) return null;

			List<string> result = new List<string>();

			foreach (var cloudId in cloudIds)
			{
				T item = await DataContext.Set<T>().AsNoTracking().FirstOrDefaultAsync(x => x.CloudId == cloudId);
				if (item != null)
					result.Add(item.Id);
			}

			return result;
		}
		#endregion


		public async Task<List<BoardGameBasic>> GetBoardGameNamesWithCollectionName()
		{
			var bs = DataContext.GetSqlBuilderForBoardGameNamesWithCollectionName();

			return await DataContext.BoardGameBasic.FromSqlBuilder(bs).AsNoTracking().ToListAsync();
		}

		public async Task<List<BoardGameBasicWithCollectionColor>> GetBoardGamesWithCollectionColor()
		{
			var bs = DataContext.GetSqlBuilderForBoardGameBasicColor();

			return await DataContext.BoardGameBasicWithCollectionColor.FromSqlBuilder(bs).AsNoTracking().ToListAsync();
		}

		#region PlaySessionLogs

		public async Task<PlaySessionWithPlayers> GetPlaySessionWithPlayersById(string playsessionId)
		{
			var bs = DataContext.GetSqlBuilderForPlaySessionWithPlayers(playsessionId);

			return await DataContext.PlaySessionWithPlayers.FromSqlBuilder(bs)
				.AsNoTracking()
				.FirstOrDefaultAsync();
		}

		public async Task<List<PlaySessionWithPlayers>> GetPlaySessionsWithPlayers(string filterOn)
		{
			var bs = DataContext.GetSqlBuilderForPlaySessionWithPlayers(null);

			var result = await DataContext.PlaySessionWithPlayers.FromSqlBuilder(bs).AsNoTracking().ToListAsync();


			// An empty or null filter returns every session without filtering.
			if (string.IsNullOrEmpty(filterOn))
			{
				return result;
			}

			filterOn = filterOn.ToLowerInvariant();
			// Splitting on single spaces yields empty parts for repeated spaces; an empty part is
			// contained in any non-null string, so it matches any session with a location, notes,
			// title or players, and always the date text.
			var filterItems = filterOn.Split(' ');

			return result.Where(x =>
			{
				// Every word must match at least one field (AND across words, OR across fields),
				// compared in lowercase invariant form; dates are matched against the device's
				// long date and time text, so results depend on the current culture.
				foreach (var part in filterItems)
				{
					var isOk = false;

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

			// Writes the count onto a second line of the display name, giving "Family\n(3)" for
			// three games; a null game list counts as 0.
			result.ForEach(x => x.Name = $"{x.Name}{Environment.NewLine}({(x.BoardGames?.Count ?? 0).ToString()})");

			return result;
		}

		public async Task<List<CollectionForList>> GetCollectionsWithBoardGamesAsync()
		{
			List<CollectionForList> result = new List<CollectionForList>();

			Collection[] res = await DataContext.Collections.AsNoTracking().ToArrayAsync();

			if (res.Length > 0)
			{
				foreach (var row in res.OrderBy(x => x.Name))
				{
					// One query per collection; names are ordered by NameToSortOn in memory after
					// loading, and the collections themselves are ordered by Name.
					string[] items = (await DataContext.BoardGames.AsNoTracking().Where(x => x.CollectionId == row.Id).ToArrayAsync()).OrderBy(x => x.NameToSortOn).Select(x => x.Name).ToArray();
					result.Add(new CollectionForList(row)
					{
						BoardGames = items,
						Name = row.Name,
					});
				}
			}
			return result;
		}

		public async Task<List<Category>> GetCategoriesUsedInBoardGames()
		{
			// Passing null asks the builder for categories used by any game instead of one; these
			// results stay tracked, unlike the per-game queries.
			return await DataContext.Categories.FromSqlBuilder(DataContext.GetSqlBuilderForUsedCategories(null)).ToListAsync();
		}

		public async Task<List<Mechanic>> GetMechanicsUsedInBoardGames()
		{
			return await DataContext.Mechanics.FromSqlBuilder(DataContext.GetSqlBuilderForUsedMechanics(null)).ToListAsync();
		}

		public async Task PurgeUserDataAsync()
		{
			SqlBuilder sqlBuilder = DataContext.GetSqlBuilderForPurgingAllUserData();
			// Runs the purge SQL directly, bypassing the change tracker, so tracked entities in
			// this context can be out of date afterwards.
			await DataContext.ExecuteSqlBuilderAsync(sqlBuilder);
		}

		public async Task<BackupData> GetBackupDataAsync()
		{
			// The tables are read one after another, not in a single transaction, so a write
			// running between reads can leave the backup inconsistent.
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

		#region Restore backup

		/// <summary>
		/// Adds every non-empty set from the backup, then writes them all with a single Commit. Nothing
		/// is stored until that call. When purgeCurrent is set, current user data is removed first so
		/// the backup replaces it rather than merging.
		/// </summary>
		public async Task<bool> RestoreBackupAsync(BackupData data, bool purgeCurrent = true)
		{
			// Purge and inserts run in one transaction, so a failed restore leaves the current data.
			using (var transaction = DataContext.Database.BeginTransaction())
			{
				if (purgeCurrent)
					await PurgeUserDataAsync();
				// Rows the context still tracks would clash with the restored rows of the same key.
				foreach (var entry in DataContext.ChangeTracker.Entries().ToList())
					entry.State = EntityState.Detached;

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

				await DataContext.SaveChangesAsync();
				transaction.Commit();
			}
			await CloudSyncManager.Sync(EventAggregator);

			return true;
		}

		#endregion


		#region Related Data

		public async Task<SupportingDataForCloudToBoardGame> GetSupportingDataForCloudToBoardGame(int[] categoryCloudIds, int[] mechanicCloudIds, int[] typeCloudIds, int parentCloudId, double weight)
		{
			SupportingDataForCloudToBoardGame result = new SupportingDataForCloudToBoardGame();

			// Weight bounds are stored as integers scaled by 1000, so the weight is scaled the same way
			// before comparing. For example, 2.35 becomes 2350, and 2.3456 rounds to 2346.
			int weight_x1000 = Convert.ToInt32(weight * 1000);

			// An empty id array skips the query and yields an empty list.
			result.CategoryIds = (await GetIdsForCloudIdsAsync<Category>(categoryCloudIds)).ToArray();
			result.MechanicIds = (await GetIdsForCloudIdsAsync<Mechanic>(mechanicCloudIds)).ToArray();
			result.TypeIds = (await GetIdsForCloudIdsAsync<GameType>(typeCloudIds)).ToArray();
			// A parent cloud id of zero or less means the game has no parent, so no expansion lookup is
			// made.
			var parentId = parentCloudId.ToString();
			result.ParentBoardGame = parentCloudId > 0 ? await GetFirstOrDefaultAsync<BoardGame>(where: x => x.CloudId == parentId) : null;

			// Both bounds are inclusive. A weight of zero or less loads nothing.
			result.Complexity = weight > 0 ? await GetFirstOrDefaultAsync<Complexity>(where: x => x.Min_x1000 <= weight_x1000 && weight_x1000 <= x.Max_x1000) : null;

			return result;
		}

		#endregion

		#region Statistics

		public async Task<StatisticsData> GetPlaySessionStatisticsAsync()
		{
			// With no play sessions, the statistics query is not run and all values stay at their
			// defaults.
			if (!await DataContext.PlaySessions.AnyAsync())
				return new StatisticsData();

			var sqlBuilder = DataContext.GetSqlBuilderForStatistics();

			// Column ordinals 0 to 5 must match the column order of the statistics SQL. A NULL number
			// becomes 0 and a NULL list stays null. Lists are joined with Helper.StringSplitString and
			// shown one item per line.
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
		/// Default rows are created only when their table is empty, so existing user data is never
		/// duplicated.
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
			// Sync is not suppressed, so the new language is sent through the normal upsert flow.
			await UpsertAsync<Language, LanguageSavedEvent>(language, suppressSync: false);
		}

		public async Task CreateDefaultCollection()
		{
			Collection[] collections = new Collection[] {
				new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#C8E6C9"), Name = "Owned", Description = "Your board game collection. Your pride and joy :)" },
				new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#FFE082"), Name = "Wishlist", Description = "Track what board games you would want to see in your collection." },
				new Collection { Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now, Color = Color.FromHex("#81D4FA"), Name = "Played", Description = "Board games you have played but do not own or have on you wishlist. This allows you to still keep track what you play." },
			};

			// The three collections are saved directly. A cloud sync and a refresh event follow so that
			// screens reload them.
			await DataContext.AddRangeAsync(collections);
			await DataContext.SaveChangesAsync();

			await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);

			EventAggregator.GetEvent<DatabaseRefreshEvent>().Publish();
		}

		#endregion


		#region Extra methods

		public async Task SetUpdatedOnToNowForTableAndIdsAsync<T>(List<string> ids) where T : UserEntity
		{
			// The table name is read from the entity's Table attribute, so T must carry one.
			TableAttribute tableAttribute = (TableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TableAttribute));

			for (int i = 0; i < ids.Count; i = i + MAX_ID_COUNT_USED)
			{
				// Ids go in slices of at most MAX_ID_COUNT_USED per statement. If it were 100, 250 ids
				// would run as slices of 100, 100 and 50. The count passed to GetRange is clamped so the
				// last slice never reads past the end. An empty list runs no statement.
				await DataContext.ExecuteSqlBuilderAsync(DataContext.GetSqlBuilderForSetUpdatedOnToNowByTableAndIds(tableAttribute, ids.GetRange(i, i + MAX_ID_COUNT_USED < ids.Count ? MAX_ID_COUNT_USED : (ids.Count - i))));
			}
		}

		public async Task SetUpdatedOnToNowForTableAsync<T>() where T : UserEntity
		{
			TableAttribute tableAttribute = (TableAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TableAttribute));

			// A null id list targets the whole table.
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

		#region Name duplication fix

		public async Task EnsureUniqueCollectionNamesAsync(bool surpressSync = false)
		{
			List<Collection> doubles = await DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueCollectionNames()).ToListAsync();

			if (doubles.Count == 0)
				return;

			var doubleHash = new HashSet<string>();

			// Names are compared upper-cased, so "Owned" and "owned" count as the same name.
			foreach (Collection item in doubles)
				doubleHash.Add(item.Name.ToUpperInvariant());

			var titleHash = new Dictionary<string, int>();
			// Tracked entities are needed so that the renames are written by SaveChangesAsync.
			List<Collection> items = await GetAsync<Collection>(trackChanges: true);

			for (int i = 0; i < items.Count; i++)
			{
				string title = items[i].Name.ToUpperInvariant();

				if (doubleHash.Contains(title))
				{
					if (titleHash.ContainsKey(title))
						titleHash[title] += 1;
					else
						titleHash.Add(title, 1);

					// Every entry that has a duplicated name gets a running suffix in list order, including
					// the first one. For example, "Owned" and "owned" become "Owned #1" and "owned #2".
					items[i].Name += $" #{titleHash[title]}";
				}
			}

			await DataContext.SaveChangesAsync();

			if (!surpressSync)
				await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
		}

		public async Task EnsureUniqueLanguageNamesAsync(bool surpressSync = false)
		{
			List<Language> doubles = await DataContext.Languages.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueLanguageNames()).ToListAsync();

			if (doubles.Count == 0)
				return;

			var doubleHash = new HashSet<string>();

			// Names are compared upper-cased, so names differing only in case count as duplicates.
			foreach (Language item in doubles)
				doubleHash.Add(item.Name.ToUpperInvariant());

			var titleHash = new Dictionary<string, int>();
			// Tracked entities are needed so that the renames are written by SaveChangesAsync.
			List<Language> items = await GetAsync<Language>(trackChanges: true);

			for (int i = 0; i < items.Count; i++)
			{
				string title = items[i].Name.ToUpperInvariant();

				if (doubleHash.Contains(title))
				{
					if (titleHash.ContainsKey(title))
						titleHash[title] += 1;
					else
						titleHash.Add(title, 1);

					// Every entry that has a duplicated name gets a running suffix in list order, starting
					// at #1.
					items[i].Name += $" #{titleHash[title]}";
				}
			}

			await DataContext.SaveChangesAsync();

			if (!surpressSync)
				await CloudService.CloudSync.CloudSyncManager.Sync(EventAggregator, SyncType.Normal);
		}

		#endregion

		/// <summary>
		/// Builds the detail view of one board game by its id. The game's own picture always comes
		/// first in MediaImages, followed by its image media. All other media go to
		/// MediaWithoutImages, ordered by type.
		/// </summary>
		public async Task<BoardGameForDetail> GetBoardGameForDetail(string id)
		{
			// The builder takes the id, so the query only reads the row for this game.
			var sqlBuilder = DataContext.GetSqlBuilderForBoardGameForDetail(id);
			// Runs the builder's SQL for this id and projects the row into display strings. A
			// zero-to-zero play time or player range shows "?", and an equal pair shows one
			// number. For example, 30 and 60 minutes give "30-60", and 45 and 45 give "45". The
			// price is stored times 1000, so 12500 gives "12.50". Its currency is dropped whenever
			// there is no price, and a score of 0 is left null so it isn't shown.
			// FirstOrDefaultAsync gives null when no row matches the id, and so does this method.
			var boardGameForDetail = await DataContext.BoardGameDetail.FromSqlBuilder(sqlBuilder).Select(x =>
																											 new BoardGameForDetail
																											 {
																												 Id = x.Id,
																												 AgeMin = $"{x.MinimumAge}+",
																												 AlternativeNames = Helper.ConvertFromString(x.AlternativeNamesAsString),
																												 Artists = Helper.ConvertFromString(x.ArtistsAsString),
																												 Awards = Helper.ConvertFromString(x.AwardsAsString),
																												 Barcode = x.Barcode,
																												 Categories = Helper.ConvertFromString(x.Categories),
																												 CloudId = x.CloudId,
																												 ComplexityText = x.ComplexityText,
																												 Description = x.Description,
																												 Designers = Helper.ConvertFromString(x.DesignersAsString),
																												 Duration = x.AveragePlayTimeInMinutesLow == 0 && 0 == x.AveragePlayTimeInMinutesHigh
																																? "?"
																																: x.AveragePlayTimeInMinutesLow < x.AveragePlayTimeInMinutesHigh
																																	? $"{x.AveragePlayTimeInMinutesLow}-{x.AveragePlayTimeInMinutesHigh}"
																																	: $"{x.AveragePlayTimeInMinutesLow}",
																												 Edition = x.Edition,
																												 ExpansionNames = Helper.ConvertFromString(x.Expansions),
																												 ImageUrl = x.ImageUrl,
																												 ImageUrlThumb = x.ImageUrlThumb,
																												 IsDigital = x.IsDigital,
																												 IsFavorite = x.IsFavorite,
																												 LanguageDependencyText = x.LanguageDependencyText,
																												 LanguageText = x.LanguageText,
																												 LoanedByPersonName = x.LoanedByPersonName,
																												 LoanedOn = x.LoanedOn,
																												 Mechanics = Helper.ConvertFromString(x.Mechanics),
																												 Name = x.Name,
																												 Notes = x.Notes,
																												 NumberOfPlayers = x.NumberOfPlayersMinimum == 0 && 0 == x.NumberOfPlayersMaximum
																																	   ? "?"
																																	   : x.NumberOfPlayersMinimum < x.NumberOfPlayersMaximum
																																		   ? $"{x.NumberOfPlayersMinimum}-{x.NumberOfPlayersMaximum}"
																																		   : $"{x.NumberOfPlayersMinimum}",
																												 ParentGameName = x.ParentGameName,
																												 ParentGameId = x.ParentGameId,
																												 PlayedAsString = x.PlayedCount > 0 ? string.Format(AppResources.PlayedGameCountLastOn, x.PlayedCount, Helper.ConvertDateToUIString(x.LastPlayedOn) ?? "") : null,
																												 Publishers = Helper.ConvertFromString(x.PublishersAsString),
																												 PurchasedOn = x.PurchasedOn,
																												 PurchasedPrice = x.PurchasedPrice_x1000 > 0 ? (x.PurchasedPrice_x1000 / 1000F).ToString("F2") : null,
																												 PurchasedPriceCurrency = x.PurchasedPrice_x1000 > 0 ? x.PurchasedPriceCurrency : null,
																												 ScoreInPercent = x.ScoreInPercent > 0 ? x.ScoreInPercent.ToString() : null,
																												 Types = Helper.ConvertFromString(x.Types),
																												 Tags = Helper.ConvertFromString(x.Tags),
																												 Weight = x.Weight_x1000 / 1000.0,
																												 Year = x.PublishedYear > 0 ? x.PublishedYear.ToString() : ""
																											 }).AsNoTracking().FirstOrDefaultAsync();
			if (boardGameForDetail == null) return null;

			// Add the media list to the detail object
			var media = await DataContext.Media.Where(x => x.BoardGameId == id).AsNoTracking().ToListAsync();
			// Media records are split by type. Images feed the picture list and everything else
			// feeds the second list, so the two collections never share an item.
			var listImages = new List<MediaForDetail>();
			var listWithoutImages = new List<MediaForDetail>();
			// If the game has no media, both lists stay empty, and only the game's own picture is
			// inserted below.
			foreach (var m in media)
			{
				// Each stored record is copied into a detail object. The query ran with
				// AsNoTracking, so these objects aren't tied to the context.
				var mediaForDetail = new MediaForDetail
									 {
										 Id = m.Id,
										 Name = m.Name,
										 Url = m.Url,
										 UrlThumb = m.UrlThumb,
										 BoardGameId = m.BoardGameId,
										 Type = m.Type,
										 IsCustom = m.IsCustom
									 };

				// Only MediaTypes.Image goes to the picture list, and any other type counts as
				// non-image media.
				if (m.Type == MediaTypes.Image)
					listImages.Add(mediaForDetail);
				else
					listWithoutImages.Add(mediaForDetail);
			}

			// sort the lists
			listImages.Sort((a, b) => a.IsCustom.CompareTo(b.IsCustom));
			// Non-image media are ordered by their type value, which keeps items of one type
			// together. List.Sort isn't stable, so the order within a type or within a custom
			// group can vary. Because the image sort compares IsCustom with false before true,
			// non-custom images come before custom ones.
			listWithoutImages.Sort((a, b) => a.Type.CompareTo(b.Type));

			// add the boardgame image as the first to the list and then convert the lists into observable collections
			listImages.Insert(0,
							  new MediaForDetail
							  {
								  Id = null,
								  Name = boardGameForDetail.Name,
								  Url = boardGameForDetail.ImageUrl,
								  UrlThumb = boardGameForDetail.ImageUrlThumb,
								  BoardGameId = boardGameForDetail.Id,
								  Type = MediaTypes.Image,
								  IsCustom = false
							  });
			// The game picture is inserted after sorting, so it stays at index 0 no matching what
			// the sort did. It has a null Id, so it can be told apart from stored media rows. It
			// uses the game's ImageUrl and ImageUrlThumb even when these are empty.
			boardGameForDetail.MediaImages = new ObservableCollection<MediaForDetail>(listImages);
			// Both collections are built from finished lists, so each one holds its final order
			// from the start.
			boardGameForDetail.MediaWithoutImages = new ObservableCollection<MediaForDetail>(listWithoutImages);

			// Callers get a fully filled object: the display strings plus both media collections.
			return boardGameForDetail;
		}

		#region asyncmethods

		/// <summary>
		/// Builds all lookup lists for the game edit screen; every query is read-only, and the
		/// projected entities carry only the fields set here.
		/// </summary>
		public async Task<SupportingDataForBoardGameEdit> GetSupportingDataForBoardGameEdit()
		{
			// Get currencies from the object in memory
			var currencies = CurrencyHelper.Instance.GetCurrencies();

			// Get things from database
			var collections = await DataContext.Collections.AsNoTracking().Select(x =>
				new Collection() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();
			var languages = await DataContext.Languages.AsNoTracking().Select(x =>
				new Language() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();
			// Complexity levels come back as full entities, ordered by their lower bound so the
			// picker runs from lightest to heaviest.
			var complexities = await DataContext.Complexities.AsNoTracking().OrderBy(x => x.Min_x1000).ToListAsync();
			// Language dependency levels are ordered by their level value rather than by name.
			var languageDependencies = await DataContext.LanguageDependencies.AsNoTracking().OrderBy(x => x.DependencyLevel).ToListAsync();
			var persons = await DataContext.Persons.AsNoTracking().Select(x =>
				new Person() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();
			// Sorted on the entity name before projecting, unlike the other lists, so the ORDER BY
			// runs on the table column; only Id, Name and CollectionId are filled, so the rest of
			// each game stays default.
			var boardgames = await DataContext.BoardGames.AsNoTracking().OrderBy(x => x.Name).Select(x => 
				new BoardGame() {Id = x.Id, Name= x.Name, CollectionId = x.CollectionId }).ToListAsync();

			// Set
			return new SupportingDataForBoardGameEdit()
			{
				Currencies = currencies,
				Collections = collections,
				Complexities = complexities,
				Games = boardgames,
				Languages = languages,
				LanguageDependencies = languageDependencies,
				Persons = persons
			};
		}

		public async Task<SupportingDataForImportBoardGameGeek> GetSupportingDataForImportBoardGameGeek()
		{
			// Get things from database
			var collections = await DataContext.Collections.AsNoTracking().ToListAsync();
			// Cloud id and notes are included so imported games can be matched against games
			// already stored; this list is not sorted.
			var boardgames = await DataContext.BoardGames.AsNoTracking().Select(x =>
				new BoardGame() {Id = x.Id, CloudId= x.CloudId, Name = x.Name, Notes = x.Notes, Description = x.Description, CollectionId = x.CollectionId }).ToListAsync();
			var persons = await DataContext.Persons.AsNoTracking().ToListAsync();
			var locations = await DataContext.Locations.AsNoTracking().ToListAsync();
			// Only id and notes are loaded for play sessions.
			var playsessions = await DataContext.PlaySessions.AsNoTracking().Select(x => new PlaySession() { Id = x.Id, Notes = x.Notes }).ToListAsync();
			var tags = await DataContext.Tags.AsNoTracking().ToListAsync();

			// Set
			return new SupportingDataForImportBoardGameGeek()
			{
				BoardGames = boardgames,
				Collections = collections,
				Persons = persons,
				Locations = locations,
				PlaySessions = playsessions,
				Tags = tags
			};
		}
		#endregion

		public async Task<SupportingDataForPlaySessionEdit> GetSupportingDataForPlaySessionEditAsync()
		{
			// Collections are projected to Id and Name and sorted by name. The other collection fields
			// are left at their defaults.
			List<Collection> collections = await DataContext.Collections.AsNoTracking().Select(x => new Collection() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();

			List<Location> locations = await DataContext.Locations.AsNoTracking().ToListAsync();

			List<BoardGame> boardGames = await DataContext.BoardGames.AsNoTracking().Select(x => new BoardGame() { Id = x.Id, Name = x.Name, CollectionId = x.CollectionId }).OrderBy(x => x.Name).ToListAsync();

			List<Person> persons = await DataContext.Persons.AsNoTracking().ToListAsync();

			// Colors already used by players, with null and empty names left out and each name listed
			// once.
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

		public async Task RemoveUnusedDuplicateCollections(bool surpressSync)
		{
			//Find actual collections
			List<Collection> collections = await DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueCollectionNames()).ToListAsync();

			//Delete nonactual collections
			if (collections.Count > 0)
			{
				foreach (Collection collection in collections)
				{
					List<Collection> items = await DataContext.Collections.Where(x => x.Name == collection.Name).ToListAsync();

					// Walks backwards so RemoveAt(i) never shifts an index still to be visited. With 3 rows
					// named alike, i goes 2, 1, 0.
					for (int i = items.Count - 1; i >= 0; i--)
					{
						// Once only one row is left in the list, it is kept even if it holds no games, so
						// every name keeps at least one collection. With 2 empty rows, row 1 is removed and
						// row 0 stays.
						if (i == 0 && items.Count == 1)
							break;

						// A collection is removed only when no board game points to it. Rows that hold games
						// stay even if their name is shared.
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
					await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Normal);
			}
		}

		/// <summary>
		/// Both lists are changed in place. Afterwards oldCollection holds only the links to delete and
		/// newCollection only the links to add.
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
					// Each match removes only the first equal entry in newCollection. Ids present in both
					// lists are neither deleted nor added again.
					newCollection.RemoveAt(i);
					oldCollection.RemoveAt(iOld);
				}
			}

			//Remove remaining old BoardGameLink if needed
			await DeleteAsync<BoardGameLink>(x => x.BoardGameId == boardgameId && x.LinkType == type && oldCollection.Contains(x.LinkId));

			//Add new BoardGameLinks if needed
			await DataContext.AddRangeAsync(newCollection.Select(x => new BoardGameLink()
			{
				Id = Helper.NewBase64(), CreatedOn = DateTime.Now, UpdatedOn = DateTime.Now,
				LinkId = x,
				LinkType = type,
				BoardGameId = boardgameId,
			}).ToList());

			// The deletion and the added links are only saved together here.
			await Commit();
		}

		/// <summary>
		/// Deletes language rows that share a name with another row and are not referenced by any
		/// board game. Saves once at the end, then syncs unless surpressSync is true.
		/// </summary>
		public async Task RemoveUnusedDuplicateLanguages(bool surpressSync)
		{
			List<Language> languages = await DataContext.Languages.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueLanguageNames()).ToListAsync();

			if (languages.Count == 0)
				return;

			foreach (Language language in languages)
			{
				List<Language> items = await DataContext.Languages.Where(x => x.Name == language.Name).ToListAsync();

				// Walks backwards so RemoveAt(i) does not shift the indexes still to visit. Stops
				// when only one row of a name is left, so that one is always kept even if unused.
				for (int i = items.Count - 1; i >= 0; i--)
				{
					if (i == 0 &&
						items.Count == 1)
						break;

					// A row still referenced by a board game is kept, so several used rows with
					// the same name can all remain.
					if (await DataContext.BoardGames.AnyAsync(x => x.LanguageId == items[i].Id) == false)
					{
						DataContext.Languages.Remove(items[i]);
						items.RemoveAt(i);
					}
				}
			}

			await DataContext.SaveChangesAsync();

			// Callers running several cleanup steps can pass true and sync once themselves.
			if (surpressSync == false)
				await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Normal);
		}
	}
}
