namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Rating is a string, so it must be parsed before any arithmetic or numeric sort.
   /// </summary>
   public class CommentResultItem
   {
      /// <summary>
      /// Gets/Sets the user who wrote the comment
      /// </summary>
      public string UserName { get; set; }

      /// <summary>
      /// Gets/Sets the rating given by this users
      /// </summary>
      public string Rating { get; set; }

      /// <summary>
      /// Gets/Sets the Comment for this user
      /// </summary>
      public string Text { get; set; }

   }
}
