/*
 * Gathers the string identifiers for popup pages. PopupParams holds the parameter key names passed
 * to some of those popups, grouped by popup. Keeping them here gives every caller the same
 * spelling of each name.
 */
namespace Dradavex.MyBoardGameCollection
{
    public static class Popup
    {
        public static readonly string Text = "TextPopupPage";
        public static readonly string Image = "ImagePopupPage";
        public static readonly string Comments = "CommentsPopupPage";
        public static readonly string Videos = "VideosPopupPage";
        public static readonly string Recommended = "RecommendedPopupPage";
        public static readonly string Filter = "FilterPopupPage";
        public static readonly string MultiSelect = "MultiSelectPopupPage";
        public static readonly string Confirm = "ConfirmPopupPage";
        public static readonly string MediaEdit = "MediaEditPopupPage";
        public static readonly string MediaList = "MediaListPopupPage";
        public static readonly string Consent = "ConsentPopupPage";
        public static readonly string Purchase = "PurchasePopupPage";
        public static readonly string BarcodeScan = "BarcodeScanPopupPage";
        public static readonly string SearchFilter = "SearchFilterPopupPage";
        public static readonly string Barcode = "BarcodePopupPage";
        public static readonly string Loan = "LoanPopupPage";
        public static readonly string Statistics = "StatisticsPopupPage";
        public static readonly string UserProfile = "UserProfilePopupPage";
        public static readonly string RedditPosts = "RedditPostsPopupPage";
        public static readonly string Carousel = "CarouselPopupPage";
    }

    /// <summary>
    /// Each nested class is named after a popup in Popup and holds the keys for the values handed
    /// to that popup.
    /// </summary>
    public static class PopupParams
    {
        public class SearchFilter
        {
            public static readonly string Options = "options";
        }
        public class MediaEdit
        {
            public static readonly string ReturnKey = "return-key";
            public static readonly string Type = "type";
            public static readonly string BoardGameId = "boardgame-id";
            public static readonly string MediaId = "media-id";

            /// <summary>
            /// Unlike the other fields here, this is a value rather than a key name: the text
            /// "media" that can be supplied under ReturnKey.
            /// </summary>
            public static readonly string ReturnKeyDefault = "media";
        }
        public class MediaList
        {
            /// <summary>
            /// These repeat the MediaEdit key strings "type" and "boardgame-id", so both popups
            /// receive those values under the same names. Title is defined only for the list popup.
            /// </summary>
            public static readonly string Type = "type";
            public static readonly string BoardGameId = "boardgame-id";
            public static readonly string Title = "title";
        }
    }
}
