using System;
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.Extended
{
    /// <summary>
    /// Flattened game view with resolved names, not stored as a table.
    /// </summary>
    [NotMapped]
    public class BoardGameDetail : Entity
    {
        public string CloudId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int PublishedYear { get; set; }

        public bool IsDigital { get; set; }

        public string Barcode { get; set; }

        /// <summary>
        /// Same string format as BoardGame's stored column.
        /// </summary>
        public string AlternativeNamesAsString { get; set; }

        /// <summary>
        ///  More then 'one per move' can be passed on. Multiple awards are seperated by new lines ('\n'). Each award is formated as: 'name'#'year'#'language'#'link' where 'year', 'language' and 'link' are optional.
        /// </summary>
        public string AwardsAsString { get; set; }

        public string DesignersAsString { get; set; }

        public string ArtistsAsString { get; set; }

        public string PublishersAsString { get; set; }

        /// <summary>
        /// Id lists as strings, matching BoardGame's import fields.
        /// </summary>
        public string MechanicIdsAsString { get; set; }

        public string CategoryIdsAsString { get; set; }

        public string TagIdsAsString { get; set; }

        public string LanguageId { get; set; }

        /// <summary>
        /// Value between 0 and 100.
        /// </summary>
        public int LanguageDependency { get; set; }

        public int MinimumAge { get; set; }

        public string ImageUrl { get; set; }

        public string ImageUrlThumb { get; set; }

        public int NumberOfPlayersMinimum { get; set; }

        public int NumberOfPlayersMaximum { get; set; }

        public int AveragePlayTimeInMinutesLow { get; set; }

        public int AveragePlayTimeInMinutesHigh { get; set; }

        public int ScoreInPercent { get; set; }

        /// <summary>
        /// Since we don't support floats in commands this is in weight * 1000, you will have to calculate your weight yourself.
        /// </summary>
        public int Weight_x1000 { get; set; }

        public string ComplexityId { get; set; }

        public string CollectionId { get; set; }

        public string ParentGameId { get; set; }

        /// <summary>
        /// Computed from play sessions, not a column of the game itself.
        /// </summary>
        public int PlayedCount { get; set; }

        /// <summary>
        /// Null when the game was never played.
        /// </summary>
        public DateTime? LastPlayedOn { get; set; }

        //For Buying.
        public DateTime PurchasedOn { get; set; }

        /// <summary>
        /// Thousandths, as in BoardGame.
        /// </summary>
        public long PurchasedPrice_x1000 { get; set; }

        public string PurchasedPriceCurrency { get; set; }

        //For Lending.
        public DateTime LoanedOn { get; set; }

        //Personal.
        public string Notes { get; set; }

        public bool IsFavorite { get; set; }

        public string Edition { get; set; }

        //Exluded from export.
        public string LanguageText { get; set; }

        public string LanguageDependencyText { get; set; }

        public string ComplexityText { get; set; }

        public string Categories { get; set; }

        public string Types { get; set; }

        public string Mechanics { get; set; }

        public string Tags { get; set; }

        public string ParentGameName { get; set; }

        public string Expansions { get; set; }

        /// <summary>
        /// Resolved from LoanedByPersonId.
        /// </summary>
        public string LoanedByPersonName { get; set; }
    }
}
