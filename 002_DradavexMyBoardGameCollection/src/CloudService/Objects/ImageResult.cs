/*
 * Holds image items with the inherited error state; Items starts as an empty list before any
 * assignment.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class ImageResult : Result
   {
      public List<ImageResultItem> Items { get; set; } = new List<ImageResultItem>();
   }

}
