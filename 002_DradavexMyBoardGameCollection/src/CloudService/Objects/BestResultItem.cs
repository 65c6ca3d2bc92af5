namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Rank, Year and Score are strings. Sorted as text, "10" comes before "9", so parse them before
   /// any numeric ordering.
   /// </summary>
   public class BestResultItem
   {
      /// <summary>
      /// Gets/Sets the Rank of the game
      /// </summary>
      public string Rank { get; set; }
      /// <summary>
      /// Gets/Sets the Name of the game
      /// </summary>
      public string Name { get; set; }
      /// <summary>
      /// Gets/Sets the year of the game
      /// </summary>
      public string Year { get; set; }
      /// <summary>
      /// Gets/Sets the Url from the search engine
      /// </summary>
      public string Url { get; set; }
      /// <summary>
      /// Gets/Sets the Unique Cloud provider id
      /// </summary>
      public string CloudId { get; set; }

      /// <summary>
      /// Gets/Sets the BoardgameGeek score of the game
      /// </summary>
      public string Score { get; set; }
   }
}
