/*
 * Holds the lists that a play-session edit screen picks from, and resolves typed-in ids or names
 * to entries in them. Lookups scan the cached lists with case-sensitive ordinal matching and
 * return the first hit. They return null for empty input or a list that was never set. When no
 * name matches, the GetOrCreate methods store a new location or person through DataRepository.
 * They then append the saved item to the cached list, so later lookups on this object find it
 * instead of creating a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class SupportingDataForPlaySessionEdit
    {
        public DataRepository DataRepository { get; internal set; }
        public List<Collection> Collections { get; internal set; }
        public List<Location> Locations { get; internal set; }
        public List<BoardGame> BoardGames { get; internal set; }
        public List<Person> Persons { get; internal set; }
        public List<string> Colors { get; internal set; }

        public Location GetLocationById(string id)
        {
            if (string.IsNullOrEmpty(id))
            { return null; }

            return Locations?.FirstOrDefault(x => string.Equals(x.Id, id));
        }

        /// <summary>
        /// A failed upsert returns null and leaves Locations unchanged.
        /// </summary>
        public async ValueTask<Location> GetOrCreateLocationByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            { return null; }

            var item = Locations?.FirstOrDefault(x => string.Equals(x.Name, name));

            if (item == null)
            {
                DbResult<Location> result =
                        await DataRepository.UpsertAsync<Location, LocationSavedEvent>(new Location() { Name = name }, false, false);

                if (result.IsSucces)
                {
                    item = result.Item;
                    Locations.Add(item);
                }
            }

            return item;
        }

        public BoardGame GetBoardGameById(string id)
        {
            if (string.IsNullOrEmpty(id))
            { return null; }

            // For strings, == is the same ordinal check as the string.Equals calls used by the
            // other lookups.
            return BoardGames?.FirstOrDefault(x => x.Id == id);
        }

        public BoardGame GetBoardGameByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            { return null; }

            return BoardGames?.FirstOrDefault(x => string.Equals(x.Name, name));
        }

        /// <summary>
        /// Follows the same flow as GetOrCreateLocationByName, but works on Persons.
        /// </summary>
        public async ValueTask<Person> GetOrCreatePersonByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            { return null; }

            var item = Persons?.FirstOrDefault(x => string.Equals(x.Name, name));

            if (item == null)
            {
                DbResult<Person> result =
                        await DataRepository.UpsertAsync<Person, PersonSavedEvent>(new Person() { Name = name }, false, false);

                if (result.IsSucces)
                {
                    item = result.Item;
                    Persons.Add(item);
                }
            }

            return item;
        }
    }
}
