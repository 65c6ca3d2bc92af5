/*
 * Result of a barcode lookup, with its property names kept in lower snake case; error is typed
 * object, so a value of any shape fits.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch.Objects
{
        public class BarcodeResult
    {
        public string barcode { get; set; }
        public string game_name { get; set; }
        public string platform_name { get; set; }
        public int igdb_id_platform { get; set; }
        public int igdb_id_game { get; set; }
        public object error { get; set; }
    }
}
