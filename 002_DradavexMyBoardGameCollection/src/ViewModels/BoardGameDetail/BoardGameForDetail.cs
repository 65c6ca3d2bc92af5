/*
 * Builds a bindable detail model of a board game from two BoardGameGeek results (the new-style
 * item and the old-style boardgame) plus an image list, and converts it back into a storable
 * BoardGame. FromApi merges fields from both results into display strings and looks up a
 * Complexity row by weight through the DataRepository. ConvertCloudObjectsToBoardGame reads those
 * display values and the raw API objects kept by FromApi, turns them into numbers and ids, and
 * asks the repository for the linked records. Properties store their values through ModelBase
 * GetValue/SetValue, and the purchase setters also announce the computed HasPriceInfo. On an
 * instance not built by FromApi, the raw objects are null, so the API-derived numbers come out as
 * 0, the id arrays as empty and Media as null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.DetailResultObjects;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.ImageResultObjects;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;


namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    /// <summary>
    /// View model for the board game detail page, filled either from the cloud API or by setting
    /// the properties directly.
    /// </summary>
    public class BoardGameForDetail : ModelBase
    {
        /// <summary>
        /// Kept so ConvertCloudObjectsToBoardGame can read the separate min/max values, ids and
        /// poll levels that the display strings merge or drop.
        /// </summary>
        public CloudService.BoardGameGeek.Objects.DetailResultObjects.Item ApiDataNew { get; internal set; }

        public CloudService.BoardGameGeek.Objects.DetailOldResultObjects.Boardgame ApiDataOld
        {
            get;
            internal set;
        }

        /// <summary>
        /// Source of the Media list in ConvertCloudObjectsToBoardGame.
        /// </summary>
        public List<Image> ApiImages { get; internal set; }

        /// <summary>
        /// True when Id is null or empty; FromApi never sets Id, so every instance it returns
        /// reports true.
        /// </summary>
        public bool IsNew => string.IsNullOrEmpty(Id);

        public bool IsFavorite
        {
            get => GetValue<bool>();
            set => SetValue<bool>(value);
        }

        public string Id { get; set; }

        public string CloudId
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Description
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string LanguageText
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string LanguageDependencyText
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Edition
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public bool IsDigital
        {
            get => GetValue<bool>();
            set => SetValue<bool>(value);
        }

        public string Barcode
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Year
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Notes
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string ComplexityText
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string ScoreInPercent
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string[] AlternativeNames
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Categories
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Artists
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Designers
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Publishers
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Awards
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string[] Mechanics
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string NumberOfPlayers
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string Duration
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string AgeMin
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public double Weight
        {
            get => GetValue<double>();
            set => SetValue<double>(value);
        }

        public string PlayedAsString
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        /// <summary>
        /// A default DateTime has year 1, so an unset purchase date fails the year check and only a
        /// real date or a price text makes this true; the currency does not count.
        /// </summary>
        public bool HasPriceInfo => !string.IsNullOrEmpty(PurchasedPrice) || PurchasedOn.Year > 1950;

        public string PurchasedPrice
        {
            get => GetValue<string>();
            // HasPriceInfo is computed rather than stored, so each input setter raises its change
            // notification itself.
            set { SetValue<string>(value); RaisePropertyChanged(nameof(HasPriceInfo)); }
        }

        public string PurchasedPriceCurrency
        {
            get => GetValue<string>();
            set
            {
                SetValue<string>(value);
                RaisePropertyChanged(nameof(HasPriceInfo));
            }
        }

        public DateTime PurchasedOn
        {
            get => GetValue<DateTime>();
            set { SetValue<DateTime>(value); RaisePropertyChanged(nameof(HasPriceInfo)); }
        }

        public string[] Tags
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        /// <summary>
        /// Not filled by FromApi, which only sets MediaImages.
        /// </summary>
        public ObservableCollection<MediaForDetail> MediaWithoutImages
        {
            get => GetValue<ObservableCollection<MediaForDetail>>();
            set => SetValue<ObservableCollection<MediaForDetail>>(value);
        }

        public ObservableCollection<MediaForDetail> MediaImages
        {
            get => GetValue<ObservableCollection<MediaForDetail>>();
            set => SetValue<ObservableCollection<MediaForDetail>>(value);
        }

        public string[] ExpansionNames
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

        public string ImageUrlThumb
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string ImageUrl
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string ParentGameName
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string ParentGameId
        {
            get => GetValue<string>();
            set => SetValue<string>(value);
        }

        public string[] Types
        {
            get => GetValue<string[]>();
            set => SetValue<string[]>(value);
        }

		//Loaned BoardGames
		public string LoanedByPersonName { get; set; }

        /// <summary>
        /// Plain auto-properties like this one raise no change notification, unlike the
        /// GetValue/SetValue properties.
        /// </summary>
        public DateTime LoanedOn { get; set; }

        /// <summary>
        /// Builds the display model from the two API results: names, player and time ranges,
        /// complexity, score, language dependence and link lists. It awaits one repository query
        /// for the complexity row.
        /// </summary>
        public static async Task<BoardGameForDetail> FromApi(CloudService.BoardGameGeek.Objects.DetailResultObjects.Item apiNew,
            CloudService.BoardGameGeek.Objects.DetailOldResultObjects.Boardgame apiOld, List<Image> images, DataRepository dataRepository)
        {
            //Name
            var nameObj = apiNew.Name?.FirstOrDefault(x => x.Type == "primary")?.Value?.Trim();
            // Falls back to the first name of any type, untrimmed, when no primary name is present
            // or it is blank.
            if (string.IsNullOrEmpty(nameObj))
                nameObj = apiNew.Name?.Select(x => x.Value).FirstOrDefault();

            //Players
            var playersMax = apiNew.Maxplayers?.Value;
            // Merges min and max into one text: min "2" and max "4" give "2-4", only max "4" gives
            // "4", only min "2" gives "2", and equal values give "2-2".
            var playersMin = apiNew.Minplayers?.Value ?? "";
            if (!string.IsNullOrEmpty(playersMax))
            {
                if (!string.IsNullOrEmpty(playersMin))
                    playersMin += "-";
                playersMin += playersMax;
            }
            // With neither value present the player text is "?".
            if (string.IsNullOrEmpty(playersMin))
                playersMin = "?";

            //Play duration
            var playTimeMax = apiNew.Maxplaytime?.Value;
            // Built the same way as the player text, but with no "?" fallback, so it stays an
            // empty string when both values are missing.
            var playTimeMin = apiNew.Minplaytime?.Value ?? "";
            if (!string.IsNullOrEmpty(playTimeMax))
            {
                if (!string.IsNullOrEmpty(playTimeMin))
                    playTimeMin += "-";
                playTimeMin += playTimeMax;
            }

            // Complexity level
            if (!double.TryParse(apiNew.Statistics?.Ratings?.Averageweight?.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out double weight))
                weight = 0;
            // Weight is parsed with en-US and only a decimal point allowed; a sign, an exponent or
            // a failed parse leaves 0. Scaling truncates, so 2.3456 becomes 2345.
            int weight_x1000 = (int)(weight * 1000);

            // Half-open range match: weight 2345 fits a row with Min 2000 and Max 3000, while 3000
            // would fall in the next row. With no matching row, complexity is null and
            // ComplexityText stays null.
            var complexity = await dataRepository.GetFirstOrDefaultAsync<Complexity>(null,
                x => x.Min_x1000 <= weight_x1000 && weight_x1000 < x.Max_x1000);

            // A failed parse leaves the score at 0, which later makes ScoreInPercent null.
            double.TryParse(apiNew.Statistics?.Ratings?.Average?.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out double scoreInPercentApi);

            // Description
            var language = apiNew.Poll?.FirstOrDefault(x => x.Name == "language_dependence" && x.Totalvotes > 0)?.Results.FirstOrDefault()?.Result.Aggregate((a, b) => a.Numvotes > b.Numvotes ? a : b).Value;

            // Only these few HTML tokens are rewritten; any other markup stays in the text, and a
            // null description stays null.
            var description = apiOld.Description
                ?.Replace("<br/>", "\n")
                ?.Replace("&mdash;", "-")
                ?.Replace("&ndash;", "-")?.Replace("&quot;", "'")?.Replace("&rsquo;", "'");

            // BoardGame data
            var result = new BoardGameForDetail { ApiDataNew = apiNew, ApiDataOld = apiOld, ApiImages = images };
            // Minimum age "10" becomes "10+"; a missing age gives null rather than an empty
            // string.
            result.AgeMin = !string.IsNullOrEmpty(apiNew.Minage?.Value) ? apiNew.Minage?.Value + "+" : null;
            // Every name not equal to the chosen display name, so the display name is not listed
            // twice.
            result.AlternativeNames = apiNew.Name?.Where(x => x.Value != nameObj).Select(x => x.Value).ToArray();
            // Link entries are split into artists, categories, designers, mechanics and publishers
            // by an exact, case-sensitive match on their type string.
            result.Artists = apiNew.Link?.Where(x => string.Equals(x.Type, "boardgameartist")).Select(x => x.Value).ToArray();
            result.Awards = apiOld.Boardgamehonor?.Select(x => x.Text).ToArray();
            result.Categories = apiNew.Link?.Where(x => string.Equals(x.Type, "boardgamecategory")).Select(x => x.Value).ToArray();
            result.CloudId = apiNew.Id;
            result.ComplexityText = complexity?.Name;
            result.Description = description;
            result.Designers = apiNew.Link?.Where(x => string.Equals(x.Type, "boardgamedesigner")).Select(x => x.Value).ToArray();
            result.Duration = playTimeMin;
            result.ImageUrl = apiNew.Image;
            result.ImageUrlThumb = apiNew.Thumbnail;
            // language comes from the first result set of the first language_dependence poll with
            // votes, taking the option with the most votes; on a tie the later option wins,
            // because the comparison keeps a only when it is strictly greater.
            result.LanguageDependencyText = language;
            result.Mechanics = apiNew.Link?.Where(x => string.Equals(x.Type, "boardgamemechanic")).Select(x => x.Value).ToArray();
            // images is enumerated here without a null check, so it must not be null; the large
            // image becomes Url and the small one UrlThumb.
            result.MediaImages = new ObservableCollection<MediaForDetail>(images.Select(x => new MediaForDetail { Name = x.caption, Url = x.imageurl_lg, UrlThumb = x.imageurl }));
            result.Name = nameObj;
            result.NumberOfPlayers = playersMin;
            // The parent is the first old-API expansion link marked inbound "true", compared
            // case-insensitively.
            result.ParentGameName = apiOld.Boardgameexpansion?.Where(x => string.Equals(x.Inbound, "true", StringComparison.OrdinalIgnoreCase))?.Select(x => x.Text)?.FirstOrDefault();
            result.Publishers = apiNew.Link?.Where(x => string.Equals(x.Type, "boardgamepublisher")).Select(x => x.Value).ToArray();
            // The average rating is multiplied by 10 and truncated: 7.56 gives "75". A score of 0
            // or below gives null.
            result.ScoreInPercent = scoreInPercentApi > 0 ? ((int)(scoreInPercentApi * 10)).ToString() : null;
            result.Types = apiOld.Boardgamesubdomain?.Select(x => x.Text).ToArray();
            result.Weight = weight;
            result.Year = apiNew.Yearpublished?.Value;

            return result;
        }

        /// <summary>
        /// Turns the display model into a BoardGame, parsing numbers and collecting ids from the
        /// retained API objects, then awaits the repository for the complexity, link and
        /// parent-game records.
        /// </summary>
        public async Task<BoardGame> ConvertCloudObjectsToBoardGame(DataRepository dataRepository)
        {
            // Unparsable or null text becomes 0, so a missing year or score is stored as 0.
            if (!int.TryParse(Year, out var yearOfPublished))
                yearOfPublished = 0;
            if (!int.TryParse(ScoreInPercent, out var scoreInPercent))
                scoreInPercent = 0;
            // Age, players and play time are read from the raw API values, because AgeMin carries
            // a "+" and the player and duration texts merge two numbers.
            if (!int.TryParse(ApiDataNew?.Minage?.Value, out var minAge))
                minAge = 0;
            if (!int.TryParse(ApiDataNew?.Minplayers?.Value, out var players_min))
                players_min = 0;
            if (!int.TryParse(ApiDataNew?.Maxplayers?.Value, out var players_max))
                players_max = 0;
            if (!int.TryParse(ApiDataNew?.Minplaytime?.Value, out int playtime_min))
                playtime_min = 0;
            if (!int.TryParse(ApiDataNew?.Maxplaytime?.Value, out int playtime_max))
                playtime_max = 0;
            // Same poll choice as in FromApi, but it stores the Level number of the winning option
            // instead of its text; it is 0 when there is no poll with votes.
            int languageDependency = ApiDataNew?.Poll?.FirstOrDefault(x => x?.Name == "language_dependence" && x?.Totalvotes > 0)?.Results.FirstOrDefault()?.Result.Aggregate((a, b) => (a?.Numvotes ?? 0) > (b?.Numvotes ?? 0) ? a : b).Level ?? 0;
            // Link ids for categories and mechanics are passed to the repository; with no API data
            // they are empty arrays.
            int[] categories = ApiDataNew?.Link?.Where(x => string.Equals(x?.Type, "boardgamecategory")).Select(x => x.Id).ToArray() ?? new int[0];
            int[] mechanics = ApiDataNew?.Link?.Where(x => string.Equals(x?.Type, "boardgamemechanic")).Select(x => x.Id).ToArray() ?? new int[0];
            int[] types = ApiDataOld?.Boardgamesubdomain?.Select(x => x?.Objectid ?? 0).ToArray() ?? new int[0];
            // Object id of the inbound expansion link, with 0 meaning no parent game.
            int parentGame = ApiDataOld?.Boardgameexpansion?.Where(x => string.Equals(x?.Inbound, "true", StringComparison.OrdinalIgnoreCase))?.FirstOrDefault()?.Objectid ?? 0;

            // Resolves the collected ids and the weight into local records; the result supplies
            // the ComplexityId, the LinkItems and the ParentGameId used below.
            var otherCloudData = await dataRepository.GetSupportingDataForCloudToBoardGame(categories, mechanics, types, parentGame, Weight);

            // Weight_x1000 uses the same truncating scale as the complexity lookup in FromApi, so
            // 2.3456 is stored as 2345. Media is null when ApiImages is null, and every entry is
            // typed as an image.
            var result = new BoardGame
            {
                AlternativeNames = AlternativeNames,
                Artists = Artists,
                AveragePlayTimeInMinutesHigh = playtime_max,
                AveragePlayTimeInMinutesLow = playtime_min,
                Awards = Awards,
                CloudId = CloudId,

                ComplexityId = otherCloudData.Complexity?.Id,
                Description = Description,
                Designers = Designers,
                ImageUrl = ImageUrl,
                ImageUrlThumb = ImageUrlThumb,
                LanguageDependency = languageDependency,

                LinkItems = otherCloudData.GetBoardGameLinks(),

                Media = ApiImages?.Select(x => new Media { Name = x.caption, Url = x.imageurl_lg, UrlThumb = x.imageurl, Type = MediaTypes.Image })?.ToList(),
                MinimumAge = minAge,
                Name = Name,
                NumberOfPlayersMaximum = players_max,
                NumberOfPlayersMinimum = players_min,
                ParentGameId = otherCloudData.ParentBoardGame?.Id,
                PublishedYear = yearOfPublished,
                Publishers = Publishers,
                ScoreInPercent = scoreInPercent,
                Weight = Weight,
                Weight_x1000 = (int)(Weight * 1000),
            };
            return result;
        }
    }
}
