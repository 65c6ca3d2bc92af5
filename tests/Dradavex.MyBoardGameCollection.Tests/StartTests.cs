using System.Threading;
using Xamarin.Essentials;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class StartTests : AppTest
    {
        const string Consent = "May the app send anonymous usage data";
        // A new process reads no consent from a new data folder (tests before may have given it).
        public StartTests() : base(consentGiven: false) { }

        // The consent popup opens two seconds after a page is shown, from a background thread.
        string ScreenAfterConsentDelay()
        {
            var screen = "";
            for (var i = 0; i < 30 && !screen.Contains(Consent); i++)
            {
                Thread.Sleep(100);
                screen += Phone.Screen();
            }
            return screen;
        }

        [Fact]
        public void FirstStartAsksConsentOnceShowsTabsOpensLinkAndBackTwiceExits()
        {
            Assert.Contains(Consent, ScreenAfterConsentDelay());
            // Each page shown before consent opens its own popup two seconds later; Yes closes each.
            Thread.Sleep(500);
            for (var i = 0; i < 3 && Phone.Screen().Contains(Consent); i++)
                Phone.Tap("Yes");
            Assert.DoesNotContain(Consent, Phone.Screen());

            Phone.Tap("My Games");
            Assert.Contains("[Owned] [Played] [Wishlist]", Phone.Screen());
            Phone.Tap("Owned");
            foreach (var (tab, shows) in new[] { ("Sessions", "STATISTICS"), ("Tools", "Dice"), ("More", "Settings"), ("Search", "Search & Discover") })
            {
                Phone.Tap(tab);
                var screen = Phone.Screen();
                Assert.Contains("tab: *" + tab + "*", screen);
                Assert.Contains(shows, screen);
            }

            Phone.Link("https://boardgamegeek.com/boardgame/13/catan");
            Assert.StartsWith("== Catan", Phone.Screen());
            Phone.Back();
            Phone.Back();
            Assert.Contains("Press back again to exit", Phone.Screen());
            Phone.Back();
            Assert.True(Phone.IsFinished);

            // A new process reads the consent once from the data folder's preferences.
            App.ConsentGiven = Preferences.Get("consent-given", false);
            Phone.Start();
            Assert.DoesNotContain(Consent, ScreenAfterConsentDelay());
        }
    }
}
