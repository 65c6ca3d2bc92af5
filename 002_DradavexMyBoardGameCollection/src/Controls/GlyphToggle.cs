/*
 * Shows an icon-font glyph as an Image that switches between a normal and a toggled appearance.
 * Every bindable property's change handler, parent attachment and IsToggled notifications all lead
 * to UpdateSource, which rebuilds Source as a new FontImageSource from the current state. The
 * toggled glyph colour and the toggled background treat Color.Transparent as unset: the colour
 * then falls back to GlyphColor and the background is left alone. When a toggled background is
 * applied, the previous background is saved in _backgroundColor and written back on untoggle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.Commands;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class GlyphToggle : Image
    {
        /// <summary>
        /// Taps run this command with a null parameter, and when no command is set a tap does
        /// nothing.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(GlyphToggle), null, BindingMode.OneWay, null);

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        #region GlyphName

        public static readonly BindableProperty GlyphNameProperty = BindableProperty.Create(nameof(GlyphName), typeof(string), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleGlyphNameChanged);

        private static void HandleGlyphNameChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.GlyphName = (string)newvalue;
            glyphToggle.UpdateSource();
        }

        public string GlyphName
        {
            get => (string)GetValue(GlyphNameProperty);
            set => SetValue(GlyphNameProperty, value);
        }

        #endregion GlyphName

        #region GlyphNameToggled

        public static readonly BindableProperty GlyphNameToggledProperty = BindableProperty.Create(nameof(GlyphNameToggled), typeof(string), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleGlyphNameToggledChanged);

        private static void HandleGlyphNameToggledChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.GlyphNameToggled = (string)newvalue;
            glyphToggle.UpdateSource();
        }

        public string GlyphNameToggled
        {
            get => (string)GetValue(GlyphNameToggledProperty);
            set => SetValue(GlyphNameToggledProperty, value);
        }

        #endregion GlyphNameToggled

        #region GlyphColor

        public static readonly BindableProperty GlyphColorProperty = BindableProperty.Create(nameof(GlyphColor), typeof(Color), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleGlyphColorChanged);

        private static void HandleGlyphColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.GlyphColor = (Color)newvalue;
            glyphToggle.UpdateSource();
        }

        public Color GlyphColor
        {
            get => (Color)GetValue(GlyphColorProperty);
            set => SetValue(GlyphColorProperty, value);
        }

        #endregion GlyphColor

        #region GlyphColorToggled

        public static readonly BindableProperty GlyphColorToggledProperty = BindableProperty.Create(nameof(GlyphColorToggled), typeof(Color), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleGlyphColorToggledChanged);

        private static void HandleGlyphColorToggledChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.GlyphColorToggled = (Color)newvalue;
            glyphToggle.UpdateSource();
        }

        public Color GlyphColorToggled
        {
            get => (Color)GetValue(GlyphColorToggledProperty);
            set => SetValue(GlyphColorToggledProperty, value);
        }

        #endregion GlyphColorToggled

        #region BackgroundColorToggled

        public static readonly BindableProperty BackgroundColorToggledProperty = BindableProperty.Create(nameof(BackgroundColorToggled), typeof(Color), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleBackgroundColorToggledChanged);

        private static void HandleBackgroundColorToggledChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.BackgroundColorToggled = (Color)newvalue;
            glyphToggle.UpdateSource();
        }

        public Color BackgroundColorToggled
        {
            get => (Color)GetValue(BackgroundColorToggledProperty);
            set => SetValue(BackgroundColorToggledProperty, value);
        }

        #endregion BackgroundColorToggled

        #region GlyphSize

        public static readonly BindableProperty GlyphSizeProperty = BindableProperty.Create(nameof(GlyphSize), typeof(double), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleGlyphSizeChanged);

        private static void HandleGlyphSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.GlyphSize = (double)newvalue;
            glyphToggle.UpdateSource();
        }

        public double GlyphSize
        {
            get => (double)GetValue(GlyphSizeProperty);
            set => SetValue(GlyphSizeProperty, value);
        }

        #endregion GlyphSize

        #region IsToggled

        /// <summary>
        /// The control never changes IsToggled itself, because a tap only runs TappedCommand. The
        /// toggled look therefore appears only when the value is set from outside.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(GlyphToggle), null, BindingMode.OneWay, propertyChanged: HandleIsToggledChanged);

        private static void HandleIsToggledChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphToggle glyphToggle = (GlyphToggle)bindable;
            glyphToggle.IsToggled = (bool)newvalue;
            glyphToggle.UpdateSource();
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        #endregion IsToggled

        /// <summary>
        /// Holds the background from before the toggled background was applied, so the untoggled
        /// branch can restore it. It is null while no non-transparent toggled background is shown.
        /// </summary>
        private Color? _backgroundColor;

        public GlyphToggle()
        {
            Aspect = Aspect.AspectFit;
            // Setting the size here fires HandleGlyphSizeChanged and therefore UpdateSource during
            // construction, before the toggled defaults below exist. At that point IsToggled is
            // false and GlyphName is still null.
            GlyphSize = 20;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            // A dynamic resource keeps GlyphColor following the "ActionbarTextColor" resource, and
            // each change runs the handler and rebuilds the image.
            SetDynamicResource(GlyphColorProperty, "ActionbarTextColor");

            // Transparent is the value UpdateSource reads as unset. With these defaults the
            // toggled state keeps the normal background and glyph colour until other values are
            // given.
            BackgroundColorToggled = Color.Transparent;
            GlyphColorToggled = Color.Transparent;

            this.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new DelegateCommand(() =>
                {
                    TappedCommand?.Execute(null);
                })
            });
        }

        /// <summary>
        /// For IsToggled this rebuilds the image and skips the base call, so PropertyChanged is not
        /// raised for IsToggled. Every other name goes to the base implementation, including a null
        /// name, which is compared as an empty string.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if ((propertyName ?? "").Equals(nameof(IsToggled)))
            {
                UpdateSource();
            }
            else
            {
                base.OnPropertyChanged(propertyName);
            }
        }

        protected override void OnParentSet()
        {
            // Rebuilding here makes the image reflect every property assigned before the control
            // joined the visual tree, such as values set from XAML.
            base.OnParentSet();

            UpdateSource();
        }

        /// <summary>
        /// Source is rebuilt from scratch on each call, so this can run any number of times. Only
        /// the background handling carries state between calls.
        /// </summary>
        public void UpdateSource()
        {
            if (IsToggled)
            {
                if (BackgroundColorToggled != Color.Transparent)
                {
                    // Example: BackgroundColor is white and BackgroundColorToggled is red. The
                    // first toggled call saves white and shows red. A second toggled call finds
                    // white already saved and keeps it instead of saving red. Untoggling then
                    // restores white and clears the field.
                    _backgroundColor = _backgroundColor ?? BackgroundColor;
                    BackgroundColor = BackgroundColorToggled;
                }

                // The toggled image uses GlyphNameToggled, and its colour is GlyphColorToggled
                // unless that is Transparent, in which case GlyphColor is used.
                Source = new FontImageSource
                {
                    FontFamily = "icon-font",
                    Size = GlyphSize,
                    Glyph = GlyphNameToggled,
                    Color = GlyphColorToggled != Color.Transparent ? GlyphColorToggled : GlyphColor
                };
            }
            else
            {
                // A background is restored only if one was saved; otherwise BackgroundColor is
                // left as it is.
                if (_backgroundColor.HasValue)
                {
                    BackgroundColor = _backgroundColor.Value;
                    _backgroundColor = null;
                }

                Source = new FontImageSource
                {
                    FontFamily = "icon-font",
                    Size = GlyphSize,
                    Glyph = GlyphName,
                    Color = GlyphColor
                };
            }
        }
    }
}
