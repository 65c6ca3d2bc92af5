/*
 * List row for a media item. Name and Url go through the base's value store, while IsImage is a
 * plain auto-property set by whoever builds the row.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.MediaList
{
    public class MediaForList : ForListModel
    {
        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string Url { get => GetValue<string>(); set => SetValue(value); }

        public bool IsImage { get; set; }

        #endregion
    }
}
