/*
 * Drives the app through the Phone driver for import, barcode scan, highlighted games, filtering
 * and image search. Rows reads the current screen, keeps only list entries and trims each to its
 * title, so assertions compare titles alone. Import and OpenMyGames bundle the tap sequences most
 * tests start from, and SearchImageOfCatan chains both to reach the image picker. The purchase
 * test adds a product id to a static purchase list and restarts the app after adding it. It clears
 * the list afterwards so later tests do not run as premium.
 */
using System.Linq;
using Plugin.InAppBilling;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    // Import from BGG, barcode search, highlighted games, advanced search and image search against the local server (stubs/Server/data).
    public class ImportAndScanTests : AppTest
    {
        /// <summary>
        /// Example: the line '- Catan (1995) | 3-4 players' yields 'Catan (1995)'. Lines without
        /// the leading '- ', such as headings, are dropped.
        /// </summary>
        string[] Rows() => Phone.Screen().Split('\n').Where(l => l.StartsWith("- ")).Select(l => l.Substring(2).Split(" | ")[0]).ToArray();

        void Import(string user)
        {
            Phone.Tap("Sync from BGG");
            // Answers the prompt opened by the sync tap with the user name to import.
            Phone.Answer(user);
        }

        void OpenMyGames(string collection)
        {
            Phone.Tap("My Games");
            Phone.Tap(collection);
        }

        [Fact]
        public void ImportedGamesAndPlaysShowAndASecondImportAddsNoDuplicates()
        {
            Import("alice");
            OpenMyGames("Owned");
            Assert.Equal(new[] { "Carcassonne (2000)", "Catan (1995)" }, Rows());
            // The test leaves My Games, runs the second import, then returns, so equal rows show
            // that the repeat import added nothing.
            Phone.Tap("Search");
            Import("alice");
            Phone.Tap("My Games");
            Assert.Equal(new[] { "Carcassonne (2000)", "Catan (1995)" }, Rows());
            Phone.Tap("Sessions");
            // Two plays of one game appear as a single row with a count, so 'Catan (2x)' checks
            // that imported plays are grouped.
            Assert.Equal(new[] { "Catan (2x)", "Carcassonne" }, Rows());
            Phone.Tap("Catan");
            Assert.Contains("GAME: [Catan]", Phone.Screen());
        }

        [Fact]
        public void ImportPairsDetailsByIdKeepsLinksAndTellsPlayIdsApart()
        {
            // bob's first game is unknown to the server, his play 12 follows alice's play 123, and Carcassonne (for trade) gets a tag.
            Import("alice");
            Import("bob");
            OpenMyGames("Wishlist");
            Assert.Equal(new[] { "Pandemic (2008)", "Ticket to Ride (2004)" }, Rows());
            Phone.Tap("Sessions");
            Assert.Contains("Pandemic", Rows());
            Phone.Tap("My Games");
            Phone.Tap("Wishlist");
            // Picks Owned from the collection prompt that tapping Wishlist opens, which switches
            // the list back to owned games.
            Phone.Answer("Owned");
            Phone.Tap("Carcassonne");
            Phone.Tap("Edit");
            Assert.Contains("Tile Placement", Phone.Screen());
        }

        [Fact]
        public void ScanSearchesAKnownCodeAndLearnsAnUnknownOne()
        {
            Phone.Tap("Scan");
            Phone.Tap("Close");
            // Closing the scanner without a code must not be treated as an unknown barcode.
            Assert.DoesNotContain("Barcode not found", Phone.Screen());
            Phone.Tap("Scan");
            Phone.Scan("4010168050126");
            Assert.Equal(new[] { "Ticket to Ride" }, Rows());
            Phone.Tap("Scan");
            Phone.Scan("8712345000776");
            Assert.Contains("Barcode not found", Phone.Screen());
            // Answering the not-found prompt with a name ties the scanned code to that game, so
            // the second scan of the same code lists it instead of asking again.
            Phone.Answer("Cathedral");
            Phone.Tap("Clear");
            Phone.Tap("Scan");
            Phone.Scan("8712345000776");
            var screen = Phone.Screen();
            Assert.DoesNotContain("Barcode not found", screen);
            Assert.Contains("- Cathedral | 1978", screen);
        }

        [Fact]
        public void HelpPanelListsTheCurrentHighlightedGamesAndOpensOne()
        {
            var screen = Phone.Screen();
            Assert.Contains("Wingspan", screen);
            Assert.Contains("Gloomhaven", screen);
            Assert.DoesNotContain("Dominion", screen);
            Assert.DoesNotContain("Cat Lady", screen);
            Phone.Tap("Wingspan");
            Assert.Contains("== Wingspan (2019) ==", Phone.Screen());
        }

        [Fact]
        public void FilterOnMinPlayersReturnsOnlyTheGamesThatFit()
        {
            Phone.Tap("Filter");
            Phone.Type("Min players", "5");
            Phone.Tap("Search");
            Assert.Equal(new[] { "Catacombs", "Scattergories", "Carcassonne", "Ticket to Ride", "7 Wonders" }, Rows());
        }

        void SearchImageOfCatan()
        {
            Import("alice");
            OpenMyGames("Owned");
            Phone.Tap("Catan");
            Phone.Tap("Edit");
            Phone.Tap("Image");
            Phone.Answer("Search");
        }

        [Fact]
        public void ImageSearchWithoutPremiumOpensThePurchasePopup()
        {
            SearchImageOfCatan();
            Assert.Contains("UPGRADE TO PREMIUM", Phone.Screen());
        }

        [Fact]
        public void ImageSearchWithAPurchaseSelectsAnImage()
        {
            InAppBillingImplementation.TestPurchases.Add("dradavex.myboardgamecollection.premium");
            try
            {
                Phone.Restart();
                SearchImageOfCatan();
                Phone.Tap("Island set up");
                Assert.Contains("pic/13_2.png]", Phone.Screen());
            }
            finally
            {
                // The purchase list is static, so clearing it in finally keeps later tests from
                // seeing premium even when an assertion fails.
                InAppBillingImplementation.TestPurchases.Clear();
            }
        }
    }
}
