/*
 * One shared Random, seeded from the current millisecond, serves both helpers. RandomInt returns a
 * value from min up to but not including max, and ChooseItem uses it to pick a list element,
 * returning default for an empty list.
 */
using System;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.Helpers
{
    public static class RandomHelper
    {
        private static Random Random { get; } = new Random(DateTime.Now.Millisecond);

        public static int RandomInt(int min, int max)
        {
            return Random.Next(min, max);
        }
        public static T ChooseItem<T>(this IList<T> items)
        {
            if (items.Count == 0) return default(T);
            int randomIndex = RandomInt(0, items.Count);
            return items[randomIndex];
        }
    }
}
