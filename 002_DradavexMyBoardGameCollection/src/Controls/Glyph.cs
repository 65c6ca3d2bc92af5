/*
 * An Image that draws a single icon-font character by building a FontImageSource from its font
 * family, glyph name, colour and size. Each of those bindable properties calls UpdateSource when
 * it changes, and attaching to a parent does the same, so the image is rebuilt after any new
 * setting. A tap runs the bound TappedCommand with a null parameter. Update can also be called
 * directly to draw another name and colour without changing the bound properties.
 */
using Prism.Commands;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class Glyph : Image
    {
        /// <summary>
        /// There is no change callback: the command is only read when a tap happens, so rebinding
        /// takes effect on the next tap.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create("TappedCommand",
                                                                typeof(ICommand),
                                                                typeof(Glyph),
                                                                null,
                                                                BindingMode.OneWay);

        public ICommand TappedCommand
        {
            get
            {
                // The getter returns the stored value as ICommand, so any ICommand type can be
                // bound.
                return (ICommand)GetValue(TappedCommandProperty);
            }

            set
            {
                SetValue(TappedCommandProperty, value);
            }
        }


        #region GlyphFontFamily property
        public static readonly BindableProperty GlyphFontFamilyProperty = BindableProperty.Create("GlyphFontFamily",
                                                                typeof(string),
                                                                typeof(Glyph),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphFontFamilyChanged);
        /// <summary>
        /// Stores the value, raises a change notification for GlyphFontFamily and redraws the
        /// image.
        /// </summary>
        private static void HandleGlyphFontFamilyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (Glyph)bindable;
            glyph.GlyphFontFamily = (string)newvalue;
            glyph.OnPropertyChanged("GlyphFontFamily");

            glyph.UpdateSource();
        }

        public string GlyphFontFamily
        {
            get
            {
                return (string)GetValue(GlyphFontFamilyProperty);
            }

            set
            {
                SetValue(GlyphFontFamilyProperty, value);
            }
        }
        #endregion

        #region GlyphName property
        public static readonly BindableProperty GlyphNameProperty = BindableProperty.Create("GlyphName",
                                                                typeof(string),
                                                                typeof(Glyph),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphNameChanged);
        private static void HandleGlyphNameChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (Glyph)bindable;
            glyph.GlyphName = (string)newvalue;
            glyph.OnPropertyChanged("GlyphName");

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
                                                                typeof(Glyph),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphColorChanged);
        /// <summary>
        /// Unlike the font-family and name handlers, the colour and size handlers redraw without
        /// raising an extra notification.
        /// </summary>
        private static void HandleGlyphColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (Glyph)bindable;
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
                                                                typeof(Glyph),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleGlyphSizeChanged);
        /// <summary>
        /// Size also drives HeightRequest and WidthRequest through Update, so a new size resizes
        /// the control as well as the glyph.
        /// </summary>
        private static void HandleGlyphSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var glyph = (Glyph)bindable;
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
        /// Each default set here runs its change handler, so UpdateSource already runs during
        /// construction while GlyphName is still null.
        /// </summary>
        public Glyph()
        {
            BackgroundColor = Color.Transparent;
            Aspect = Aspect.AspectFit;
            GlyphFontFamily = "icon-font";
            GlyphSize = 20;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            // The default colour is taken from the PrimaryColor resource through ResourceHelper
            // while the control is being built.
            GlyphColor = ResourceHelper.Get<Color>("PrimaryColor");

            // The null-conditional call means a tap does nothing while no TappedCommand is bound.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new DelegateCommand(() => TappedCommand?.Execute(null)) });
        }

        /// <summary>
        /// Redraws once more when the control is attached to a parent.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            UpdateSource();
        }

        internal void UpdateSource()
        {
            Update(GlyphName, GlyphColor);
        }

        /// <summary>
        /// Makes the control a square of GlyphSize and replaces Source with a new FontImageSource
        /// on every call. The font family and size always come from the properties, while the name
        /// and colour come from the arguments. Any later property change calls UpdateSource, which
        /// brings back the bound name and colour.
        /// </summary>
        public void Update(string glyphName, Color glyphColor)
        {
            HeightRequest = GlyphSize;
            WidthRequest = GlyphSize;
            Source = new FontImageSource
            {
                FontFamily = GlyphFontFamily,
                Size = GlyphSize,
                Glyph = glyphName,
                Color = glyphColor,
            };
        }

    }
}
