/*
 * A Label with a bindable TappedCommand that is wired to a single tap gesture recognizer.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class LabelEx : Label
	{
		public static readonly BindableProperty TappedCommandProperty =
			BindableProperty.Create("TappedCommand", typeof(ICommand), typeof(LabelEx), default(ICommand), BindingMode.OneWay, propertyChanged: HandleTappedCommandChanged);
		/// <summary>
		/// Clearing the recognizers first means rebinding swaps the command rather than stacking
		/// handlers; a null or non-command value leaves a recognizer with no command.
		/// </summary>
		private static void HandleTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is LabelEx control)
			{
				control.TappedCommand = newvalue as ICommand;
				control.GestureRecognizers.Clear();
				control.GestureRecognizers.Add(new TapGestureRecognizer { Command = control.TappedCommand });
			}
		}
		public ICommand TappedCommand
		{
			get => (ICommand)GetValue(TappedCommandProperty);
			set => SetValue(TappedCommandProperty, value);
		}
	}
}
