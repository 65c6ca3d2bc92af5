/*
 * Drives the app's search tab and game detail pages through Phone, reading each screen back as
 * text and asserting on its rows and popups. Do runs one action and then captures the screen. Rows
 * pulls the first column of each list row, and OpenCatan searches for and opens the game that
 * several tests start from. The tests cover paging with load more, the ranking tabs, the detail
 * popups, moving through also-liked games, a link to a game the catalogue lacks, expansions, and
 * adding, editing and deleting a collection game.
 */
using System.Linq;
using AndroidHost;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    // Search tab and game detail against the local server's catalogue (stubs/Server/data).
    public class SearchAndDetailTests : AppTest
    {
        /// <summary>
        /// Capturing the screen right after the action lets one expression both act and hand the
        /// resulting state to an assertion.
        /// </summary>
        string Do(System.Action action)
        {
            action();
            return Phone.Screen();
        }

        /// <summary>
        /// Keeps only lines starting with "- ", drops that prefix and cuts at the first " | ", so
        /// "- Catan (1995) | 3-4 players" becomes "Catan (1995)".
        /// </summary>
        string[] Rows(string screen) => screen.Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Substring(2).Split(" | ")[0]).ToArray();

        /// <summary>
        /// Typing "cat" lists Catan among the matches, so the tap opens its detail page, and that
        /// page's screen is returned.
        /// </summary>
        string OpenCatan()
        {
            Phone.Type("Search", "cat");
            return Do(() => Phone.Tap("Catan"));
        }

        [Fact]
        public void SearchListsMatchesLoadsMoreAndEmptySearchShowsHelp()
        {
            // The first page holds five matches in the server's order; load more appends further
            // rows, and the last row after it is a name that holds "cat" in the middle.
            Assert.Equal(new[] { "Catan", "Catan: Seafarers", "Cathedral", "Catacombs", "Cat Lady" }, Rows(Do(() => Phone.Type("Search", "cat"))));
            Assert.Equal("Scattergories", Rows(Do(() => Phone.Tap("load more"))).Last());
            // Clearing the box brings back the help text rather than an empty-results message.
            var screen = Do(() => Phone.Type("Search", ""));
            Assert.Contains("Sync from BGG", screen);
            Assert.DoesNotContain("No results", screen);
        }

        [Fact]
        public void PopularBestAndMostPlayedFollowTheServerOrder()
        {
            Assert.Equal(new[] { "Wingspan", "Catan", "Gloomhaven", "Cat Lady", "Pandemic", "Carcassonne", "7 Wonders" }, Rows(Do(() => Phone.Tap("Popular"))));
            Assert.Equal(new[] { "Gloomhaven", "Wingspan", "7 Wonders", "Pandemic", "Dominion" }, Rows(Do(() => Phone.Tap("Best"))));
            // After load more on Best, the eighth row (index 7) is Catan, so the list grew past
            // the five rows of the first page.
            Assert.Equal("Catan", Rows(Do(() => Phone.Tap("load more")))[7]);
            Assert.Equal(new[] { "Catan", "Carcassonne", "Ticket to Ride", "Pandemic", "Wingspan" }, Rows(Do(() => Phone.Tap("Most played"))));
        }

        [Fact]
        public void ResultOpensDetailsAndItsPopupsListTheServerData()
        {
            var screen = OpenCatan();
            Assert.StartsWith("== Catan (1995) ==", screen);
            Assert.Contains("Players\n3-4\nPlaytime (min)\n60-120\n", screen);
            Assert.Contains("Roll for resources", screen);
            // A catalogue game has no stored row to take a main image.
            Assert.DoesNotContain("Use as main image", Do(() => Phone.Tap("image")));
            Phone.Back();
            // Only comments longer than 125 characters show; a full page of 50 has a next page.
            screen = Do(() => Phone.Tap("Comments"));
            Assert.Contains("bobthebuilder41 | 6 | The robber", screen);
            Assert.DoesNotContain("Classic.", screen);
            // Tapping the glyph loads the next page of comments, whose entries follow the first
            // page's 50.
            Assert.Contains("bobthebuilder51 | 6 | Second page", Do(() => Phone.Tap("glyph F142")));
            Phone.Back();
            Assert.Contains("Catan: first game walkthrough | English | 1:02:03", Do(() => Phone.Tap("Videos")));
            // The video link is opened in the browser, which shows up as a line of screen text.
            Assert.Contains("browser https://www.youtube.com/watch?v=cTn0yyLxHq4", Do(() => Phone.Tap("How to play")));
            Phone.Back();
            Assert.Contains("Best opening placements in Catan?", Do(() => Phone.Tap("Reddit")));
            Phone.Back();
            // The share text is built from the game name and its catalogue page.
            Assert.Contains("share Catan | Checkout Catan | https://boardgamegeek.com/boardgame/13", Do(() => Phone.Tap("Share")));
        }

        [Fact]
        public void AlsoLikedPickOpensThatGameAndBackReturnsToTheList()
        {
            OpenCatan();
            // Skip(3) drops the popup's first three rows, leaving the four also-liked picks in
            // order.
            Assert.Equal(new[] { "Carcassonne", "Catan: Seafarers", "Scattergories", "Ticket to Ride" }, Rows(Do(() => Phone.Tap("Also liked"))).Skip(3).ToArray());
            Assert.StartsWith("== Carcassonne (2000) ==", Do(() => Phone.Tap("Carcassonne")));
            // One level deeper: the also-liked game's own also-liked pick loads, and back reopens its list.
            Phone.Tap("Also liked");
            Assert.StartsWith("== Ticket to Ride (2004) ==", Do(() => Phone.Tap("Ticket to Ride")));
            // Back from the deeper game reopens Carcassonne's also-liked list, which holds the
            // Wingspan row.
            Assert.Contains("Wingspan | Attract birds", Do(() => Phone.Back()));
            Phone.Back();
            // Two more backs close that list and leave Carcassonne, landing on Catan with its own
            // also-liked list open again.
            var screen = Do(() => Phone.Back());
            Assert.StartsWith("== Catan (1995) ==", screen);
            Assert.Contains("Ticket to Ride | Claim railway routes", screen);
        }

        [Fact]
        public void GameTheCatalogueDoesNotKnowIsNotAdded()
        {
            // The id is not in the catalogue, so loading fails, and Add then reports missing data
            // and never offers a collection.
            Phone.Link("https://boardgamegeek.com/boardgame/999999/nope");
            Assert.Contains("toast: Error: Something went wrong.", Phone.Screen());
            var screen = Do(() => Phone.Tap("Add"));
            Assert.Contains("toast: Error: Data isn't showing. Please try again.", screen);
            Assert.DoesNotContain("Add to", screen);
        }

        [Fact]
        public void DeletingTheShownLastImageLeavesTheImagesOpenable()
        {
            Phone.Type("Search", "seafarers");
            Phone.Tap("Catan: Seafarers");
            Phone.Tap("Add");
            Phone.Answer("Owned");
            Phone.Tap("My Games");
            Phone.Answer("Owned");
            Phone.Tap("Catan: Seafarers");
            // Two > taps step to the last image, which is the one deleted below.
            Phone.Tap(">");
            Phone.Tap(">");
            Phone.Tap("Edit");
            Phone.Tap("Images");
            Phone.Tap("Ships");
            Phone.Tap("Delete");
            Phone.Back();
            Phone.Back();
            // After the shown image is deleted, the images popup must still open and offer the
            // main-image choice.
            Assert.Contains("Use as main image", Do(() => Phone.Tap("image")));
        }

        [Fact]
        public void ExpansionResultOpensWithItsParentGame()
        {
            Phone.Type("Search", "seafarers");
            var screen = Do(() => Phone.Tap("Catan: Seafarers"));
            Assert.StartsWith("== Catan: Seafarers (1997) ==", screen);
            // The parent game is shown as a line with ">" after the expansion's name.
            Assert.Contains("Catan: Seafarers\nCatan >", screen);
        }

        [Fact]
        public void AddedGameShowsInMyGamesTakesAMainImageFavouriteAndDelete()
        {
            OpenCatan();
            Phone.Tap("Add");
            Assert.Contains("toast: Catan was added to the collection", Do(() => Phone.Answer("Owned")));
            Phone.Tap("My Games");
            Assert.Contains("- Catan (1995) | 3-4 players", Do(() => Phone.Answer("Owned")));
            Phone.Tap("Catan");
            Phone.Tap(">");
            Phone.Tap("image#2");
            // image#2 picks the second image; once it is chosen as main, the first row of the
            // screen is that picture.
            Assert.Equal("[image " + Driver.ServerUrl + "/pic/13_3.png]", Rows(Do(() => Phone.Tap("Use as main image")))[0]);
            Assert.Contains("Catan\nFavorite\n", Do(() => Phone.Tap("Favourite")));
            // The restart shows the favourite flag was stored and not only shown on screen.
            Phone.Restart();
            Phone.Tap("My Games");
            Assert.Contains("Catan\nFavorite\n", Do(() => Phone.Tap("Catan")));
            // Delete needs the Yes confirm, and after it the game no longer appears in My Games.
            Phone.Tap("DELETE");
            Phone.Tap("Yes");
            Assert.DoesNotContain("- Catan", Do(() => Phone.Tap("My Games")));
        }
    }
}
