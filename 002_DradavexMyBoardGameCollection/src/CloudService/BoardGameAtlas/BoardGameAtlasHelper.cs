using System.Collections.Generic;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas.Objects;
using Dradavex.MyBoardGameCollection.Extensions;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas
{
    public static class BoardGameAtlasHelper
    {
        /// <summary>
        /// One page of reddit posts about the named game; null when the call fails.
        /// </summary>
        public static async Task<IEnumerable<RedditPost>> GetRedditPostsByGameName(string name, int page, int limit)
        {
            return await Helper.CallJsonApiAsync<List<RedditPost>>(
                $"{CloudServiceSettings.BoardGameAtlas}/api/reddit?name={name.AsUrlParameter()}&page={page}&limit={limit}");
        }
    }
}
