/*
 * Builds the database file path in the app's private files directory; CrossCurrentActivity must be
 * initialized first, as MainActivity does.
 */
using System.IO;
using Plugin.CurrentActivity;

namespace Dradavex.MyBoardGameCollection.Droid
{
    public static class AndroidHelper
    {
        public static string GetDatabaseLocation()
        {
            return Path.Combine(CrossCurrentActivity.Current.AppContext.FilesDir.AbsolutePath, "abcdef5.db");
        }
    }
}
