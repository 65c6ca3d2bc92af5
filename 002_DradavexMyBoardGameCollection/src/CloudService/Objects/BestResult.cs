using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Items is get-only and created with the object, so it is never null and the list itself cannot
   /// be replaced.
   /// </summary>
   public class BestResult : Result
   {
      /// <summary>
      /// Gets only the Best Items
      /// </summary>
      public List<BestResultItem> Items { get; } = new List<BestResultItem>();
   }
}
