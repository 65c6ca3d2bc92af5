/*
 * Wraps the video list of a detail view together with a loading flag; both go through
 * GetValue/SetValue, so bound views see a new list or a changed flag.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class VideoForDetail : ModelBase
    {
        public IEnumerable<VideoForList> Items
        {
            get => GetValue<IEnumerable<VideoForList>>(nameof(Items));
            set => SetValue(value, nameof(Items));
        }

        public bool IsLoading
        {
            get => GetValue<bool>(nameof(IsLoading));
            set => SetValue(value, nameof(IsLoading));
        }
    }
}
