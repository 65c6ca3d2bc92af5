/*
 * Not-mapped shape that repeats the PlaySession fields and adds the session's players as one
 * string. It is not stored as its own table.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dradavex.MyBoardGameCollection.Models.HelperModels
{
    [NotMapped]
    public class PlaySessionWithPlayers
    {
        public string Id { get; set; }

        public string Notes { get; set; }

        public DateTime PlayedOn { get; set; }

        public bool HasFinishedGame { get; set; }

        public int TimePlayedInMinutes { get; set; }

        public string PlayedGameTitle { get; set; }

        public string PlayedGameId { get; set; }

        public string LocationId { get; set; }

        public string LocationName { get; set; }

        /// <summary>
        /// The only field PlaySession lacks; its format is set by whatever code fills it.
        /// </summary>
        public string PlayersAsString { get; set; }

        public int NumberOfPlays { get; set; }
    }
}
