/*
 * XmlSerializer classes for the plays response: each play holds attributes, one item naming the
 * game, free-text comments and an optional players list. Every attribute, numbers and flags
 * included, is kept as a string, so callers parse quantity, length, incomplete, score and win
 * themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserPlayResultObjects
{
    /// <summary>
    /// Response of xmlapi2/plays: one page of up to 100 plays.
    /// </summary>
    [XmlRoot("plays")]
    public class Plays
    {
        [XmlElement("play")]
        public List<Play> Play { get; set; }
    }

    public class Play
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("date")]
        public string Date { get; set; }

        [XmlAttribute("quantity")]
        public string Quantity { get; set; }

        [XmlAttribute("length")]
        public string Length { get; set; }

        [XmlAttribute("incomplete")]
        public string Incomplete { get; set; }

        [XmlAttribute("location")]
        public string Location { get; set; }

        /// <summary>
        /// A single element, not a list: each play refers to one game, by name and objectid.
        /// </summary>
        [XmlElement("item")]
        public Item Item { get; set; }

        /// <summary>
        /// The text content of the comments element maps straight to this string.
        /// </summary>
        [XmlElement("comments")]
        public string Comments { get; set; }

        /// <summary>
        /// Players wraps the repeated player elements. When a play has no players element, this
        /// property stays null.
        /// </summary>
        [XmlElement("players")]
        public Players Players { get; set; }
    }

    public class Item
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("objectid")]
        public string Objectid { get; set; }
    }

    public class Players
    {
        [XmlElement("player")]
        public List<Player> Player { get; set; }
    }

    public class Player
    {
        [XmlAttribute("username")]
        public string Username { get; set; }

        [XmlAttribute("userid")]
        public string Userid { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("startposition")]
        public string Startposition { get; set; }

        [XmlAttribute("color")]
        public string Color { get; set; }

        [XmlAttribute("score")]
        public string Score { get; set; }

        [XmlAttribute("win")]
        public string Win { get; set; }
    }
}
