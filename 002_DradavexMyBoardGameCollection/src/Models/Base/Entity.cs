/*
 * Base for all entities: a string key Id, where equality and hashing compare that Id only.
 */
using System.ComponentModel.DataAnnotations;

namespace Dradavex.MyBoardGameCollection.Models.Base
{
    public class Entity 
    {
        [Key]
        public string Id { get; set; }

        /// <summary>
        /// True while Id is null or empty, which marks a record not yet saved.
        /// </summary>
        public bool IsNew => string.IsNullOrEmpty(this.Id);

        public override bool Equals(object obj)
        {
            return this.Id == (obj as Entity)?.Id;
        }

        public override int GetHashCode()
        {
            return this.Id?.GetHashCode() ?? 0;
        }
    }
}
