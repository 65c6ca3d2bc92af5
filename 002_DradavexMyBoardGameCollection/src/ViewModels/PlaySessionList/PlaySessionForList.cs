/*
 * Row for a play session in a list. Date, place and players come in as text already formatted by
 * the caller, beside minutes played, play count and a note flag, all kept in the base's value
 * store.
 */
using System;

using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList
{
    public class PlaySessionForList : ForListModel
    {
        #region Properties

        /// <summary>
        /// A plain callback slot outside the value store; nothing in this class calls it, so
        /// whoever assigns it decides when it runs.
        /// </summary>
        public Action UpdateView { get; set; }

        public string PlayedOnAsString { get => GetValue<string>(); set => SetValue(value); }

        public int MinutesPlayed { get => GetValue<int>(); set => SetValue(value); }

        public string PlayedAtAsString { get => GetValue<string>(); set => SetValue(value); }

        public string BoardGameTitle { get => GetValue<string>(); set => SetValue(value); }

        public bool HasNote { get => GetValue<bool>(); set => SetValue(value); }

        public string PlayersAsString { get => GetValue<string>(); set => SetValue(value); }

        public int NumberOfPlays { get => GetValue<int>(); set => SetValue(value); }

        #endregion
    }
}
