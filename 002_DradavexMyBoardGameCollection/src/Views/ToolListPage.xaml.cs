/*
 * Code-behind for a XAML-compiled page: the constructor builds its UI, logging and rethrowing any
 * failure, and the page exposes AdContent as its ad layout.
 */
using Prism.Mvvm;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToolListPage : BaseContentPage
    {
        public override Xamarin.Forms.StackLayout AdLayout => AdContent;

        public ToolListPage()
		{
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                Helper.LogDebug(ex);
                // Plain throw rethrows the same exception with its stack trace intact, so no
                // half-built page is returned.
                throw;
            }
        }
    }
}
