using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserGameResultObjects
{
    /// <summary>
    /// One game of a member's collection, as scraped from the collection page.
    /// </summary>
    public class UserGame
    {
        public string Name { get; set; }
        public string CloudId { get; set; }
        public string Comment { get; set; }
        public List<UserGameStatus> Status { get; set; } = new List<UserGameStatus>();
    }

    /// <summary>
    /// A collection status: the code (e.g. "owned") and its label.
    /// </summary>
    public class UserGameStatus
    {
        public string Code { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return Code;
        }
    }
}
