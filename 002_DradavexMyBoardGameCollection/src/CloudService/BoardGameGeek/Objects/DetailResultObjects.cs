/*
 * XmlSerializer classes for the thing response. Many elements keep their data in a value
 * attribute, so ValueElement is the shared base, and Name, Link and Result add their own
 * attributes to it. Values held in ValueElement stay strings, so callers convert numbers such as
 * ratings or player counts themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailResultObjects
{
    /// <summary>
    /// Response of xmlapi2/thing: one item per requested id.
    /// </summary>
    [XmlRoot("items")]
    public class Items
    {
        /// <summary>
        /// With XmlElement on a list, each repeated item child becomes one entry, with no wrapper
        /// element between items and item.
        /// </summary>
        [XmlElement("item")]
        public List<Item> Item { get; set; }
    }

    public class Item
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// An item can carry several name elements; Type tells them apart.
        /// </summary>
        [XmlElement("name")]
        public List<Name> Name { get; set; }

        [XmlElement("image")]
        public string Image { get; set; }

        [XmlElement("thumbnail")]
        public string Thumbnail { get; set; }

        /// <summary>
        /// If an element is absent from the response, its ValueElement property stays null, so
        /// callers must check it before reading Value.
        /// </summary>
        [XmlElement("minplayers")]
        public ValueElement Minplayers { get; set; }

        [XmlElement("maxplayers")]
        public ValueElement Maxplayers { get; set; }

        [XmlElement("minplaytime")]
        public ValueElement Minplaytime { get; set; }

        [XmlElement("maxplaytime")]
        public ValueElement Maxplaytime { get; set; }

        [XmlElement("minage")]
        public ValueElement Minage { get; set; }

        [XmlElement("yearpublished")]
        public ValueElement Yearpublished { get; set; }

        /// <summary>
        /// Links of every kind share one list; filter by Type. Id is parsed as int, so non-numeric
        /// text there makes deserialization throw.
        /// </summary>
        [XmlElement("link")]
        public List<Link> Link { get; set; }

        /// <summary>
        /// Polls nest as Poll, then Results, then Result. Each Result inherits Value and adds Level
        /// and Numvotes as ints.
        /// </summary>
        [XmlElement("poll")]
        public List<Poll> Poll { get; set; }

        [XmlElement("statistics")]
        public Statistics Statistics { get; set; }
    }

    /// <summary>
    /// An element whose content is its "value" attribute, e.g. &lt;minplayers value="2"/&gt;.
    /// </summary>
    public class ValueElement
    {
        [XmlAttribute("value")]
        public string Value { get; set; }
    }

    public class Name : ValueElement
    {
        [XmlAttribute("type")]
        public string Type { get; set; }
    }

    public class Link : ValueElement
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("id")]
        public int Id { get; set; }
    }

    public class Poll
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("totalvotes")]
        public int Totalvotes { get; set; }

        [XmlElement("results")]
        public List<Results> Results { get; set; }
    }

    public class Results
    {
        [XmlElement("result")]
        public List<Result> Result { get; set; }
    }

    public class Result : ValueElement
    {
        [XmlAttribute("level")]
        public int Level { get; set; }

        [XmlAttribute("numvotes")]
        public int Numvotes { get; set; }
    }

    public class Statistics
    {
        [XmlElement("ratings")]
        public Ratings Ratings { get; set; }
    }

    public class Ratings
    {
        /// <summary>
        /// Statistics and Ratings mirror the XML nesting; both averages stay text in Value.
        /// </summary>
        [XmlElement("average")]
        public ValueElement Average { get; set; }

        [XmlElement("averageweight")]
        public ValueElement Averageweight { get; set; }
    }
}
