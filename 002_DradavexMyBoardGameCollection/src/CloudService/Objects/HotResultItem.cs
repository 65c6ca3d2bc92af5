namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Rank and Year are strings. Compare them as numbers only after parsing, since "10" sorts
   /// before "9" as text.
   /// </summary>
   public class HotResultItem
   {
      /// <summary>
      /// Gets/Sets the name of this game
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets/Sets the year of this game
      /// </summary>
      public string Year { get; set; }

      /// <summary>
      /// Gets/Sets the Url for this result
      /// </summary>
      public string Url { get; set; }

      /// <summary>
      /// Gets/Sets the Cloud id for this game
      /// </summary>
      public string CloudId { get; set; }

   /// <summary>
   /// Gets/Sets Rank for this game
   /// </summary>
      public string Rank { get; set; }
   }
}
