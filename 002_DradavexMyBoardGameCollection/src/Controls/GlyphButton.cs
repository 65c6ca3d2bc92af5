/*
 * A Syncfusion SfButton whose icon is a glyph from the icon font. GlyphName, GlyphColor and
 * GlyphSize each rebuild the button's ImageSource when they change, and so does attaching the
 * button to a parent. The glyph colour is also copied into TextColor, so text and icon match. The
 * colour starts out bound to the ActionbarTextColor dynamic resource.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class GlyphButton : SfButton
    {
        #region GlyphName property
        public static readonly BindableProperty GlyphNameProperty = BindableProperty.Create("GlyphName",
                                                                typeof(string),
                                                                typeof(GlyphButton),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphNameChanged);
        private static void HandleGlyphNameChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (GlyphButton)bindable;
            glyph.GlyphName = (string)newvalue;
            glyph.UpdateSource();
        }

        public string GlyphName
        {
            get
            {
                return (string)GetValue(GlyphNameProperty);
            }

            set
            {
                SetValue(GlyphNameProperty, value);
            }
        }
        #endregion

        #region GlyphColor property
        public static readonly BindableProperty GlyphColorProperty = BindableProperty.Create("GlyphColor",
                                                                typeof(Color),
                                                                typeof(GlyphButton),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphColorChanged);
        private static void HandleGlyphColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (GlyphButton)bindable;
            glyph.GlyphColor = (Color)newvalue;

            glyph.UpdateSource();
        }

        public Color GlyphColor
        {
            get
            {
                return (Color)GetValue(GlyphColorProperty);
            }

            set
            {
                SetValue(GlyphColorProperty, value);
            }
        }
        #endregion

        #region GlyphSize property
        public static readonly BindableProperty GlyphSizeProperty = BindableProperty.Create("GlyphSize",
                                                                typeof(double),
                                                                typeof(GlyphButton),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphSizeChanged);
        private static void HandleGlyphSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (GlyphButton)bindable;
            glyph.GlyphSize = (double)newvalue;

            glyph.UpdateSource();


        }

        public double GlyphSize
        {
            get
            {
                return (double)GetValue(GlyphSizeProperty);
            }

            set
            {
                SetValue(GlyphSizeProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Size 32 inside a 36 by 36 request leaves 2 units on each side of the icon. The width and
        /// height requests are fixed here and do not follow later GlyphSize changes.
        /// </summary>
        public GlyphButton()
        {
            GlyphSize = 32;
            WidthRequest = 32 + 4;
            HeightRequest = 32 + 4;
            CornerRadius = 4;
            HasShadow = true;
            ShowIcon = true;
            // This sets 28, but UpdateSource later sets GlyphSize - 5, which is 27 at the default
            // size.
            ImageWidth = (int)GlyphSize - 4;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            // This is a dynamic resource rather than a single read, so the colour updates whenever
            // ActionbarTextColor is replaced, and each update runs HandleGlyphColorChanged.
            SetDynamicResource(GlyphColorProperty, "ActionbarTextColor");
            BackgroundColor = Color.Transparent;
            CornerRadius = 4;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            UpdateSource();
        }

        /// <summary>
        /// The font family is always "icon-font" here, because there is no property to change it.
        /// The image width is truncated to an int: for example, a size of 24.6 gives 24 - 5 = 19.
        /// </summary>
        private void UpdateSource()
        {
            TextColor = GlyphColor;
            ImageWidth = (int)GlyphSize - 5;
            ImageSource = new FontImageSource
            {
                FontFamily = "icon-font",
                Size = GlyphSize,
                Glyph = GlyphName,
                Color = GlyphColor,
            };
        }

    }
}
