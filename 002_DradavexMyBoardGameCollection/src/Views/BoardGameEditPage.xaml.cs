/*
 * Once the view model's data has loaded, the page adapts its chrome to whether the item is new. It
 * attaches a callback to the view model when the binding context changes. On Android the
 * navigation bar is hidden for new items. On iOS the toolbar is replaced by a single save button.
 */
using System;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    public partial class BoardGameEditPage : BaseContentPage
    {
        /// <summary>
        /// Exposes the XAML-defined AdContent stack as the layout the base page type asks for.
        /// </summary>
        public override StackLayout AdLayout
        {
            get { return AdContent; }
        }

        public BoardGameEditPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var ctx = this.BindingContext as BoardGameEditViewModel;
            if (ctx != null)
            {
                // Assigns the callback only when none is set, so a view model that already holds
                // one keeps it.
                if(ctx.OnAfterDataLoad == null)
                {
                    ctx.OnAfterDataLoad = () =>
                    {
                        // Toolbar and navigation bar changes are queued onto the main thread,
                        // whatever thread invokes the callback.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                // Shows the bar for existing items and hides it when IsNew is
                                // true.
                                NavigationPage.SetHasNavigationBar(this, ctx.Item.IsNew == false);
                            }

                            if (Device.RuntimePlatform == Device.iOS && ctx.Item.IsNew == true)
                            {
                                // Clearing first leaves exactly one item, labelled with the
                                // upper-cased Save text and bound to AddCommand.
                                this.ToolbarItems.Clear();
                                this.ToolbarItems.Add(new GlyphToolbarItem(
                                    AppResources.Save?.ToUpperInvariant(),
                                    "\uF12C",
                                    ctx.AddCommand));
                            }
                        });

                    };
                }
            }
        }
    }
}
