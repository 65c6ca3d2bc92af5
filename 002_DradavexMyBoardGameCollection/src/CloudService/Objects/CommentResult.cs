using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// One page of comments. Items may be null until set. ResultCount is the total for the search,
   /// so it can exceed Items.Count, and HasMore tells whether another page exists.
   /// </summary>
   public class CommentResult : Result
   {
      /// <summary>
      /// Gets/Sets the Page Number for this result
      /// </summary>
      public int PageNumber { get; set; }

      /// <summary>
      /// Gets/Sets the Comment Results
      /// </summary>
      public List<CommentResultItem> Items { get; set; }

      /// <summary>
      /// Gets/Sets the Total Hits for this search
      /// </summary>
      public int ResultCount { get; set; }

      /// <summary>
      /// Gets/Sets if there are more comments
      /// </summary>
      public bool HasMore { get; set; }
   }
}
