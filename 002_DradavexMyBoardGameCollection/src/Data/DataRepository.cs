using Microsoft.EntityFrameworkCore;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Xamarin.Essentials;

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
			DataContext?.Dispose();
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

			// The table name is the entity type name plus "s", so BoardGame maps to BoardGames.
			// Renaming the type or table breaks this query.
			var sql = $@"SELECT COUNT(bg.{nameof(BoardGame.Id)}) 
							FROM {nameof(BoardGame)}s bg 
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
	}
}
