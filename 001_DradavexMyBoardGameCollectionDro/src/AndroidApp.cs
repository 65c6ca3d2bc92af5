/*
 * Static holder for the package manager, filled in during MainActivity.OnCreate.
 */
using Android.Content.PM;

namespace Dradavex.MyBoardGameCollection.Droid
{
    public static class AndroidApp
    {
        public static PackageManager PackageManager { get; set; }
    }
}
