/*
 * Builds a display title for each board game from its name plus its edition, when one is set.
 * Titles that occur more than once are told apart by adding the game's collection name. A first
 * pass counts every combined title, and a second pass overwrites Name in place and returns the
 * same list. Calling it again on the same objects would add the edition a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class BoardGameListExtensions
    {
        public static List<BoardGame> UniquifyTitles(this List<BoardGame> games, List<Collection> collections)
        {
            var getNameAndEdition = new Func<BoardGame, string>(game =>
                String.IsNullOrEmpty(game.Edition) ? game.Name : game.Name + " - " + game.Edition);

            // Holds a count for each combined title, so two games titled "Chess - Travel" give
            // that key a count of 2.
            var nameToNumber = new Dictionary<string, int>();
            foreach (var game in games)
            {
                var name = getNameAndEdition(game);
                if (nameToNumber.ContainsKey(name))
                    nameToNumber[name]++;
                else
                    nameToNumber.Add(name, 1);
            }

            foreach (var game in games)
            {
                var name = getNameAndEdition(game);
                if (nameToNumber.TryGetValue(name, out var value))
                {
                    if (value > 1)
                    {
                        // A duplicate in collection "Home" becomes "Chess - Travel (Home)". With
                        // no matching collection, or a collection with an empty name, the game
                        // keeps just the combined title.
                        var collectionName = collections.FirstOrDefault(x => x.Id == game.CollectionId)?.Name;
                        if (String.IsNullOrEmpty(collectionName))
                            game.Name = name;
                        else
                            game.Name = name + " (" + collectionName + ")";
                    }
                    else
                    {
                        game.Name = name;
                    }
                }
                else
                {
                    game.Name = name;
                }
            }

            return games;
        }
    }
}
