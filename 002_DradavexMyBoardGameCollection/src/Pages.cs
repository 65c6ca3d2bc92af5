/*
 * Holds fixed page identifier strings in one place, so every caller uses the same spelling of each
 * page name.
 */
namespace Dradavex.MyBoardGameCollection
{
    /// <summary>
    /// The fields are static readonly rather than const. Other assemblies therefore read each value
    /// from this class at run time instead of copying the literal into their own compiled code.
    /// </summary>
    public static class Pages
    {
        public static readonly string BoardGame = "BoardGameDetailPage";
        public static readonly string BoardGameEdit = "BoardGameEditPage";
        public static readonly string CollectionList = "CollectionListPage";
        public static readonly string CollectionEdit = "CollectionEditPage";
        public static readonly string TagList = "TagListPage";
        public static readonly string TagEdit = "TagEditPage";
        public static readonly string PersonList = "PersonListPage";
        public static readonly string PersonEdit = "PersonEditPage";
        public static readonly string LocationList = "LocationListPage";
        public static readonly string LocationEdit = "LocationEditPage";
        public static readonly string PlaySessionList = "PlaySessionListPage";
        public static readonly string PlaySessionEdit = "PlaySessionEditPage";
        public static readonly string LanguageList = "LanguageListPage";
        public static readonly string LanguageEdit = "LanguageEditPage";
        public static readonly string Settings = "SettingsPage";
        public static readonly string ToolHealthTracker = "ToolHealthTrackerPage";
        public static readonly string ToolDice = "ToolDicePage";
    }
}
