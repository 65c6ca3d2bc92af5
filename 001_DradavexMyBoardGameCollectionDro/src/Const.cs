/*
 * Ad unit identifiers for banner, interstitial and rewarded ads, kept as compile-time string
 * constants.
 */
namespace Dradavex.MyBoardGameCollection.Droid
{
    public class Const
    {
        public const string AdUnitIdBanner = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
        public const string AdUnitIdInterstitial = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
        public const string AdUnitIdReward = "ca-app-pub-0000000000000000/REWARD_AD_UNIT_ID";
    }
}
