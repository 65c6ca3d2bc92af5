/*
 * Holds the filters of a board-game search and tells the view when a search can run. Query and the
 * advanced filters (mechanics, categories, types, player counts, weights, minimum age, play times
 * and publishing year) are stored through GetValue/SetValue. Each setter also raises the notice
 * for HasSearch, and each advanced filter raises HasAdvancedSearch as well, because both are
 * computed getters with no storage. The static Playtimes table is built by the static constructor
 * before any instance exists. The instance constructor and the clearing methods use its first,
 * zero-minute entry as the unset play-time value.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch
{
        public class SearchOptions : ModelBase
    {
        /// <summary>
        /// Public and static, filled once by the static constructor; index 0 is the zero-minute
        /// entry that means no play time is chosen.
        /// </summary>
        public static List<Playtime> Playtimes;
        /// <summary>
        /// A plain auto-property that raises no change notice and is not linked to
        /// HasAdvancedSearch.
        /// </summary>
        public bool IsAdvancedSearch { get; set; }

        /// <summary>
        /// Playtime is a struct, so MinPlaytime and MaxPlaytime hold copies of table entries, not
        /// references into Playtimes.
        /// </summary>
        public struct Playtime
        {
            public int Minutes { get; set; }
            public string Name { get; set; }
        }

        public string Query
        {
            get => GetValue<string>(nameof(Query));
            set
            {
                SetValue(value, nameof(Query));
                RaisePropertyChanged(nameof(HasSearch));
            }
        }

        /// <summary>
        /// Not stored through SetValue, so it raises no notice; it starts at 1, and neither
        /// clearing method resets it.
        /// </summary>
        public int Page { get; set; } = 1;

        public Mechanic[] Mechanics
        {
            get => GetValue<Mechanic[]>(nameof(Mechanics));
            set
            {
                SetValue(value, nameof(Mechanics));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
                RaisePropertyChanged(nameof(MechanicsAsString));
            }
        }

        /// <summary>
        /// MechanicsAsString, CategoriesAsString and TypesAsString have no storage; their array
        /// setters raise these notices so bound labels refresh.
        /// </summary>
        public string MechanicsAsString => Helper.JoinForRead(Mechanics, x => x.Name);

        public Category[] Categories
        {
            get => GetValue<Category[]>(nameof(Categories));
            set
            {
                SetValue(value, nameof(Categories));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
                RaisePropertyChanged(nameof(CategoriesAsString));
            }
        }

        public string CategoriesAsString => Helper.JoinForRead(Categories, x => x.Name);

        public GameType[] Types
        {
            get => GetValue<GameType[]>(nameof(Types));
            set
            {
                SetValue(value, nameof(Types));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
                RaisePropertyChanged(nameof(TypesAsString));
            }
        }

        public string TypesAsString => Helper.JoinForRead(Types, x => x.Name);

        /// <summary>
        /// Player counts, weights, age and year are kept as raw text, and a null or empty string
        /// means that filter is unset in HasAdvancedSearch.
        /// </summary>
        public string MinPlayersAsString
        {
            get => GetValue<string>(nameof(MinPlayersAsString));
            set
            {
                SetValue(value, nameof(MinPlayersAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public string MaxPlayersAsString
        {
            get => GetValue<string>(nameof(MaxPlayersAsString));
            set
            {
                SetValue(value, nameof(MaxPlayersAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public string MinWeightAsString
        {
            get => GetValue<string>(nameof(MinWeightAsString));
            set
            {
                SetValue(value, nameof(MinWeightAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public string MaxWeightAsString
        {
            get => GetValue<string>(nameof(MaxWeightAsString));
            set
            {
                SetValue(value, nameof(MaxWeightAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public string MinAgeAsString
        {
            get => GetValue<string>(nameof(MinAgeAsString));
            set
            {
                SetValue(value, nameof(MinAgeAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public Playtime MinPlaytime
        {
            get => GetValue<Playtime>(nameof(MinPlaytime));
            set
            {
                SetValue(value, nameof(MinPlaytime));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public Playtime MaxPlaytime
        {
            get => GetValue<Playtime>(nameof(MaxPlaytime));
            set
            {
                SetValue(value, nameof(MaxPlaytime));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public string PublishedYearAsString
        {
            get => GetValue<string>(nameof(PublishedYearAsString));
            set
            {
                SetValue(value, nameof(PublishedYearAsString));
                RaisePropertyChanged(nameof(HasSearch));
                RaisePropertyChanged(nameof(HasAdvancedSearch));
            }
        }

        public SearchOptions()
        {
            // Both play-time filters start at the zero-minute entry; Playtimes is already filled
            // because the static constructor runs before the first instance is built.
            MinPlaytime = Playtimes[0];
            MaxPlaytime = Playtimes[0];
        }

        /// <summary>
        /// Example: Query "catan" with no filters gives true, and a null Query with only
        /// MinAgeAsString "10" also gives true through HasAdvancedSearch.
        /// </summary>
        public bool HasSearch => !string.IsNullOrEmpty(Query) || HasAdvancedSearch;

        public bool HasAdvancedSearch
        {
            get
            {
                // Filter arrays count only when non-null and non-empty, so the empty arrays set by
                // ClearAllButQuery read as unset.
                if (Mechanics != null && Mechanics.Length > 0)
                    return true;

                if (Categories != null && Categories.Length > 0)
                    return true;

                if (Types != null && Types.Length > 0)
                    return true;

                if (!string.IsNullOrEmpty(MinPlayersAsString) || !string.IsNullOrEmpty(MaxPlayersAsString))
                    return true;

                if (!string.IsNullOrEmpty(MinAgeAsString))
                    return true;

                // Play times count only above zero minutes, so the first Playtimes entry reads as
                // unset; picking 15 for either limit makes this true.
                if (MinPlaytime.Minutes > 0 || MaxPlaytime.Minutes > 0)
                    return true;

                if (!string.IsNullOrEmpty(MinWeightAsString) || !string.IsNullOrEmpty(MaxWeightAsString))
                    return true;

                if (!string.IsNullOrEmpty(PublishedYearAsString))
                    return true;
                // Reached only when every filter is null, empty or zero.
                return false;
            }
        }

        /// <summary>
        /// Assigns through the setters, so each cleared filter raises its notices; Query and Page
        /// are left as they are.
        /// </summary>
        public void ClearAllButQuery()
        {
            Mechanics = new Mechanic[0];
            Categories = new Category[0];
            Types = new GameType[0];
            MinPlayersAsString = null;
            MaxPlayersAsString = null;
            MinAgeAsString = null;
            PublishedYearAsString = null;
            MinPlaytime = Playtimes[0];
            MaxPlaytime = Playtimes[0];
            MinWeightAsString = null;
            MaxWeightAsString = null;
        }

        public void Clear()
        {
            // Query is cleared first and the filters next, so HasSearch ends up false.
            Query = null;
            ClearAllButQuery();
        }

        static SearchOptions()
        {
            var items = new List<Playtime>();

            // The zero-minute entry, labelled with a single space, stands for no play-time limit.
            items.Add(new Playtime { Minutes = 0, Name = " " });
            items.Add(new Playtime { Minutes = 15, Name = "15 minutes" });
            items.Add(new Playtime { Minutes = 30, Name = "30 minutes" });
            items.Add(new Playtime { Minutes = 45, Name = "45 minutes" });
            items.Add(new Playtime { Minutes = 60, Name = "60 minutes" });
            items.Add(new Playtime { Minutes = 90, Name = "1.5 hours" });
            items.Add(new Playtime { Minutes = 120, Name = "2 hours" });
            items.Add(new Playtime { Minutes = 150, Name = "2.5 hours" });
            items.Add(new Playtime { Minutes = 180, Name = "3 hours" });
            items.Add(new Playtime { Minutes = 210, Name = "3.5 hours" });
            items.Add(new Playtime { Minutes = 240, Name = "4 hours" });
            items.Add(new Playtime { Minutes = 300, Name = "5 hours" });
            // 360 is the top step, labelled "6+ hours". Steps go by 15 minutes up to an hour, then
            // by 30 up to 4 hours, then by 60.
            items.Add(new Playtime { Minutes = 360, Name = "6+ hours" });

            // The list is published only after all thirteen entries have been added.
            Playtimes = items;
        }
    }
}
