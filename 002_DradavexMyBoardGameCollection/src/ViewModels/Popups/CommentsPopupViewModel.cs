/*
 * Shows a board game's comments, fetched from the cloud service page by page at 50 per page, with
 * previous and next paging and a way to send the current page to a web translator. OnNavigatedTo
 * reads the cloud id and loads page 1. Each load replaces Comments with a new object marked as
 * loading and fills it from the result. In every case it then clears the loading flag and
 * refreshes the two button visibility properties.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using System.IO;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class CommentsPopupViewModel : ViewModelBase
    {
        private const int CommentMaxResults = 50;
        private readonly ICloudService _cloudService;
        private string _cloudId;

        public CommentForDetail Comments
        {
            get => GetValue<CommentForDetail>();
            set => SetValue(value);
        }

        public ICommand LoadNextCommentsCommand => GetCommand(async () => await LoadCommentsNext());
        public ICommand LoadPreviousCommentsCommand => GetCommand(async () => await LoadCommentsPrevious());
        public ICommand TranslateCommand => GetCommand(Translate);

        public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());

        /// <summary>
        /// Both are false while Comments is null or still loading, so paging is hidden during a
        /// request.
        /// </summary>
        public bool ShowPreviousButton => !(Comments?.IsLoading ?? true) && (Comments?.HasPrevious ?? false);
        public bool ShowNextButton => !(Comments?.IsLoading ?? true) && (Comments?.HasNext ?? false);

        private void Translate()
        {
            var builder = new StringBuilder();
            // Each comment becomes "user (rating): text" followed by a blank line, or "user: text"
            // when the rating is n/a in any letter case; for example, a rating of 7 gives "user
            // (7): text".
            foreach (var comment in Comments.Items)
            {
                if (string.Equals(comment.Rating, "n/a", StringComparison.OrdinalIgnoreCase))
                    builder.Append(comment.UserName + ": ");
                else
                    builder.Append(comment.UserName + " (" + comment.Rating + "): ");
                builder.AppendLine(comment.Text ?? "");
                builder.AppendLine();
            }

            // The assembled text is handed on without awaiting the returned task.
            Helper.OpenWebTranslate(builder.ToString()).ConfigureAwait(false);
        }

        public CommentsPopupViewModel(INavigationService navigationService, ICloudService cloudService) : base(navigationService)
        {
            _cloudService = cloudService;
        }


        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            _cloudId = GetParameterValue<string>(parameters, "cloudid", null);
            // Throws before any request is made when the id is missing or empty.
            if (string.IsNullOrEmpty(_cloudId))
                throw new InvalidDataException("Can't load comments. Cloudid == null");

            await LoadComments();
        }

        private async Task LoadCommentsPrevious()
        {
            // When there is no previous page, the shown items are cleared instead of a page being
            // loaded.
            if (!Comments.HasPrevious)
                Comments.Items = null;
            else
                await LoadComments(Comments.PageNumber - 1);
        }

        private async Task LoadCommentsNext()
        {
            if (!Comments.HasNext)
                Comments.Items = null;
            else
                await LoadComments(Comments.PageNumber + 1);
        }



        private async Task LoadComments(int currentPage = 1)
        {
            // The fresh object starts with IsLoading and HasNext both true; after a failed result
            // those preset values stay in place, apart from IsLoading, which the finally block
            // clears.
            Comments = new CommentForDetail { IsLoading = true, HasNext = true };
            try
            {
                var result = await _cloudService.GetCommentsAsync(_cloudId, currentPage, CommentMaxResults);
                if (result.IsSuccess)
                {
                    Comments.PageNumber = result.PageNumber;
                    Comments.HasNext = result.HasMore;
                    // Page 1 has no previous page; page 3 gives HasPrevious true.
                    Comments.HasPrevious = result.PageNumber > 1;

                    Comments.Items = result.Items.MapToEnumerable<BoardGameCommentToListConverter, CommentResultItem, CommentForList>();
                }
                else
                {
                    await ShowInfoPopupAsync("Unexpected Error", result.ErrorMessage ?? "");
                }
            }
            finally
            {
                // The finally block runs even when the request throws, so the loading flag is
                // cleared and both buttons are re-evaluated after every attempt.
                if (Comments != null)
                    Comments.IsLoading = false;
                RaisePropertyChanged(nameof(ShowPreviousButton));
                RaisePropertyChanged(nameof(ShowNextButton));
            }
        }
    }
}
