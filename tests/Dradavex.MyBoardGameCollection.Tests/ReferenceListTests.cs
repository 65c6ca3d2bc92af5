/*
 * Tests the reference lists under More (collections, languages, places, people and tags) through
 * the UI, and checks repository behaviour underneath with DataRepository instances opened
 * directly. The theory runs one add, rename, restart and delete cycle for each list and expects
 * each seeded name exactly once. The deletion tests seed rows through the repository, delete, then
 * open a fresh repository to see which references were cleared. The migration test writes a
 * version-1 SQLite file while the app is stopped and expects the restarted app to import it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.v1;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Prism.Events;
using Xunit;
using V1 = Dradavex.MyBoardGameCollection.Data.v1.Models;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class ReferenceListTests : AppTest
    {
        void Open(string menu)
        {
            Phone.Tap("More");
            Phone.Tap(menu);
        }

        [Theory]
        [InlineData("Manage your collections", "Owned,Wishlist,Played")]
        [InlineData("Manage the languages", "English")]
        [InlineData("Manage the places", "")]
        [InlineData("Manage the people", "")]
        [InlineData("Manage your tags", "")]
        public void ListAddRenameKeepDelete(string menu, string seeds)
        {
            Open(menu);
            var screen = Phone.Screen();
            // An empty seed string splits into one empty entry, which the length filter drops, so
            // lists with no defaults check nothing here. Single fails if a seed appears twice.
            foreach (var seed in seeds.Split(',').Where(s => s.Length > 0))
                Assert.Single(screen.Split('\n'), l => l.StartsWith("- " + seed));
            Phone.Tap("fab");
            // Clearing the name first makes Add fail with the required toast before a valid name
            // is tried.
            Phone.Type("Name", "");
            Phone.Tap("Add");
            Assert.Contains("toast: Name is required", Phone.Screen());
            Phone.Type("Name", "Family");
            Phone.Tap("Add");
            Assert.Contains("- Family", Phone.Screen());
            Phone.Tap("Family");
            Phone.Type("Name", "Family2");
            // Going back from the renamed item keeps the edit, and the restart then shows the new
            // name was stored.
            Phone.Back();
            Phone.Restart();
            Open(menu);
            Assert.Contains("- Family2", Phone.Screen());
            Phone.Tap("Family2");
            Phone.Tap("Delete");
            Phone.Tap("Yes");
            Assert.DoesNotContain("Family2", Phone.Screen());
        }

        [Fact]
        public async Task CollectionColourAndBoardGames()
        {
            using (var repository = new DataRepository(new EventAggregator()))
                await repository.UpsertAsync<BoardGame, BoardGameSavedEvent>(new BoardGame { Name = "Catan" });
            Open("Manage your collections");
            Phone.Tap("fab");
            Phone.Type("Name", "Family");
            Phone.Type("Color on search page", "#FF0000");
            Phone.Tap("Add");
            Phone.Tap("Family");
            Phone.Tap("board games");
            Phone.Tap("Catan (?)");
            Phone.Tap("Select");
            Phone.Type("Name", "Family3");
            Phone.Back();
            Phone.Restart();
            Open("Manage your collections");
            Phone.Tap("Family3");
            var screen = Phone.Screen();
            // The colour typed as #FF0000 is shown with full alpha as #FFFF0000.
            Assert.Contains("[#FFFF0000]", screen);
            Assert.Contains("1 board games", screen);
            Phone.Tap("Delete");
            Phone.Tap("Yes");
            using (var repository = new DataRepository(new EventAggregator()))
                Assert.Null((await repository.GetAsync<BoardGame>()).Single().CollectionId);
        }

        [Fact]
        public async Task DeletesClearWhatPointsAtTheItem()
        {
            using (var repository = new DataRepository(new EventAggregator()))
            {
                var language = (await repository.UpsertAsync<Language, LanguageSavedEvent>(new Language { Name = "Dutch" })).Item;
                var location = (await repository.UpsertAsync<Location, LocationSavedEvent>(new Location { Name = "Club" })).Item;
                var person = (await repository.UpsertAsync<Person, PersonSavedEvent>(new Person { Name = "Ann" })).Item;
                var tag = (await repository.UpsertAsync<Tag, TagSavedEvent>(new Tag { Name = "Fun" })).Item;
                // The link refers to the tag only by LinkType and LinkId, so deleting the tag must
                // also remove this link row.
                var link = new BoardGameLink { LinkType = LinkTypes.Tag, LinkId = tag.Id };
                await repository.UpsertAsync<BoardGame, BoardGameSavedEvent>(new BoardGame { Name = "Catan", LanguageId = language.Id, LinkItems = new List<BoardGameLink> { link } });
                await repository.UpsertAsync<PlaySession, PlaySessionSavedEvent>(new PlaySession { LocationId = location.Id });
                await repository.UpsertAsync<PlaySessionPlayer, PlaySessionPlayerSavedEvent>(new PlaySessionPlayer { PlayerId = person.Id });
                await repository.DeleteAsync<Language, LanguageDeletedEvent>(language);
                await repository.DeleteAsync<Location, LocationDeletedEvent>(location);
                await repository.DeleteAsync<Person, PersonDeletedEvent>(person);
                await repository.DeleteAsync<Tag, TagDeletedEvent>(tag);
            }
            using (var repository = new DataRepository(new EventAggregator()))
            {
                // A fresh repository reads the stored state: each referenced id is reset to null
                // and the tag link is gone, while the rows that held the references remain.
                Assert.Null((await repository.GetAsync<BoardGame>()).Single().LanguageId);
                Assert.Null((await repository.GetAsync<PlaySession>()).Single().LocationId);
                Assert.Null((await repository.GetAsync<PlaySessionPlayer>()).Single().PlayerId);
                Assert.False(await repository.HasAsync<BoardGameLink>());
            }
        }

        [Fact]
        public async Task V1DatabaseWithDataIsMigrated()
        {
            var path = Repository.DatabaseLocation;
            // Stopping first lets the test delete and recreate the database file before the app
            // starts again.
            Phone.Stop();
            // Both the database and its '.migrated' companion file are removed, so the start sees
            // only the version-1 file.
            File.Delete(path + ".migrated");
            File.Delete(path);
            using (var v1 = new SQLite.SQLiteConnection(path))
            {
                // Every version-1 table is created, even the ones left empty, so the migration
                // reads a complete old schema.
                foreach (var type in new[] { typeof(V1.Collection), typeof(V1.BoardGame), typeof(V1.Language), typeof(V1.Location), typeof(V1.Player), typeof(V1.Tag), typeof(V1.Media), typeof(V1.PlaySession), typeof(V1.PlaySessionPlayer) })
                    v1.CreateTable(type);
                v1.Insert(new V1.Collection { Id = "c1", Name = "Shelf" });
                v1.Insert(new V1.BoardGame { Id = "b1", Name = "The Catan", CollectionId = "c1" });
            }
            Phone.Start();
            Open("Manage your collections");
            Assert.Contains("- Shelf", Phone.Screen());
            using (var repository = new DataRepository(new EventAggregator()))
                Assert.Equal("The Catan", (await repository.GetAsync<BoardGame>()).Single().Name);
        }
    }
}
