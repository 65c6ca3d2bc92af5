namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Pairs a numeric mechanic Id with its display Name.
   /// </summary>
   public class DetailMechanicResult
   {
      /// <summary>
      /// Gets/Sets the Id of mechanic
      /// </summary>
      public int Id { get; set; }
      /// <summary>
      /// Gets/Sets the Name of mechanic
      /// </summary>
      public string Name { get; set; }
   }
}
