namespace Dradavex.MyBoardGameCollection.CloudService.Objects.Base
{
   /// <summary>
   /// Success is derived from ErrorMessage. Null or "" means success, while any other text, even a
   /// single space, means failure.
   /// </summary>
   public class Result
   {
      /// <summary>
      /// Gets/Sets the error message if the communcation fails
      /// </summary>
      public string ErrorMessage { get; set; }

      /// <summary>
      /// Gets true if no error message occured
      /// </summary>
      public bool IsSuccess => string.IsNullOrEmpty(ErrorMessage);
   }
}
