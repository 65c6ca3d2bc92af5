/*
 * Maps one row of the BoardGame table in the old v1 SQLite file, filled by SqlData.GetBoardGames
 * through Repository. Multi-value data such as alternative names, designers, publishers and the
 * mechanic, category and tag ids sits in single text columns rather than in child tables.
 */
using System;
using SQLite;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.v1.Models
{
    public class BoardGame
    {
        /// <summary>
        /// sqlite-net treats Id as the table key; a string key is not generated by the database, so
        /// each row carries its own value.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        /// <summary>
        /// For CreatedAt, UpdatedAt and PurchasedOn, the query turns any negative stored value into
        /// 0, so a stored -5 loads as 0 ticks, equal to DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string AlternativeNamesAsString { get; set; }
        public string ArtistsAsString { get; set; }
        public int AveragePlayTimeInMinutesLow { get; set; }
        public int AveragePlayTimeInMinutesHigh { get; set; }
        public string AwardsAsString { get; set; }
        public string Barcode { get; set; }
        public string CategoryIdsAsString { get; set; }
        public string CloudId { get; set; }
        public string CollectionId { get; set; }
        public string ComplexityId { get; set; }
        public string Description { get; set; }
        public string DesignersAsString { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlThumb { get; set; }
        public bool IsDigital { get; set; }
        public bool IsFavorite { get; set; }
        public int LanguageDependency { get; set; }
        public string LanguageId { get; set; }
        public string MechanicIdsAsString { get; set; }
        public int MinimumAge { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// NameToSortOn and TypeIdsAsString are not in the GetBoardGames column list, so they stay
        /// null after loading.
        /// </summary>
        public string NameToSortOn { get; set; }
        public string Notes { get; set; }
        public int NumberOfPlayersMinimum { get; set; }
        public int NumberOfPlayersMaximum { get; set; }
        public string ParentGameId { get; set; }
        public int PublishedYear { get; set; }
        public string PublishersAsString { get; set; }
        public DateTime PurchasedOn { get; set; }
        public string PurchasedPriceCurrency { get; set; }
        public long PurchasedPrice_x1000 { get; set; }
        public int ScoreInPercent { get; set; }
        public string TagIdsAsString { get; set; }
        public string TypeIdsAsString { get; set; }
        public int Weight_x1000 { get; set; }

        public override string ToString()
        {
            return "Name: " + Name + ". CloudId: " + CloudId + ".";
        }
    }
}
