/*
 * Collection helpers that put an item at the front of a list, add an action-sheet option with a
 * callback, and gather distinct keys.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class ListExtensions
    {
        public static List<T> LeadWith<T>(this List<T> items, T leadItem)
        {
            // Changes and returns the same list, so the caller's instance gets the insert.
            items.Insert(0, leadItem);
            return items;
        }

        public static void AddOption(this IList<ActionSheetOption> options, string text, Action onSelected)
        {
            options.Add(new ActionSheetOption(text, null) { Action = onSelected });
        }

        public static HashSet<TReturn> ToHash<T, TReturn>(this IEnumerable<T> items, Func<T, TReturn> convertToKey)
        {
            var hashedItems = new HashSet<TReturn>();
            foreach (T item in items)
            {
                var key = convertToKey(item);
                // Repeated keys are stored once, so keys 1, 2, 1 give a set of two.
                if (!hashedItems.Contains(key))
                {
                   hashedItems.Add(key);
                }
            }
            return hashedItems;
        }
    }
}
