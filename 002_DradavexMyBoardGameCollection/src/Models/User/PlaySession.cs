/*
 * User-owned play session in table _bg_PlaySession. It keeps the game's title and the location's
 * name next to their ids, along with the date, duration, finish flag and a play count.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_PlaySession")]
    public class PlaySession : UserEntity
    {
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
