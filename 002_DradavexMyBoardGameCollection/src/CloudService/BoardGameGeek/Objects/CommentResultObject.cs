/*
 * XmlSerializer classes for a thing response with comments: a single item whose comments element
 * carries paging attributes and the comment list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.CommentResultObject
{
    /// <summary>
    /// Response of xmlapi2/thing with comments=1 for a single id.
    /// </summary>
    [XmlRoot("items")]
    public class Items
    {
        [XmlElement("item")]
        public CommentItem Item { get; set; }
    }

    public class CommentItem
    {
        [XmlElement("comments")]
        public Comments Comments { get; set; }
    }

    public class Comments
    {
        [XmlAttribute("page")]
        public int Page { get; set; }

        /// <summary>
        /// Page and Totalitems are read from attributes of the comments element itself, not from
        /// its children.
        /// </summary>
        [XmlAttribute("totalitems")]
        public int Totalitems { get; set; }

        /// <summary>
        /// XmlElement on the list reads repeated comment children directly under comments, with no
        /// wrapper element.
        /// </summary>
        [XmlElement("comment")]
        public List<Comment> Comment { get; set; }
    }

    public class Comment
    {
        [XmlAttribute("username")]
        public string Username { get; set; }

        [XmlAttribute("rating")]
        public string Rating { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
