using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;
using Refractored.FabControl;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Views.Base
{
    /// <summary>
    /// Base class for list pages.
    /// </summary>
    public abstract class ListContentPage : BaseContentPage
    {
        /// <summary>
        /// Gets the fab (needed to toggle visibility based on platform).
        /// </summary>
        protected abstract FloatingActionButtonView Fab { get; }

        /// <summary>
        /// Called before the page is displayed.
        /// </summary>
        /// <typeparam name="TViewModel">Type derived from ListViewModel.</typeparam>
        /// <typeparam name="TModel">Type derived from ForListModel.</typeparam>
        protected void OnAppearing<TViewModel, TModel>()
            where TViewModel : ListViewModel<TModel>
            where TModel : ForListModel, new()
        {
            base.OnAppearing();

            if (!(BindingContext is TViewModel vm))
            {
                return;
            }

            // Toolbar items already present mean setup has run before, so repeated appearances add
            // nothing twice.
            if (ToolbarItems.Count > 0)
            {
                return;
            }

            // Android uses the floating button; other platforms use toolbar items and hide it.
            if (Device.RuntimePlatform == Device.Android)
            {
                Fab.IsVisible = true;
            }
            else
            {
                // iOS gets no refresh toolbar item, only add.
                if (Device.RuntimePlatform != Device.iOS)
                {
                    ToolbarItems.Add(new GlyphToolbarItem(AppResources.Refresh?.ToUpperInvariant(), "\uF450", vm.RefreshCommand));
                }

                ToolbarItems.Add(new GlyphToolbarItem(AppResources.Add?.ToUpperInvariant(), "\uF415", vm.AddCommand));
                Fab.IsVisible = false;
            }
        }
    }
}
