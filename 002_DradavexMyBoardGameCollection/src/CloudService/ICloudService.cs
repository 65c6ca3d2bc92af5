/*
 * Contract for an online game-data service that fetches searches, paged comments, hot, best and
 * top-played lists, videos and recommendations asynchronously, while the forum address is returned
 * synchronously from an id and a name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.RecommendedObjects;
using Dradavex.MyBoardGameCollection.CloudService.Objects;

namespace Dradavex.MyBoardGameCollection.CloudService
{
   public interface ICloudService
   {
      Task<SearchResult> SearchAsync(CloudSearchOptions searchOptions);
      /// <summary>
      /// pageNumber and maxResults pick one page of comments for the item with cloudId.
      /// </summary>
      Task<CommentResult> GetCommentsAsync(string cloudId, int pageNumber, int maxResults);

      string GetForumUrl(string cloudId, string name);
      Task<HotResult> GetHotAsync();
      Task<BestResult> GetBestAsync(int page);
      Task<TopPlayedResult> GetTopPlayedAsync(int page);
      Task<VideoResult> GetVideosAsync(string cloudId);
      Task<List<Rec>> GetRecommendedAsync(string cloudId);
   }
}
