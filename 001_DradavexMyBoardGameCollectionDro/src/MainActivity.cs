/*
 * Android entry activity that starts the Forms app, opened by the launcher or by http and https
 * links to boardgamegeek.com. On creation it sets up the current-activity plugin, makes sure the
 * database file exists, initializes the UI and platform libraries, then loads App with the Android
 * initializer. Permission and activity results are forwarded to Xamarin.Essentials and MSAL. A
 * back press goes first to any open popup; on the root page a second press within 3.5 seconds is
 * needed to leave.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Identity.Client;
using Plugin.CurrentActivity;
using Prism;
using Rg.Plugins.Popup;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms.Android;
using IPlatformInitializer = Prism.IPlatformInitializer;
using Platform = Xamarin.Essentials.Platform;

namespace Dradavex.MyBoardGameCollection.Droid
{
    /// <summary>
    /// Declaring screen size and orientation as handled keeps the activity from being recreated on
    /// rotation, and SingleInstance keeps one instance when a boardgamegeek.com link opens the app.
    /// </summary>
    [Activity(
        Exported = true,
        Label = "My Board Game Collection",
        Name = "com.dradavex.myboardgamecollection.MainActivity",
        MainLauncher = true,
        Icon = "@mipmap/ic_launcher",
        Theme = "@style/MainTheme",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        LaunchMode = LaunchMode.SingleInstance,
        WindowSoftInputMode = global::Android.Views.SoftInput.AdjustResize)]
    [IntentFilter(new[] { Intent.ActionMain, Intent.ActionView },
        DataScheme ="http",
        DataHost= "boardgamegeek.com",
        DataPathPrefix ="/",
        Categories = new[] { Intent.ActionView, Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionMain, Intent.ActionView },
        DataScheme = "https",
        DataHost = "boardgamegeek.com",
        DataPathPrefix = "/",
        Categories = new[] { Intent.ActionView, Intent.CategoryDefault, Intent.CategoryBrowsable })]
    
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // MinValue makes the first back press on the root page always fall into the show-toast
        // branch.
        private DateTime _toastshowedOn = DateTime.MinValue;
        private Toast _toastMessage;
        // Window in milliseconds for the second back press, matching the length of a long Android
        // toast.
        private readonly int _toastDuration = 3500;

        protected override void OnCreate(Bundle bundle)
        {
            {
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                base.OnCreate(bundle);

                _ = Platform.AppContext;
                _ = Platform.CurrentActivity;
            }

            // Must run before GetDatabaseLocation, which reads the app context from this plugin.
            CrossCurrentActivity.Current.Init(
                this, bundle); /* Setup current activity, please add this to your startup code*/
            string dbPath = AndroidHelper.GetDatabaseLocation();
            // Only creates an empty file when none exists, so stored data is never overwritten;
            // Dispose releases the handle so the database layer can open the file.
            if (!File.Exists(dbPath))
            {
                File.Create(dbPath).Dispose();
            }

            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            UserDialogs.Init(this);
            // Forms flags must be set before Forms.Init for them to take effect.
            Forms.SetFlags("SwipeView_Experimental");
            Rg.Plugins.Popup.Popup.Init(this);
            Forms.Init(this, bundle);
            FormsMaterial.Init(this, bundle);
            Android.Glide.Forms.Init(this);
            
            Xamarin.Essentials.Platform.Init(this, bundle);
            AndroidApp.PackageManager = this.PackageManager;
            
            // App.UIParent is assigned only after the application has been loaded.
            LoadApplication(new App(new AndroidInitializer()));
            App.UIParent = this;
        }

        // Hands results to Xamarin.Essentials so its pending permission requests can complete.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes the result to MSAL so an interactive sign-in started from this activity can
            // finish.
            AuthenticationContinuationHelper.
                SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }
        public override void OnBackPressed()
        {
            // When an open popup takes the back press, nothing else happens.
            if (Rg.Plugins.Popup.Popup.SendBackPressed(null))
            {
            }
            else
            {
                if (App.Instance.IsRootPage)
                {
                    // Example: a first press at t=0 shows the toast; a press at t=2000 ms finds
                    // 0+3500 not earlier than now and exits, while a press at t=4000 ms shows the
                    // toast again.
                    if (_toastshowedOn.AddMilliseconds(_toastDuration) < DateTime.Now)
                    {
                        _toastMessage = Toast.MakeText(this, "Press back again to exit", ToastLength.Long);
                        _toastMessage.SetGravity(GravityFlags.CenterVertical, 0, 0);
                        _toastshowedOn = DateTime.Now;
                        _toastMessage.Show();
                    }
                    else
                    {
                        // Cancels the toast so it does not stay on screen after the app closes;
                        // FinishAffinity then closes this activity and those below it in the task.
                        _toastMessage?.Cancel();
                        this.FinishAffinity();
                    }
                }
                else { base.OnBackPressed(); }
            }
        }
    }
}
