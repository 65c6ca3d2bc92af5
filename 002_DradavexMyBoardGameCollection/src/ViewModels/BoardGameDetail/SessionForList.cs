/*
 * Row data for one play session, with players, date and time already formatted as text, plus the
 * winner and notes.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class SessionForList
    {
        public string PlayersAsString { get; set; }
        public string DateAsString { get; set; }
        public string TimeAsString { get; set; }
        public string WonBy { get; set; }
        public string Notes { get; set; }
    }
}
