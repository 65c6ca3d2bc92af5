/*
 * Location list page that hands its base list page the ad container and floating action button
 * from its markup, and defers appearance handling to the base.
 */
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.LocationList;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Refractored.FabControl;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationListPage : Base.ListContentPage
    {
        public override StackLayout AdLayout => AdContent;
        protected override FloatingActionButtonView Fab => fab;

        public LocationListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The generic arguments choose the location list view model and item type for the base
        /// class's shared appearing logic.
        /// </summary>
        protected override void OnAppearing() => OnAppearing<LocationListViewModel, LocationForList>();
    }
}
