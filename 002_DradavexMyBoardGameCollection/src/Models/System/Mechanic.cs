using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.System
{
    /// <summary>
    /// Shared mechanic list with an integer cloud id.
    /// </summary>
    [Table("_bg_Mechanic")]
    public class Mechanic : CloudSystemEntity
    { 
        //HACK, just a hack/fix for the release of version 2.7.2 that won't trigger a DB with user data in the default database.
        public static string CooperativePlayId => "pY12pkYlEiW6qONTOKptw";
        /// <summary>
        /// The fixed id and cloud id used to match the cooperative-play mechanic.
        /// </summary>
        public static int CooperativePlay => 2023;

        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name; 
        }
    }
}
