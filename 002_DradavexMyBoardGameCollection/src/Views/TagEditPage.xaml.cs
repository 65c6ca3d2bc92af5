/*
 * Code-behind for a compiled-XAML page that edits a Tag, giving its base edit page the ad layout
 * and typed binding-context handling.
 */
using Prism.Common;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagEditPage : EditContentPage
    {
        public override StackLayout AdLayout
        {
            get
            {
                return AdContent;
            }
        }

        public TagEditPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // Passes the work to the generic overload, typed with TagEditViewModel and Tag.
            OnBindingContextChanged<TagEditViewModel, Tag>();
        }
    }
}
