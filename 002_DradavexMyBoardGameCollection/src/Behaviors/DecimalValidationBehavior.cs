/*
 * Puts an Entry's text back to its previous value whenever the new text is non-empty and fails
 * IsValid. Subclasses change the rule by overriding IsValid; empty text is always allowed.
 */
using System.Globalization;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Behaviors
{
    /// <summary>
    /// Keeps an entry's text empty or a decimal number; other input is undone.
    /// </summary>
    public class DecimalValidationBehavior : Behavior<Entry>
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

        /// <summary>
        /// NumberStyles.Number allows a sign, thousands separators and a decimal point, written as
        /// the current culture writes them.
        /// </summary>
        protected virtual bool IsValid(string text) => decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out _);

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue) && !IsValid(e.NewTextValue))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }
    }
}
