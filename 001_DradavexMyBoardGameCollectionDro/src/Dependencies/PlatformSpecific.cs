/*
 * Answers Android platform questions for the shared app: whether Chrome is installed, where the
 * older database file lives, and which folder holds the app's files.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Plugin.CurrentActivity;
using Dradavex.MyBoardGameCollection.Droid.Dependencies;
using Dradavex.MyBoardGameCollection.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(PlatformSpecific))]
namespace Dradavex.MyBoardGameCollection.Droid.Dependencies
{
    public class PlatformSpecific : IPlatformSpecific
    {
        public static Context Context { get; set; }

        public bool IsChromeInstalled()
        {
            return this.IsAppInstalled("com.android.chrome");
        }

        public string GetDatabaseOldLocation()
        {
            return AndroidHelper.GetDatabaseLocation();
        }

        public string GetApplicationFolder()
        {
            // Uses the first external files directory; the result is null when the array is null
            // or empty.
            return CrossCurrentActivity.Current.AppContext.GetExternalFilesDirs(null)?.FirstOrDefault()?.AbsolutePath;            
        }

        bool IsAppInstalled(string packageName)
        {
            try
            {
                // Serves as an existence check: GetPackageInfo throws NameNotFoundException for a
                // package that is not installed, which maps to false. The returned info is not
                // used.
                AndroidApp.PackageManager.GetPackageInfo(packageName,
                    PackageInfoFlags.Activities);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        public void OpenBackupFolder()
        {
        }
    }
}
