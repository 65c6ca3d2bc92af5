/*
 * Named language-dependency level stored in table _bg_LanguageDependency. It holds a long text and
 * an integer level, and displays as its Name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.System
{
    [Table("_bg_LanguageDependency")]
    public class LanguageDependency : SystemEntity
    {
        public string Name { get; set; }

        public string TextLong { get; set; }

        public int DependencyLevel { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
