/*
 * User-owned link in table _bg_BoardGameLink that ties a board game id to another id, typed by
 * LinkType.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_BoardGameLink")]
    public class BoardGameLink : UserEntity
    {
        public string BoardGameId { get; set; }

        public string LinkId { get; set; }

        public LinkTypes LinkType { get; set; }
    }
}
