/*
 * A StackLayout with zero spacing and a bindable tap command. Setting the command replaces the
 * layout's gesture recognizers with one that runs the command and one that briefly lightens the
 * background. The flash uses a one-shot 250 ms timer to reset the background to transparent.
 */
using System.Timers;
using System.Windows.Input;
using Prism.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class StackLayoutEx : StackLayout
    {
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(StackLayoutEx), null, BindingMode.TwoWay, null, HandleTappedCommandChanged);

        private static void HandleTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var view = bindable as StackLayoutEx;
            if (view != null)
            {
                view.TappedCommand = newvalue as ICommand;
                // Clearing removes every recognizer on the layout, including any added elsewhere.
                // A null command still gets the flash recognizer.
                view.GestureRecognizers.Clear();
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = view.TappedCommand });
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new DelegateCommand(() => { view.FlickerBackground(); })});
            }
        }

        public ICommand TappedCommand
        {
            get => (ICommand) GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public StackLayoutEx()
        {
            Spacing = 0;
        }

        private void FlickerBackground()
        {
            BackgroundColor = Color.FromHex("#66FAFAFA");
            var timer = new Timer(250);
            timer.AutoReset = false;
            // Elapsed runs off the UI thread, so the color reset is marshalled to the main thread
            // before the timer is disposed.
            timer.Elapsed += (sender, e) =>
            {
                MainThread.BeginInvokeOnMainThread(() => { BackgroundColor = Color.Transparent; });
                timer.Dispose();
            };

            timer.Start();
        }
    }
}
