/*
 * Holds one page of RedditPost items, a type from the BoardGameAtlas cloud-service objects, for a
 * detail view, along with the page number, flags for earlier and later pages and a loading flag.
 * All properties use GetValue/SetValue, so views bound to them are notified on each set.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class RedditPostForDetail : ModelBase
    {
        public int PageNumber
        {
            get => GetValue<int>(nameof(PageNumber));
            set => SetValue(value, nameof(PageNumber));
        }
        public bool HasNext
        {
            get => GetValue<bool>(nameof(HasNext));
            set => SetValue(value, nameof(HasNext));
        }
        public IEnumerable<RedditPost> Items
        {
            get => GetValue<IEnumerable<RedditPost>>(nameof(Items));
            set => SetValue(value, nameof(Items));
        }
        public bool IsLoading
        {
            get => GetValue<bool>(nameof(IsLoading));
            set => SetValue(value, nameof(IsLoading));
        }
        public bool HasPrevious
        {
            get => GetValue<bool>(nameof(HasPrevious));
            set => SetValue(value, nameof(HasPrevious));
        }
    }
}
