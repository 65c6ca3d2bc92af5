/*
 * Named complexity level stored in table _bg_Complexity with numeric bounds; it displays as its
 * Name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.System
{
    [Table("_bg_Complexity")]
    public class Complexity : SystemEntity
    {
        public string Name { get; set; }

        /// <summary>
        /// Both bounds are stored in thousandths, so 2500 stands for 2.5.
        /// </summary>
        public int Max_x1000 { get; set; }

        public int Min_x1000 { get; set; }

        public override string ToString()
        {
            return this.Name; 
        }
    }
}
