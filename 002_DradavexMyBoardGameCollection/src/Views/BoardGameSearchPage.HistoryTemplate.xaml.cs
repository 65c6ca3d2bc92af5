/*
 * Builds part of the search page: when the page appears, it hands the view model a binding context
 * and then resets it, and it can produce a data template of labels for history entries. Label
 * styling is looked up in the page's resources first and then in the application's resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dradavex.MyBoardGameCollection.Views.Base;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Services.DataAccess;
using Dradavex.MyBoardGameCollection.Resources;
using Acr.UserDialogs;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Data.Models;
using Syncfusion.XForms.EffectsView;
using Dradavex.MyBoardGameCollection.Exceptions;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.EventHandlers;
using Dradavex.MyBoardGameCollection.Services.BoardGameCollection;
using Dradavex.MyBoardGameCollection.Models;

namespace Dradavex.MyBoardGameCollection.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoardGameSearchPage : BaseContentPage
	{
		private int _numberOfBoardGames = 0;

		public BoardGameSearchPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			if (ViewModel != null)
			{
				// A BoardGameSearchWrapper context gives the view model only its SearchParameters;
				// any other context, null included, is passed through unchanged.
				var wrapper = BindingContext as BoardGameSearchWrapper;
				if (wrapper != null)
					ViewModel.BindingContext = wrapper.SearchParameters;
				else
					ViewModel.BindingContext = BindingContext;
			}
			// The reset runs only after the binding context has been assigned.
			ViewModel?.ResetCommand.Execute(null);
			base.OnAppearing();
		}

		private DataTemplate CreateHistoryItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var label = new Label
				{
					Style = (Style)FindResource("list-item-primary"),
					FontSize = (double)FindResource("FontSizeMedium"),
					Margin = new Thickness(0, 2, 0, 2)
				};
				// One-way binding, so the label only displays HistoryItem.Text and never writes it
				// back.
				label.SetBinding(Label.TextProperty, new Binding(nameof(HistoryItem.Text), BindingMode.OneWay));
				return label;
			});
		}

		private object FindResource(string key)
		{
			// A key defined on the page overrides the application-wide value with the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
