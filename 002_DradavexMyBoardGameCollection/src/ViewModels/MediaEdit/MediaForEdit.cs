/*
 * Edit model for one media item tied to a board game by BoardGameId. Most values go through the
 * base's value store, while Source is a plain property that only this assembly can set. IsNew has
 * no storage of its own and is true while Id is null or empty.
 */
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.MediaEdit
{
    public class MediaForEdit : ModelBase
    {
        #region Properties

        public bool IsNew => string.IsNullOrEmpty(this.Id);

        /// <summary>
        /// IsNew is computed from Id, so the Id setter also raises its change notice; otherwise
        /// bindings to IsNew would keep a stale value.
        /// </summary>
        public string Id { get => GetValue<string>(); set { SetValue(value); RaisePropertyChanged(nameof(IsNew)); } }

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string Url { get => GetValue<string>(); set => SetValue(value); }

        public string BoardGameId { get => GetValue<string>(); set => SetValue(value); }

        public MediaTypes Type { get => GetValue<MediaTypes>(); set => SetValue(value); }

        public bool IsCustom { get => GetValue<bool>(); set => SetValue(value); }

        public Media Source { get; internal set; }

        #endregion
    }
}
