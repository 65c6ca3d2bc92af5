namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Used for both parent and child games, so an entry alone does not say which one it is.
   /// </summary>
   public class DetailParentResult
   {
      /// <summary>
      /// Gets/Sets the Id of the parent or child game
      /// </summary>
      public int Id { get; set; }
      /// <summary>
      /// Gets/Sets the Name of the parent or child game
      /// </summary>
      public string Name { get; set; }
   }
}
