/*
 * List model for a user collection, built from a Collection either by a constructor or by one of
 * two static projections. The projections are expression trees rather than delegates, so a LINQ
 * provider can read them inside a query. SELECTOR_NAME leaves Description unset, and neither path
 * fills BoardGames.
 */
using System;
using System.Linq.Expressions;

using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.CollectionList
{
    public class CollectionForList : ForListModel
    {
        #region Expressions

        public static Expression<Func<Collection, CollectionForList>> SELECTOR_NAME_DESCRIPTION = x => new CollectionForList
        {
            Id = x.Id,
            Name = x.Name,
            Description = x.Description
        };

        public static Expression<Func<Collection, CollectionForList>> SELECTOR_NAME = x => new CollectionForList
        {
            Id = x.Id,
            Name = x.Name
        };
        #endregion
        
        public CollectionForList()
        {
        }

        /// <summary>
        /// Copies the same three fields as SELECTOR_NAME_DESCRIPTION; a null collection throws on
        /// the first access.
        /// </summary>
        public CollectionForList(Collection collection)
        {
            Id = collection.Id;
            Name = collection.Name;
            Description = collection.Description;
        }

        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string Description { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// A plain auto-property outside the value store that the caller fills in.
        /// </summary>
        public System.Collections.Generic.IList<string> BoardGames { get; set; }

        #endregion        
    }
}
