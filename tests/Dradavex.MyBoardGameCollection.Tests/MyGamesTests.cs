/*
 * Runs the My Games tab end to end: custom games, tags, filters, random pick, CSV export, premium
 * gates, links, loans and barcodes. The constructor answers the first-visit collection prompt, so
 * every test starts on the Owned list. Lines and Rows read the screen again on each access, which
 * lets Until poll them. Many steps finish off the UI thread, so tests wait for a visible result
 * before they assert. Add fills the new-game form and waits until that game's row appears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class MyGamesTests : AppTest
    {
        public MyGamesTests()
        {
            // The first visit asks for the collection.
            Phone.Tap("My Games");
            Phone.Answer("Owned");
            Phone.Screen();
        }

        List<string> Lines => Phone.Read().Lines.Select(l => l.Trim()).ToList();

        List<string> Rows => Lines.Where(l => l.StartsWith("- ")).ToList();

        static void Until(System.Func<bool> done)
        {
            // Polls at most 150 times at 100 ms, about 15 seconds, then returns without error, so
            // the caller's following assertion is what reports a timeout.
            for (var i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
        }

        void Add(string name, string minPlayers, string maxPlayers)
        {
            Phone.Tap("fab");
            Phone.Type("Name", name);
            Phone.Type("Min players", minPlayers);
            Phone.Type("Max players", maxPlayers);
            Phone.Tap("Save");
            // Matching '- ' plus the name finds the row whatever year or player text follows it.
            Until(() => Rows.Any(r => r.StartsWith("- " + name)));
        }

        [Fact]
        public void CustomGameNeedsANameAndItsEditsAreKeptAfterARestart()
        {
            Phone.Tap("fab");
            Phone.Tap("Save");
            // After the failed save the form is still open, so typing the name continues the same
            // unsaved game.
            Assert.Contains("toast: Collection & Name are required", Phone.Screen());
            Phone.Type("Name", "Test Game");
            // A tag picked before the first save is stored with the new game.
            Phone.Tap("Tags");
            Phone.Tap("NEW");
            Phone.Answer("coop");
            Until(() => Lines.Any(l => l.EndsWith("| coop")));
            Phone.Tap("coop");
            Phone.Tap("Select");
            Phone.Tap("Save");
            // Waiting for exactly one row keeps the assertion from running before the save lands.
            Until(() => Rows.Count == 1);
            Assert.Equal(new[] { "- Test Game | coop" }, Rows);

            Phone.Tap("Test Game");
            // Comments need a BoardGameGeek id.
            Assert.DoesNotContain("[Comments]", Phone.Screen());
            Phone.Tap("Edit");
            Phone.Type("Year", "2001");
            Phone.Type("Min players", "2");
            Phone.Type("Max players", "4");
            Phone.Tap("Tags");
            Phone.Tap("NEW");
            Phone.Answer("solo");
            Until(() => Lines.Any(l => l.EndsWith("| solo")));
            Phone.Tap("solo");
            Phone.Tap("Select");
            // Clear takes out the stored tag and the one picked earlier in this visit.
            Phone.Tap("Tags");
            Phone.Tap("Clear");
            Phone.Back();
            // Leaving saves; the detail page reloads once the save (and its sync check) is done.
            Until(() => Lines.Contains("2001"));
            Phone.Restart();
            Phone.Tap("My Games");
            // After the restart the row shows the year and player range from the edit, and no tag,
            // since Clear removed both.
            Assert.Equal(new[] { "- Test Game (2001) | 2-4 players" }, Rows);
        }

        [Fact]
        public void FilterOnPlayersHidesGamesThatDoNotFitAndClearShowsThem()
        {
            Add("Duel", "1", "2");
            Add("Party", "3", "6");
            Phone.Tap("glyph F236");
            Assert.Contains("Collection: Owned v", Lines);
            Phone.Type("Players", "3");
            Phone.Tap("Apply");
            Assert.Equal(new[] { "- Party | 3-6 players" }, Rows);
            Phone.Tap("glyph F236");
            Phone.Tap("Clear");
            Phone.Tap("Apply");
            Assert.Equal(new[] { "- Duel | 1-2 players", "- Party | 3-6 players" }, Rows);
        }

        [Fact]
        public void RandomOpensAListedGameAndExportWritesTheListedRows()
        {
            Add("Duel", "1", "2");
            Add("Party, Deluxe", "3", "6");
            Phone.Tap("RANDOM");
            // Lines[0] is the detail header, so the random pick must be one of the two listed
            // games.
            Assert.Matches(@"^== (Duel|Party, Deluxe) ==$", Lines[0]);
            Phone.Back();

            Phone.Tap("EXPORT");
            Phone.Answer("games.csv");
            // The file is written off the UI thread, then handed to the share sheet.
            Match share = Match.Empty;
            // Sleeping in the loop's increment gives up to 50 tries, 100 ms apart, to find the
            // share line on screen.
            for (var i = 0; i < 50 && !share.Success; i++, Thread.Sleep(100))
                share = Regex.Match(Phone.Screen(), @"device: share file (\S+games\.csv)");
            // The comma in 'Party, Deluxe' is written as a period so it cannot split the field.
            // The empty fields keep the column count the same for both rows.
            Assert.Equal(new[] { "Duel,0,,,,1-2 players,,", "Party. Deluxe,0,,,,3-6 players,," }, System.IO.File.ReadAllLines(share.Groups[1].Value));
        }

        [Fact]
        public void SortAndLetterJumpArePremiumAndSharingNeedsSignIn()
        {
            Add("Duel", "1", "2");
            Phone.Tap("glyph F4BA");
            Phone.Answer("Year ↓");
            // Without premium, both the year sort and the letter jump open the upgrade popup, and
            // Close dismisses it before the next check.
            Assert.Contains("Upgrade to premium", Lines);
            Phone.Tap("Close");
            Phone.Tap("D");
            Assert.Contains("Upgrade to premium", Lines);
            Phone.Tap("Close");
            Phone.Tap("SHARE");
            Assert.Contains("Sharing is not possible. Please log in first.", Phone.Screen());
            Phone.Tap("Ok");
        }

        [Fact]
        public void LinkAddedOnTheEditPageIsListedWithTheGame()
        {
            Add("Duel", "1", "2");
            Phone.Tap("Duel");
            Phone.Tap("Edit");
            Phone.Tap("Add link");
            Phone.Type("NAME", "Rules");
            Phone.Type("URL", "http://example.org/rules");
            Phone.Tap("Save");
            // Waits for the edit page to show the saved link before opening the URL list.
            Until(() => Lines.Contains("Rules"));
            Phone.Tap("URLs");
            Assert.Contains("- Rules | http://example.org/rules", Lines);
            // The new-game edit page closed by Add no longer hears the delete.
            Phone.Tap("Rules");
            Phone.Tap("Delete");
            Until(() => !Lines.Contains("- Rules | http://example.org/rules"));
            Assert.DoesNotContain("- Rules | http://example.org/rules", Lines);
            Phone.Back();
        }

        [Fact]
        public void LoanToANewPersonAndAScannedBarcodeShowOnTheGame()
        {
            Add("Duel", "1", "2");
            Phone.Tap("Duel");
            Phone.Tap("Loan");
            Phone.Pick("Loaned by", "NEW");
            Phone.Answer("Ann");
            // The new person is selected by a continuation off the UI thread.
            Until(() => Lines.Contains("picker: Ann v"));
            Phone.Tap("Save");
            Until(() => Lines.Contains("Ann"));
            Assert.Contains("Ann", Lines);

            Phone.Tap("Edit");
            Phone.Tap("Scan");
            Phone.Scan("4006381333931");
            Phone.Back();
            // The button shows the popup once the saved barcode has reached the detail page.
            Until(() =>
            {
                Phone.Tap("Barcode");
                return Lines.Contains("barcode EAN_13: 4006381333931");
            });
            Assert.Contains("barcode EAN_13: 4006381333931", Lines);
            Phone.Back();
        }
    }
}
