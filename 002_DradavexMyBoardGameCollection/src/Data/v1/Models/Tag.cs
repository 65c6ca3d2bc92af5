/*
 * Maps one row of the v1 Tag table with its name, description, and text and background colors as
 * hex strings; GetTags loads these sorted by name, without the timestamps.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class Tag
    {
        [PrimaryKey]
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string TextColorAsHex { get; set; }
        public string BackgroundColorAsHex { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
