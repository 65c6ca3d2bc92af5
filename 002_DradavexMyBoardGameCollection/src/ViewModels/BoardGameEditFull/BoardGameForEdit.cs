/*
 * Holds an editable copy of a board game's fields for an edit screen, with most values stored
 * through ModelBase's GetValue and SetValue so that changes raise property notifications. The
 * array properties re-announce their joined read-only "AsString" views when replaced, and the
 * Media collection is watched so its six summary strings are re-announced on any change.
 * WeightAsString and Complexity keep each other in step, using the shared IgnorePropertyUpdates
 * flag to stop them from recursing into each other. That flag starts true, so the syncing stays
 * off until a caller clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameEditFull
{
    public class BoardGameForEdit : ModelBase
    {
        public BoardGame Source { get; set; }
        /// <summary>
        /// A null or empty Id marks a game that has not been saved yet.
        /// </summary>
        public bool IsNew => String.IsNullOrEmpty(Id);
        public string Id { get; set; }
        public string CloudId { get; set; }
        public bool IsDigital { get; set; }

        public string Barcode { get => GetValue<string>(); set => SetValue(value); }
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public string Edition { get => GetValue<string>(); set => SetValue(value); }
        public string NameToSortOn { get => GetValue<string>(); set => SetValue(value); }
        public string AlternativeNamesAsString { get => GetValue<string>(); set => SetValue(value); }
        public string CollectionId { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Stores the date only when it differs from the current value.
        /// </summary>
        public DateTime? PurchasedOn { get => GetValue<DateTime?>(); set { if (PurchasedOn != value) { SetValue(value); } } }
        public string PurchasedPrice { get => GetValue<string>(); set => SetValue(value); }
        public string PurchasedPriceCurrency { get => GetValue<string>(); set => SetValue(value); }
        public string Notes { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// TagsAsString has no setter and is computed from Tags, so replacing the array raises its
        /// change as well. Changing elements inside the same array raises nothing.
        /// </summary>
        public Tag[] Tags { get => GetValue<Tag[]>(); set { SetValue(value); RaisePropertyChanged(nameof(TagsAsString)); } }
        public string TagsAsString { get => Helper.JoinForRead(Tags, x => x.Name); }
        public string MinPlayersAsString { get => GetValue<string>(); set => SetValue(value); }
        public string MaxPlayersAsString { get => GetValue<string>(); set => SetValue(value); }
        public string MinPlaytimeAsString { get => GetValue<string>(); set => SetValue(value); }
        public string MaxPlaytimeAsString { get => GetValue<string>(); set => SetValue(value); }
        public string MinAgeAsString { get => GetValue<string>(); set => SetValue(value); }
        public string AwardsAsString { get => GetValue<string>(); set => SetValue(value); }

        public string CategoriesAsString { get => Helper.JoinForRead(Categories, x => x.Name); }
        public Category[] Categories { get => GetValue<Category[]>(); set { SetValue(value); RaisePropertyChanged(nameof(CategoriesAsString)); } }

        public string TypesAsString { get => Helper.JoinForRead(Types, x => x.Name); }
        public GameType[] Types { get => GetValue<GameType[]>(); set { SetValue(value); RaisePropertyChanged(nameof(TypesAsString)); } }

        public Mechanic[] Mechanics { get => GetValue<Mechanic[]>(); set { SetValue(value); RaisePropertyChanged(nameof(MechanicsAsString)); } }
        public string MechanicsAsString { get => Helper.JoinForRead(Mechanics, x => x.Name); }

        public string DesignersAsString { get => GetValue<string>(); set => SetValue(value); }
        public string PublishersAsString { get => GetValue<string>(); set => SetValue(value); }
        public string ArtistsAsString { get => GetValue<string>(); set => SetValue(value); }

        public string Description { get => GetValue<string>(); set => SetValue(value); }
        public string PublishedYearAsString { get => GetValue<string>(); set => SetValue(value); }
        public string ScoreInPercentAsString { get => GetValue<string>(); set => SetValue(value); }

        public int LanguageDependencyId { get => GetValue<int>(); set => SetValue(value); }
        public string LanguageId { get => GetValue<string>(); set => SetValue(value); }
        public LanguageDependency LanguageDependency { get => GetValue<LanguageDependency>(); set => SetValue(value); }

        /// <summary>
        /// The handler is removed from the old collection before the new one is stored, so edits to
        /// a collection that was swapped out no longer refresh the summaries.
        /// </summary>
        public ObservableCollection<Media> Media
        {
            get => GetValue<ObservableCollection<Media>>();
            set
            {
                if (Media != null) { Media.CollectionChanged -= Media_CollectionChanged; }
                SetValue(value);
                value.CollectionChanged += Media_CollectionChanged;
            }
        }

        /// <summary>
        /// Any add, remove, move, replace or reset on Media re-announces every media summary
        /// string.
        /// </summary>
        void Media_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnMediaUpdated();
        }

        /// <summary>
        /// Each summary keeps the Media entries of one type, and only custom ones in the Custom
        /// variants, then joins their names. A null Media passes null to Join.
        /// </summary>
        public string MediaImagesAsString { get => Helper.Join(Media?.Where(x => x.Type == MediaTypes.Image).Select(x => x.Name).ToArray()); }
        public string MediaUrlsAsString { get => Helper.Join(Media?.Where(x => x.Type == MediaTypes.Url).Select(x => x.Name).ToArray()); }
        public string MediaVideosAsString { get => Helper.Join(Media?.Where(x => x.Type == MediaTypes.Video).Select(x => x.Name).ToArray()); }
        public string MediaCustomImagesAsString { get => Helper.Join(Media?.Where(x => x.IsCustom && x.Type == MediaTypes.Image).Select(x => x.Name).ToArray()); }
        public string MediaCustomUrlsAsString { get => Helper.Join(Media?.Where(x => x.IsCustom && x.Type == MediaTypes.Url).Select(x => x.Name).ToArray()); }
        public string MediaCustomVideosAsString { get => Helper.Join(Media?.Where(x => x.IsCustom && x.Type == MediaTypes.Video).Select(x => x.Name).ToArray()); }

        /// <summary>
        /// Weight ranges that WeightAsString is matched against. While this is null, setting a
        /// weight always clears Complexity.
        /// </summary>
        public List<Complexity> Complexities { get; internal set; }
        /// <summary>
        /// Writes both backing values through SetValue rather than through the property setters, so
        /// the cross-updates in those setters do not run here.
        /// </summary>
        public void SetWeigh(Complexity complexity, string weightAsString)
        {
            SetValue(complexity, nameof(Complexity));
            SetValue(weightAsString, nameof(WeightAsString));
        }

        public string WeightAsString
        {
            get => GetValue<string>();
            set
            {
                // The text is stored before the flag check, so it is kept even while syncing is
                // off. Setting the flag before assigning Complexity makes that setter store its
                // value and return, instead of rewriting this text.
                SetValue(value);
                if (IgnorePropertyUpdates) { return; }
                IgnorePropertyUpdates = true;

                double weight = 0;
                // Commas become dots and the result is parsed with en-US rules, so "2,5" and "2.5"
                // both give 2.5. Only a decimal point is allowed, so "-1", null or text that fails
                // to parse leaves the weight at 0. A parsed value is clamped to 0..5, so "7"
                // becomes 5.
                if (float.TryParse(value?.Replace(",", "."), NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("en-US"), out var parsedWeight))
                {
                    weight = Math.Max(0, Math.Min(parsedWeight, 5));
                }
                // The range bounds are stored times 1000 and both ends are inclusive. For example,
                // Min_x1000 1500 and Max_x1000 2500 match 2.0. A weight that lies on a shared edge
                // goes to the range listed first, and no match gives null.
                Complexity = Complexities?.FirstOrDefault(x => x.Min_x1000 / 1000.0 <= weight && weight <= x.Max_x1000 / 1000.0);

                IgnorePropertyUpdates = false;
            }
        }

        public Complexity Complexity
        {
            get => GetValue<Complexity>();
            set
            {
                SetValue(value);
                if (IgnorePropertyUpdates) { return; }
                IgnorePropertyUpdates = true;

                // Clearing the complexity clears the weight text too.
                if (value == null)
                {
                    WeightAsString = null;
                }
                else
                { 
                // Writes the midpoint of the range with its maximum capped at 5000. Min 1500 and
                // Max 2500 give "2.00", and Min 4000 and Max 9000 give (4000+5000)/2/1000 =
                // "4.50". The format follows the current culture, so it may use a comma, which the
                // weight parser accepts.
                WeightAsString = $"{(value.Min_x1000 + Math.Min(value.Max_x1000, 5.0 * 1000)) / 2.0 / 1000.0:0.00}";
                }

                IgnorePropertyUpdates = false;
            }
        }

        public string ImageUrl { get => GetValue<string>(); set => SetValue(value); }
        public string ImageUrlThumb { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Starts true, so WeightAsString and Complexity do not update each other until this is set
        /// to false.
        /// </summary>
        public bool IgnorePropertyUpdates { get; set; } = true;

        public string ParentGameId { get => GetValue<string>(); set => SetValue(value); }

        public string LoanedByPersonId { get => GetValue<string>(); set => SetValue(value); }
        public DateTime? LoanedOn { get => GetValue<DateTime?>(); set => SetValue(value); }

        /// <summary>
        /// Held as a pending task, so readers must await it to get the list.
        /// </summary>
        public Task<List<BoardGameLink>> Links { get; internal set; }

        /// <summary>
        /// Public so callers can refresh the summaries when a Media item's own properties change,
        /// since CollectionChanged only reports changes to the collection itself.
        /// </summary>
        public void OnMediaUpdated()
        {
            RaisePropertyChanged(nameof(MediaImagesAsString));
            RaisePropertyChanged(nameof(MediaUrlsAsString));
            RaisePropertyChanged(nameof(MediaVideosAsString));
            RaisePropertyChanged(nameof(MediaCustomImagesAsString));
            RaisePropertyChanged(nameof(MediaCustomUrlsAsString));
            RaisePropertyChanged(nameof(MediaCustomVideosAsString));
        }
    }
}
