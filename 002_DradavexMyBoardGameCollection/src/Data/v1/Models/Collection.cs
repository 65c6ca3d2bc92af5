/*
 * Maps one row of the v1 Collection table; GetCollections fills only Id, Name, Description and
 * ColorAsHex, sorted by name.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class Collection
    {
        [PrimaryKey]
        public string Id { get; set; }
        /// <summary>
        /// These are not selected by the query, so they stay at DateTime.MinValue after loading.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ColorAsHex { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
