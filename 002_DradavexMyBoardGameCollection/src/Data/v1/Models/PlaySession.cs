/*
 * Maps one row of the v1 PlaySession table; GetPlaySessions returns them with the latest PlayedOn
 * first.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class PlaySession
    {
        [PrimaryKey]
        public string Id { get; set; }
        /// <summary>
        /// CreatedAt and UpdatedAt are not selected by GetPlaySessions and stay at
        /// DateTime.MinValue, while PlayedOn is read as stored, without the negative-value clamp
        /// that BoardGame dates get.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Notes { get; set; }
        public DateTime PlayedOn { get; set; }
        public bool HasFinishedGame { get; set; }
        public int TimePlayedInMinutes { get; set; }
        public string PlayedGameTitle { get; set; }
        public string PlayedGameId { get; set; }
        public string LocationId { get; set; }
        public string LocationName { get; set; }
        public int NumberOfPlays { get; set; }
    }
}
