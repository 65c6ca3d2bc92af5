/*
 * Shared placeholder entities whose Name is a localized "new" label, set between dashes. Their Ids
 * stay empty, so IsNew is true for each of them.
 */
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;

namespace Dradavex.MyBoardGameCollection.Models
{
    public static class New
    {
        /// <summary>
        /// If AppResources.New is "New", this gives "- NEW -". A null resource leaves only the
        /// dashes and spaces.
        /// </summary>
        public static readonly string NEW = "- " + AppResources.New?.ToUpperInvariant() + " -";

        public static readonly BoardGame BOARDGAME = new BoardGame { Name = New.NEW }; 
        public static readonly Collection COLLECTION = new Collection { Name = New.NEW };
        public static readonly Language LANGUAGE = new Language { Name = New.NEW };
        public static readonly Location LOCATION = new Location { Name = New.NEW };
        public static readonly Person PERSON = new Person { Name = New.NEW };
    }
}
