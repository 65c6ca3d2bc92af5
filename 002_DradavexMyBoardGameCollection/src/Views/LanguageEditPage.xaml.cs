/*
 * Code-behind for a compiled XAML page that edits a Language; it gives its base edit page an ad
 * layout and passes binding-context changes to the base's generic handler.
 */
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LanguageEditPage : EditContentPage
{
    public override StackLayout AdLayout => AdContent;

    public LanguageEditPage()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        // Type arguments pair this page's view model with the Language model for the base handler.
        OnBindingContextChanged<LanguageEditViewModel, Language>();
    }
}
