/*
 * A tappable two-colour picker built on a Grid. Setting DiceMaxEyes to 2 builds two coloured
 * cells, and each tap runs a short spinning animation before settling on one of them. Final
 * results come from a bag that holds each cell index three times and is drawn without replacement,
 * so results stay balanced over a run of taps. A cell is marked by giving its ContentView padding,
 * which shows the black background around the coloured content. Initialize has to run before a tap
 * does anything, because the bag starts empty.
 */
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Extensions;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class DiceView : Grid
    {
        #region constructors and destructors
        public DiceView()
        {
            // The command awaits SelectRandomValue, so the spin animation runs asynchronously
            // after each tap.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new DelegateCommand(async () => await SelectRandomValue()) });
        }
        #endregion

        #region Bindable Properties

        #region DiceMaxEyes property
        public static readonly BindableProperty DiceMaxEyesProperty = BindableProperty.Create("DiceMaxEyes",
                                                                typeof(int),
                                                                typeof(DiceView),
                                                                null,
                                                                BindingMode.OneWay,
                                                                null,
                                                                HandleDiceMaxEyesChanged);
        /// <summary>
        /// Rebuilds the grid, option list and bag whenever DiceMaxEyes changes, so bag entries
        /// always refer to the current cells.
        /// </summary>
        private static void HandleDiceMaxEyesChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var diceView = bindable as DiceView;

            if (diceView != null)
            {
                diceView.DiceMaxEyes = (int)newvalue;
                diceView.Initialize();
            }
        }

        public int DiceMaxEyes
        {
            get
            {
                return (int)GetValue(DiceMaxEyesProperty);
            }

            set
            {
                SetValue(DiceMaxEyesProperty, value);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Index of the cell marked by the last finished tap. It stays -1 until the first result,
        /// so no earlier mark is cleared on the first tap.
        /// </summary>
        int _previousValue = -1;
        private readonly Random _random = new Random();
        /// <summary>
        /// Pool of option indexes that final results are drawn from. Entries are removed as they
        /// are drawn and topped up by FillRandomBag.
        /// </summary>
        private readonly List<int> _bag = new List<int>();
        /// <summary>
        /// Cells in index order. Every value in the bag is an index into this list.
        /// </summary>
        private readonly List<ContentView> _options = new List<ContentView>();

        private void Initialize()
        {
            _bag.Clear();
            _options.Clear();
            // Clearing the bag, the options and the children together keeps every bag value within
            // the range of _options.
            Children.Clear();

            // Only a value of 2 builds any options. Any other value leaves _options empty, and a
            // tap then does nothing.
            if (DiceMaxEyes == 2) InitializeTwo();

            FillRandomBag();
        }

        private void InitializeTwo()
        {
            RowSpacing = 0;
            ColumnSpacing = 0;
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // The Add extension returns the view it places, which is what lets it go straight into
            // _options. Index 0 is the green cell and index 1 is the red one.
            _options.Add(this.Add(new ContentView
            {
                BackgroundColor = Color.Black,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Green,
                }
            }, 0, 0));

            _options.Add(this.Add(new ContentView
            {
                BackgroundColor = Color.Black,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Red,
                }
            }, 0, 1));
        }

        /// <summary>
        /// Appends three copies of each option index without clearing first. For example, two
        /// options give [0,0,0,1,1,1].
        /// </summary>
        private void FillRandomBag()
        {
            for (int i = 0; i < _options.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    _bag.Add(i);
                }
            }
        }

        private async Task SelectRandomValue()
        {
            // An empty bag means no options were built, so there is nothing to spin.
            if (_bag.Count == 0)
            {
                return;
            }
            if (_previousValue >= 0)
            {
                _options[_previousValue].Padding = 0;
            }

            int previousWheelValue = -1;

            // Spin phase with twelve random highlights at padding 4. Each one waits 25 ms longer
            // than the last: 150, 175, … 425 ms, about 3.45 s in all. These picks only read the
            // bag, so they don't change the balance of the real results.
            for (int j = 0; j < 12; j++)
            {
                if (previousWheelValue >= 0)
                {
                    _options[previousWheelValue].Padding = 0;
                }
                var value = GetRandomValueForWheel();
                previousWheelValue = value;
                _options[value].Padding = 4;

                await Task.Delay(150 + (j * 25));

            }
            
            // The real result is removed from the bag and marked with padding 5, slightly thicker
            // than the spin highlight.
            var index = _random.Next(0, _bag.Count);
            var wheelValue = _bag[index];
            _bag.RemoveAt(index);
            _options[wheelValue].Padding = 5;

            _previousValue = wheelValue;

            // The refill threshold is half the option count plus one. With two options that is 2,
            // so once the bag is down to one entry six more are appended, giving seven.
            if (_bag.Count < ((_options.Count / 2) + 1))
            {
                FillRandomBag();
            }
        }

        private int GetRandomValueForWheel()
        {
            var index = _random.Next(0, _bag.Count);
            return _bag[index];
        }
    }
}
