/*
 * Copies the full edit form of a board game back onto the stored game model, creating the model
 * when none is given. Free-text form fields are parsed into numbers, dates and lists. Blank fields
 * reset to defaults. Prices and weight accept either a comma or a dot as the decimal mark. The
 * media list is either synchronized with the form's list or replaced with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameEditFull;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameEditFullToBoardGameConverter : ToConverter<BoardGameForEdit, BoardGame>
    {
        private string[] SplitFromEdit(string s)
        {
            // Splits a comma-separated edit field into entries. Both ", " and "," are separators
            // and empty pieces are dropped, so "A, B,,C" gives ["A","B","C"]. A null field yields
            // a null array.
            return s?.Split(new string[] { ", ", "," }, StringSplitOptions.RemoveEmptyEntries);
        }
        
        public override BoardGame Convert(BoardGameForEdit source, BoardGame target)
        {
            if (target == null)
            {
                target = new BoardGame();
            }
            
            target.Id = source.Id;
            target.CloudId = source.CloudId;
            target.CollectionId = source.CollectionId;
            target.ParentGameId = source.ParentGameId;
            target.Notes = source.Notes;
            
            // A comma is swapped for a dot before parsing with en-US rules, so "12,50" becomes
            // 12.5. AllowDecimalPoint alone rejects signs, spaces and thousands separators, so
            // "-3" or "1,234.5" fail and store 0.
            if(float.TryParse(source.PurchasedPrice?.Replace(",", "."), NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("en-US"), out var purchasedPrice))
            {
                target.PurchasedPrice = purchasedPrice;
            }
            else
            {
                target.PurchasedPrice = 0;
            }
            target.PurchasedPriceCurrency = source.PurchasedPriceCurrency;
            // An empty date becomes DateTime.MinValue rather than staying unset.
            target.PurchasedOn = source.PurchasedOn.HasValue ? source.PurchasedOn.Value : DateTime.MinValue;
            target.LoanedOn = source.LoanedOn.HasValue ? source.LoanedOn.Value : DateTime.MinValue;
            target.LoanedByPersonId = source.LoanedByPersonId;

            // Only newlines and spaces are trimmed from both ends, and a null name stays null.
            target.Name = source.Name?.Trim('\n', ' ');
            target.Edition = source.Edition;
            target.NameToSortOn = source.NameToSortOn;
            target.Description = source.Description;
            target.IsDigital = source.IsDigital;
            target.Barcode = source.Barcode;
            target.AlternativeNames = SplitFromEdit(source.AlternativeNamesAsString);
            target.Artists = SplitFromEdit(source.ArtistsAsString);
            target.Awards = SplitFromEdit(source.AwardsAsString);
            target.Designers = SplitFromEdit(source.DesignersAsString);
            target.Publishers = SplitFromEdit(source.PublishersAsString);
            target.ImageUrl = source.ImageUrl;
            target.ImageUrlThumb = source.ImageUrlThumb;
            // Each numeric text field follows the same pattern. A blank field stores 0. Text that
            // does not parse as an int leaves the target's existing value untouched, or the
            // default on a new object.
            if (string.IsNullOrWhiteSpace(source.MinPlayersAsString))
            {
                target.NumberOfPlayersMinimum = 0;
            }
            else
            {
                if (int.TryParse(source.MinPlayersAsString, out var minPlayers))
                {
                    target.NumberOfPlayersMinimum = minPlayers;
                }
            }
            if (string.IsNullOrWhiteSpace(source.MaxPlayersAsString))
            {
                target.NumberOfPlayersMaximum = 0;
            }
            else
            {
                if (int.TryParse(source.MaxPlayersAsString, out var maxPlayers))
                {
                    target.NumberOfPlayersMaximum = maxPlayers;
                }
            }
            if (string.IsNullOrWhiteSpace(source.MinPlaytimeAsString))
            {
                target.AveragePlayTimeInMinutesLow = 0;
            }
            else
            {
                if (int.TryParse(source.MinPlaytimeAsString, out var minPlaytime))
                {
                    target.AveragePlayTimeInMinutesLow = minPlaytime;
                }
            }
            if (string.IsNullOrWhiteSpace(source.MaxPlaytimeAsString))
            {
                target.AveragePlayTimeInMinutesHigh = 0;
            }
            else
            {
                if (int.TryParse(source.MaxPlaytimeAsString, out var maxPlaytime))
                {
                    target.AveragePlayTimeInMinutesHigh = maxPlaytime;
                }
            }
            if (string.IsNullOrWhiteSpace(source.MinAgeAsString))
            {
                target.MinimumAge = 0;
            }
            else
            {
                if (int.TryParse(source.MinAgeAsString, out var minAge))
                {
                    target.MinimumAge = minAge;
                }
            }
            if (string.IsNullOrWhiteSpace(source.PublishedYearAsString))
            {
                target.PublishedYear = 0;
            }
            else
            {
                if (int.TryParse(source.PublishedYearAsString, out var publishedYear))
                {
                    target.PublishedYear = publishedYear;
                }
            }
            if (string.IsNullOrWhiteSpace(source.ScoreInPercentAsString))
            {
                target.ScoreInPercent = 0;
            }
            else
            {
                if (int.TryParse(source.ScoreInPercentAsString, out var scoreInPercent))
                {
                    target.ScoreInPercent = scoreInPercent;
                }
            }
            // A missing complexity stores a null id.
            target.ComplexityId = source.Complexity?.Id;
            if (float.TryParse(source.WeightAsString?.Replace(",", "."), NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("en-US"), out var weight))
            {
                // Weight is clamped to the range 0 to 5. For example, "4,7" gives 4.7, "7" gives
                // 5, and unparsable text gives 0.
                target.Weight = Math.Max(0, Math.Min(weight, 5));
            }
            else
            {
                target.Weight = 0;
            }
            // A missing language dependency is stored as -1, which keeps it apart from a real
            // level of 0.
            target.LanguageDependency = source.LanguageDependency?.DependencyLevel ?? -1;
            target.LanguageId = source.LanguageId;

            if (source.Media != null && source.Media.Count > 0)
            {
                // A target without a media list gets a new list first, assigned inside the
                // argument, so the call always receives a non-null list.
                Helper.SyncCollections(source.Media, target.Media ?? (target.Media = new List<Media>()));
            }
            else
            {
                // An empty or null source list replaces the target's media with a new empty list
                // instead of synchronizing.
                target.Media = new List<Media>();
            }
            
            return target;
        }
    }
}
