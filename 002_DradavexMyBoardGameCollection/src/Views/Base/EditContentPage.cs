using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Views.Base
{
    /// <summary>
    /// Base class for edit pages.
    /// </summary>
    public abstract class EditContentPage : BaseContentPage
    {
        /// <summary>
        /// Called just before the TViewModel is bound to a visual element.
        /// </summary>
        /// <typeparam name="TViewModel">Type derived from ViewModelBase.</typeparam>
        /// <typeparam name="TModel">Type derived from UserEntity.</typeparam>
        protected void OnBindingContextChanged<TViewModel, TModel>()
            where TViewModel : EditViewModel<TModel>
            where TModel : UserEntity, new()
        {
            base.OnBindingContextChanged();

            if (!(BindingContext is EditViewModel<TModel> vm))
            {
                return;
            }

            // The action is assigned only once, so rebinding the same view model does not replace
            // it.
            if (vm.OnAfterDataLoad != null)
            {
                return;
            }

            // IsNew is passed as a function so it is read when data has loaded, not when the
            // context is bound.
            vm.OnAfterDataLoad = GetAfterDataLoadAction(() => vm.Item.IsNew, vm.DeleteCommand);
        }

        /// <summary>
        /// Get function that will be executed after Data Load to hide/show delete command.
        /// </summary>
        /// <param name="isNew">Item.IsNew.</param>
        /// <param name="deleteCommand">Delete item command.</param>
        /// <returns>Action.</returns>
        protected Action GetAfterDataLoadAction(Func<bool> isNew, ICommand deleteCommand)
        {
            return new Action(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The navigation bar is hidden for new items and shown for existing ones; this
                    // runs on the main thread as loading may finish elsewhere.
                    NavigationPage.SetHasNavigationBar(this, !isNew());

                    // Adds the delete item only for saved items and only once, since this action can
                    // run after every load.
                    if (!isNew() && ToolbarItems.Count == 0)
                    {
                        ToolbarItems.Add(new GlyphToolbarItem(AppResources.Delete, "\uF1C0", deleteCommand));
                    }
                });
            });
        }
    }
}
