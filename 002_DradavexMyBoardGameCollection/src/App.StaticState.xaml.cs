using Prism.DryIoc;
using Dradavex.MyBoardGameCollection.CloudService.Auth;
using Dradavex.MyBoardGameCollection.Objects;
using Xamarin.Essentials;

namespace Dradavex.MyBoardGameCollection
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Static fields start empty. SetUserContext and GetUserContext set the user context; Ads
        /// and RewardTracker create theirs on first access.
        /// </summary>
        private static AuthContext _userContext = null;
        private static AdDirector _ads = null;
        private static RewardTracker _rewards = null;

        /// <summary>
        /// Read from preferences once, when App's statics are first initialized; a later preference
        /// write does not update this value.
        /// </summary>
        public static bool ConsentGiven { get; set; } = Preferences.Get("consent-given", false);
        public static bool HasBoughtPremium { get; set; } = PurchaseHelper.HasPurchasedCached();
    }
}
