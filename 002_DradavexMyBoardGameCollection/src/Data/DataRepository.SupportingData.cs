/*
 * Gathers the lookup lists for three screens: board game editing, BoardGameGeek import and play
 * session editing. Each method runs its queries one after another on the one DataContext and packs
 * the results into a single return object. Every database query uses AsNoTracking, so the entities
 * come back detached from the context, and many queries project to new objects that carry only a
 * few fields. Currencies are the only list that comes from an in-memory helper rather than the
 * database.
 */
using System;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using System.Linq;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Data;
using Microsoft.EntityFrameworkCore;

namespace Dradavex.MyBoardGameCollection.Data
{
    public partial class DataRepository : IDisposable
    {
        #region asyncmethods

        /// <summary>
        /// Collections, languages and persons are cut down to Id and Name and sorted by name.
        /// Complexities are sorted ascending by Min_x1000 and language dependencies by
        /// DependencyLevel, both loaded as full entities.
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
            var complexities = await DataContext.Complexities.AsNoTracking().OrderBy(x => x.Min_x1000).ToListAsync();
            var languageDependencies = await DataContext.LanguageDependencies.AsNoTracking().OrderBy(x => x.DependencyLevel).ToListAsync();
            var persons = await DataContext.Persons.AsNoTracking().Select(x =>
                new Person() { Id = x.Id, Name = x.Name }).OrderBy(x => x.Name).ToListAsync();
            // Sorting comes before the projection here, unlike the lists above, but the result is
            // still ordered by name; CollectionId is kept beside Id and Name.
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

        /// <summary>
        /// None of these lists is sorted, and collections, persons, locations and tags are loaded
        /// as full entities rather than projections.
        /// </summary>
        public async Task<SupportingDataForImportBoardGameGeek> GetSupportingDataForImportBoardGameGeek()
        {
            // Get things from database
            var collections = await DataContext.Collections.AsNoTracking().ToListAsync();
            // Board games keep CloudId and Notes here, which the edit projection leaves out.
            var boardgames = await DataContext.BoardGames.AsNoTracking().Select(x =>
                new BoardGame() {Id = x.Id, CloudId= x.CloudId, Name = x.Name, Notes = x.Notes, CollectionId = x.CollectionId }).ToListAsync();
            var persons = await DataContext.Persons.AsNoTracking().ToListAsync();
            var locations = await DataContext.Locations.AsNoTracking().ToListAsync();
            // Play sessions carry only Id and Notes; every other field stays at its default.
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

        public async Task<SupportingDataForPlaySessionEdit> GetSupportingDataForPlaySessionEdit()
        {
            var collections = await DataContext.Collections.AsNoTracking().ToListAsync();
            var locations = await DataContext.Locations.AsNoTracking().ToListAsync();
            // This projection adds CurrencyCode to the game fields.
            var games = await DataContext.BoardGames.AsNoTracking().Select(x => new BoardGame() {Id = x.Id, Name = x.Name, CurrencyCode = x.CurrencyCode, CollectionId = x.CollectionId }).ToListAsync();
            var persons = await DataContext.Persons.AsNoTracking().Select(x => new Person() {Id = x.Id, Name = x.Name }).ToListAsync();
            // Distinct before OrderBy returns each addon name once in ascending order; an empty
            // table gives an empty list.
            var addonnames = await DataContext.PlaySessionAddons.AsNoTracking().Select(x => x.Name).Distinct().OrderBy(x => x).ToListAsync();

            return new SupportingDataForPlaySessionEdit()
            {
                Collections = collections,
                Locations = locations,
                Games = games,
                Persons = persons,
                AddonNameSuggestions = addonnames
            };
        }

        #endregion
    }
}
