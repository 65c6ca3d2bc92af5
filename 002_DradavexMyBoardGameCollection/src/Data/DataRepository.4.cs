using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using BoardGameForDetail = Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail.BoardGameForDetail;
using MediaTypes = Dradavex.MyBoardGameCollection.Models.Enumerations.MediaTypes;

namespace Dradavex.MyBoardGameCollection.Data
{
    public partial class DataRepository : IDisposable
    {
        /// <summary>
        /// Builds the detail view of one board game by its id. The game's own picture always comes
        /// first in MediaImages, followed by its image media. All other media go to
        /// MediaWithoutImages, ordered by type.
        /// </summary>
        public async Task<BoardGameForDetail> GetBoardGameForDetail(string id)
        {
            // The builder takes the id, so the query only reads the row for this game.
            var sqlBuilder = DataContext.GetSqlBuilderForBoardGameForDetail(id);
            // Runs the builder's SQL for this id and projects the row into display strings. A
            // zero-to-zero play time or player range shows "?", and an equal pair shows one
            // number. For example, 30 and 60 minutes give "30-60", and 45 and 45 give "45". The
            // price is stored times 1000, so 12500 gives "12.50". Its currency is dropped whenever
            // there is no price, and a score of 0 is left null so it isn't shown.
            // FirstOrDefaultAsync gives null when no row matches the id.
            var boardGameForDetail = await DataContext.BoardGameDetail.FromSqlBuilder(sqlBuilder).Select(x =>
                                                                                                             new BoardGameForDetail
                                                                                                             {
                                                                                                                 Id = x.Id,
                                                                                                                 AgeMin = $"{x.MinimumAge}+",
                                                                                                                 AlternativeNames = Helper.ConvertFromString(x.AlternativeNamesAsString),
                                                                                                                 Artists = Helper.ConvertFromString(x.ArtistsAsString),
                                                                                                                 Awards = Helper.ConvertFromString(x.AwardsAsString),
                                                                                                                 Barcode = x.Barcode,
                                                                                                                 Categories = Helper.ConvertFromString(x.Categories),
                                                                                                                 CloudId = x.CloudId,
                                                                                                                 ComplexityText = x.ComplexityText,
                                                                                                                 Description = x.Description,
                                                                                                                 Designers = Helper.ConvertFromString(x.DesignersAsString),
                                                                                                                 Duration = x.AveragePlayTimeInMinutesLow == 0 && 0 == x.AveragePlayTimeInMinutesHigh
                                                                                                                                ? "?"
                                                                                                                                : x.AveragePlayTimeInMinutesLow < x.AveragePlayTimeInMinutesHigh
                                                                                                                                    ? $"{x.AveragePlayTimeInMinutesLow}-{x.AveragePlayTimeInMinutesHigh}"
                                                                                                                                    : $"{x.AveragePlayTimeInMinutesLow}",
                                                                                                                 Edition = x.Edition,
                                                                                                                 ExpansionNames = Helper.ConvertFromString(x.Expansions),
                                                                                                                 ImageUrl = x.ImageUrl,
                                                                                                                 ImageUrlThumb = x.ImageUrlThumb,
                                                                                                                 IsDigital = x.IsDigital,
                                                                                                                 IsFavorite = x.IsFavorite,
                                                                                                                 LanguageDependencyText = x.LanguageDependencyText,
                                                                                                                 LanguageText = x.LanguageText,
                                                                                                                 LoanedByPersonName = x.LoanedByPersonName,
                                                                                                                 LoanedOn = x.LoanedOn,
                                                                                                                 Mechanics = Helper.ConvertFromString(x.Mechanics),
                                                                                                                 Name = x.Name,
                                                                                                                 Notes = x.Notes,
                                                                                                                 NumberOfPlayers = x.NumberOfPlayersMinimum == 0 && 0 == x.NumberOfPlayersMaximum
                                                                                                                                       ? "?"
                                                                                                                                       : x.NumberOfPlayersMinimum < x.NumberOfPlayersMaximum
                                                                                                                                           ? $"{x.NumberOfPlayersMinimum}-{x.NumberOfPlayersMaximum}"
                                                                                                                                           : $"{x.NumberOfPlayersMinimum}",
                                                                                                                 ParentGameName = x.ParentGameName,
                                                                                                                 ParentGameId = x.ParentGameId,
                                                                                                                 PlayedAsString = x.PlayedCount > 0 ? string.Format(AppResources.PlayedGameCountLastOn, x.PlayedCount, Helper.ConvertDateToUIString(x.LastPlayedOn) ?? "") : null,
                                                                                                                 Publishers = Helper.ConvertFromString(x.PublishersAsString),
                                                                                                                 PurchasedOn = x.PurchasedOn,
                                                                                                                 PurchasedPrice = x.PurchasedPrice_x1000 > 0 ? (x.PurchasedPrice_x1000 / 1000F).ToString("F2") : null,
                                                                                                                 PurchasedPriceCurrency = x.PurchasedPrice_x1000 > 0 ? x.PurchasedPriceCurrency : null,
                                                                                                                 ScoreInPercent = x.ScoreInPercent > 0 ? x.ScoreInPercent.ToString() : null,
                                                                                                                 Types = Helper.ConvertFromString(x.Types),
                                                                                                                 Tags = Helper.ConvertFromString(x.Tags),
                                                                                                                 Weight = x.Weight_x1000 / 1000.0,
                                                                                                                 Year = x.PublishedYear >= 0 ? x.PublishedYear.ToString() : ""
                                                                                                             }).AsNoTracking().FirstOrDefaultAsync();

            // Add the media list to the detail object
            var media = await DataContext.Media.Where(x => x.BoardGameId == id).AsNoTracking().ToListAsync();
            // Media records are split by type. Images feed the picture list and everything else
            // feeds the second list, so the two collections never share an item.
            var listImages = new List<MediaForDetail>();
            var listWithoutImages = new List<MediaForDetail>();
            // If the game has no media, both lists stay empty, and only the game's own picture is
            // inserted below.
            foreach (var m in media)
            {
                // Each stored record is copied into a detail object. The query ran with
                // AsNoTracking, so these objects aren't tied to the context.
                var mediaForDetail = new MediaForDetail
                                     {
                                         Id = m.Id,
                                         Name = m.Name,
                                         Url = m.Url,
                                         UrlThumb = m.UrlThumb,
                                         BoardGameId = m.BoardGameId,
                                         Type = m.Type,
                                         IsCustom = m.IsCustom
                                     };

                // Only MediaTypes.Image goes to the picture list, and any other type counts as
                // non-image media.
                if (m.Type == MediaTypes.Image)
                    listImages.Add(mediaForDetail);
                else
                    listWithoutImages.Add(mediaForDetail);
            }

            // sort the lists
            listImages.Sort((a, b) => a.IsCustom.CompareTo(b.IsCustom));
            // Non-image media are ordered by their type value, which keeps items of one type
            // together. List.Sort isn't stable, so the order within a type or within a custom
            // group can vary. Because the image sort compares IsCustom with false before true,
            // non-custom images come before custom ones.
            listWithoutImages.Sort((a, b) => a.Type.CompareTo(b.Type));

            // add the boardgame image as the first to the list and then convert the lists into observable collections
            listImages.Insert(0,
                              new MediaForDetail
                              {
                                  Id = null,
                                  Name = boardGameForDetail.Name,
                                  Url = boardGameForDetail.ImageUrl,
                                  UrlThumb = boardGameForDetail.ImageUrlThumb,
                                  BoardGameId = boardGameForDetail.Id,
                                  Type = MediaTypes.Image,
                                  IsCustom = false
                              });
            // The game picture is inserted after sorting, so it stays at index 0 no matching what
            // the sort did. It has a null Id, so it can be told apart from stored media rows. It
            // uses the game's ImageUrl and ImageUrlThumb even when these are empty.
            boardGameForDetail.MediaImages = new ObservableCollection<MediaForDetail>(listImages);
            // Both collections are built from finished lists, so each one holds its final order
            // from the start.
            boardGameForDetail.MediaWithoutImages = new ObservableCollection<MediaForDetail>(listWithoutImages);

            // Callers get a fully filled object: the display strings plus both media collections.
            return boardGameForDetail;
        }
    }
}
