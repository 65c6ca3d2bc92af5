/*
 * Draws a white, rounded, shadowed card that holds a single Glyph child and sends taps to a
 * bindable command. GlyphName, GlyphColor and GlyphSize are bindable. Each change handler copies
 * all three current values onto the inner Glyph and then calls its UpdateSource, so the child is
 * refreshed as a whole rather than one property at a time. The constructor must create the Glyph
 * before it assigns the default size and colour, because those assignments fire the same handlers.
 */
using Prism.Commands;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class GlyphRound : Frame
    {
        /// <summary>
        /// OneTime binding means a bound command is picked up when the binding context is applied,
        /// not when the source raises later change notifications.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(GlyphRound), null, BindingMode.OneTime, null);
        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        /// <summary>
        /// The inner Glyph is private, so callers reach it only through the three bindable
        /// properties and UpdateSource.
        /// </summary>
        private Glyph Glyph { get; set; }

        #region GlyphName

        public static readonly BindableProperty GlyphNameProperty = BindableProperty.Create(nameof(GlyphName), typeof(string), typeof(GlyphRound), null, BindingMode.OneWay, propertyChanged: HandleGlyphNameChanged);

        private static void HandleGlyphNameChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphRound glyphRound = (GlyphRound)bindable;
            glyphRound.GlyphName = (string)newvalue;
            glyphRound.OnPropertyChanged(nameof(glyphRound.GlyphName));
            glyphRound.UpdateSource();
        }

        public string GlyphName
        {
            get => (string)GetValue(GlyphNameProperty);
            set => SetValue(GlyphNameProperty, value);
        }

        #endregion GlyphName

        #region GlyphColor

        public static readonly BindableProperty GlyphColorProperty = BindableProperty.Create(nameof(GlyphColor), typeof(Color), typeof(GlyphRound), null, BindingMode.OneWay, propertyChanged: HandleGlyphColorChanged);

        private static void HandleGlyphColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphRound glyphRound = (GlyphRound)bindable;
            glyphRound.GlyphColor = (Color)newvalue;
            glyphRound.UpdateSource();
        }

        public Color GlyphColor
        {
            get => (Color)GetValue(GlyphColorProperty);
            set => SetValue(GlyphColorProperty, value);
        }

        #endregion GlyphColor

        #region GlyphSize

        public static readonly BindableProperty GlyphSizeProperty = BindableProperty.Create(nameof(GlyphSize), typeof(double), typeof(GlyphRound), null, BindingMode.OneWay, propertyChanged: HandleGlyphSizeChanged);

        private static void HandleGlyphSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            GlyphRound glyphRound = (GlyphRound)bindable;
            glyphRound.GlyphSize = (double)newvalue;
            glyphRound.UpdateSource();
        }

        public double GlyphSize
        {
            get => (double)GetValue(GlyphSizeProperty);
            set => SetValue(GlyphSizeProperty, value);
        }

        #endregion GlyphSize

        public GlyphRound()
        {
            // Glyph must be assigned before GlyphSize and GlyphColor below, because their change
            // handlers call UpdateSource, which dereferences it. InputTransparent lets taps on the
            // glyph fall through to the Frame's tap recognizer.
            Glyph = new Glyph()
            {
                InputTransparent = true
            };
            Content = Glyph;
            CornerRadius = 16;
            HasShadow = true;
            BackgroundColor = Color.White;
            Padding = 6;

            GlyphSize = 20;
            // Assigning the looked-up value stores a snapshot, so later changes to that resource
            // do not reach this control.
            GlyphColor = ResourceHelper.Get<Color>("TextPrimaryColor");

            this.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new DelegateCommand(() =>
                {
                    // The command runs with a null parameter, and when no command is set a tap
                    // does nothing.
                    TappedCommand?.Execute(null);
                })
            });
        }

        /// <summary>
        /// All three values are pushed together, so GlyphName can still be null here while the
        /// constructor is setting the size and colour defaults.
        /// </summary>
        internal void UpdateSource()
        {
            Glyph.GlyphSize = GlyphSize;
            Glyph.GlyphName = GlyphName;
            Glyph.GlyphColor = GlyphColor;
            Glyph.UpdateSource();
        }
    }
}
