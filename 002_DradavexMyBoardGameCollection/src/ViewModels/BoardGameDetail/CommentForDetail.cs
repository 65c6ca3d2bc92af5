/*
 * Holds one page of comments for a detail view, along with its page number, flags for earlier and
 * later pages and a loading flag. Every property goes through GetValue/SetValue, so bound views
 * are told whenever one of them is set.
 */
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class CommentForDetail : ModelBase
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
        public IEnumerable<CommentForList> Items
        {
            get => GetValue<IEnumerable<CommentForList>>(nameof(Items));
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
