/*
 * Holds the criteria used to filter a board game collection list, as bindable properties stored
 * through ModelBase's GetValue and SetValue. Each setter also raises change notifications for the
 * derived HasFilter and HasAdvancedFilter. The array setters also notify the matching AsString
 * text, so bound views refresh. HasAdvancedFilter looks at every criterion except Name, Collection
 * and the exact-players flag; HasFilter adds Name. Clone, IsEqual and Clear let a caller keep a
 * snapshot of the criteria and tell whether they changed. ToString renders the advanced criteria
 * as a comma-separated summary for display.
 */
using System.Collections.Generic;
using System.Linq;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;
using Xamarin.Forms;
namespace Dradavex.MyBoardGameCollection.Objects
{
    public class BoardGameFilter : ModelBase
    {
        /// <summary>
        /// IsEqual compares this only by Id, and Clear leaves it as it is.
        /// </summary>
        public CollectionForList Collection
        {
            get => GetValue<CollectionForList>("Collection");
            set
            {
                SetValue(value, "Collection");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public string Name
        {
            get => GetValue<string>("Name");
            set
            {
                SetValue(value, "Name");
                RaisePropertyChanged("HasFilter");
            }
        }

        /// <summary>
        /// Kept as text and shown verbatim in ToString; an empty string counts as unset, like null.
        /// </summary>
        public string NumberOfPlayers
        {
            get => GetValue<string>("NumberOfPlayers");
            set
            {
                SetValue(value, "NumberOfPlayers");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        /// <summary>
        /// Does not make HasAdvancedFilter true on its own; it only changes how NumberOfPlayers is
        /// shown, adding "(=)".
        /// </summary>
        public bool UseNumberOfPlayersExact
        {
            get => GetValue<bool>("UseNumberOfPlayersExact");
            set
            {
                SetValue(value, "UseNumberOfPlayersExact");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public string PlaytimeInMinutes
        {
            get => GetValue<string>("PlaytimeInMinutes");
            set
            {
                SetValue(value, "PlaytimeInMinutes");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public string AgeRating
        {
            get => GetValue<string>("AgeRating");
            set
            {
                SetValue(value, "AgeRating");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public string ReleaseYear
        {
            get => GetValue<string>("ReleaseYear");
            set
            {
                SetValue(value, "ReleaseYear");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        /// <summary>
        /// Null means no restriction; true or false limit the list to cooperative or to
        /// non-cooperative games, as the ToString wording shows.
        /// </summary>
        public bool? IsCoop
        {
            get => GetValue<bool?>("IsCoop");
            set
            {
                SetValue(value, "IsCoop");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        /// <summary>
        /// False means no restriction, so unlike the nullable flags this option cannot express
        /// "only expansions".
        /// </summary>
        public bool HideExpansions
        {
            get => GetValue<bool>("HideExpansions");
            set
            {
                SetValue(value, "HideExpansions");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public bool OnlyLoaned
        {
            get => GetValue<bool>("OnlyLoaned");
            set
            {
                SetValue(value, "OnlyLoaned");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public bool? IsFavorite
        {
            get => GetValue<bool?>("IsFavorite");
            set
            {
                SetValue(value, "IsFavorite");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public bool? IsDigital
        {
            get => GetValue<bool?>("IsDigital");
            set
            {
                SetValue(value, "IsDigital");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        /// <summary>
        /// Notifications fire only when a new array is assigned. Changing elements inside the
        /// current array refreshes neither TagsAsString nor HasFilter.
        /// </summary>
        public Tag[] Tags
        {
            get => GetValue<Tag[]>("Tags");
            set
            {
                SetValue(value, "Tags");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
                RaisePropertyChanged("TagsAsString");
            }
        }

        public Mechanic[] Mechanics
        {
            get => GetValue<Mechanic[]>("Mechanics");
            set
            {
                SetValue(value, "Mechanics");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
                RaisePropertyChanged("MechanicsAsString");
            }
        }

        public Category[] Categories
        {
            get => GetValue<Category[]>("Categories");
            set
            {
                SetValue(value, "Categories");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
                RaisePropertyChanged("CategoriesAsString");
            }
        }

        /// <summary>
        /// Kept as text. ToString parses it with int.TryParse and treats text that does not parse
        /// as absent, but HasAdvancedFilter and HasWeight count any non-empty text.
        /// </summary>
        public string MinWeightAsString
        {
            get => GetValue<string>("MinWeightAsString");
            set
            {
                SetValue(value, "MinWeightAsString");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        public string MaxWeightAsString
        {
            get => GetValue<string>("MaxWeightAsString");
            set
            {
                SetValue(value, "MaxWeightAsString");
                RaisePropertyChanged("HasFilter");
                RaisePropertyChanged("HasAdvancedFilter");
            }
        }

        /// <summary>
        /// Null when no tags are set; otherwise the tag names in array order, joined by
        /// Helper.Join.
        /// </summary>
        public string TagsAsString
        {
            get
            {
                if (Tags != null)
                    return Helper.Join(Tags.Select(x => x.Name).ToList());

                return null;
            }
        }

        public string MechanicsAsString
        {
            get
            {
                if (Mechanics != null)
                    return Helper.Join(Mechanics.Select(x => x.Name).ToList());

                return null;
            }
        }

        public string CategoriesAsString
        {
            get
            {
                if (Categories != null)
                    return Helper.Join(Categories.Select(x => x.Name).ToList());

                return null;
            }
        }

        /// <summary>
        /// Returns on the first criterion that is set. Empty strings and empty arrays count as
        /// unset, while a false value in a nullable flag counts as set.
        /// </summary>
        public bool HasAdvancedFilter
        {
            get
            {
                if (!string.IsNullOrEmpty(NumberOfPlayers))
                    return true;

                if (!string.IsNullOrEmpty(PlaytimeInMinutes))
                    return true;

                if (!string.IsNullOrEmpty(AgeRating))
                    return true;

                if (!string.IsNullOrEmpty(ReleaseYear))
                    return true;

                if (IsCoop.HasValue)
                    return true;

                if (IsFavorite.HasValue)
                    return true;

                if (HideExpansions)
                    return true;

                if (OnlyLoaned)
                    return true;

                if (IsDigital.HasValue)
                    return true;

                if (Tags != null && Tags.Any())
                    return true;

                if (Mechanics != null && Mechanics.Any())
                    return true;

                if (Categories != null && Categories.Any())
                    return true;

                if (!string.IsNullOrEmpty(MinWeightAsString) || !string.IsNullOrEmpty(MaxWeightAsString))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Name alone is enough, so a text search without advanced criteria still reports a filter.
        /// </summary>
        public bool HasFilter
        {
            get
            {
                if (!string.IsNullOrEmpty(Name))
                    return true;

                return HasAdvancedFilter;
            }
        }

        /// <summary>
        /// Compares field by field and stops at the first difference. Two null collections compare
        /// as equal.
        /// </summary>
        public bool IsEqual(BoardGameFilter filter)
        {
            if (filter == null)
                return false;

            if (filter.Collection?.Id != Collection?.Id)
                return false;

            if (filter.Name != Name)
                return false;

            if (filter.UseNumberOfPlayersExact != UseNumberOfPlayersExact)
                return false;

            if (filter.NumberOfPlayers != NumberOfPlayers)
                return false;

            if (filter.AgeRating != AgeRating)
                return false;

            if (filter.PlaytimeInMinutes != PlaytimeInMinutes)
                return false;

            if (filter.IsCoop != IsCoop)
                return false;

            if (filter.IsFavorite != IsFavorite)
                return false;

            if (filter.HideExpansions != HideExpansions)
                return false;

            if (filter.OnlyLoaned != OnlyLoaned)
                return false;

            if (filter.IsDigital != IsDigital)
                return false;

            if (filter.ReleaseYear != ReleaseYear)
                return false;

            // A null array is treated as empty, so null and empty compare as equal. Elements are
            // matched by Id in position order, so tags [A, B] and [B, A] compare as different.
            var ownTags = (Tags ?? new Tag[0]);
            var otherTags = (filter.Tags ?? new Tag[0]);

            if (ownTags.Length == otherTags.Length && ownTags.Length > 0)
            {
                for (var i = 0; i < Tags.Length; i++)
                {
                    if (ownTags[i].Id != otherTags[i].Id)
                        return false;
                }
            }
            else if (ownTags.Length != otherTags.Length)
            {
                return false;
            }

            // Same null-as-empty and order-sensitive rule as for tags.
            var ownMechanics = (Mechanics ?? new Mechanic[0]);
            var otherMechanics = (filter.Mechanics ?? new Mechanic[0]);

            if (ownMechanics.Length == otherMechanics.Length && ownMechanics.Length > 0)
            {
                for (var i = 0; i < Mechanics.Length; i++)
                {
                    if (ownMechanics[i].Id != otherMechanics[i].Id)
                        return false;
                }
            }
            else if (ownMechanics.Length != otherMechanics.Length)
            {
                return false;
            }

            // Same null-as-empty and order-sensitive rule as for tags.
            var ownCategories = (Categories ?? new Category[0]);
            var otherCategories = (filter.Categories ?? new Category[0]);

            if (ownCategories.Length == otherCategories.Length && ownCategories.Length > 0)
            {
                for (var i = 0; i < Categories.Length; i++)
                {
                    if (ownCategories[i].Id != otherCategories[i].Id)
                        return false;
                }
            }
            else if (ownCategories.Length != otherCategories.Length)
            {
                return false;
            }

            // Weights are compared as raw text, so "2" and "02" count as different.
            if (filter.MinWeightAsString != MinWeightAsString || filter.MaxWeightAsString != MaxWeightAsString)
                return false;

            return true;
        }

        /// <summary>
        /// A shallow copy: the arrays and the Collection object are shared with the original, not
        /// duplicated.
        /// </summary>
        public BoardGameFilter Clone()
        {
            return new BoardGameFilter()
            {
                Collection = Collection,
                Name = Name,
                NumberOfPlayers = NumberOfPlayers,
                UseNumberOfPlayersExact = UseNumberOfPlayersExact,
                PlaytimeInMinutes = PlaytimeInMinutes,
                AgeRating = AgeRating,
                ReleaseYear = ReleaseYear,
                Tags = Tags,
                Mechanics = Mechanics,
                Categories = Categories,
                IsCoop = IsCoop,
                IsDigital = IsDigital,
                IsFavorite = IsFavorite,
                HideExpansions = HideExpansions,
                OnlyLoaned = OnlyLoaned,
                MinWeightAsString = MinWeightAsString,
                MaxWeightAsString = MaxWeightAsString,
            };
        }

        /// <summary>
        /// Resets only the advanced criteria. Name and Collection stay, so HasFilter remains true
        /// while a name is set.
        /// </summary>
        public void Clear()
        {
            NumberOfPlayers = null;
            UseNumberOfPlayersExact = false;
            PlaytimeInMinutes = null;
            AgeRating = null;
            ReleaseYear = null;
            IsCoop = null;
            IsFavorite = null;
            HideExpansions = false;
            OnlyLoaned = false;
            IsDigital = null;
            Tags = null;
            Mechanics = null;
            Categories = null;
            MinWeightAsString = null;
            MaxWeightAsString = null;
        }

        /// <summary>
        /// Returns null rather than an empty string when no advanced criterion is set. Otherwise
        /// the parts appear in the fixed order below.
        /// </summary>
        public override string ToString()
        {
            if (HasAdvancedFilter == false)
                return null;

            var filters = new List<string>();
            if (!string.IsNullOrEmpty(NumberOfPlayers))
            {
                if (UseNumberOfPlayersExact)
                {
                    filters.Add(NumberOfPlayers + " (=) " + AppResources.Player_s);
                }
                else
                {
                    filters.Add(NumberOfPlayers + " " + AppResources.Player_s);
                }
            }

            if (!string.IsNullOrEmpty(PlaytimeInMinutes))
                filters.Add(PlaytimeInMinutes + " " + AppResources.Minutes);

            if (!string.IsNullOrEmpty(ReleaseYear))
                filters.Add(ReleaseYear + " " + AppResources.ReleasedIn);

            if (!string.IsNullOrEmpty(AgeRating))
                filters.Add(AgeRating + "+");

            // A null flag adds nothing. The two branches cover false and true so that only one
            // wording is added.
            if (IsCoop.HasValue && !IsCoop.Value)
                filters.Add(AppResources.OnlyNonCoop ?? "");

            if (IsCoop.HasValue && IsCoop.Value)
                filters.Add(AppResources.OnlyCoop ?? "");

            if (IsDigital.HasValue && IsDigital.Value)
                filters.Add(AppResources.OnlyDigital ?? "");

            if (IsDigital.HasValue && IsDigital.Value == false)
                filters.Add(AppResources.OnlyNonDigital ?? "");

            if (IsFavorite.HasValue && !IsFavorite.Value)
                filters.Add(AppResources.OnlyNonFavorites ?? "");

            if (HideExpansions)
                filters.Add(AppResources.HideExpansions ?? "");

            if (OnlyLoaned)
                filters.Add(AppResources.OnlyLoaned ?? "");

            if (IsFavorite.HasValue && IsFavorite.Value)
                filters.Add(AppResources.OnlyFavorites ?? "");

            if (Tags != null && Tags.Length > 0)
                filters.Add(AppResources.Tag + " " + TagsAsString);

            if (Mechanics != null && Mechanics.Length > 0)
                filters.Add(AppResources.Mechanics + " " + MechanicsAsString);

            if (Categories != null && Categories.Length > 0)
                filters.Add(AppResources.Categories + " " + CategoriesAsString);

            // Examples: min "2" and max "4" give "2 < [difficulty] < 4". Min "3" and max "3" fail
            // max > min and give "3 < [difficulty]". Min "abc" and max "4" give "[difficulty] <
            // 4". When neither value parses, nothing is added.
            if (!string.IsNullOrEmpty(MinWeightAsString) || !string.IsNullOrEmpty(MaxWeightAsString))
            {
                if (!int.TryParse(MinWeightAsString, out int min))
                    min = -1;
                if (!int.TryParse(MaxWeightAsString, out int max))
                    max = -1;

                if (min >= 0 && max > min)
                {
                    filters.Add($"{min} < {AppResources.Difficulty} < {max}");
                }
                else if (min >= 0)
                {
                    filters.Add($"{min} < {AppResources.Difficulty}");
                }
                else if (max >= 0)
                {
                    filters.Add($"{AppResources.Difficulty} < {max}");
                }
                
            }

            return string.Join(", ", filters);
        }

        /// <summary>
        /// The same test HasAdvancedFilter uses for weight; it is true even when the text would not
        /// parse as a number.
        /// </summary>
        public bool HasWeight()
        {
            return !string.IsNullOrEmpty(MinWeightAsString) || !string.IsNullOrEmpty(MaxWeightAsString);
        }
    }
}
