/*
 * Code-behind for a compiled XAML page that builds its controls in the constructor and hands one
 * of its layouts to the base page.
 */
using Prism.Navigation;
using System;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreListPage : BaseContentPage
    {
        /// <summary>
        /// Returns the StackLayout named AdContent in the XAML, which exists only after
        /// InitializeComponent has run.
        /// </summary>
        public override StackLayout AdLayout => AdContent;

        public MoreListPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Helper.LogDebug(e);
                // Rethrows after logging, so a XAML load failure still stops the page from being
                // constructed.
                throw;
            }
        }
    }
}
