/*
 * A popup page that searches images through CleverGamerHelper, lists them and loads more pages as
 * the list scrolls. It reports the chosen image to the caller through a callback and then closes.
 * The page acts as its own binding context. When the page appears, it copies the initial query
 * into the entry and runs a search. A search replaces the list starting at offset 0 and stores
 * NextOffset, which later scrolling uses to append the next page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Commands;
using Rg.Plugins.Popup.Services;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Views.Base;
using Dradavex.MyBoardGameCollection.Views.Popups.SelectImage.Objects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Image = Dradavex.MyBoardGameCollection.Views.Popups.SelectImage.Objects.Image;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SelectImageDialogPage : BasePopupPage
    {
        #region properties
        /// <summary>
        /// Taken from the most recent result. The scroll handler passes it to request the following
        /// page, and every fresh search resets it from the offset 0 result.
        /// </summary>
        public int NextOffset { get; private set; }

        public System.Windows.Input.ICommand SearchCommand { get; set; }
        public System.Windows.Input.ICommand ClosePopupCommand { get; set; }

        private ObservableCollection<Image> _images;

        /// <summary>
        /// A new search swaps in a whole new collection, and this setter raises the change for
        /// that. Paging adds to the existing instance instead.
        /// </summary>
        public ObservableCollection<Image> Images
        {
            get { return _images; }
            set
            {
                _images = value;
                OnPropertyChanged(nameof(Images));
            }
        }

        private Image _selectedImage;

        /// <summary>
        /// Setting a non-null value starts SelectImage. The callback receives the page rather than
        /// the image, so the choice is read back through this property.
        /// </summary>
        public Image SelectedImage
        {
            get { return _selectedImage; }
            set
            {
                _selectedImage = value;
                OnPropertyChanged(nameof(Images));

                if (value != null)
                {
                    SelectImage(value);
                }
            }
        }

        public string OriginalSearch { get;}

        private bool _isLoading;

        /// <summary>
        /// Used only by the scroll paging. Full searches use IsLoading instead.
        /// </summary>
        private bool _isLoadingPage;

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public Action OnPurchasePage { get; set; }

        public Action<SelectImageDialogPage> OnImageSelected { get; set; }

        public bool ShowPurchasePage { get; private set; }

        #endregion

        public SelectImageDialogPage(string query)
        {
            // The commands are created before BindingContext and InitializeComponent because these
            // properties raise no change notification, so bindings would not see later
            // assignments.
            this.SearchCommand = new DelegateCommand(async () =>
            {
                await this.Search();
            });

            this.ClosePopupCommand = new DelegateCommand(async () =>
            {
                await PopupNavigation.Instance.PopAsync(true);
            });

            BindingContext = this;
            InitializeComponent();
            OriginalSearch = query;
            // Starts true so the loading state holds until the first search in OnAppearing
            // completes.
            IsLoading = true;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Must come before Search, since GetQuery reads the entry text.
            Entry_Query.Text = OriginalSearch;
            await Search();
        }


        /// <summary>
        /// Falls back to a fixed default term when the entry is missing or its text is null or
        /// empty.
        /// </summary>
        private string GetQuery()
        {
            var query = Entry_Query?.Text;
            if (string.IsNullOrEmpty(query))
            {
                query = "dradavex";
            }

            return query;
        }

        private async Task Search()
        {
            IsLoading = true;
            // Always requests offset 0. A result with null Images produces an empty collection.
            var result = await CleverGamerHelper.SearchImages(GetQuery(), 0);
            NextOffset = result.NextOffset;
            Images = new ObservableCollection<Image>(result.Images?.Select(x => new Image{ContentSize = x.ContentSize,Text = x.Name, Url = x.Url, UrlThumb = x.UrlThumb}) ?? Enumerable.Empty<Image>());
            IsLoading = false;
        }

        private async void SelectImage(Image image)
        {
            // Runs while the popup is still on the navigation stack, before it is popped.
            OnImageSelected.Invoke(this);
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            await Search();
        }

        private async void CollectionView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // Starts fetching near the end of the list. For example, with 20 images a request
            // begins once item index 15 or higher is visible.
            if (!_isLoadingPage && e.LastVisibleItemIndex >= Images.Count - 5)
            {
                _isLoadingPage = true;
                var result = await CleverGamerHelper.SearchImages(GetQuery(), this.NextOffset);
                NextOffset = result.NextOffset;
                // AddRange is not guarded as in Search, so the Images?.Select result can be null
                // here. A second page request is skipped while one is in flight.
                Images.AddRange(result.Images?.Select(x => new Image { ContentSize = x.ContentSize, Text = x.Name, Url = x.Url, UrlThumb = x.UrlThumb }));
                _isLoadingPage = false;
            }
        }
    }


}
