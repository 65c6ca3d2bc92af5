/*
 * Draws integers from startIndex to endIndex inclusive, giving less streaky results than
 * independent rolls. The bag holds three copies of each value at random positions, and Get removes
 * a random entry. When the entries left fall to half the range width or fewer, a further full set
 * is mixed into what remains. The Random instance is static and shared by all bags.
 */
using System;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.Objects
{
    public class DiceValueBag
    {
        private static readonly Random _random = new Random();
        private readonly int _startIndex;
        private readonly int _endIndex;
        private readonly List<int> _bag = new List<int>();

        public DiceValueBag(int startIndex, int endIndex)
        {
            _startIndex = startIndex;
            _endIndex = endIndex;
            FillRandomBag();
        }

        public int Get()
        {
            int index = _random.Next(0, _bag.Count);
            int value = _bag[index];
            _bag.RemoveAt(index);

            // Example for 1 to 6: the bag starts with 18 entries, and the threshold is (6 - 1) / 2
            // = 2. After 16 draws, 18 more entries are added to the 2 that remain.
            if (_bag.Count <= (_endIndex - _startIndex) / 2)
            {
                FillRandomBag();
            }

            return value;
        }

        private void FillRandomBag()
        {
            // Adds to the entries already in the bag rather than replacing them, inserting each
            // copy at a random index.
            for (int i = _startIndex; i <= _endIndex; i++)
            {
                for (int l = 0; l < 3; l++)
                {
                    if (_bag.Count > 0)
                    {
                        var index = _random.Next(0, _bag.Count);
                        _bag.Insert(index, i);
                    }
                    else
                    {
                        _bag.Add(i);
                    }
                }
            }
        }
    }
}
