/*
 * Covers the More tab and its settings: backup and restore, currency and expansion options,
 * language, premium, reward videos, links and the rating prompt. Tests set two static switches,
 * the ad fill flag and the test purchase list, and Dispose resets both after the base teardown so
 * neither leaks into the next test. Open returns to a known place by popping popups and going back
 * while the screen still offers a back entry. It then taps the tab and the optional item. Restore
 * builds on Open to run the restore prompt and returns the resulting screen.
 */
using System.IO;
using System.Linq;
using Android.Gms.Ads;
using Plugin.InAppBilling;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace Dradavex.MyBoardGameCollection.Tests
{
    public class MoreAndSettingsTests : AppTest
    {
        public override void Dispose()
        {
            base.Dispose();
            MobileAds.TestFill = false;
            InAppBillingImplementation.TestPurchases.Clear();
        }

        void RestartWithAds()
        {
            // Set before the restart so the restarted app comes up with ads filled.
            MobileAds.TestFill = true;
            Phone.Restart();
        }

        void Open(string tab, string item = null)
        {
            // Loops until no popup is open and the back hint is gone, since one Back may close
            // only a single popup or page.
            while (PopupNavigation.Instance.PopupStack.Count > 0 || Phone.Read().Lines.Contains("(back: previous page)"))
                Phone.Back();
            Phone.Tap(tab);
            if (item != null)
                Phone.Tap(item);
        }

        string Restore(string file)
        {
            Open("More", "Settings");
            Phone.Tap("Restore");
            Phone.Answer(file);
            return Phone.Screen();
        }

        [Fact]
        public void SettingsAreKeptAfterRestartAndTheTitleCountFollowsThem()
        {
            var seed = Path.Combine(DataDir, "seed.mbgc");
            // The seed holds one base game and one expansion that points at it through
            // ParentGameId, so with expansions ignored the Shelf title count must read 1 rather
            // than 2.
            File.WriteAllText(seed, "{'Collections':[{'Id':'c1','Name':'Shelf'}],'Boardgames':[{'Id':'g1','Name':'Catan','CollectionId':'c1'},"
                + "{'Id':'g2','Name':'Seafarers','CollectionId':'c1','ParentGameId':'g1'}]}");
            Assert.Contains("toast: Restore done", Restore(seed));
            Phone.Tap("Currency");
            Phone.Answer("EUR");
            Phone.Tap("Ignore expansions");
            Phone.Answer("Yes");
            Phone.Back();
            // Restarting shows that both choices were stored and not only held by the open
            // settings page.
            Phone.Restart();
            Open("More", "Settings");
            var screen = Phone.Screen();
            Assert.Contains("Currency >\nEUR", screen);
            Assert.Contains("Ignore expansions for total count >\nYes", screen);
            Open("My Games");
            Phone.Answer("Shelf");
            Assert.Contains("== Shelf (1) ==", Phone.Screen());
        }

        [Fact]
        public void BackupRestoresADeletedCollectionAndABadFileFails()
        {
            Open("More", "Settings");
            Phone.Tap("Backup");
            Phone.Answer("b1");
            var backup = Path.Combine(DataDir, "external", "b1.cmbgc");
            Assert.Contains("device: share file " + backup, Phone.Screen());
            Open("More", "Collections");
            Phone.Tap("Owned");
            Phone.Tap("Delete");
            Phone.Tap("Yes");
            Assert.DoesNotContain("Owned", Phone.Screen());
            Assert.Contains("toast: Restore done", Restore(backup));
            Open("More", "Collections");
            Assert.Contains("Owned", Phone.Screen());
            var bad = Path.Combine(DataDir, "bad.mbgc");
            File.WriteAllText(bad, "no backup");
            Assert.Contains("toast: Restore Failed", Restore(bad));
            // The same invalid content under the other backup extension must fail as well, so the
            // extension alone does not make a file restorable.
            File.Move(bad, bad = Path.ChangeExtension(bad, ".cmbgc"));
            Assert.Contains("toast: Restore Failed", Restore(bad));
        }

        [Fact]
        public void SwitchingTheLanguageRebuildsTheMainPage()
        {
            Open("More", "Settings");
            Phone.Tap("Language");
            Phone.Answer("Deutsch");
            Assert.Contains("tab: *Search*", Phone.Screen());
            // Besides the rebuilt tab bar, the resource culture itself must have switched to
            // German.
            Assert.Equal("de", Resources.AppResources.Culture.TwoLetterISOLanguageName);
        }

        [Fact]
        public void WithoutPaymentOrAdsNothingIsBoughtOrRewarded()
        {
            Open("More", "F49A");
            Phone.Tap("UPGRADE TO PREMIUM");
            Phone.Tap("F49A");
            Phone.Tap("restore purchases");
            Phone.Tap("Get");
            var screen = Phone.Screen();
            // With no purchase and no filled ad, each store action ends in its failure toast and
            // premium stays off.
            Assert.Contains("toast: Not purchased.\ntoast: No purchases found.", screen);
            Assert.Contains("No rewards available", screen);
            Assert.DoesNotContain("[ad]", screen);
            Assert.False(App.HasBoughtPremium);
            Phone.Answer("Ok");
        }

        [Fact]
        public void LinksShareAndMailGoToTheDevice()
        {
            Open("More", "F59F");
            Phone.Tap("F1EE");
            Phone.Tap("F496");
            var screen = Phone.Screen();
            Assert.Contains("device: browser https://www.boardgames.example/", screen);
            Assert.Contains("device: email to contact@boardgames.example", screen);
            Assert.Contains("device: share My Board Game Collection", screen);
        }

        [Fact]
        public void TheRatingQuestionComesOnEveryTwentiethStartUntilAnswered()
        {
            // Setting the launch count straight to a multiple of twenty brings the prompt on the
            // next start without twenty restarts. Once it is answered, a count of 40 no longer
            // brings it back.
            AppSettings.LaunchCount = 20;
            Phone.Restart();
            Assert.Contains("Are you enjoying the app?", Phone.Screen());
            Phone.Answer("Yes");
            Phone.Answer("Yes");
            Assert.Contains("device: open https://play.google.com/store/apps/details", Phone.Screen());
            AppSettings.LaunchCount = 40;
            Phone.Restart();
            Assert.DoesNotContain("enjoying", Phone.Screen());
        }

        [Fact]
        public void ABoughtPremiumSwitchesAdsOffAndRunsPremiumActions()
        {
            RestartWithAds();
            InAppBillingImplementation.TestPurchases.Add("dradavex.myboardgamecollection.premium");
            Open("More");
            // Adding the purchase alone leaves the banner up. It goes away only once the upgrade
            // is tapped.
            Assert.Contains("[ad]", Phone.Screen());
            Phone.Tap("F49A");
            Phone.Tap("UPGRADE TO PREMIUM");
            var screen = Phone.Screen();
            Assert.DoesNotContain("[ad]", screen);
            Assert.DoesNotContain("[Get]", screen);
            Open("My Games", "F4BA");
            Phone.Answer("2");
            // With premium, this choice must not open the upgrade popup that it shows without
            // premium, so the popup stack stays empty.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void AWatchedRewardVideoSwitchesTheBannerOff()
        {
            RestartWithAds();
            Open("More");
            Assert.Contains("[ad]", Phone.Screen());
            Phone.Tap("Get");
            var screen = Phone.Screen();
            Assert.DoesNotContain("[ad]", screen);
            // Once the reward is granted, the ad-free line must no longer show a dash.
            Assert.DoesNotContain("Ad-free until\n-\n", screen);
        }
    }
}
