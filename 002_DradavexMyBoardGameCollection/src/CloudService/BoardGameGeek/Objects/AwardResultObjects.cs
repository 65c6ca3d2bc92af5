using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.AwardResultObjects
{
    /// <summary>
    /// JSON of api/geekitem/linkeditems for boardgamehonor.
    /// </summary>
    public class RootObject
    {
        public List<Item> items { get; set; }
    }

    public class Item
    {
    }
}
