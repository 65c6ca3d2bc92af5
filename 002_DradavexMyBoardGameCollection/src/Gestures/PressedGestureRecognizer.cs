/*
 * A gesture recognizer element for a press that holds only a bindable Command and
 * CommandParameter. It has no detection logic of its own, so whatever reacts to the press has to
 * read these values and execute the command. The command binds one way and the parameter binds two
 * ways.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Gestures
{
    public class PressedGestureRecognizer : Element, IGestureRecognizer
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PressedGestureRecognizer), null, BindingMode.OneWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(PressedGestureRecognizer), null, BindingMode.TwoWay);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
