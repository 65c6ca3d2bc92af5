/*
 * Holds one image search hit deserialized from JSON, mapping snake-case and hyphenated keys onto
 * properties.
 */
using Newtonsoft.Json;

namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class Image
    {
        [JsonProperty("url_thumb")]
        public string UrlThumb { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("content-size")]
        public string ContentSize { get; set; }

        /// <summary>
        /// Returns Url, so code that prints an Image shows its address.
        /// </summary>
        public override string ToString()
        {
            return Url;
        }
    }
}
