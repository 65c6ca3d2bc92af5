/*
 * Row for one player in a session's player list. All values are plain auto-properties outside the
 * base's value store. OnSelectedItemCommand is whatever command the builder assigns for selecting
 * the row.
 */
using System.Windows.Input;

using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects
{
    public class PlaySessionPlayerForList : ModelBase
    {
        #region Properties

        public string Id { get; set; }

        public string Score { get; set; }

        public bool HasWon { get; set; }

        public string Notes { get; set; }

        public string ColorName { get; set; }

        public string PlayerId { get; set; }

        public string PlayerName { get; set; }

        public ICommand OnSelectedItemCommand { get; set; }

        #endregion
    }
}
