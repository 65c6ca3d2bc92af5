namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Pairs a numeric category Id with its display Name.
   /// </summary>
   public class DetailCategoryResult
   {
      /// <summary>
      /// Gets/Sets the Id of category
      /// </summary>
      public int Id { get; set; }
      /// <summary>
      /// Gets/Sets the Name of Category
      /// </summary>
      public string Name { get; set; }
   }
}
