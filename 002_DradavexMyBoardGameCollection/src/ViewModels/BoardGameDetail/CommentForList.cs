/*
 * Plain data for one comment row: the text, the author's name and the rating as text.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
        public class CommentForList
    {
        public string Text { get; set; }
        public string UserName { get; set; }
        public string Rating { get; set; }
    }
}
