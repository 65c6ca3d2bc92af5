/*
 * Code-behind for a compiled Xamarin.Forms page editing a Collection, handing its ad layout and
 * binding-context changes to the EditContentPage base.
 */
namespace Dradavex.MyBoardGameCollection.Views
{
    using Dradavex.MyBoardGameCollection.ViewModels;
    using Dradavex.MyBoardGameCollection.Views.Base;
    using Dradavex.MyBoardGameCollection.Models.User;

    using Xamarin.Forms.Xaml;
    using Xamarin.Forms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionEditPage : EditContentPage
    {
        /// <summary>
        /// Hands the base page the AdContent layout declared in XAML.
        /// </summary>
        public override StackLayout AdLayout => this.AdContent;

        public CollectionEditPage()
            => this.InitializeComponent();

        /// <summary>
        /// Lets the base page handle the new CollectionEditViewModel and Collection types.
        /// </summary>
        protected override void OnBindingContextChanged()
            => OnBindingContextChanged<CollectionEditViewModel, Collection>();
    }
}
