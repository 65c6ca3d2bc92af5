// Stand-in for Syncfusion.XForms.Buttons.SfButton (paid licence, not served): a Xamarin.Forms Button with the icon members the app sets.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum Alignment
    {
        Left,
        Right,
        Top,
        Bottom,
        Start,
        End
    }

    public class SfButton : Button
    {
        public static readonly BindableProperty ShowIconProperty = BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(SfButton), false, propertyChanged: (b, o, n) => ((SfButton)b).UpdateIcon());
        public static new readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(SfButton), null, propertyChanged: (b, o, n) => ((SfButton)b).UpdateIcon());
        /// <summary>
        /// This is only stored: the stub never applies ImageWidth to the icon, whereas the
        /// Syncfusion button sizes its icon by it.
        /// </summary>
        public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(nameof(ImageWidth), typeof(int), typeof(SfButton), 18);
        /// <summary>
        /// This is only stored: the stub draws no shadow, whereas the Syncfusion button shows one
        /// when HasShadow is true.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(SfButton), false);
        public static readonly BindableProperty ImageAlignmentProperty = BindableProperty.Create(nameof(ImageAlignment), typeof(Alignment), typeof(SfButton), Alignment.Left, propertyChanged: (b, o, n) => ((SfButton)b).UpdateIcon());

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public new ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public int ImageWidth
        {
            get => (int)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }

        public Alignment ImageAlignment
        {
            get => (Alignment)GetValue(ImageAlignmentProperty);
            set => SetValue(ImageAlignmentProperty, value);
        }

        // The icon is shown only when ShowIcon is set, on the ImageAlignment side of the text.
        private void UpdateIcon()
        {
            base.ImageSource = ShowIcon ? ImageSource : null;
            var position = ImageAlignment == Alignment.Right || ImageAlignment == Alignment.End ? Button.ButtonContentLayout.ImagePosition.Right
                : ImageAlignment == Alignment.Top ? Button.ButtonContentLayout.ImagePosition.Top
                : ImageAlignment == Alignment.Bottom ? Button.ButtonContentLayout.ImagePosition.Bottom
                : Button.ButtonContentLayout.ImagePosition.Left;
            ContentLayout = new ButtonContentLayout(position, ContentLayout.Spacing);
        }
    }
}
