/*
 * Lightweight board game record holding only id, name and published year. SELECTOR_NAME_YEAR is an
 * expression tree, so a LINQ query can project BoardGame rows straight into it.
 */
using System;
using System.Linq.Expressions;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class BoardGameForBasic : ForListModel
    {
        public static Expression<Func<BoardGame, BoardGameForBasic>> SELECTOR_NAME_YEAR
         = x => new BoardGameForBasic
         {
             Id = x.Id,
             Name = x.Name,
             PublishedYear = x.PublishedYear
         };

        public string Name { get; set; }
        public int PublishedYear { get; set; }

        public override string ToString()
        {
            return "Name: " + Name + ".";
        }
    }
}
