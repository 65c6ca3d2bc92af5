/*
 * Adds creation and last-update timestamps to the base entity.
 */
using System;

namespace Dradavex.MyBoardGameCollection.Models.Base
{
    public class SaveableEntity : Entity
    {
        public DateTime CreatedOn { get; set; }

        public DateTime UpdatedOn { get; set; }
    }
}
