/*
 * XmlSerializer classes for the hot list. Each item keeps its id and rank as attributes, while
 * thumbnail, name and year sit in child elements whose value attribute holds the text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.HotResultObjects
{
    /// <summary>
    /// Response of xmlapi2/hot.
    /// </summary>
    [XmlRoot("items")]
    public class Items
    {
        [XmlElement("item")]
        public List<Item> Item { get; set; }
    }

    public class Item
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("rank")]
        public string Rank { get; set; }

        [XmlElement("thumbnail")]
        public ValueElement Thumbnail { get; set; }

        [XmlElement("name")]
        public ValueElement Name { get; set; }

        [XmlElement("yearpublished")]
        public ValueElement Yearpublished { get; set; }
    }

    /// <summary>
    /// A separate type from the ValueElement in the detail objects; only the namespace tells them
    /// apart.
    /// </summary>
    public class ValueElement
    {
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
