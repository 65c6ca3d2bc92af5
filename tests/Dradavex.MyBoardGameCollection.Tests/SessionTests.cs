/*
 * Exercises the play-session pages: logging a session, filtering the list, editing and deleting,
 * statistics, and logging from a game's detail page. Consent is marked as given before each test's
 * constructor runs and put back on Dispose. The constructor waits out and answers any consent
 * popup left over from an earlier test. LogCatan fills the add form with two players and returns
 * the list screen, and Filter waits out the search box's delay before it reads the screen. Some
 * tests write or read rows through a DataRepository directly, alongside the phone steps.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Prism.Events;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class SessionTests : AppTest
    {
        // Until answered, the consent popup opens over every page; it is taken as given before the start.
        readonly bool _consent = GiveConsent();

        /// <summary>
        /// Sets the static flag and returns its old value; as a field initializer it runs before
        /// the constructor body, so consent is in place before the popup check there.
        /// </summary>
        static bool GiveConsent()
        {
            var before = App.ConsentGiven;
            App.ConsentGiven = true;
            return before;
        }

        public SessionTests()
        {
            // A consent popup still due from an earlier test's pages would open over an edit page and save it early.
            Thread.Sleep(2100);
            if (Phone.Screen().Contains("anonymous usage"))
                Phone.Tap("Yes");
        }

        /// <summary>
        /// Puts the consent flag back to its value from before this test, after the base cleanup
        /// has run.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            App.ConsentGiven = _consent;
        }

        /// <summary>
        /// Fills the add form for two plays of 45 minutes at one location with two players, gives
        /// only the first a score and a win, then saves and returns the list screen.
        /// </summary>
        string LogCatan()
        {
            Phone.Tap("Sessions");
            Phone.Tap("fab");
            Phone.Type("GAME", "Catan");
            Phone.Type("NUMBER OF PLAYS", "2");
            Phone.Type("LOCATION", "Home");
            Phone.Type("MINUTES", "45");
            Phone.Tap("Add player");
            Phone.Type("PLAYER", "Ann");
            Phone.Type("SCORE", "10");
            Phone.Tap("HAS WON");
            Phone.Tap("Add player");
            // The #2 suffix addresses the second player's field rather than the first's.
            Phone.Type("PLAYER#2", "Bob");
            Phone.Tap("Add");
            return Phone.Screen();
        }

        // The search box refreshes at once and again after its debounce delay.
        string Filter(string text)
        {
            Phone.Type("Filter on", text);
            // The 600 ms sleep outlasts the debounce, so the later refresh has run before WaitIdle
            // and the screen read.
            Thread.Sleep(600);
            Phone.WaitIdle();
            return Phone.Screen();
        }

        [Fact]
        public void AddedSessionIsListedUnderTodayWithItsPlayersAndAGameIsRequired()
        {
            // The group header is today's long date, so the session was saved on the current day.
            Assert.Contains("# " + DateTime.Now.ToLongDateString() + "\n- Catan (2x) | 45 minutes | Ann, Bob | Home", LogCatan());
            Phone.Tap("fab");
            Phone.Type("LOCATION", "Home");
            // With no game the save is refused with a toast, and the form stays open with its Add
            // button.
            Phone.Tap("Add");
            var screen = Phone.Screen();
            Assert.Contains("toast: Error: Game is required", screen);
            Assert.Contains("[Add]", screen);
            Phone.Restart();
            Phone.Tap("Sessions");
            Assert.Contains("- Catan (2x) | 45 minutes | Ann, Bob | Home", Phone.Screen());
            // After the restart the count is one, so the refused session was never stored.
            Assert.Contains("== Play sessions (1) ==", Phone.Screen());
            Phone.Tap("Catan");
            Assert.Matches("PLAYER: \\[Ann\\](.|\n)*SCORE: \\[10\\]\nHAS WON\n\\[x\\](.|\n)*PLAYER: \\[Bob\\]", Phone.Screen());
        }

        [Fact]
        public async Task SessionIsFoundByAllSearchWordsKeepsAnEditedNoteAndTimeAndIsDeletedWithItsPlayersAfterTheConfirm()
        {
            LogCatan();
            // Zed is typed first so that the Ann filter below arrives within its delay and must
            // still decide the result.
            Phone.Type("Filter on", "Zed");
            Assert.Contains("Catan (2x)", Filter("Ann")); // typed within the delay of the one before
            // Words match across different fields and regardless of case, here the location and a
            // player.
            Assert.Contains("Catan (2x)", Filter("home ann"));
            Assert.DoesNotContain("Catan", Filter("Zed"));
            // Every word must match; one word that matches nothing hides the session.
            Assert.DoesNotContain("Catan", Filter("Ann Zed"));
            Filter("");
            Phone.Tap("Catan");
            // A delete that is not confirmed leaves the page's save on leaving in place.
            Phone.Tap("Delete");
            Phone.Tap("No");
            Phone.Type("NOTES#1", "Great game");
            Phone.Pick("PLAYED ON#2", "20:15");
            // Leaving the page saves it, and the restart shows that the note and time were stored.
            Phone.Back();
            Phone.Restart();
            Phone.Tap("Sessions");
            Phone.Tap("Catan");
            Assert.Contains("time : 20:15:00\nNOTES\nNOTES: [Great game]", Phone.Screen());
            Phone.Tap("Delete");
            Assert.Contains("Do you really want to delete Catan?", Phone.Screen());
            Phone.Tap("Yes");
            Assert.DoesNotContain("Catan", Phone.Screen());
            // Checks the database directly: no session player rows remain, so the players were
            // removed with the session.
            using (var repository = new DataRepository(new EventAggregator()))
                Assert.False(await repository.HasAsync<PlaySessionPlayer>());
        }

        [Fact]
        public async Task StatisticsCountGamesByTitleAndSumPlaysAndMinutes()
        {
            Phone.Tap("Sessions");
            Phone.Tap("STATISTICS");
            // With no sessions the statistics popup reports no results and has to be dismissed
            // with Ok.
            Assert.Contains("No results", Phone.Screen());
            Phone.Answer("Ok");
            LogCatan();
            using (var repository = new DataRepository(new EventAggregator()))
                await repository.UpsertAsync<PlaySession, PlaySessionSavedEvent>(new PlaySession { PlayedGameTitle = "Azul", NumberOfPlays = 1, TimePlayedInMinutes = 30, PlayedOn = DateTime.Now }, suppressSync: true);
            Phone.Tap("STATISTICS");
            // Catan's one session of 2 plays and 45 minutes plus Azul's 1 play of 30 gives 2
            // games, 3 plays and 75 minutes, which is 1 hour 15; the Regex strips markup tags from
            // the screen first.
            Assert.Contains("You played 2 different games 3 times for 1 hours and 15 minutes.", Regex.Replace(Phone.Screen(), "<[^>]+>", ""));
        }

        [Fact]
        public async Task LogPlayFromAGamesDetailPageSavesASessionOfThatGame()
        {
            BoardGame game;
            LogCatan();
            Phone.Restart();
            using (var repository = new DataRepository(new EventAggregator()))
            {
                var owned = (await repository.GetAsync<Collection>()).First(x => x.Name == "Owned");
                // The game is stored in Owned so it appears under My Games, and its saved Id is
                // kept for the check at the end.
                game = (await repository.UpsertAsync<BoardGame, BoardGameSavedEvent>(new BoardGame { Name = "Azul", CollectionId = owned.Id }, suppressSync: true)).Item;
            }
            Phone.Tap("My Games");
            Phone.Answer("Owned");
            Phone.Tap("Azul");
            Phone.Tap("Log play");
            // Log play fills in the game's name on the new session form.
            Assert.Contains("GAME: [Azul]", Phone.Screen());
            Phone.Tap("Add");
            Phone.Back();
            Phone.Tap("Sessions");
            Assert.Contains("== Play sessions (2) ==", Phone.Screen());
            using (var repository = new DataRepository(new EventAggregator()))
                Assert.Equal(game.Id, (await repository.GetAsync<PlaySession>()).Single(x => x.PlayedGameTitle == "Azul").PlayedGameId);
        }
    }
}
