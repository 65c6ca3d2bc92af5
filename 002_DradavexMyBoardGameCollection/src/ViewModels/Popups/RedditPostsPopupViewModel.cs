/*
 * Shows pages of Reddit posts about a game, looked up by name through BoardGameAtlasHelper with
 * MaxResults posts per page. Each Load replaces RedditPosts with a fresh object marked as loading.
 * When a result comes back, it fills in the page number, paging flags and items, and it clears
 * IsLoading in a finally block. The next and previous commands reload the adjacent page. Selecting
 * a post opens its URL, and Translate joins every title and body into one text for a web
 * translator.
 */
using Acr.UserDialogs;
using System.IO;
using System.Text; using Prism.Navigation;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Extensions; using Dradavex.MyBoardGameCollection.Models.User;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class RedditPostsPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Page size passed with every request.
        /// </summary>
        private const int MaxResults = 50;

        #region data

        private string _name;

        #endregion

        #region properties

        public RedditPostForDetail RedditPosts
        {
            get => GetValue<RedditPostForDetail>();
            set => SetValue(value);
        }

        #endregion

        #region commands

        public ICommand ItemSelectedCommand => GetCommand<object>(async (o) =>
        {
            // The command parameter is cast to RedditPost before being handled.
            await SelectedItemChanged((RedditPost)o);
        });

        public ICommand LoadNextCommand => GetCommand(async () =>
        {
            await LoadNext();
        });

        public ICommand LoadPreviousCommand => GetCommand(async () =>
        {
            await LoadPrevious();
        });

        public ICommand TranslateCommand => GetCommand(Translate);

        #endregion

        #region commands actions

        private void Translate()
        {
            // Nothing to translate when no page is loaded.
            if (RedditPosts?.Items == null)
                return;

            var sb = new StringBuilder();

            foreach (var p in RedditPosts.Items)
            {
                // Null posts are skipped, and a null body becomes an empty line.
                if (p == null)
                    continue;

                sb.AppendLine(p.Title + " ");
                sb.AppendLine(p.Body ?? "");
                sb.AppendLine();
            }

            // Started without awaiting, since Translate is synchronous.
            Helper.OpenWebTranslate(sb.ToString()).ConfigureAwait(false);
        }

        #endregion

        #region ctor

        public RedditPostsPopupViewModel(INavigationService navigationService, IUserDialogs userDialogs) : base(navigationService, null, userDialogs)
        {}

        #endregion

        #region framework override

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            _name = this.GetParameterValue<string>(parameters, "name");

            // A missing name is an error rather than an empty list.
            if (string.IsNullOrEmpty(_name))
                throw new InvalidDataException("Can't load reddit posts. Name == null");

            await Load();
        }
        #endregion

        #region methods

        private async Task SelectedItemChanged(RedditPost item)
        {
            await Helper.OpenBrowser(item.Url);
        }


        private async Task LoadPrevious()
        {
            // On the first page there is no previous page, so the items are cleared instead of
            // loaded.
            if (!RedditPosts.HasPrevious)
                RedditPosts.Items = null;
            else
                await Load(RedditPosts.PageNumber - 1);
        }

        private async Task LoadNext()
        {
            // Load sets HasNext to true on every call, so this branch normally requests the
            // following page.
            if (!RedditPosts.HasNext)
                RedditPosts.Items = null;
            else
                await Load(RedditPosts.PageNumber + 1);
        }

        private async Task Load(int currentPage = 1)
        {
            // The old page is replaced before the request, so earlier items disappear while
            // loading; the new object starts with HasNext true.
            RedditPosts = new RedditPostForDetail
            {
                IsLoading = true,
                HasNext = true,
            };

            try
            {
                var result = await BoardGameAtlasHelper.GetRedditPostsByGameName(_name, currentPage, MaxResults);

                if (result != null)
                {
                    RedditPosts.PageNumber = currentPage;
                    RedditPosts.HasNext = true;
                    // True only beyond the first page; for example, page 2 gives true and page 1
                    // gives false.
                    RedditPosts.HasPrevious = currentPage > 1;
                    RedditPosts.Items = result;
                }
                else
                {
                    // A null result leaves the fresh object without items, and the user is told
                    // there are no results.
                    await ShowInfoPopupAsync("Unexpected Error", "No results.");
                }
            }
            finally
            {
                // Clears the loading state even when the request throws.
                if (RedditPosts != null)
                    RedditPosts.IsLoading = false;
            }
        }

        #endregion
    }
}
