/*
 * Wraps award items with the inherited error state; Items stays null until a caller assigns a
 * list.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class AwardResult : Result
   {

      /// <summary>
      /// Gets/Sets the Best Items
      /// </summary>
      public List<AwardResultItem> Items { get; set; }

   }

}
