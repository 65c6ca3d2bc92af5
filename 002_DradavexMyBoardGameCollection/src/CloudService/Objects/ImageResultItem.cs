namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Holds a large and a small URL for the same image, plus its Title and Code.
   /// </summary>
   public class ImageResultItem
   {
      /// <summary>
      /// Gets/Sets the Title
      /// </summary>
      public string Title { get; set; }
      /// <summary>
      /// Gets/Sets the Code
      /// </summary>
      public string Code { get; set; }
      /// <summary>
      /// Gets/Sets the ImageUrlLarge
      /// </summary>
      public string ImageUrlLarge { get; set; }
      /// <summary>
      /// Gets/Sets the ImageUrlSmall
      /// </summary>
      public string ImageUrlSmall { get; set; }
   }
}
