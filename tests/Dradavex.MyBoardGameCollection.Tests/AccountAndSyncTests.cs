/*
 * Runs the app end to end on Driver instances, each a phone with its own data folder, by tapping
 * labels, typing into fields, answering dialogs and reading the screen as text lines. Before each
 * next step, the helpers poll with Until, reading CloudSyncManager's private static _isSyncing
 * flag by reflection to see that a sync has ended. One test takes an account's game to a second
 * phone and checks that logout and restarting behave; the other covers a cancelled login and
 * profile usernames, including one already taken.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Acr.UserDialogs;
using AndroidHost;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class AccountAndSyncTests : AppTest
    {
        // Sign-in and sync finish off the UI loop; a sync must end before another phone takes the process.
        static readonly FieldInfo Syncing = typeof(CloudSyncManager).GetField("_isSyncing", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Ten hex digits of a new GUID give each run its own account, so runs do not share games
        /// or usernames.
        /// </summary>
        static string NewEmail() => Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";

        /// <summary>
        /// Joining the lines with "\n" lets a check span rows, as SignIn does with "Logout &gt;"
        /// followed by the email on the next line.
        /// </summary>
        static string Text(Driver phone) => string.Join("\n", phone.Read().Lines);

        /// <summary>
        /// Polls up to 100 times, 100 ms apart, letting the UI loop go idle each time, which is
        /// about ten seconds in all. It then asserts once more, so a timeout fails the test instead
        /// of letting it go on.
        /// </summary>
        static void Until(Driver phone, Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
                phone.WaitIdle();
            }
            Assert.True(condition());
        }

        /// <summary>
        /// The field is static, so it is read with a null target.
        /// </summary>
        static void SyncEnded(Driver phone) => Until(phone, () => !(bool)Syncing.GetValue(null));

        /// <summary>
        /// Login opens a prompt, so the helper waits for it before answering with the email. It
        /// then waits for the email to show under Logout and for the sync that follows sign-in to
        /// end.
        /// </summary>
        static void SignIn(Driver phone, string email)
        {
            phone.Tap("More");
            phone.Tap("Settings");
            phone.Tap("Login");
            Until(phone, () => UserDialogs.Open.Count > 0);
            phone.Answer(email);
            Until(phone, () => Text(phone).Contains("Logout >\n" + email));
            SyncEnded(phone);
            phone.Back();
        }

        /// <summary>
        /// Pull to refresh starts a sync, and waiting for it to end keeps the next step from
        /// running while a sync is still under way.
        /// </summary>
        static void AddGame(Driver phone, string name)
        {
            phone.Tap("fab");
            phone.Type("Name", name);
            phone.Tap("Save");
            phone.Tap("pull to refresh");
            SyncEnded(phone);
        }

        [Fact]
        public void AGameSyncsToASecondPhoneOfTheAccountAndNothingSyncsAfterLogout()
        {
            var email = NewEmail();
            SignIn(Phone, email);
            Phone.Tap("My Games");
            // Tapping My Games opens a choice, which Answer settles with Owned.
            Phone.Answer("Owned");
            AddGame(Phone, "Shared Game");
            Phone.Tap("More");
            Assert.Contains(email, Text(Phone));
            Phone.Tap("Settings");
            Phone.Tap("Logout");
            Phone.Tap("Yes");
            Phone.Back();
            Phone.Tap("More");
            Assert.DoesNotContain(email, Text(Phone));
            Phone.Tap("My Games");
            // This game is added while signed out, so it must not reach the account; the second
            // phone's list checks that.
            AddGame(Phone, "Offline Game");
            Phone.Stop();

            // A separate data folder makes a fresh install that shares only the account with the
            // first phone.
            var second = new Driver(DataDir + "-2");
            second.Start();
            SignIn(second, email);
            second.Tap("My Games");
            second.Answer("Owned");
            // Rows starting with "- " are games, and the only one expected is the game added while
            // signed in.
            Assert.Equal(new[] { "- Shared Game" }, second.Read().Lines.Where(l => l.StartsWith("- ")));
            second.Stop();
            // The same phone with the app started anew: the sign-in lasts.
            var again = new Driver(DataDir + "-2");
            again.Start();
            again.Tap("More");
            Until(again, () => Text(again).Contains(email));
            again.Stop();
        }

        [Fact]
        public void CancelledLoginSignsNoOneInAndProfileKeepsUsernameSharesItsUrlAndRefusesATakenOne()
        {
            var name = "gamer" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Phone.Tap("More");
            Phone.Tap("Settings");
            Phone.Tap("Login");
            Until(Phone, () => UserDialogs.Open.Count > 0);
            // Backing out of the prompt cancels it, so Settings must still offer Login.
            Phone.Back();
            Until(Phone, () => Text(Phone).Contains("Login >"));
            Phone.Back();

            SignIn(Phone, NewEmail());
            Phone.Tap("Settings");
            Phone.Tap("Profile");
            Phone.Type("USERNAME", name);
            Phone.Tap("SAVE");
            Phone.Tap("glyph F156");
            Phone.Tap("Profile");
            // Reopening Profile shows whether the saved username was kept, in brackets after its
            // label.
            Assert.Contains("USERNAME: [" + name + "]", Text(Phone));
            Phone.Tap("glyph F156");
            Phone.Back();
            Phone.Tap("My Games");
            Phone.Answer("Owned");
            Phone.Screen();
            Phone.Tap("SHARE");
            // The share line must hold the server URL followed by "/p/" and the username.
            Assert.Contains(Driver.ServerUrl + "/p/" + name, Phone.Screen());

            Phone.Tap("More");
            Phone.Tap("Settings");
            Phone.Tap("Logout");
            Phone.Tap("Yes");
            Phone.Back();
            SignIn(Phone, NewEmail());
            Phone.Tap("Settings");
            Phone.Tap("Profile");
            // A second account tries the same name in upper case, so the test expects the taken
            // check to ignore case.
            Phone.Type("USERNAME", name.ToUpperInvariant());
            Phone.Tap("SAVE");
            Assert.Contains("is already taken", Phone.Screen());
            Phone.Tap("glyph F156");
        }
    }
}
