/*
 * Holds one page of image hits plus the offset for the next page; Images starts empty, never null.
 */
using Newtonsoft.Json;

namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class ImageSearchResult
    {
        [JsonProperty("images")]
        public Images Images { get; } = new Images();

        [JsonProperty("next_offset")]
        public int NextOffset { get; set; }
    }
}
