/*
 * User-owned row in table _bg_PlaySessionPlayer that joins a player to a play session. It holds a
 * text score, a win flag, a color name and notes, and copies PlayerName next to PlayerId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_PlaySessionPlayer")]
    public class PlaySessionPlayer : UserEntity
    {
        public string Score { get; set; }

        public bool HasWon { get; set; }

        public string Notes { get; set; }

        public string ColorName { get; set; }

        public string PlayerId { get; set; }

        public string PlayerName { get; set; }

        public string PlaySessionId { get; set; }
    }
}
