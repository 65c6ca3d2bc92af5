using Prism.Commands;
using Prism.Events;
using Prism.Navigation;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;

using Acr.UserDialogs;

using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Controls
{
    /// <summary>
    /// One score tracker. Button taps within three seconds of each other are grouped into a single
    /// history entry.
    /// </summary>
    public class TrackingViewModel : ViewModelBase
    {
        #region Properties

        public string TrackerId { get => GetValue<string>(); set => SetValue(value); }

        public int Value { get => GetValue<int>(); set => SetValue(value); }

        public string ViewText { get => GetValue<string>(); set => SetValue(value); }

        public double RotationValue { get => GetValue<double>(); set => SetValue(value); }

        /// <summary>
        /// Each getter builds a new command; binding once per view keeps this harmless.
        /// </summary>
        public ICommand RotateCommand => new DelegateCommand(() => { Rotate(); });

        public ICommand MinusOneCommand => new DelegateCommand(() => { UpdateValue(-1); });

        public ICommand PlusOneCommand => new DelegateCommand(() => { UpdateValue(+1); });

        public ICommand MinusFiveCommand => new DelegateCommand(() => { UpdateValue(-5); });

        public ICommand PlusFiveCommand => new DelegateCommand(() => { UpdateValue(+5); });

        public ICommand MinusTenCommand => new DelegateCommand(() => { UpdateValue(-10); });

        public ICommand PlusTenCommand => new DelegateCommand(() => { UpdateValue(+10); });

        public ICommand AskUserForValueCommand => new DelegateCommand(async () => { await AskUserForValue(); });

        public ICommand RemoveViewCommand => new DelegateCommand(() => { RemoveView(); });

        public Xamarin.Forms.FormattedString HistoryText { get => GetValue<Xamarin.Forms.FormattedString>(); set => SetValue(value); }

        private int TimerChange { get; set; }

        private DateTime TimerStartedOn { get; set; }

        /// <summary>
        /// Three-second quiet window after the last tap before the batched change is recorded.
        /// </summary>
        private Timer Timer { get; set; } = new Timer(3000);

        private List<Tuple<DateTime, int>> ChangeHistory { get; set; } = new List<Tuple<DateTime, int>>();
        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor with no services; UserDialogs is null here, so the typed-in
        /// value prompt can't be used.
        /// </summary>
        public TrackingViewModel() : base(null, null, null)
        {
            Timer.Elapsed += (sender, e) => AddChange();
        }

        public TrackingViewModel(INavigationService navigationService, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, eventAggregator, userDialogs)
        {
            Timer.Elapsed += (sender, e) => AddChange();
        }

        #endregion

        #region Methods

        private void UpdateValue(int value)
        {
            // Value only changes for a non-zero step, but a zero step still restarts the grouping
            // window.
            if (value != 0)
            {
                this.Value += value;
            
            }

            // The first tap of a burst resets the running total and stamps its start time.
            if (!this.Timer.Enabled)
            {
                this.TimerChange = 0;
                this.TimerStartedOn = DateTime.Now;
            }

            // Restarting the timer pushes the deadline back, so taps at 0, 2 and 4 seconds form one
            // entry recorded at about 7 seconds.
            this.Timer.Stop();
            this.Timer.Start();
            this.TimerChange += value;
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread.
        /// </summary>
        private void AddChange()
        {
            this.Timer.Stop();
            // Example: taps of +5, +1 and -1 are stored as a single change of +5.
            this.ChangeHistory.Add(new Tuple<DateTime, int>(this.TimerStartedOn, this.TimerChange));

            Helper.LogDebug($"******* ******* Change: {this.TimerChange}");
        }

        private void Rotate()
        {
            // Toggles between upright and upside down; any non-zero angle resets to 0.
            if (this.RotationValue == 0)
            {
                this.RotationValue = 180;
            }
            else
            {
                this.RotationValue = 0;
            }
        }

        private async Task AskUserForValue()
        {
            // Pre-fills the prompt with the current value.
            var result = await this.UserDialogs.PromptAsync(text: this.Value.ToString(), inputType: InputType.Number);

            // Cancel, empty text or text that doesn't parse as an int leaves Value unchanged; a
            // typed value isn't added to the history.
            if (result.Ok && !string.IsNullOrEmpty(result.Text))
            {
                if (int.TryParse(result.Text, out int newValue))
                {
                    this.Value = newValue;
                }
            }
        }

        private void RemoveView()
        {
            this.PublishEvent<RemoveTrackerEvent, string>(TrackerId);
        }

        #endregion
    }
}
