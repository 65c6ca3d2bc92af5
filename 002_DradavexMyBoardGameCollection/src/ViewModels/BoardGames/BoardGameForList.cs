/*
 * Row model for one board game in a list. Nearly every property is read and written through the
 * base class's GetValue/SetValue, so each change passes through the base's own value handling.
 * UpdateView, IsExpansion and IsBelowParentInList are plain auto-properties that bypass it.
 * ToString returns Name.
 */
using System;

using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGames
{
    public class BoardGameForList : ForListModel
    {
        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string NameToSortOn { get => GetValue<string>(); set => SetValue(value); }

        public int PublishedYear { get => GetValue<int>(); set => SetValue(value); }

        public bool IsDigital { get => GetValue<bool>(); set => SetValue(value); }

        public bool IsFavorite { get => GetValue<bool>(); set => SetValue(value); }

        public string ImageUrl { get => GetValue<string>(); set => SetValue(value); }

        public string Tags { get => GetValue<string>(); set => SetValue(value); }

        public int ScoreInPercentage { get => GetValue<int>(); set => SetValue(value); }

        public int Weight_x1000 { get => GetValue<int>(); set => SetValue(value); }

        public int AveragePlayTimeInMinutesLow { get => GetValue<int>(); set => SetValue(value); }

        public int AveragePlayTimeInMinutesHigh { get => GetValue<int>(); set => SetValue(value); }

        public int NumberOfPlayersMaximum { get => GetValue<int>(); set => SetValue(value); }

        public int NumberOfPlayersMinimum { get => GetValue<int>(); set => SetValue(value); }

        public int MinimumAge { get => GetValue<int>(); set => SetValue(value); }

        /// <summary>
        /// A callback slot that whoever builds the row assigns; nothing in this class invokes it.
        /// </summary>
        public Action UpdateView { get; set; }

        public string ParentGameId { get => GetValue<string>(); set => SetValue(value); }

        public string Edition { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Unlike most members, this and IsBelowParentInList are plain auto-properties, so setting
        /// them never goes through SetValue.
        /// </summary>
        public bool IsExpansion { get; set; }

        public bool IsBelowParentInList { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Lets any control that shows the object as text display the game's name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion
    }
}
