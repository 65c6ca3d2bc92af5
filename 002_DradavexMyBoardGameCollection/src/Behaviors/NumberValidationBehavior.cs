using System.Globalization;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Behaviors
{
    /// <summary>
    /// Keeps an entry's text empty or a whole number; other input is undone.
    /// </summary>
    public class NumberValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue) && !int.TryParse(e.NewTextValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out _))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }
    }
}
