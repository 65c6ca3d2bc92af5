using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Items is get-only and created up front, so it is never null and cannot be replaced.
   /// </summary>
   public class TopPlayedResult : Result
   {
      /// <summary>
      /// Gets only the Played Items
      /// </summary>
      public List<TopPlayedResultItem> Items { get; } = new List<TopPlayedResultItem>();
   }
}
