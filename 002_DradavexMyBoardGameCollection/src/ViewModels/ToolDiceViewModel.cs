/*
 * Offers a coin flip and six dice as tiles, and each tile's command rolls a die with a fixed
 * number of sides. A roll parses the side count, then reuses or creates a DiceValueBag for that
 * count and draws a value from it. It shows the value in a popup and then puts it at the front of
 * a formatted history. Bags live in _randomBags for the life of this view model, so each die type
 * keeps its own state across rolls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Rg.Plugins.Popup.Services;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.Dice;
using Dradavex.MyBoardGameCollection.Views.Popups;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class ToolDiceViewModel : ViewModelBase
    {
        public FormattedString HistoryText { get => GetValue<FormattedString>(); set => SetValue(value); }
        public List<DiceForList> DiceItems { get => GetValue<List<DiceForList>>(); set => SetValue(value); }

        /// <summary>
        /// Keyed by the side count as text, such as "6". There is one bag per die type, created on
        /// that die's first roll.
        /// </summary>
        private readonly Dictionary<string, DiceValueBag> _randomBags = new Dictionary<string, DiceValueBag>();

        public ToolDiceViewModel(INavigationService navigationService, IEventAggregator eventAggregator = null, IUserDialogs userDialogs = null)
            : base(navigationService, eventAggregator, userDialogs)
        {
            HistoryText = new FormattedString();

            // The coin flip is a roll with two sides. Each command starts DiceRoll without
            // awaiting it.
            DiceItems = new List<DiceForList>
            {
                new DiceForList{ GlyphName = "\uF178", Text = AppResources.CoinFlip, TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("2").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF5EB", Text = "d4", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("4").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF5EC", Text = "d6", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("6").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF5ED", Text = "d8", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("8").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF76E", Text = "d10", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("10").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF866", Text = "d12", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("12").ConfigureAwait(false)) },
                new DiceForList{ GlyphName = "\uF5EA", Text = "d20", TappedCommand = new Prism.Commands.DelegateCommand(() => DiceRoll("20").ConfigureAwait(false)) },
            };
        }

        private async Task DiceRoll(string numberOfEyesAsString)
        {
            // The same text also serves as the bag key. A non-numeric value ends the roll with no
            // popup and no history entry.
            if (!int.TryParse(numberOfEyesAsString, out var numberOfEyes))
                return;

            if (!_randomBags.ContainsKey(numberOfEyesAsString))
                _randomBags.Add(numberOfEyesAsString, new DiceValueBag(1, numberOfEyes));

            var randomBag = _randomBags[numberOfEyesAsString];
            var diceValue = randomBag.Get();

            await PopupNavigation.Instance.PushAsync(new DiceValuePopupPage
            {
                DiceValue = diceValue,
                DiceMax = numberOfEyes
            }, true);

            // The history changes only after the popup push has completed.
            AddToHistory(diceValue, numberOfEyesAsString);
        }

        private void AddToHistory(int diceValue, string numberOfEyes)
        {
            var valueText = diceValue.ToString();
            var throwText = $" (1d{numberOfEyes})";

            // Every entry except the first gets a trailing ", ". For example, rolling 3 on a d6
            // and then 5 on a d20 gives "5 (1d20), 3 (1d6)".
            if (HistoryText.Spans.Count > 0)
                throwText += ", ";

            // Both spans go in at index 0, throw text first and value second, so the bold value
            // comes before its gray throw text.
            HistoryText.Spans.Insert(0, new Span { Text = throwText, TextColor = Color.Gray });
            HistoryText.Spans.Insert(0, new Span { Text = valueText, FontAttributes = FontAttributes.Bold });
        }
    }
}
