namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Date is a string, not a DateTime, so ordering by it compares text.
   /// </summary>
   public class DetailVideoResult
   {
      /// <summary>
      /// Gets/Sets the Description
      /// </summary>
      public string Description { get; set; }   
      /// <summary>
      /// Gets/Sets the Language
      /// </summary>
      public string Language { get; set; }
      /// <summary>
      /// Gets/Sets the Url
      /// </summary>
      public string Url { get; set; }   
      /// <summary>
      /// Gets/Sets the Date of the video
      /// </summary>
      public string Date { get; set; } 
   }
}
