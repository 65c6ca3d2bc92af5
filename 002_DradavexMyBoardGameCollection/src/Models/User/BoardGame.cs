/*
 * User-owned board game record stored in table _bg_BoardGame. Every stored field is a plain
 * column. Lists such as artists and awards are kept as single strings, and array properties
 * convert them through Helper. Money and weight are kept as integers in thousandths, and float and
 * double properties scale them. Media, links and the various id strings are marked [Ignore] and
 * [NotMapped], so they live only in memory. The id strings lack [JsonIgnore], so they still appear
 * in JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;
using TableAttribute = System.ComponentModel.DataAnnotations.Schema.TableAttribute;
using System.ComponentModel.DataAnnotations.Schema;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.System;

namespace Dradavex.MyBoardGameCollection.Models.User
{
    [Table("_bg_BoardGame")]
    public class BoardGame : UserEntity
    {
        /// <summary>
        /// Pattern for each array property: it is excluded from SQLite, EF mapping and JSON, and
        /// only its AsString twin is persisted.
        /// </summary>
        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public string[] AlternativeNames
        {
            // The getter converts the stored string on every read. Changing elements of the
            // returned array never updates AlternativeNamesAsString. Only assigning a whole array
            // through the setter rewrites it.
            get => Helper.ConvertFromString(this.AlternativeNamesAsString);
            set => this.AlternativeNamesAsString = Helper.ConvertToString(value);
        }

        public string AlternativeNamesAsString { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public string[] Artists
        {
            get => Helper.ConvertFromString(this.ArtistsAsString);
            set => this.ArtistsAsString = Helper.ConvertToString(value);
        }

        public string ArtistsAsString { get; set; }

        public int AveragePlayTimeInMinutesLow { get; set; }

        public int AveragePlayTimeInMinutesHigh { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public string[] Awards
        {
            get => Helper.ConvertFromString(this.AwardsAsString);
            set => this.AwardsAsString = Helper.ConvertToString(value);
        }

        public string AwardsAsString { get; set; }

        public string Barcode { get; set; }

        public string CloudId { get; set; }

        public string CollectionId { get; set; }

        public string ComplexityId { get; set; }

        public string Description { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public string[] Designers
        {
            get => Helper.ConvertFromString(this.DesignersAsString);
            set => this.DesignersAsString = Helper.ConvertToString(value);
        }

        public string DesignersAsString { get; set; }

        public string ImageUrl { get; set; }

        public string ImageUrlThumb { get; set; }

        public bool IsDigital { get; set; }

        public bool IsFavorite { get; set; }

        public int LanguageDependency { get; set; }

        public string LanguageId { get; set; }

        public int MinimumAge { get; set; }
        
        public string Name { get; set; }

        public string NameToSortOn { get; set; }

        public string Notes { get; set; }

        public int NumberOfPlayersMinimum { get; set; }

        public int NumberOfPlayersMaximum { get; set; }

        public string ParentGameId { get; set; }

        public int PublishedYear { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public string[] Publishers
        {
            get => Helper.ConvertFromString(this.PublishersAsString);
            set => this.PublishersAsString = Helper.ConvertToString(value);
        }

        public string PublishersAsString { get; set; }

        public DateTime PurchasedOn { get; set; }

        public string PurchasedPriceCurrency { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public float PurchasedPrice
        {
            // Divides by 1000 to give a float, so 12500 reads as 12.5.
            get => this.PurchasedPrice_x1000 / 1000f;
            // The value is multiplied by 1000 and truncated toward zero, so 1.2345 stores as 1234
            // and the sub-thousandth part is lost.
            set => this.PurchasedPrice_x1000 = (int)(value * 1000f);
        }

        public long PurchasedPrice_x1000 { get; set; }

        public int ScoreInPercent { get; set; }

        public int Weight_x1000 { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public double Weight
        {
            // The division is in float and then widened to double, so 2750 reads as 2.75.
            get => this.Weight_x1000 / 1000f;
            // The setter truncates like PurchasedPrice does: 2.7509 stores as 2750.
            set => this.Weight_x1000 = (int)(value * 1000f);
        }

        /// <summary>
        /// Media and LinkItems are held only in memory. SQLite, EF and JSON all skip them.
        /// </summary>
        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public List<Media> Media { get; set; }

        [Ignore]
        [NotMapped]
        [JsonIgnore]
        public List<BoardGameLink> LinkItems { get; set; }

        public string Edition { get; set; }

        public string LoanedByPersonId { get; set; }

        public DateTime LoanedOn { get; set; }

        /// <summary>
        /// These four id strings are skipped by SQLite and EF but have no JsonIgnore, so they are
        /// written into JSON.
        /// </summary>
        [Ignore]
        [NotMapped]
        public string TagIdsAsString { get; set; }

        [Ignore]
        [NotMapped]
        public string TypeIdsAsString { get; set; }

        [Ignore]
        [NotMapped]
        public string CategoryIdsAsString { get; set; }

        [Ignore]
        [NotMapped]
        public string MechanicIdsAsString { get; set; }

        /// <summary>
        /// With Name "Catan" and CloudId "7", this returns "Name: Catan. CloudId: 7.".
        /// </summary>
        public override string ToString()
        {
            return $"Name: " + this.Name + ". CloudId: " + this.CloudId + ".";
        }
    }
}
