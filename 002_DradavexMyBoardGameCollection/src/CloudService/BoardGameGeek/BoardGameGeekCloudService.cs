/*
 * Adapts BoardGameGeek data to the app's cloud-service contract: each method checks or converts
 * its string ids, passes the fetching to BoardGameGeekHelper, and reshapes the returned objects
 * into the app's result types. A cloudId that does not parse as an integer gives a null return or
 * an ErrorMessage result without any request. The two list-detail methods are the exception: they
 * use int.Parse and so throw on a non-numeric id. A null response from the helper is reported
 * through ErrorMessage on the search, hot and video results, and through a specific message on
 * comments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailOldResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.ImageResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.RecommendedObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.CommentResultObject;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.VideoResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek
{
    /// <summary>
    /// Holds no fields, so every call goes straight through to the static helper and instances can
    /// be shared freely.
    /// </summary>
    public class BoardGameGeekCloudService : ICloudService
    {
        public async Task<SearchResult> SearchAsync(CloudSearchOptions searchOptions)
        {
            var search = await BoardGameGeekHelper.GetSearchViaWeb(searchOptions);
            var result = new SearchResult();
            // A null search becomes a generic error message; otherwise hits with a null or empty
            // name are dropped so the list holds only named games.
            if((search != null))
            {
                result.Results = search.Results.Where(x => !string.IsNullOrEmpty(x.Name)).ToList();
            }
            else
            {
                result.ErrorMessage = "Something went wrong. Please try again.";
            }

            return result;
        }

        public async Task<List<Rec>> GetRecommendedAsync(string cloudId)
        {
            return await BoardGameGeekHelper.GetRecommendedAsync(cloudId);
        }
        
        public async Task<List<Objects.DetailOldResultObjects.Boardgame>> GetDetailOldAsync(List<string> idsAsString)
        {
            // int.Parse throws FormatException on a non-numeric id, so ["13", "abc"] fails before
            // any request is made.
            return await BoardGameGeekHelper.GetDetailOld(idsAsString.Select(int.Parse).ToList());
        }

        public async Task<List<Item>> GetDetailForIdsAsync(List<string> idsAsString)
        {   
            // Only the Item list of the helper's response is handed back.
            return (await BoardGameGeekHelper.GetDetail(idsAsString.Select(int.Parse).ToList())).Item;
        }

        public async Task<BoardGameForDetail> GetDetailAsBoardGameForDetailAsync(DataRepository dataRepository, string cloudId)
        {
            // A non-numeric cloudId yields null instead of a detail object.
            if (!int.TryParse(cloudId, out int objectId))
            {
                return null;
            }
            
            Item apiNew = null;
            Objects.DetailOldResultObjects.Boardgame apiOld = null;
            List<Image> images = null;

            // The three requests run concurrently and each lambda writes only its own captured
            // local; WhenAll ensures all three writes finish before FromApi reads them, and if any
            // task throws, WhenAll rethrows and FromApi is never reached.
            await Task.WhenAll(
                Task.Run(async () =>
                {
                    apiNew = await BoardGameGeekHelper.GetDetail(objectId);
                }),
                Task.Run(async () =>
                {
                    apiOld = await BoardGameGeekHelper.GetDetailOld(objectId);
                }),
                Task.Run(async () =>
                {
                    images = await BoardGameGeekHelper.GetImages(objectId);
                }));

            return await BoardGameForDetail.FromApi(apiNew, apiOld, images, dataRepository);
        }

        public async Task<HotResult> GetHotAsync()
        {
            var response = await BoardGameGeekHelper.GetHot();
            HotResult result = new HotResult();
            if (response != null)
            {
                // Hot items with an empty name are skipped; a missing thumbnail or year maps to
                // null.
                result.Items = response.Item.Where(x => !string.IsNullOrEmpty(x.Name.Value)).Select(source => new HotResultItem
                {
                    CloudId = source.Id, Name = source.Name?.Value, Url = source.Thumbnail?.Value,
                    Year = source.Yearpublished?.Value, Rank = source.Rank
                }).ToList();
            }
            else
            {
                result.ErrorMessage = "Something went wrong. Please try again.";
            }

            return result;
        }

        public async Task<BestResult> GetBestAsync(int page)
        {
            return await BoardGameGeekHelper.GetBest(page);
        }

        public async Task<TopPlayedResult> GetTopPlayedAsync(int page)
        {
            return await BoardGameGeekHelper.GetTopPlayed(page);

        }

        public async Task<CommentResult> GetCommentsAsync(string cloudId, int pageNumber, int maxResults)
        {
            if (!int.TryParse(cloudId, out int objectId))
            {
                // A bad id is reported in the result, including the rejected text, instead of
                // being thrown.
                return new CommentResult { ErrorMessage = "Invalid objectId: " + cloudId };
            }

            var result = await BoardGameGeekHelper.GetComments(objectId, pageNumber, maxResults);
            // A null helper result becomes an error naming the parsed object id.
            if (result == null)
            {
                return new CommentResult { ErrorMessage = $"No result returned by BoardGameGeek (objectId: '{objectId}')" };
            }

            return new CommentResult
            {
                PageNumber = result.Page,
                ResultCount = result.Totalitems,
                Items = result.Comment.Where(x => x.Value?.Length > 125).Select(x => new CommentResultItem
                {
                    Text = x.Value?.Trim(),
                    Rating = string.Equals(x.Rating, "N/A", StringComparison.OrdinalIgnoreCase)
                        ? null
                        : x.Rating,
                    UserName = x.Username?.Trim()
                }).ToList(),
                HasMore = result.Comment.Count == maxResults
            };
        }

        public string GetForumUrl(string cloudId, string name)
        {
            // Returns null for a non-numeric id; otherwise the helper builds the URL from the
            // numeric id and the name.
            if (!int.TryParse(cloudId, out int objectId))
            {
                return null;
            }

            return BoardGameGeekHelper.GetForumUrl(objectId, name);
        }

        public async Task<VideoResult> GetVideosAsync(string cloudId)
        {
            if (!int.TryParse(cloudId, out int objectId))
            {
                return new VideoResult { ErrorMessage = "Invalid objectId: " + cloudId };
            }

            var videos = await BoardGameGeekHelper.GetVideos(objectId);

            var result = new VideoResult();
            if (videos != null)
            {
                // String fields are trimmed; a missing images object leaves both image URLs null.
                result.Items = videos.Select(source => new VideoResultItem
                {
                    Title = source.title?.Trim(),
                    Duration = source.duration,
                    Language = source.language?.Trim(),
                    VideoId = source.extvideoid?.Trim(),
                    VideoImageUrl = source.images?.square?.Trim(),
                    VideoImageUrlThumb = source.images?.thumb?.Trim()
                }).ToList();
            }
            else
            {
                result.ErrorMessage = "Something went wrong. Please try again.";
            }

            return result;
        }
    }
}
