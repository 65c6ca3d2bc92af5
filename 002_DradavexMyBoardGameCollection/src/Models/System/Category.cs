/*
 * Named system category stored in table _bg_Category, with a cloud id; it displays as its Name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.System
{
    [Table("_bg_Category")]
    public class Category : CloudSystemEntity
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name; 
        }
    }
}
