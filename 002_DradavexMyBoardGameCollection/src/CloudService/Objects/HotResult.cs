/*
 * Carries hot-list items plus the inherited error state; Items is null until a caller assigns it.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class HotResult : Result
   {
      /// <summary>
      /// Gets/Sets the Hot Items
      /// </summary>
      public List<HotResultItem> Items { get; set; }
   }
}
