/*
 * Fetches board game data from a remote site and turns it into the app's result objects, using
 * three kinds of source: XML endpoints read with XmlSerializer, JSON endpoints read with Json.NET,
 * and HTML pages parsed with AngleSharp and scraped by CSS selector. Each public method builds its
 * address with a private Get...Url helper and then fetches the body through GetResponse.
 * GetResponse first looks the URL up in Cache; otherwise it downloads the body and stores the
 * decoded text there. HTML readers go through GetDocument, which wraps GetResponse. Several
 * readers throw RateLimitExceededException when the body contains the rate-limit text, while
 * GetComments and GetImages turn their failures into empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using AngleSharp;
using AngleSharp.Dom;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailOldResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.RecommendedObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserGameResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.UserPlayResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Exceptions;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Objects;
using AwardResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.AwardResultObjects;
using CommentResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.CommentResultObject;
using DetailResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailResultObjects;
using HotResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.HotResultObjects;
using ImageResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.ImageResultObjects;
using VideoResult = Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.VideoResultObjects;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek
{
    public class BoardGameGeekHelper
    {
        /// <summary>
        /// Status code strings made available to other code. They are plain static fields, not
        /// const or readonly, so they can be reassigned at run time.
        /// </summary>
        public static string WantedInTrade = "wanted";
        public static string ForTrade = "fortrade";
        public static string Wishlist = "wishlist";
        public static string Preordered = "preordered";
        public static string WantToPlay = "wanttoplay";
        public static string WantToBuy = "wanttobuy";
        public static string Owned = "owned";
        public static string PreviouslyOwned = "prevowned";

        /// <summary>
        /// Builds the XML plays address for one page of a user's logged plays, starting from page 1
        /// by default.
        /// </summary>
        private static string GetUserPlaysUrl(string username, int page = 1)
        {
            string outputUrl = $"{CloudServiceSettings.BoardGameGeekApi}/xmlapi2/plays?username={username}&page={page}";
            return outputUrl;
        }

        /// <summary>
        /// Reads a user's plays page by page, starting at page, and concatenates them. The loop
        /// stops once a page returns a count other than 100. With 250 plays, pages 1 and 2 return
        /// 100 each and page 3 returns 50, which ends the loop with 250 plays.
        /// </summary>
        public static async Task<List<Play>> GetUserPlaysAsync(string username, int page = 1)
        {
            // One serializer is built for the Plays root and reused for every page.
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Plays));

            var totalPlays = new List<Play>();
            Plays plays;

            do
            {
                var resultString = await GetResponse(GetUserPlaysUrl(username, page));
                // The rate-limit text is checked before deserializing, so the caller gets
                // RateLimitExceededException and no plays from that page.
                if (resultString.Contains("Rate limit exceeded."))
                {
                    throw new RateLimitExceededException();
                }

                plays = (Plays)serializer.Deserialize(new System.IO.StringReader(resultString));

                // A page with no Play list adds nothing but still advances the page counter.
                if (plays?.Play != null)
                {
                    totalPlays.AddRange(plays.Play);
                }

                page++;
            } while (plays != null && plays.Play.Count == 100);

            return totalPlays;
        }

        /// <summary>
        /// Address of the JSON recommendations for one item, first page only.
        /// </summary>
        private static string GetRecommendedUrl(string cloudId)
        {
            string output = $"{CloudServiceSettings.BoardGameGeekApi}/api/geekitem/recs?ajax=1&objectid={cloudId}&objecttype=thing&pageid=1";
            return output;
        }

        /// <summary>
        /// Returns null for a null or empty id without making any request; otherwise returns the
        /// recs list of the parsed JSON root.
        /// </summary>
        public static async Task<List<Rec>> GetRecommendedAsync(string cloudId)
        {
            if (string.IsNullOrEmpty(cloudId))
            {
                return null;
            }

            string jsonPayload = await GetResponse(GetRecommendedUrl(cloudId));
            if (jsonPayload.Contains("Rate limit exceeded."))
            {
                throw new RateLimitExceededException();
            }

            var parse = JsonConvert.DeserializeObject<Root>(jsonPayload);

            return parse.recs;
        }

        /// <summary>
        /// HTML collection page of a user on the www host, selected by pageID.
        /// </summary>
        private static string GetUserGamesUrl(string username, int page = 1)
        {
            string outputUrl = $"{CloudServiceSettings.BoardGameGeekWww}/collection/user/{username}?pageID={page}";
            return outputUrl;
        }

        /// <summary>
        /// Scrapes a user's collection from its HTML pages, starting at page, and returns one
        /// UserGame per row that has a non-empty title link. A null or empty username returns null
        /// without a request.
        /// </summary>
        public static async Task<List<UserGame>> GetUserGamesAsync(string username, int page = 1)
        {
            if (string.IsNullOrEmpty(username))
            {
                return null;
            }

            var items = new List<UserGame>();

            // Loops until the page's HTML carries no CE_SetPage call for the next page number; see
            // the check at the end of the body.
            while (true)
            {
                var document = await GetDocument(GetUserGamesUrl(username, page));

                // Rows of the collection table. Rows without a title link, such as header rows,
                // are skipped below.
                var rows = document.QuerySelectorAll("#collectionitems tr");
                foreach (var row in rows)
                {
                    var link = row.QuerySelector("td.collection_objectname a");
                    if (link != null)
                    {
                        string title = link.TextContent;
                        if (!string.IsNullOrEmpty(title))
                        {
                            string url = link.Attributes["href"]?.Value;

                            // Takes the id from the link path by cutting at the last two slashes.
                            // For /boardgame/13/some-name, the first cut leaves /boardgame/13 and
                            // the second leaves 13.
                            int key = url.LastIndexOf("/", StringComparison.OrdinalIgnoreCase);
                            string part = url.Substring(0, key);
                            key = part.LastIndexOf("/", StringComparison.OrdinalIgnoreCase);
                            part = part.Substring(key + 1, part.Length - key - 1);

                            // Get the comment if one is provided
                            var game = new UserGame { Name = title, CloudId = part };

                            // COMMENT
                            var commentColumn = row.QuerySelector("td.collection_comment ");
                            // Only child elements whose id attribute starts with results_ are
                            // read. If several match, the trimmed text of the last one wins.
                            var divTags = commentColumn.Children;
                            foreach (var divTag in divTags)
                            {
                                var idName = divTag.Attributes?.FirstOrDefault(x => { return x.Name == "id"; })?.Value;
                                if (!string.IsNullOrEmpty(idName))
                                {
                                    if (idName.StartsWith("results_"))
                                    {
                                        game.Comment = divTag.TextContent?.Trim();
                                    }
                                }
                            }

                            // VERSION
                            var versionColumn = row.QuerySelector("td.collection_version ");
                            // Version text is merged into Comment rather than stored apart. Each
                            // non-blank child of a results_ element is trimmed and appended, with
                            // a spaced dash between it and any text already there, so a note and a
                            // version give note - version.
                            var divVersionTags = versionColumn.Children;
                            foreach (var divTag in divVersionTags)
                            {
                                var idName = divTag.Attributes?.FirstOrDefault(x => { return x.Name == "id"; })?.Value;
                                if (!string.IsNullOrEmpty(idName))
                                {
                                    if (idName.StartsWith("results_"))
                                    {
                                        foreach (var versionGameTag in divTag.Children)
                                        {
                                            if (!string.IsNullOrWhiteSpace(versionGameTag.TextContent))
                                            {
                                                if (!string.IsNullOrEmpty(game.Comment))
                                                {
                                                    game.Comment += " - ";
                                                }

                                                game.Comment += versionGameTag.TextContent?.Trim();
                                            }
                                        }
                                    }
                                }
                            }

                            // STATUS
                            var statusColumn = row.QuerySelector("td.collection_status");
                            // Each child of a results_ status element that has a class attribute
                            // becomes one UserGameStatus, with the class value as Code and the
                            // untrimmed text as Text. Children without a class are ignored.
                            var divStatusTags = statusColumn.Children;
                            foreach (var divStatusTag in divStatusTags)
                            {
                                var idName = divStatusTag.Attributes?.FirstOrDefault(x => { return x.Name == "id"; })?.Value;

                                if (!string.IsNullOrEmpty(idName))
                                {
                                    if (idName.StartsWith("results_"))
                                    {
                                        foreach (var childDivStatus in divStatusTag.Children)
                                        {
                                            string code = childDivStatus.Attributes.GetNamedItem("class")?.Value;
                                            if (!string.IsNullOrEmpty(code))
                                            {
                                                game.Status.Add(new UserGameStatus { Code = code, Text = childDivStatus.TextContent });
                                            }
                                        }
                                    }
                                }
                            }

                            // Games are added in row order page after page, so the list follows
                            // the site's order.
                            items.Add(game);
                        }
                    }
                }

                // The next page is fetched only when the HTML contains the exact text CE_SetPage(
                // n ); for n = page + 1, spacing included. On page 3 it looks for CE_SetPage( 4
                // );.
                if (!document.DocumentElement.OuterHtml.Contains($"CE_SetPage( {page + 1} );"))
                {
                    break;
                }
                else
                {
                    page++;
                }
            }

            return items;
        }

        /// <summary>
        /// Builds the web search address. Without advanced options only the query and page are
        /// sent. With them, each set filter is appended as a query parameter, where %5B and %5D are
        /// encoded square brackets.
        /// </summary>
        private static string GetSearchViaWebUrl(CloudSearchOptions options)
        {
            if (options.HasAdvancedSearch)
            {
                var s = new StringBuilder($"{CloudServiceSettings.BoardGameGeek}/search/boardgame/page/{options.Page}?action=search&advsearch=1&objecttype=boardgame&B1=Go");
                if (!string.IsNullOrEmpty(options.Query))
                {
                    // Only the query text goes through AsUrlParameter; the other values are
                    // numbers or ids and are appended as they are.
                    s.Append("&q=" + options.Query.AsUrlParameter());
                }

                // Null filter collections are treated as empty. Mechanics and categories both go
                // into the same propertyids[] list, and types go into familyids[].
                foreach (var mechanic in options.Mechanics ?? new Mechanic[] { })
                {
                    s.AppendFormat($"&propertyids%5B%5D={mechanic.CloudId}");
                }

                foreach (var category in options.Categories ?? new Category[] { })
                {
                    s.AppendFormat($"&propertyids%5B%5D={category.CloudId}");
                }

                foreach (var type in options.Types ?? new GameType[] { })
                {
                    s.AppendFormat($"&familyids%5B%5D={type.CloudId}");
                }

                // The requested minimum age becomes an upper bound on the game's minage field.
                if (options.MinAge.HasValue)
                {
                    s.AppendFormat($"&range%5Bminage%5D%5Bmax%5D={options.MinAge}");
                }

                // One year sets both bounds, so only games from exactly that year match.
                if (options.PublishedYear.HasValue)
                {
                    s.AppendFormat($"&range%5Byearpublished%5D%5Bmin%5D={options.PublishedYear}");
                    s.AppendFormat($"&range%5Byearpublished%5D%5Bmax%5D={options.PublishedYear}");
                }

                // Player counts are crossed over: MinPlayers is a lower bound on the game's
                // maxplayers, and MaxPlayers is an upper bound on its minplayers.
                if (options.MinPlayers.HasValue)
                {
                    s.AppendFormat($"&range%5Bmaxplayers%5D%5Bmin%5D={options.MinPlayers}");
                }

                if (options.MaxPlayers.HasValue)
                {
                    s.AppendFormat($"&range%5Bminplayers%5D%5Bmax%5D={options.MaxPlayers}");
                }

                // Playtimes are crossed the same way: MinPlaytime bounds leastplaytime from below,
                // and MaxPlaytime bounds playtime from above.
                if (options.MinPlaytime.HasValue)
                {
                    s.AppendFormat($"&range%5Bleastplaytime%5D%5Bmin%5D={options.MinPlaytime}");
                }

                if (options.MaxPlaytime.HasValue)
                {
                    s.AppendFormat($"&range%5Bplaytime%5D%5Bmax%5D={options.MaxPlaytime}");
                }

                // Any weight filter also adds a fixed lower bound of 5 on numweights, ahead of the
                // avgweight range bounds.
                if (options.MinWeight.HasValue || options.MaxWeight.HasValue)
                {
                    s.AppendFormat("&range%5Bnumweights%5D%5Bmin%5D=5");
                    if (options.MinWeight.HasValue)
                    {
                        s.AppendFormat($"&floatrange%5Bavgweight%5D%5Bmin%5D={options.MinWeight}");
                    }

                    if (options.MaxWeight.HasValue)
                    {
                        s.AppendFormat($"&floatrange%5Bavgweight%5D%5Bmax%5D={options.MaxWeight}");
                    }
                }

                // Default adds no sort parameter. A SortBy value outside these three cases throws
                // ArgumentOutOfRangeException.
                switch (options.SortBy)
                {
                    case CloudSearchOptions.SortGamesBy.Rank:
                        s.Append("&sort=rank");
                        break;
                    case CloudSearchOptions.SortGamesBy.Title:
                        s.Append("&sort=title");
                        break;
                    case CloudSearchOptions.SortGamesBy.Default:
                        // do nothing
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(options));
                }

                return s.ToString();
            }

            // Simple search with the query and page only.
            return $"{CloudServiceSettings.BoardGameGeek}/search/boardgame/page/{options.Page}?action=search&objecttype=boardgame&q={options.Query.AsUrlParameter()}&B1=Go";
        }

        /// <summary>
        /// Scrapes one page of web search results into SearchResult. Rows are tr elements with the
        /// id row_, and a row without title link text is skipped.
        /// </summary>
        public static async Task<SearchResult> GetSearchViaWeb(CloudSearchOptions options)
        {
            var output = new SearchResult();

            var document = await GetDocument(GetSearchViaWebUrl(options));
            var rows = document.QuerySelectorAll("tr#row_");

            foreach (var row in rows)
            {
                string title = row.QuerySelector("td.collection_objectname a")?.TextContent;
                if (!string.IsNullOrEmpty(title))
                {
                    // A missing thumbnail or year element leaves ImageUrl or Year null instead of
                    // failing.
                    var imageUrl = row.QuerySelector(".collection_thumbnail a img")?.Attributes["src"].Value;
                    var year = row.QuerySelector("td.collection_objectname span.smallerfont.dull")?.TextContent;

                    // The average score is read from the second rating cell, and only when there
                    // are more than two such cells; otherwise nothing is parsed.
                    var checkColumns = row.QuerySelectorAll("td.collection_bggrating");
                    string checkAverageScore = checkColumns != null && checkColumns.Length > 2 ? checkColumns?[1].TextContent : null;
                    // Parsed with the en-US culture, so 7.45 reads the same whatever the device
                    // culture is. A failed parse leaves averageScore at 0.
                    double.TryParse(checkAverageScore?.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out var averageScore);

                    string gameUrl = row.QuerySelector("td.collection_objectname a")?.Attributes["href"].Value;

                    // Strips the /boardgame/ or /boardgameexpansion/ prefix and cuts at the next
                    // slash: /boardgameexpansion/42/some-name gives 42/some-name, then 42. When
                    // end is null or not positive, the comparison is false and cloudId is kept
                    // whole.
                    var cloudId = gameUrl?.Replace("/boardgame/", "").Replace("/boardgameexpansion/", "");
                    var end = cloudId?.IndexOf("/");
                    if (end > 0)
                    {
                        cloudId = cloudId.Substring(0, end.Value);
                    }

                    // Score puts the average on a 0 to 100 scale: 7.456 times 10 is 74.56, which
                    // rounds to 75. A score of 0, from a missing cell or a failed parse, gives a
                    // null Score. Year drops the parentheses, so (1995) becomes 1995.
                    var searchResult = new SearchResultItem
                    {
                        Name = title.Trim(),
                        ImageUrl = imageUrl,
                        Url = CloudServiceSettings.BoardGameGeek + gameUrl,
                        CloudId = cloudId,
                        Year = year?.Replace("(", "").Replace(")", ""),
                        Score = averageScore > 0 ?
                            ((int)Math.Round(averageScore * 10, 0)).ToString()
                            : null
                    };

                    output.Results.Add(searchResult);
                }
            }

            return output;
        }

        /// <summary>
        /// Joins the ids with commas into one path segment, so [13, 42] gives
        /// /xmlapi/boardgame/13,42 on the www host.
        /// </summary>
        private static string GetDetailOldUrl(List<int> objectIds)
        {
            string ids = string.Join(",", objectIds);
            string outputUrl = CloudServiceSettings.BoardGameGeekWww + "/xmlapi/boardgame/" + ids;
            return outputUrl;
        }

        /// <summary>
        /// Fetches several games from the older XML API in one request and returns the Boardgame
        /// list of the Boardgames root.
        /// </summary>
        public static async Task<List<Boardgame>> GetDetailOld(List<int> objectIds)
        {
            var resultString = await GetResponse(GetDetailOldUrl(objectIds));

            if (resultString.Contains("Rate limit exceeded."))
            {
                throw new RateLimitExceededException();
            }

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Boardgames));
            var output = (Boardgames)serializer.Deserialize(new System.IO.StringReader(resultString));

            return output.Boardgame;
        }

        private static string GetDetailOldUrl(int objectId)
        {
            string outputUrl = $"{CloudServiceSettings.BoardGameGeekWww}/xmlapi/boardgame/{objectId}";
            return outputUrl;
        }

        /// <summary>
        /// Single-game form of the old API. It returns the first Boardgame, or null when the list
        /// is empty. Any failure, including a rate limit, is logged through Helper.LogDebug and
        /// rethrown unchanged.
        /// </summary>
        public static async Task<Boardgame> GetDetailOld(int objectId)
        {
            string resultString = null;

            try
            {
                resultString = await GetResponse(GetDetailOldUrl(objectId));

                if (resultString.Contains("Rate limit exceeded."))
                {
                    throw new RateLimitExceededException();
                }

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Boardgames));
                var output = (Boardgames)serializer.Deserialize(new System.IO.StringReader(resultString));

                return output.Boardgame.FirstOrDefault();
            }
            catch (Exception e)
            {
                Helper.LogDebug("**** ERROR **** " + e);
                throw;
            }
        }

        /// <summary>
        /// Same comma-joined id list for the newer thing endpoint, with stats=1 added.
        /// </summary>
        private static string GetDetailUrl(List<int> objectIds)
        {
            var ids = string.Join(",", objectIds);
            string outputUrl = CloudServiceSettings.BoardGameGeek + "/xmlapi2/thing?id=" + ids + "&stats=1";
            return outputUrl;
        }

        /// <summary>
        /// Returns the whole Items root, so callers get every item the response lists for the ids.
        /// </summary>
        public static async Task<DetailResult.Items> GetDetail(List<int> objectIds)
        {
            var resultString = await GetResponse(GetDetailUrl(objectIds));
            if (resultString.Contains("Rate limit exceeded."))
            {
                throw new RateLimitExceededException();
            }

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DetailResult.Items));
            var output = (DetailResult.Items)serializer.Deserialize(new System.IO.StringReader(resultString));

            return output;
        }

        private static string GetDetailUrl(int objectId)
        {
            // https://boardgamegeek.com/xmlapi2/thing?id=174430
            string outputUrl = $"{CloudServiceSettings.BoardGameGeek}/xmlapi2/thing?id={objectId}&stats=1";
            return outputUrl;
        }

        /// <summary>
        /// Single-item form: returns the first Item of the response or null. Failures are logged
        /// and rethrown, as in GetDetailOld(int).
        /// </summary>
        public static async Task<DetailResult.Item> GetDetail(int objectId)
        {
            try
            {
                var resultString = await GetResponse(GetDetailUrl(objectId));

                if (resultString.Contains("Rate limit exceeded."))
                {
                    throw new RateLimitExceededException();
                }

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DetailResult.Items));
                var output = (DetailResult.Items)serializer.Deserialize(new System.IO.StringReader(resultString));

                return output?.Item.FirstOrDefault();
            }
            catch (Exception e)
            {
                Helper.LogDebug("**** ERROR **** " + e);
                throw;
            }
        }

        /// <summary>
        /// Comment request for one item; pagesize and page select which slice of comments comes
        /// back.
        /// </summary>
        private static string GetCommentUrl(int objectId, int pageNumber, int maxResults)
        {
            string outputUrl =
                $"{CloudServiceSettings.BoardGameGeek}/xmlapi2/thing?id={objectId}&comments=1&pagesize={maxResults}&page={pageNumber}";
            return outputUrl;
        }

        /// <summary>
        /// Exceptions from the request or from parsing are reported with Crashes.TrackError and
        /// become an empty Comments. There is no rate-limit check here, so a body that fails to
        /// deserialize ends in the same empty result.
        /// </summary>
        public static async Task<CommentResult.Comments> GetComments(int objectId, int pageNumber, int maxResults)
        {
            try
            {
                var resultString = await GetResponse(GetCommentUrl(objectId, pageNumber, maxResults));

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(CommentResult.Items));
                var output = (CommentResult.Items)serializer.Deserialize(new System.IO.StringReader(resultString));

                // A response without an item or without comments is also turned into an empty
                // Comment list instead of null.
                var resultComments = output?.Item.Comments;
                if (resultComments == null)
                {
                    resultComments = new CommentResult.Comments { Comment = new List<CommentResult.Comment>() };
                }

                return resultComments;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                return new CommentResult.Comments { Comment = new List<CommentResult.Comment>() };
            }
        }

        private static string GetHotUrl()
        {
            string outputUrl = CloudServiceSettings.BoardGameGeek + "/xmlapi2/hot?type=boardgame";
            return outputUrl;
        }

        /// <summary>
        /// Hot list for board games only. A null deserialization result becomes an empty Items, and
        /// no rate-limit check is made.
        /// </summary>
        public static async Task<HotResult.Items> GetHot()
        {
            var resultString = await GetResponse(GetHotUrl());

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(HotResult.Items));
            var output = (HotResult.Items)serializer.Deserialize(new System.IO.StringReader(resultString)) ?? new HotResult.Items();

            return output;
        }

        /// <summary>
        /// Browse page of the ranked game list, one page per request.
        /// </summary>
        private static string GetBestUrl(int page)
        {
            string outputUrl = $"{CloudServiceSettings.BoardGameGeek}/browse/boardgame/page/{page}";
            return outputUrl;
        }

        /// <summary>
        /// Scrapes one ranked browse page with the same row layout as search. Unlike search, Url
        /// holds the thumbnail address and the year comes from the first span in the title cell.
        /// Score is also always set here: a missing or unparsed average gives 0, so Score is the
        /// string 0.
        /// </summary>
        public static async Task<BestResult> GetBest(int page)
        {
            var output = new BestResult();

            var document = await GetDocument(GetBestUrl(page));
            var rows = document.QuerySelectorAll("tr#row_");

            foreach (var row in rows)
            {
                string title = row.QuerySelector("td.collection_objectname a")?.TextContent;
                if (!string.IsNullOrEmpty(title))
                {
                    var rank = row.QuerySelector("td.collection_rank")?.TextContent?.Trim();
                    var imageUrl = row.QuerySelector(".collection_thumbnail a img")?.Attributes["src"].Value;
                    var year = row.QuerySelector("td.collection_objectname span")?.TextContent;

                    var checkColumns = row.QuerySelectorAll("td.collection_bggrating");
                    string checkAverageScore = checkColumns != null && checkColumns.Length > 2 ? checkColumns?[1].TextContent : null;
                    double.TryParse(checkAverageScore?.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out var averageScore);

                    string gameUrl = row.QuerySelector("td.collection_objectname a")?.Attributes["href"].Value;

                    // Only the /boardgame/ prefix is stripped here; the id is the text up to the
                    // next slash, as in search.
                    var cloudId = gameUrl?.Replace("/boardgame/", "");
                    var end = cloudId?.IndexOf("/");
                    if (end > 0)
                    {
                        cloudId = cloudId.Substring(0, end.Value);
                    }

                    var bestResult = new BestResultItem
                    {
                        Rank = rank,
                        Name = title?.Trim(),
                        Url = imageUrl,
                        CloudId = cloudId,
                        Year = year?.Replace("(", "").Replace(")", ""),
                        Score = ((int)Math.Round(averageScore * 10, 0)).ToString(),
                    };

                    output.Items.Add(bestResult);
                }
            }

            return output;
        }

        /// <summary>
        /// Address of the plays thumbnail page between two dates, each written as year-month-day in
        /// the path.
        /// </summary>
        private static string GetTopPlayedUrl(DateTime from, DateTime until, int page)
        {
            string outputUrl =
                $"{CloudServiceSettings.BoardGameGeek}/plays/thumbs/subtype/all/start/{from:yyyy-MM-dd}/end/{until:yyyy-MM-dd}/page/{page}";
            return outputUrl;
        }

        /// <summary>
        /// Scrapes the games played over the last week. The window runs from the local date seven
        /// days ago to today's local date.
        /// </summary>
        public static async Task<TopPlayedResult> GetTopPlayed(int page)
        {
            var results = new TopPlayedResult();

            var weekAgo = DateTime.Now.AddDays(-7).Date;
            var dateNow = DateTime.Now;

            var document = await GetDocument(GetTopPlayedUrl(weekAgo, dateNow.Date, page));
            // Every table cell is visited, and only cells with a div.sf.b title link become items.
            var rows = document.QuerySelectorAll("table.forum_table td");

            foreach (var row in rows)
            {
                string name = row.QuerySelector("div.sf.b a")?.TextContent;
                if (!string.IsNullOrEmpty(name))
                {
                    // Url holds the source of the first linked image in the cell, not the game
                    // page.
                    var url = row.QuerySelector("a img")?.Attributes["src"].Value;

                    // The id is the link path with /boardgame/ removed and cut at the next slash,
                    // as in the other scrapers.
                    string cloudId = row.QuerySelector("div.sf.b a")?.Attributes["href"].Value;
                    cloudId = cloudId?.Replace("/boardgame/", "");
                    var end = cloudId?.IndexOf("/");
                    if (end > 0)
                    {
                        cloudId = cloudId.Substring(0, end.Value);
                    }

                    var res = new TopPlayedResultItem
                    {
                        Name = name?.Trim(),
                        Url = url,
                        CloudId = cloudId
                    };

                    results.Items.Add(res);
                }
            }

            return results;
        }

        /// <summary>
        /// JSON gallery request for one item: game and creative galleries, 17 images at crop100
        /// size, sorted by hot.
        /// </summary>
        private static string GetImagesUrl(int cloudId)
        {
            var url =
                $"{CloudServiceSettings.BoardGameGeekApi}/api/images?ajax=1&galleries%5B%5D=game&galleries%5B%5D=creative&nosession=1&objectid={cloudId}&objecttype=thing&showcount=17&size=crop100&sort=hot";
            return url;
        }

        /// <summary>
        /// The download sits outside the try, so request failures reach the caller. Only JSON
        /// errors are tracked, logged and turned into an empty list; a null root or null images
        /// list also becomes empty.
        /// </summary>
        public static async Task<List<ImageResult.Image>> GetImages(int cloudId)
        {
            List<ImageResult.Image> output;

            var json = await GetResponse(GetImagesUrl(cloudId));
            try
            {
                output = JsonConvert.DeserializeObject<ImageResult.RootObject>(json)?.images ?? new List<ImageResult.Image>();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Helper.LogDebug("**** ERROR **** " + e);
                output = new List<ImageResult.Image>();
            }

            return output;
        }

        /// <summary>
        /// Linked honors for one item, up to 50 per request.
        /// </summary>
        private static string GetHonorsUrl(int cloudId)
        {
            var url =
                $"{CloudServiceSettings.BoardGameGeekApi}/api/geekitem/linkeditems?ajax=1&linkdata_index=boardgamehonor&nosession=1&objectid={cloudId}&objecttype=thing&showcount=50&subtype=boardgamehonor";
            return url;
        }

        /// <summary>
        /// No error handling here, so request or JSON failures propagate. A null items list becomes
        /// empty.
        /// </summary>
        public static async Task<List<AwardResult.Item>> GetHonors(int cloudId)
        {
            var json = await GetResponse(GetHonorsUrl(cloudId));
            var output = JsonConvert.DeserializeObject<AwardResult.RootObject>(json).items ?? new List<AwardResult.Item>();

            return output;
        }

        /// <summary>
        /// Video list for one item: all galleries, 36 per request, most recent first.
        /// </summary>
        private static string GetVideosUrl(int cloudId)
        {
            var url =
                $"{CloudServiceSettings.BoardGameGeekApi}/api/videos?ajax=1&gallery=all&nosession=1&objectid={cloudId}&objecttype=thing&pageid=1&showcount=36&sort=recent";
            return url;
        }

        /// <summary>
        /// Forum page address built from the id and the slug from GetFilteredName. For example, 17
        /// and Star Harbor: Deluxe give /boardgame/17/star-harbor-deluxe/forums/0.
        /// </summary>
        public static string GetForumUrl(int cloudId, string name)
        {
            string filteredName = GetFilteredName(name);

            var url =
                $"{CloudServiceSettings.BoardGameGeekWww}/boardgame/{cloudId}/{filteredName}/forums/0";
            return url;
        }

        /// <summary>
        /// Turns a name into a lower-case, hyphen-separated slug. Dots become spaces, and the words
        /// the, of and a are stripped at the start and end and removed where they stand between
        /// spaces. Runs of spaces then collapse, only a to z, 0 to 9 and spaces are kept, and
        /// spaces finally become hyphens.
        /// </summary>
        private static string GetFilteredName(string name)
        {
            string[] searchString = new string[] { "the", "of", "a" };
            name = name.ToLowerInvariant();
            name = name.Replace(".", " ");

            foreach (var search in searchString)
            {
                // A leading word is cut by its length and its space is left behind for Trim to
                // remove: the lost ships becomes a name starting with a space, then lost ships.
                if (name.StartsWith(search + " "))
                {
                    name = name.Substring(search.Length);
                }

                if (name.EndsWith(" " + search))
                {
                    name = name.Substring(0, name.Length - search.Length);
                }

                // The words are handled in the order the, of, a, each against the name as changed
                // by the ones before.
                name = name.Replace(" " + search + " ", "");
            }

            // Repeated replacement collapses any run of spaces left by the steps above to a single
            // space.
            while (name.Contains("  "))
            {
                name = name.Replace("  ", " ");
            }

            name = name.Trim();

            // Character filter: lowered ASCII letters, digits and spaces pass, while punctuation
            // and other characters such as accented letters are dropped. So star harbor: deluxe
            // becomes star harbor deluxe.
            var words = new StringBuilder();
            foreach (var c in name)
            {
                if ('a' <= c && c <= 'z')
                {
                    words.Append(c);
                    continue;
                }

                if (c == ' ')
                {
                    words.Append(' ');
                    continue;
                }

                if ('0' <= c && c <= '9')
                {
                    words.Append(c);
                    continue;
                }
            }

            // Spaces become hyphens in the returned slug, giving star-harbor-deluxe.
            return words.ToString().Replace(' ', '-');
        }

        /// <summary>
        /// Reads the video list with a Json.NET error handler. Every deserialization error is
        /// logged, but only errors on a member named user, compared without case, are marked
        /// handled and skipped; any other error still throws. A null videos list becomes empty.
        /// </summary>
        public static async Task<List<VideoResult.Video>> GetVideos(int cloudId)
        {
            var json = await GetResponse(GetVideosUrl(cloudId));

            var settings = new JsonSerializerSettings();
            settings.Error = (sender, args) =>
            {
                Helper.LogDebug($"**** ERROR *** - {args.ErrorContext.Member} - {args.ErrorContext.Error.Message}");

                if (args.ErrorContext.Member != null && args.ErrorContext.Member.ToString().Equals("user", StringComparison.OrdinalIgnoreCase))
                {
                    args.ErrorContext.Handled = true;
                }
            };

            var output = JsonConvert.DeserializeObject<VideoResult.RootObject>(json, settings).videos ?? new List<VideoResult.Video>();

            return output;
        }

        /// <summary>
        /// Fetches the HTML through GetResponse, so pages are cached like API bodies, then parses
        /// the string with AngleSharp. OpenAsync is given the content directly, so AngleSharp makes
        /// no request of its own.
        /// </summary>
        private static async Task<IDocument> GetDocument(string url)
        {
            Helper.LogDebug("GetDocument: " + url);
            var response = await GetResponse(url);

            IConfiguration config = AngleSharp.Configuration.Default.WithLocaleBasedEncoding();
            var context = BrowsingContext.New(config);

            var document = await context.OpenAsync(req => req.Content(response));
            return document;
        }

        /// <summary>
        /// Central fetch used by every reader here. A URL already in Cache is answered from it
        /// without a request. Otherwise the body is downloaded, decoded from its bytes as UTF-8 and
        /// returned through Cache.Add, which stores it under the URL.
        /// </summary>
        private static async Task<string> GetResponse(string url, bool forceUtf8 = false)
        {
            if (Cache.Get(url, out string output))
            {
                return output;
            }

            Helper.LogDebug("GetResponse: " + url);

            // A new HttpClient is created and disposed for each uncached request.
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(url);

                // With forceUtf8, the Content-Type header must mention utf8 or UTF-8; otherwise
                // null is returned and nothing is cached. Every caller in this class passes only
                // the URL, so forceUtf8 is false for them.
                if (forceUtf8)
                {
                    var type = response.Content.Headers.First(x => { return x.Key.Equals("Content-Type"); });
                    var contentType = type.Value.First();
                    if (contentType.Contains("utf8") || contentType.Contains("UTF-8"))
                    {
                        var bytes = await response.Content.ReadAsByteArrayAsync();
                        return Cache.Add(url, System.Text.Encoding.UTF8.GetString(bytes));
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // The bytes are decoded as UTF-8 whatever charset the server declares.
                    var bytes = await response.Content.ReadAsByteArrayAsync();
                    return Cache.Add(url, System.Text.Encoding.UTF8.GetString(bytes));
                }
            }
        }
    }
}
