/*
 * Checks that a new database gets three default collections, that a collection saved through one
 * repository is found by another repository opened later, and that asking for the detail of an
 * unknown game id gives null.
 */
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Prism.Events;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class DataRepositoryTests : AppTest
    {
        [Fact]
        public async Task NewDatabaseHasDefaultCollectionsAndKeepsASavedOne()
        {
            using (var repository = new DataRepository(new EventAggregator()))
            {
                await repository.EnsureDatabaseExists();
                // Names are sorted before the compare so the assertion does not depend on the
                // order the rows come back in.
                var names = (await repository.GetAsync<Collection>()).Select(x => x.Name).OrderBy(x => x).ToList();
                Assert.Equal(new[] { "Owned", "Played", "Wishlist" }, names);
                await repository.UpsertAsync<Collection, CollectionSavedEvent>(new Collection { Name = "Family" }, suppressSync: true);
            }
            // The second repository is opened after the first is disposed, so the saved collection
            // is read back through an instance other than the one that wrote it.
            using (var repository = new DataRepository(new EventAggregator()))
            {
                Assert.True(await repository.HasAsync<Collection>(x => x.Name == "Family"));
                Assert.Null(await repository.GetBoardGameForDetail("no-such-game"));
            }
        }
    }
}
