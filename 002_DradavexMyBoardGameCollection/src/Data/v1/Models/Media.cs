/*
 * Maps one row of the v1 Media table; GetMedias loads every column but the timestamps, with no
 * ORDER BY, so callers can't rely on the list's order.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class Media
    {
        [PrimaryKey]
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// sqlite-net reads the stored Type column into the MediaTypes enum.
        /// </summary>
        public MediaTypes Type { get; set; }
        public string UrlThumb { get; set; }
        public string Url { get; set; }
        public bool IsCustom { get; set; }
        public string BoardGameId { get; set; }

        public override string ToString()
        {
            return "Type: " + Type.ToString() + ". Name: " + Name;
        }
    }
}
