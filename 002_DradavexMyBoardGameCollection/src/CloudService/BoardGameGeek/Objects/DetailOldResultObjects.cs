using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailOldResultObjects
{
    /// <summary>
    /// Response of the older xmlapi/boardgame: one boardgame per requested id.
    /// </summary>
    [XmlRoot("boardgames")]
    public class Boardgames
    {
        [XmlElement("boardgame")]
        public List<Boardgame> Boardgame { get; set; }
    }

    public class Boardgame
    {
        [XmlAttribute("objectid")]
        public string Objectid { get; set; }

        [XmlElement("description")]
        public string Description { get; set; }

        [XmlElement("boardgamehonor")]
        public List<BoardgameLink> Boardgamehonor { get; set; }

        [XmlElement("boardgameexpansion")]
        public List<BoardgameLink> Boardgameexpansion { get; set; }

        [XmlElement("boardgamesubdomain")]
        public List<BoardgameLink> Boardgamesubdomain { get; set; }
    }

    /// <summary>
    /// A linked object: its id, its name as text and, for expansions, whether the link points to
    /// the game this one expands (inbound="true").
    /// </summary>
    public class BoardgameLink
    {
        [XmlAttribute("objectid")]
        public int Objectid { get; set; }

        [XmlAttribute("inbound")]
        public string Inbound { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
