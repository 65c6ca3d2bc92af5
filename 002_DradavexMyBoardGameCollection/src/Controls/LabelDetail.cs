/*
 * Shows a label made of two spans: a leading info text in the secondary colour, followed by a
 * value in the primary colour. The value comes either from ValueText, shown as given, or from
 * ValueArray, which is turned into one sorted string by Helper. TappedCommand turns the whole
 * label into a tap target.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class LabelDetail : Label
	{
		private Span InfoSpan { get; }
		private Span ValueSpan { get; }

		#region TappedCommand

		public static readonly BindableProperty TappedCommandProperty =
			BindableProperty.Create("TappedCommand", typeof(ICommand), typeof(LabelDetail), default(ICommand), BindingMode.OneWay, propertyChanged: HandleTappedCommandChanged);
		/// <summary>
		/// Clearing the recognizers first means each new command replaces the previous tap handler
		/// instead of adding another one.
		/// </summary>
		private static void HandleTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is LabelDetail control)
			{
				control.TappedCommand = (ICommand)newvalue;
				control.GestureRecognizers.Clear();
				control.GestureRecognizers.Add(new TapGestureRecognizer { Command = control.TappedCommand });
			}
		}
		public ICommand TappedCommand
		{
			get => (ICommand)GetValue(TappedCommandProperty);
			set => SetValue(TappedCommandProperty, value);
		}
		#endregion TappedCommand

		#region ValueArray

		public static readonly BindableProperty ValueArrayProperty =
			BindableProperty.Create("ValueArray", typeof(IEnumerable<string>), typeof(LabelDetail), default(IEnumerable<string>), BindingMode.OneWay, propertyChanged: HandleValueArrayChanged);
		/// <summary>
		/// ValueArray and ValueText both write ValueSpan, so whichever was set last is the one
		/// shown.
		/// </summary>
		private static void HandleValueArrayChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is LabelDetail control)
			{
				var value = (IEnumerable<string>)newvalue;
				control.ValueArray = value;
				if (control.ValueSpan != null)
				{
					control.ValueSpan.Text = Helper.ConvertListToSortedString(value);
				}
			}
		}
		public IEnumerable<string> ValueArray
		{
			get => (IEnumerable<string>)GetValue(ValueArrayProperty);
			set => SetValue(ValueArrayProperty, value);
		}
		#endregion ValueArray

		#region ValueText

		public static readonly BindableProperty ValueTextProperty =
			BindableProperty.Create("ValueText", typeof(string), typeof(LabelDetail), default(string), BindingMode.OneWay, propertyChanged: HandleValueTextChanged);
		private static void HandleValueTextChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is LabelDetail control)
			{
				var value = (string)newvalue;
				control.ValueText = value;
				if (control.ValueSpan != null)
				{
					control.ValueSpan.Text = value;
				}
			}
		}
		public string ValueText
		{
			get => (string)GetValue(ValueTextProperty);
			set => SetValue(ValueTextProperty, value);
		}
		#endregion ValueText

		/// <summary>
		/// The setter appends a space to separate the info text from the value span, and the getter
		/// trims it off again, so reading gives back roughly what was written.
		/// </summary>
		public string InfoText
		{
			get => InfoSpan.Text.Trim();
			set => InfoSpan.Text = value + " ";
		}
		public LabelDetail()
		{
			LineBreakMode = LineBreakMode.TailTruncation;
			FontSize = ResourceHelper.Get<double>("FontSizeSmall");
			TextColor = ResourceHelper.Get<Color>("TextSecondaryColor");
			// The info span is added first and the value span second; that order decides which
			// text comes first on screen.
			FormattedText = new FormattedString();
			FormattedText.Spans.Add(InfoSpan = new Span());
			FormattedText.Spans.Add(ValueSpan = new Span
			{
				TextColor = ResourceHelper.Get<Color>("TextPrimaryColor")
			});
		}
	}
}
