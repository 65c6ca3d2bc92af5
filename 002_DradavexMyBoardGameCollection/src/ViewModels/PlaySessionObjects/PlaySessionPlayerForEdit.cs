/*
 * Edit model for one player's result in a play session. The player is either picked as a stored
 * Person or typed as free text, and the two setters below keep PlayerId and PlayerName consistent
 * with that choice.
 */
using System;

using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects
{
    public class PlaySessionPlayerForEdit : ModelBase
    {
        #region Properties

        public bool IsNew => string.IsNullOrEmpty(this.Id);

        public string Id { get; set; }

        public string Score { get; set; }

        public bool HasWon { get; set; }

        public string Notes { get; set; }

        public string ColorName { get; set; }

        public string PlayerId { get; set; }

        public string PlayerName { get; set; }

        /// <summary>
        /// Typed text that differs from PlayerName, ignoring case, clears PlayerId and becomes the
        /// new name, so free text is no longer tied to a stored person. With PlayerName "Ann",
        /// typing "ann" keeps the link.
        /// </summary>
        public string SelectedPlayerName { get => GetValue<string>(); set { if (!string.Equals(value, this.PlayerName, StringComparison.OrdinalIgnoreCase)) { this.PlayerId = null; this.PlayerName = value; } SetValue(value); } }

        /// <summary>
        /// Copies the Person's Id and Name; null clears both. SelectedPlayerName itself is not
        /// updated here.
        /// </summary>
        public Person SelectedPlayer { get => GetValue<Person>(); set { SetValue(value); this.PlayerId = value?.Id; this.PlayerName = value?.Name; } }

        #endregion
    }
}
