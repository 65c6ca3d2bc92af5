/*
 * Maps one row of the v1 Player table; GetPlayers loads Id, Name and Notes sorted by name, leaving
 * CreatedAt and UpdatedAt at their defaults.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class Player
    {
        [PrimaryKey]
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
