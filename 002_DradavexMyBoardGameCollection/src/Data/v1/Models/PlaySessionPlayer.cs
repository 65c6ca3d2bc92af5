/*
 * Maps one row of the v1 PlaySessionPlayer table, carrying PlayerId, PlayerName and PlaySessionId;
 * GetPlaySessionPlayers sorts them by PlayerName descending.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class PlaySessionPlayer
    {
        [PrimaryKey]
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Score is kept as text, so sorting on it is alphabetical: "10" comes before "9".
        /// </summary>
        public string Score { get; set; }
        public bool HasWon { get; set; }
        public string Notes { get; set; }
        public string ColorName { get; set; }
        public string PlayerId { get; set; }
        public string PlayerName { get; set; }
        public string PlaySessionId { get; set; }
    }
}
