using System.Globalization;

namespace Dradavex.MyBoardGameCollection.Behaviors
{
    /// <summary>
    /// Keeps an entry's text empty or a whole number; other input is undone.
    /// </summary>
    public class NumberValidationBehavior : DecimalValidationBehavior
    {
        protected override bool IsValid(string text) => int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out _);
    }
}
