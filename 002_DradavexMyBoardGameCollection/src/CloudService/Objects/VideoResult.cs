/*
 * Holds video items with the inherited error state; Items starts as an empty list before any
 * assignment.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class VideoResult : Result
   {
      public List<VideoResultItem> Items { get; set; } = new List<VideoResultItem>();
   }

}
