/*
 * Holds search hits with the inherited error state; Results starts empty, so a result carrying
 * only ErrorMessage still enumerates as zero items.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class SearchResult : Result
   {
      /// <summary>
      /// Gets/Sets the Search Results
      /// </summary>
      public List<SearchResultItem> Results { get; set; } = new List<SearchResultItem>();
   }
}
