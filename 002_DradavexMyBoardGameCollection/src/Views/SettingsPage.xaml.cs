/*
 * Settings page code-behind that loads its XAML and exposes AdContent as AdLayout.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Views
{
    public partial class SettingsPage : BaseContentPage
    {
        public SettingsPage()
        {
            // Must run first, since AdContent stays unset until the XAML loads.
            InitializeComponent();
        }

        public override StackLayout AdLayout
        {
            get
            {
                return AdContent;
            }
        }
    }
}
