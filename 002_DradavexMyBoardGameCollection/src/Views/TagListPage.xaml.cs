namespace Dradavex.MyBoardGameCollection.Views
{
    using Refractored.FabControl;
    using Dradavex.MyBoardGameCollection.ViewModels;
    using Dradavex.MyBoardGameCollection.ViewModels.TagList;
    using Dradavex.MyBoardGameCollection.Views.Base;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// List page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagListPage : ListContentPage
    {
        /// <summary>
        /// Gets the ad layout
        /// </summary>
        /// <value>The ad layout.</value>
        public override StackLayout AdLayout
        {
            get
            {
                // AdContent is the StackLayout named in the XAML, placed in the Auto-height bottom
                // grid row so the ad strip takes only the space it needs below the list.
                return this.AdContent;
            }
        }

        /// <summary>
        /// Gets the fab.
        /// </summary>
        /// <value>The fab.</value>
        protected override FloatingActionButtonView Fab
        {
            get
            {
                // Returns the button named "fab" in the XAML; the base page reaches it only
                // through this override.
                return this.fab;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagListPage"/> class.
        /// </summary>
        public TagListPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior immediately prior to the <see cref="T:Xamarin.Forms.Page" /> becoming visible.
        /// </summary>
        protected override void OnAppearing()
        {
            // Hands loading to the base page, typed by view model and list item type, so
            // refreshing runs each time the page shows.
            this.OnAppearing<TagListViewModel, TagForList>();
        }
    }
}
