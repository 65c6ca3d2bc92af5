/*
 * Builds the page from XAML compiled at build time and gives its AdContent layout to the base
 * class as AdLayout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToolDicePage : Base.BaseContentPage
    {
        public override StackLayout AdLayout => AdContent;

        public ToolDicePage()
        {
            // AdContent is null until this call loads the XAML, so AdLayout returns null before
            // it.
            InitializeComponent();
        }
    }
}
