/*
 * Plain classes for the recs JSON. Properties are named as in the JSON, and every value, including
 * id and year, stays a string.
 */
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.RecommendedObjects
{
    /// <summary>
    /// JSON of api/geekitem/recs.
    /// </summary>
    public class Root
    {
        public List<Rec> recs { get; set; }
    }

    public class Rec
    {
        public RecItem item { get; set; }
        public RecImage image { get; set; }
        public string description { get; set; }
        public string yearpublished { get; set; }
    }

    public class RecItem
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class RecImage
    {
        public string src { get; set; }
    }
}
