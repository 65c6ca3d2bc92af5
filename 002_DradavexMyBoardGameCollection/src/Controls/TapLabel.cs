/*
 * A label that highlights itself while pressed and runs its TappedCommand on release. The press
 * handler saves the current background and sets a fixed highlight color. The release handler
 * restores the saved color and then executes the command, so the two handlers share
 * _originalBackgroundColor and depend on a press coming before its release.
 */
using System.Windows.Input;
using Prism.Commands;
using Dradavex.MyBoardGameCollection.Gestures;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class TapLabel : Label
    {
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(LabelEx), null, BindingMode.TwoWay, null, HandleTappedCommandChanged);
        /// <summary>
        /// Background in effect at the most recent press; it is restored on release.
        /// </summary>
        private Color _originalBackgroundColor;

        private static void HandleTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // Acts only when the bindable object is a LabelEx, replacing all of its recognizers
            // with a single tap recognizer bound to the new command.
            var view = bindable as LabelEx;
            if (view != null)
            {
                view.TappedCommand = newvalue as ICommand;
                view.GestureRecognizers.Clear();
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = view.TappedCommand });
            }
        }

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public TapLabel()
        {
            GestureRecognizers.Add(new PressedGestureRecognizer{ Command = new DelegateCommand(() =>
            {
                _originalBackgroundColor = BackgroundColor;
                BackgroundColor = Color.FromHex("#CFD8DC");
            })});
            GestureRecognizers.Add(new ReleasedGestureRecognizer{ Command = new DelegateCommand(() =>
            {
                BackgroundColor = _originalBackgroundColor;
                // Executed with a null parameter after the color is restored; when no command is
                // bound, a release only restores the color.
                TappedCommand?.Execute(null);
            })});
        }
    }
}
