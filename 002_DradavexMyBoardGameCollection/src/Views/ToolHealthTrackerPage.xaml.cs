using System;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolHealthTrackerPage
    {
        public override StackLayout AdLayout => AdContent;

        public ToolHealthTrackerPage()
        {
            InitializeComponent();

            Appearing += (sender, e) =>
            {
                // Appearing fires each time the page is shown again; a non-empty toolbar means the
                // add entry already exists, so this prevents duplicates. The view model must be
                // bound to supply AddCommand.
                if (!(BindingContext is ToolHealthTrackerViewModel vm) || ToolbarItems.Count != 0) return;

                // Platforms other than Android use the toolbar for add instead of the floating button
                if (Device.RuntimePlatform != Device.Android)
                {
                    // A null Add resource gives a null label instead of throwing.
                    ToolbarItems.Add(new GlyphToolbarItem(AppResources.Add?.ToUpperInvariant(), "\uF415", vm.AddCommand, null));

                    // Don't show the floating action button
                    fab.IsVisible = false;
                }
                else
                {
                    // Show the floating action button (only for Android)
                    fab.IsVisible = true;
                }
            };
        }
    }
}
