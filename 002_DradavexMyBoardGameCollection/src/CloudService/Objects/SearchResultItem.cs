namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Score and Year are strings, so they must be parsed before numeric comparison. As text, "10"
   /// sorts before "7.5".
   /// </summary>
   public class SearchResultItem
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
      /// Gets/Sets the Cloud Provider Unique Id
      /// </summary>
      public string CloudId { get; set; }

      /// <summary>
      /// Gets/Sets the ImageUrl for this game
      /// </summary>
      public string ImageUrl { get; set; }

      /// <summary>
      /// Gets/Sets the Score for this game
      /// </summary>
      public string Score { get; set; }

      /// <summary>
      /// Gets/Sets the Url from the search engine
      /// </summary>
      public string Url { get; set; }
   }
}
