namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Carries no rank or score, only the game's Name, Url and CloudId.
   /// </summary>
   public class TopPlayedResultItem
   {
      /// <summary>
      /// Gets/Sets the Name of the game
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets/Sets the Url from the search engine
      /// </summary>
      public string Url { get; set; }

      /// <summary>
      /// Gets/Sets the Unique Cloud provider id
      /// </summary>
      public string CloudId { get; set; }
   }
}
