/*
 * Renders the shared AdView control as a native Google Mobile Ads banner, which is built and
 * loaded once when the first element arrives. The request depends on the app's consent flag: with
 * consent it is plain, and without consent it carries the AdMob non-personalized-ads extra.
 */
using Android.Gms.Ads;
using Android.OS;
using Android.Widget;
using Google.Ads.Mediation.Admob;
using Java.Lang;
using Dradavex.MyBoardGameCollection.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Dradavex.MyBoardGameCollection.Controls.AdView), typeof(Dradavex.MyBoardGameCollection.Droid.Renderers.AdRenderer))]
namespace Dradavex.MyBoardGameCollection.Droid.Renderers
{
    public class AdRenderer : ViewRenderer<Controls.AdView, global::Android.Gms.Ads.AdView>
    {
        public AdRenderer(global::Android.Content.Context ctx) : base(ctx)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Controls.AdView> e)
        {
            base.OnElementChanged(e);

            // Control is set only here, so later element changes reuse the existing banner rather
            // than loading another.
            if (Control == null)
            {
                var adView =
                    new global::Android.Gms.Ads.AdView(Context)
                    {
                        // A smart banner sizes itself to the screen width, and the match-parent
                        // layout lets it fill the space the shared view is given.
                        AdSize =
                            global::Android.Gms.Ads.AdSize.SmartBanner,
                        AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID",
                        LayoutParameters =
                            new LinearLayout.LayoutParams(LayoutParams.MatchParent,
                                LayoutParams.MatchParent)
                    };

                var adRequestBuilder = GetRequestBuilder();

                if (App.ConsentGiven)
                {
                    adView.LoadAd(adRequestBuilder.Build());
                }
                else
                {
                    var bundle = new global::Android.OS.Bundle();
                    // The "npa" extra set to "1" asks AdMob for non-personalized ads; the bundle
                    // is attached for the AdMob adapter class.
                    bundle.PutString("npa", "1");
                    adView.LoadAd(adRequestBuilder.AddNetworkExtrasBundle(Class.FromType(typeof(AdMobAdapter)), bundle).Build());
                }

                SetNativeControl(adView);
            }
        }

        private AdRequest.Builder GetRequestBuilder()
        {
            return new AdRequest.Builder();
        }
    }
}
