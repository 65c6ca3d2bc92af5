/*
 * Builds the header template for the detail page, producing a tappable parallax image for each
 * item. Each template instance has its own name scope and an image bound to the item's Url,
 * shifted against the page's "scrollView". A tap runs ShowCurrentImageCommand from the page's view
 * model.
 */
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Views
{
    public partial class BoardGameDetailPage : Base.BaseContentPage
    {
        DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var ContentView = new ContentView();
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                // A separate name scope for each created view lets "parallaxview" be registered in
                // every instance without clashing.
                Xamarin.Forms.Internals.NameScope.SetNameScope(ContentView, nameScope);

                var image = new Image
                {
                    Aspect = Aspect.AspectFill
                };
                image.SetBinding(Image.SourceProperty, nameof(MediaForDetail.Url));

                var parallaxView = new Syncfusion.XForms.ParallaxView.SfParallaxView
                {
                    StyleId = "parallaxview",
                    Source = this.FindByName<View>("scrollView"),
                    Content = image
                };
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("parallaxview", parallaxView);
                parallaxView.SetValue(Syncfusion.XForms.ParallaxView.SfParallaxView.SpeedProperty, -0.13);

                var gestureRecognizer = new TapGestureRecognizer();
                // The path goes through BindingContext on the source, so the command comes from
                // the page's view model rather than from the item, with the page itself as the
                // fallback source.
                gestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowCurrentImageCommand", source: this.FindByName("parentPage") ?? this));
                ContentView.GestureRecognizers.Add(gestureRecognizer);
                ContentView.Content = parallaxView;
                return ContentView;
            });
        }
    }
}
