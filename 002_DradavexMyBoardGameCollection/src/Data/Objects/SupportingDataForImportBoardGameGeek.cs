/*
 * Keeps in-memory lists of the app's existing board games, collections, locations, persons, play
 * sessions and tags, and uses them during a BoardGameGeek import to spot items already imported
 * and to find or create matching records. Each lookup first searches Notes or Description for a
 * marker such as "bgg-location: X." that created records carry, then falls back to a
 * case-insensitive name match. When nothing matches, a new record is upserted through
 * DataRepository with events and sync suppressed, and appended to its list. The lists must be
 * filled before any method runs, and they grow as the import proceeds. BoardGameGeek statuses map
 * to a collection name and, separately, to an optional tag name.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.Models.User;
using System.Linq;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserGameResultObjects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserPlayResultObjects;
using Player = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserPlayResultObjects.Player;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class SupportingDataForImportBoardGameGeek
    {
        /// <summary>
        /// These lists are read without null checks, so each one must be assigned before any method
        /// that searches it is called.
        /// </summary>
        public List<BoardGame> BoardGames { get; set; }
        public List<Collection> Collections { get; set; }
        public List<Location> Locations { get; set; }
        public List<Person> Persons { get; set; }
        public List<PlaySession> PlaySessions { get; set; }
        public List<Tag> Tags { get; set; }

        public bool IsAlreadyImported(UserGame usergame, string notesContain)
        {
            // Without a collection, only the Notes marker check below can report a match.
            return IsAlreadyImported(null, usergame, notesContain);
        }

        public bool IsAlreadyImported(Collection collection, UserGame usergame, string notesContain)
        {
            // This check ignores the collection. The caller's text matching anywhere in any game's
            // Notes is enough.
            if (BoardGames.Any(x => (x.Notes ?? "").Contains(notesContain)))
                return true;

            // A game with the same CloudId counts only if it is in the given collection. The same
            // BoardGameGeek game in another collection does not block the import.
            if (collection != null && BoardGames.Any(x => x.CloudId == usergame.CloudId && x.CollectionId == collection.Id))
                return true;

            return false;
        }

        public bool IsAlreadyImported(Play bggPlay)
        {
            // The marker ends with ".", so play id 12 does not match notes that hold "bgg-play-id: 123".
            if (PlaySessions.Any(x => (x.Notes ?? "").Contains("bgg-play-id: " + bggPlay.Id + ".")))
                return true;

            return false;
        }

        /// <summary>
        /// Tries, in order, the userid, username and name markers in Notes, then a plain name
        /// match, and creates a person only when all four fail.
        /// </summary>
        public async Task<Person> GetOrCreatePerson(DataRepository dataRepository, Player bggPlayer)
        {
            Person person = null;
            
            // A Userid of "0" skips this lookup. Persons created for such players all carry
            // "bgg-userid: 0." in their Notes, so matching on it would merge unrelated players.
            if (bggPlayer.Userid != "0")
            {
                person = Persons.FirstOrDefault(x => (x.Notes ?? "").Contains("bgg-userid: " + bggPlayer.Userid + "."));
            }

            if (person == null && !string.IsNullOrEmpty(bggPlayer.Username))
            {
                person = Persons.FirstOrDefault(x => (x.Notes ?? "").Contains("bgg-username: " + bggPlayer.Username + "."));
            }

            if (person == null && !string.IsNullOrEmpty(bggPlayer.Name))
            {
                person = Persons.FirstOrDefault(x => (x.Notes ?? "").Contains("bgg-name: " + bggPlayer.Name + "."));
            }

            if (person == null)
            {
                // This is the last fallback before creating a person. It links BoardGameGeek
                // players to people the user entered by hand with the same name, ignoring case.
                person = Persons.FirstOrDefault(x => string.Equals(x.Name, bggPlayer.Name, StringComparison.OrdinalIgnoreCase));
            }

            if (person == null)
            {
                // The name falls back from Name to Username to Userid to "?". Notes hold all three
                // markers in the exact format searched above, each ending in ".". For example,
                // Userid "42" and Username "ann" give "bgg-userid: 42. bgg-username: ann. …", so a
                // later import finds this person by either value.
                person = new Person()
                {
                    Name = bggPlayer.Name ?? bggPlayer.Username ?? bggPlayer.Userid ?? "?",
                    Notes = "Created automatically for import from BoardGameGeek.\nbgg-userid: " + bggPlayer.Userid + ". bgg-username: " + bggPlayer.Username + ". bgg-name: " + bggPlayer.Name + ". bgg-imported-on: " + Helper.ConvertDateToUIString(DateTime.Now) + ".",
                };
                // The new person is saved without sync and event. It is then added to
                // Persons so later players in the same import find it and no duplicate is created.
                await dataRepository.UpsertAsync<Person, PersonSavedEvent>(person, suppressEvent: true, suppressSync: true);
                Persons.Add(person);
            }

            return person;
        }

        public async Task<Location> GetOrCreateLocation(DataRepository dataRepository, string bggLocation)
        {
            // The trailing "." keeps a location named "Home" from matching a marker such as
            // "bgg-location: Home Office.".
            Location location = Locations.FirstOrDefault(x => (x.Notes ?? "").Contains("bgg-location: " + bggLocation + "."));

            if (location == null)
            {
                location = Locations.FirstOrDefault(x => string.Equals(x.Name, bggLocation, StringComparison.OrdinalIgnoreCase));
            }

            if (location == null)
            {
                // The location marker is written with the same "bgg-location: X." form that the
                // lookup above searches for.
                location = new Location()
                {
                    Name = bggLocation,
                    Notes = "Created automatically for import from BoardGameGeek.\nbgg-location: " + bggLocation + ". bgg-imported-on: " + Helper.ConvertDateToUIString(DateTime.Now),
                };
                await dataRepository.UpsertAsync<Location, LocationSavedEvent>(location, suppressEvent: true, suppressSync: true);
                Locations.Add(location);
            }

            return location;
        }

        public async Task<Collection> GetOrCreateCollection(DataRepository dataRepository, UserGame usergame)
        {
            // The status list decides which collection name is used. See
            // GetCollectionNameForStatus for the priority.
            return await GetOrCreateCollection(dataRepository, GetCollectionNameForStatus(usergame.Status));
        }

        async Task<Collection> GetOrCreateCollection(DataRepository dataRepository, string name)
        {
            // The marker is lowercased here and when written below. A name given as "Owned" or
            // "owned" finds the same collection. No trailing "." is searched, so the written
            // "bgg-collection: owned." matches.
            var nameTag = "bgg-collection: " + name.ToLowerInvariant();
            Collection collection = Collections.FirstOrDefault(x => (x.Description ?? "").Contains(nameTag));

            if (collection == null)
            {
                collection = Collections.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            if (collection == null)
            {
                collection = new Collection()
                {
                    Name = name,
                    Description = "Created automatically for import from BoardGameGeek.\nbgg-collection: " + name.ToLowerInvariant() + ". bgg-imported-on: " + Helper.ConvertDateToUIString(DateTime.Now),
                };
                await dataRepository.UpsertAsync<Collection, CollectionSavedEvent>(collection, suppressEvent: true, suppressSync: true);
                Collections.Add(collection);
            }

            return collection;
        }

        /// <summary>
        /// Matches by description marker, then by CloudId, then by name ignoring case, and creates
        /// a game only if none of these hit.
        /// </summary>
        public async Task<BoardGame> GetOrCreateBoardGame(DataRepository dataRepository, Item bggBoardgame)
        {
            BoardGame boardgame = BoardGames.FirstOrDefault(x => (x.Description ?? "").Contains("bgg-boardgame-id: " + bggBoardgame.Objectid + "."));
            if (boardgame == null)
            {
                boardgame = BoardGames.FirstOrDefault(x => x.CloudId == bggBoardgame.Objectid);
            }
            if (boardgame == null)
            {
                boardgame = BoardGames.FirstOrDefault(x => x.Name.Equals(bggBoardgame.Name, StringComparison.OrdinalIgnoreCase));
            }

            if (boardgame == null)
            {
                // New games from plays go into the "Played" collection. That collection is fetched
                // or created first, so its Id exists before the game is built.
                var collection = await GetOrCreateCollection(dataRepository, "Played");
                boardgame = new BoardGame()
                {
                    Name = bggBoardgame.Name,
                    CloudId = bggBoardgame.Objectid,
                    CollectionId = collection.Id,
                    Description = "Created automatically for import from BoardGameGeek.\nbgg-boardgame-id: " + bggBoardgame.Objectid + ". bgg-boardgame-name: " + bggBoardgame.Name + ". bgg-imported-on: " + Helper.ConvertDateToUIString(DateTime.Now),
                };
                // Persisted and added to BoardGames so later plays of the same game in this import
                // find it by the marker or CloudId.
                await dataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame, suppressEvent: true, suppressSync: true);
                BoardGames.Add(boardgame);
            }

            return boardgame;
        }
        /// <summary>
        /// The first matching branch wins, so the order sets priority. Owned plus Wishlist gives
        /// "Owned". ForTrade alone also gives "Owned". PreviouslyOwned alone gives "Played". An
        /// empty list, or only unknown codes, gives "Other".
        /// </summary>
        string GetCollectionNameForStatus(List<UserGameStatus> status)
        {
            if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.Owned, StringComparison.OrdinalIgnoreCase)) ||
                status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.ForTrade, StringComparison.OrdinalIgnoreCase)))
            {
                return "Owned";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.WantedInTrade, StringComparison.OrdinalIgnoreCase)) ||
                     status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.Wishlist, StringComparison.OrdinalIgnoreCase)) ||
                     status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.WantToBuy, StringComparison.OrdinalIgnoreCase)))
            {
                return "Wishlist";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.Preordered, StringComparison.OrdinalIgnoreCase)))
            {
                return "Pre-ordered";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.PreviouslyOwned, StringComparison.OrdinalIgnoreCase)))
            {
                return "Played";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.WantToPlay, StringComparison.OrdinalIgnoreCase)))
            {
                return "Want To Play";
            }
            return "Other";
        }
        /// <summary>
        /// Returns null without touching the repository when no tag applies, so callers must handle
        /// a null tag.
        /// </summary>
        public async Task<Tag> GetOrCreateTag(DataRepository dataRepository, UserGame usergame)
        {
            var tagName = GetTagNameForStatus(usergame.Status);
            if (string.IsNullOrEmpty(tagName))
                return null;
            return await GetOrCreateTag(dataRepository, tagName);
        }
        async Task<Tag> GetOrCreateTag(DataRepository dataRepository, string name)
        {
            // The marker is lowercased, as in the collection lookup, so the case of the tag name
            // does not affect the match.
            var nameTag = "bgg-tag: " + name.ToLowerInvariant();
            Tag tag = Tags.FirstOrDefault(x => (x.Description ?? "").Contains(nameTag));

            if (tag == null)
            {
                tag = Tags.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            if (tag == null)
            {
                // The description marker uses the same lowercase "bgg-tag: " form searched above,
                // so later imports find this tag even if it is renamed.
                tag = new Tag()
                {
                    Name = name,
                    Description = "Created automatically for import from BoardGameGeek.\nbgg-tag: " + name.ToLowerInvariant() + ". bgg-imported-on: " + Helper.ConvertDateToUIString(DateTime.Now),
                };
                await dataRepository.UpsertAsync<Tag, TagSavedEvent>(tag, suppressEvent: true, suppressSync: true);
                Tags.Add(tag);
            }

            return tag;
        }
        /// <summary>
        /// The priority differs from GetCollectionNameForStatus: trade and buy statuses come first.
        /// Owned plus WantedInTrade gives the collection "Owned" and the tag "Wanted In Trade".
        /// </summary>
        static string GetTagNameForStatus(List<UserGameStatus> status)
        {
            if (status.Count == 0)
                return null;

            if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.WantedInTrade, StringComparison.OrdinalIgnoreCase)))
            {
                return "Wanted In Trade";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.ForTrade, StringComparison.OrdinalIgnoreCase)))
            {
                return "For Trade";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.WantToBuy, StringComparison.OrdinalIgnoreCase)))
            {
                return "Want To Buy";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.PreviouslyOwned, StringComparison.OrdinalIgnoreCase)))
            {
                return "Previously Owned";
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.Owned, StringComparison.OrdinalIgnoreCase)))
            {
                // Owned and Wishlist yield no tag. These states show only through the collection
                // that GetCollectionNameForStatus chooses.
                return null;
            }
            else if (status.Any(x => string.Equals(x.Code, BoardGameGeekHelper.Wishlist, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }
            // Reached when the list is not empty but holds none of the codes above. The statuses
            // are logged and no tag is created.
            Helper.LogDebug("||| --- >>> Unknown import code for tag: " + string.Join(", ", status));
            return null;
        }
    }
}
