/*
 * User-owned player with a name and notes and no explicit table name; it displays as its Name.
 */
using SQLite;
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    public class Player : UserEntity
    {
        public string Name { get; set; }

        public string Notes { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
