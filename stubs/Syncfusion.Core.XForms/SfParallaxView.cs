// Stand-in for Syncfusion.XForms.ParallaxView (paid licence, not served): moves its content by Speed times the source's scroll.
using Xamarin.Forms;

namespace Syncfusion.XForms.ParallaxView
{
    public class SfParallaxView : ContentView
    {
        public static readonly BindableProperty SpeedProperty = BindableProperty.Create(nameof(Speed), typeof(double), typeof(SfParallaxView), 0d);
        private View _source;

        public double Speed { get => (double)GetValue(SpeedProperty); set => SetValue(SpeedProperty, value); }

        public View Source
        {
            get => _source;
            set
            {
                if (_source is ScrollView oldScroll)
                    oldScroll.Scrolled -= OnScrolled;
                _source = value;
                if (_source is ScrollView newScroll)
                    newScroll.Scrolled += OnScrolled;
            }
        }

        private void OnScrolled(object sender, ScrolledEventArgs e)
        {
            // Content moves only vertically, by ScrollY times Speed; the library's horizontal
            // orientation has no counterpart here.
            if (Content != null)
                Content.TranslationY = e.ScrollY * Speed;
        }
    }
}
