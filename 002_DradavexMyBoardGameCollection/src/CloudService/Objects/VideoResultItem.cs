namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Duration is a string, not a TimeSpan, so any arithmetic on it needs parsing first. Two image
   /// URLs are kept, a full one and a thumbnail.
   /// </summary>
   public class VideoResultItem
   {
      /// <summary>
      /// Gets/Sets the Title
      /// </summary>
      public string Title { get; set; }
      /// <summary>
      /// Gets/Sets the VideoId
      /// </summary>
      public string VideoId { get; set; }
      /// <summary>
      /// Gets/Sets the VideoImageUrl
      /// </summary>
      public string VideoImageUrl { get; set; }
      /// <summary>
      /// Gets/Sets the VideoImageUrl Thumb
      /// </summary>
      public string VideoImageUrlThumb { get; set; }

      /// <summary>
      /// Gets/Sets the Language
      /// </summary>
      public string Language { get; set; }

      /// <summary>
      /// Gets/Sets the Duration
      /// </summary>
      public string Duration { get; set; }

 

   }
}
