// Stand-in for the Android halves of Plugin.CurrentActivity, glidex.forms, ZXing.Net.Mobile.Forms, Xamarin.Essentials and MSAL (not served for this platform): they keep the activity and context the app hands them.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static CurrentActivityImplementation Current { get; } = new CurrentActivityImplementation();
    }

    public class CurrentActivityImplementation
    {
        public Activity Activity { get; set; }

        public Context AppContext => Activity?.ApplicationContext ?? Application.Context;

        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}

namespace Android.Glide
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        // Images are not drawn headless; Glide only has to be set up.
        public static void Init(Activity activity) => IsInitialized = true;
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static bool IsInitialized { get; private set; }

        public static void Init() => IsInitialized = true;
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>The application context, available before Init as on a device.</summary>
        public static Context AppContext => CurrentActivity?.ApplicationContext ?? Application.Context;

        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
            FileSystem.Configure(activity.FilesDir.AbsolutePath, activity.CacheDir.AbsolutePath);
        }

        // Every permission is granted at once by the device stand-in, so no request is ever waiting here.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace Microsoft.Identity.Client
{
    public static class AuthenticationContinuationHelper
    {
        // Sign-in completes through the web UI handed to MSAL, not through an activity result.
        public static void SetAuthenticationContinuationEventArgs(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
