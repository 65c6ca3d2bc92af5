namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Pairs a numeric type Id with its display Name, in the same shape as categories and mechanics.
   /// </summary>
   public class DetailTypeResult
   {
      /// <summary>
      /// Gets/Sets the Id of type
      /// </summary>
      public int Id { get; set; }
      /// <summary>
      /// Gets/Sets the Name of type
      /// </summary>
      public string Name { get; set; }
   }
}
