/*
 * A Syncfusion list whose number of grid columns follows its width, and which forwards the data of
 * a tapped item to SelectedItemChangedCommand.
 */
using Syncfusion.ListView.XForms;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class ListViewEx : SfListView
	{
		public static readonly BindableProperty SelectedItemChangedCommandProperty =
			BindableProperty.Create("SelectedItemChangedCommand", typeof(ICommand), typeof(ListViewEx), default(ICommand), BindingMode.OneWay, propertyChanged: HandleSelectedItemChangedCommandChanged);
		/// <summary>
		/// Column count last applied; it starts at 0, so the first size change always sets a layout
		/// manager.
		/// </summary>
		private int _previousSpan;
		public ICommand SelectedItemChangedCommand
		{
			get => (ICommand)GetValue(SelectedItemChangedCommandProperty);
			set => SetValue(SelectedItemChangedCommandProperty, value);
		}
		public ListViewEx()
		{
			AutoFitMode = AutoFitMode.Height;
			SelectionBackgroundColor = ResourceHelper.Get<Color>("FocusColor");

			SizeChanged += (sender, e) =>
			{
				CalculateLayoutManager();
			};
			ItemTapped += (sender, e) => SelectedItemChangedCommand?.Execute(e.ItemData);
		}

		private static void HandleSelectedItemChangedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is ListViewEx control)
			{
				control.SelectedItemChangedCommand = newvalue as ICommand;
			}
		}
		/// <summary>
		/// Gives one column per full 350 units of width, with at least one. For width 800: 800 −
		/// 350 = 450, and 450 / 350 = 1, so 2 columns. For width 300 the result is below zero, so 1
		/// column.
		/// </summary>
		private void CalculateLayoutManager()
		{
			Helper.LogDebug("ListViewEx.CalculateLayoutManager");
			var width = Width;
			var widthItem = 350;
			int numberOfColumns = 1;
			width -= widthItem;
			if (width > 0)
			{
				numberOfColumns += (int)(width / widthItem);
			}
			// The layout manager is rebuilt only when the column count actually changes, not on
			// every resize.
			if (numberOfColumns == _previousSpan)
			{
				return;
			}
			_previousSpan = numberOfColumns;

			LayoutManager = new GridLayout { SpanCount = numberOfColumns };
		}

	}
}
