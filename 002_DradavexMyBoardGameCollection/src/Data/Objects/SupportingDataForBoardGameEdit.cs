/*
 * Bundles the lookup lists that go with a board game edit, mixing user records, system records and
 * plain currency strings. No list is initialised here, so each one stays null until a caller
 * assigns it.
 */
using System.Collections.Generic;

using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Models.System;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class SupportingDataForBoardGameEdit
    {
        public List<string> Currencies { get; set; }
        public List<Collection> Collections { get; set; }
        public List<Language> Languages { get; set; }
        public List<Complexity> Complexities { get; set; }
        public List<LanguageDependency> LanguageDependencies { get; set; }
        public List<BoardGame> Games { get; set; }
        public List<Person> Persons { get; set; }
    }
}
