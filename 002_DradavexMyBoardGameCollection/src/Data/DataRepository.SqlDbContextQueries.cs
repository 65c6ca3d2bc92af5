/*
 * Data-access half of the repository, reading and deleting board games, collections and lookup
 * data through an Entity Framework Core context. Every read of DataContext builds a new
 * SqlDbContext, so each query or save runs on its own context instance. The two supporting-data
 * methods start several queries as tasks, each on its own context, and await them together to fill
 * one result object. Raw SQL strings are assembled for the CloudId lookups; the other queries use
 * LINQ, interpolated SQL or a SQL builder.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Utilities;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;

namespace Dradavex.MyBoardGameCollection.Data
{
	public partial class DataRepository: IDisposable
	{
		#region Constructors

		public DataRepository()
		{
		}

		#endregion Constructors

		#region Members

		#endregion Members

		#region Properties

		/// <summary>
		/// Builds a new context on every access, so code that must see its own tracked changes
		/// keeps the instance in a local, as the delete methods do.
		/// </summary>
		private SqlDbContext DataContext => new SqlDbContext();

		#endregion Properties

		#region Methods

		public async Task<IEnumerable<T>> GetListForListBase<T>() where T : ForListModel, IForListModel
		{
			// Loads every row of the entity set for T into a list.
			return await this.DataContext.Set<T>().ToListAsync().ConfigureAwait(false);
		}

		public async Task<BoardGameForDetail> GetBoardGameForDetail(string id)
		{
			// FromSqlInterpolated sends id as a SQL parameter; the result is null when the view
			// has no row with that Id.
			return await this.DataContext.Set<BoardGameForDetail>().FromSqlInterpolated($"Select * from vwBoardGameForDetailView Where Id = {id}").FirstOrDefaultAsync().ConfigureAwait(false);
		}

		public async Task<List<CollectionForList>> GetCollectionListing()
		{
			// Projects only Id, Name and Description, so the returned items are new objects rather
			// than tracked entities.
			return await this.DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForCollectionsWithBoardGameCountInName()).Select(x => new CollectionForList() { Id = x.Id, Name = x.Name, Description = x.Description }).ToListAsync().ConfigureAwait(false);
		}

		public async Task DeleteCollection(Models.User.Collection collection)
		{
			// The same context must mark the entity deleted and save it; a second DataContext read
			// would be a fresh context with no pending change.
			var context = this.DataContext;
			context.Entry(collection).State = EntityState.Deleted;
			await context.SaveChangesAsync().ConfigureAwait(false);
		}

		public async Task<List<CollectionForList>> LookupCollections()
		{
			var collections = await this.DataContext.Collections.FromSqlBuilder(DataContext.GetSqlBuilderForCollectionsWithBoardGames()).Select(x => new CollectionForList() { Id = x.Id, Name = x.Name, Description = x.Description }).ToListAsync().ConfigureAwait(false);

			// When the builder query returns no rows, the list falls back to every collection,
			// projected the same way.
			if (collections?.Count == 0)
			{
				collections = await this.DataContext.Collections.Select(x => new CollectionForList() { Id = x.Id, Name = x.Name, Description = x.Description }).ToListAsync().ConfigureAwait(false);
			}

			return collections;
		}

		public async Task DeleteBoardGame(BoardGame boardGame)
		{
			var context = DataContext;
			context.Entry(boardGame).State = EntityState.Deleted;
			await context.SaveChangesAsync();
		}

		public async Task<List<T>> GetEntityGroupByCloudIds<T>(IEnumerable<string> ids, bool trackChanges = true) where T : SaveableEntity
		{
			// Ids are joined, then split again on commas, and each piece is quoted with inner
			// quotes doubled; for example "a" and "b'c" become 'a','b''c'. If the joined text is
			// blank, the list stays null and the query uses IN (NULL), which matches no row.
			var idList = !string.IsNullOrWhiteSpace(String.Join(",", ids)) ? String.Join(",", ids).Split(',').Select(x => $"'{x.Replace("'", "''")}'") : null;
			var entityName = typeof(T).Name;

			// The table name is the CLR type name of T, so T must match a table name.
			return await this.DataContext.FromSqlRaw<T>($"Select * from {entityName} Where CloudId in ({(idList != null ? string.Join(",", idList) : "NULL")})").TrackChanges(trackChanges).ToListAsync().ConfigureAwait(false);
		}

		public async Task<List<string>> SaveEntityGroupByCloudIds<T>(IEnumerable<int> cloudIds) where T : CloudSystemEntity
		{
			var idList = string.Join(",", cloudIds);
			var entityName = typeof(T).Name;

			// Returns only the Id of each row whose CloudId is in the list; an empty list becomes
			// IN (NULL) and yields no ids.
			return await this.DataContext.FromSqlRaw<T>($"Select * from {entityName} Where CloudId in ({(!string.IsNullOrWhiteSpace(idList) ? idList : "NULL")})").Select(x => x.Id).ToListAsync();
		}

			public async Task<SupportingDataForCloudToBoardGame> GetSupportingDataForCloudToBoardGame
					(int[] categoryCloudIds, int[] mechanicCloudIds, int[] typeCloudIds, string versionType, double weight, int parentCloudId)
			{
				var categoryIdList = categoryCloudIds?.Length > 0 ? string.Join(",", categoryCloudIds) : null;
				var mechanicIdList = mechanicCloudIds?.Length > 0 ? string.Join(",", mechanicCloudIds) : null;
				var typeIdList = typeCloudIds?.Length > 0 ? String.Join(",", typeCloudIds) : null;

				// The parent lookup starts now and is awaited later, so it overlaps with the other
				// queries.
				var parent = this.DataContext.FromSqlRaw<BoardGame>($"select * from BoardGame where CloudId = {parentCloudId}").FirstOrDefaultAsync();

				// A null or empty cloud-id array skips the query and yields an already completed
				// empty array.
				var categoryIds = (!string.IsNullOrWhiteSpace(categoryIdList) ? this.SaveEntityGroupByCloudIds<Category>(categoryCloudIds).ContinueWith(x => x.Result.ToArray()) : Task.FromResult(new string[0]));
				var mechanicIds = (!string.IsNullOrWhiteSpace(mechanicIdList) ? this.SaveEntityGroupByCloudIds<Mechanic>(mechanicCloudIds).ContinueWith(x => x.Result.ToArray()) : Task.FromResult(new string[0]));
				var typeIds = (!string.IsNullOrWhiteSpace(typeIdList) ? this.SaveEntityGroupByCloudIds<BoardGameType>(typeCloudIds).ContinueWith(x => x.Result.ToArray()) : Task.FromResult(new string[0]));
				// Picks the first complexity whose range holds the weight inclusively; a weight of
				// 2.0 matches a range of 1.5 to 2.0.
				var complexity = this.DataContext.Set<Complexity>().TrackChanges(false).FirstOrDefaultAsync(x => x.StartWeight <= weight && weight <= x.EndWeight);

				var supportingData = new SupportingDataForCloudToBoardGame
				{
					Mechanics = await mechanicIds,
					Types = await typeIds,
					Categories = await categoryIds,
					Complexity = await complexity,
					BoardGame = new BoardGame()
					{
						ParentId = (await parent)?.Id
					}
				};

				return supportingData;
			}

			public async Task<SupportingDataForBoardGameEdit> GetSupportingDataForBoardGameEdit()
			{
				var taskList = new List<Task>();

				// Lists each distinct version type, leaving out empty and null values.
				var versionsTask = DataContext.FromSqlRaw<BoardGame>("SELECT DISTINCT(VersionType)\r\n" +
				"FROM BoardGame\r\n" +
				"WHERE VersionType != '' COLLATE NOCASE AND VersionType is not null").Select(x => x.VersionType).ToListAsync();

				var collectionsTask = DataContext.FromSqlRaw<Collection>("SELECT * FROM Collection").Select(x => new Collection() { Id = x.Id, Name = x.Name }).ToListAsync();

				var languagesTask = DataContext.FromSqlRaw<Language>("SELECT * FROM Language").Select(x => new Language() { Id = x.Id, Name = x.Name, CloudId = x.CloudId }).ToListAsync();

				var complexitiesTask = DataContext.FromSqlRaw<Complexity>("SELECT * FROM Complexity").Select(x => new Complexity() { Id = x.Id, Name = x.Name, StartWeight = x.StartWeight, EndWeight = x.EndWeight }).ToListAsync();

				taskList.Add(collectionsTask);
				taskList.Add(languagesTask);
				taskList.Add(complexitiesTask);

				var dependenciesTask = DataContext.FromSqlRaw<LanguageDependency>("SELECT * FROM LanguageDependency").Select(x => new LanguageDependency() { Id = x.Id, Name = x.Name }).ToListAsync();

				taskList.Add(dependenciesTask);

				// Designers are the board-game persons whose board game id appears in
				// vwDesignerBoardGames.
				var designersTask = DataContext.FromSqlRaw<Person>("select distinct * from boardGamePerson where boardGameId in (select id from vwDesignerBoardGames)").Select(x => new Person() { Id = x.Id, Name = x.Name }).ToListAsync();
				taskList.Add(designersTask);

				// The version query is not in this list; it is awaited directly in the initializer
				// below.
				await Task.WhenAll(taskList);

				var supportingData = new SupportingDataForBoardGameEdit
				{
					VersionTypes = await versionsTask,
					Collections = await collectionsTask,
					Languages = await languagesTask,
					Complexities = await complexitiesTask,
					LanguageDependencies = await dependenciesTask,
					Designers = await designersTask
				};

				return supportingData;
			}
		#endregion Methods
	}
}
