/*
 * Shows a dated, language-filtered list of highlighted games as image and title rows under a
 * header, read from a JSON feed. The constructor loads the feed asynchronously, then on the main
 * thread sizes the grid rows and fills them. Tapping a title or subtitle passes that item to
 * ItemTappedCommand. The downloaded text and its date are kept in AppSettings, so the feed is
 * fetched at most once per day while a download succeeds.
 */
using Newtonsoft.Json;
using Prism.Commands;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Controls.Objects.HighlightedObjects;
using Dradavex.MyBoardGameCollection.Resources;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class Highlighted : Grid
	{
		public static readonly BindableProperty ItemTappedCommandProperty =
			BindableProperty.Create("ItemTappedCommand", typeof(ICommand), typeof(Highlighted), default(ICommand), BindingMode.OneWay, propertyChanged: HandleItemTappedCommandChanged);
		private HighlightedGames _highlightedGames;
		public ICommand ItemTappedCommand
		{
			get => (ICommand)GetValue(ItemTappedCommandProperty);
			set => SetValue(ItemTappedCommandProperty, value);
		}
		/// <summary>
		/// The load continuation may run off the UI thread, so row setup and building children are
		/// posted to the main thread; an exception while building rows stops the remaining items
		/// and is logged.
		/// </summary>
		public Highlighted()
		{
			LoadHighlighted().ContinueWith(t =>
			{
				if (t.IsCompleted)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						InitializeControl();
						try
						{
							LoadData();
						}
						catch (Exception ex)
						{
							Helper.LogDebug(ex);
						}
					});
				}
			});
		}
		private static void HandleItemTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is Highlighted control)
			{
				control.ItemTappedCommand = newvalue as ICommand;
			}
		}
		/// <summary>
		/// Adds one Auto header row plus one 60-unit row for every item, counting items that
		/// LoadData later filters out; three items give four rows. Column 0 (50 wide) holds the
		/// image and column 1 takes the rest.
		/// </summary>
		private void InitializeControl()
		{
			if (_highlightedGames == null)
			{
				return;
			}

			ColumnSpacing = 8;

			RowDefinitions.Clear();
			RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			for (var i = 0; i < _highlightedGames.Count; i++)
			{
				RowDefinitions.Add(new RowDefinition { Height = 60 });
			}
			ColumnDefinitions.Clear();
			ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
			ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		}
		/// <summary>
		/// Null or empty text becomes an empty collection, so later code always finds a non-null
		/// list once loading succeeds.
		/// </summary>
		private async Task LoadHighlighted()
		{
			var highlightedData = await GetOrDownloadData();
			if (!string.IsNullOrEmpty(highlightedData))
			{
				_highlightedGames = JsonConvert.DeserializeObject<HighlightedGames>(highlightedData);
			}
			else
			{
				_highlightedGames = new HighlightedGames();
			}
		}
		private async Task<string> GetOrDownloadData()
		{
			// The cached copy is reused while its stored date is today or later; for example, text
			// fetched this morning serves every load until midnight.
			if (AppSettings.HighlightedDataDate >= DateTime.Now.Date)
			{
				return AppSettings.HighlightedData;
			}
			else
			{
				if (!Helper.HasInternet())
				{
					return null;
				}

				try
				{
					var highlightedData = await Helper.DownloadTextAsync(CloudService.CloudServiceSettings.Content + "/highlights/highlighted.json").ConfigureAwait(false);
					// A null download is not cached, so the next load tries the network again.
					if (highlightedData != null)
					{
						AppSettings.HighlightedData = highlightedData;
						AppSettings.HighlightedDataDate = DateTime.Now.Date;
					}
					return highlightedData;
				}
				catch
				{
					// Any download failure returns null, so the control is built from an empty
					// list.
					return null;
				}
			}
		}

		private void LoadData()
		{
			Children.Clear();

			if (_highlightedGames == null)
			{
				return;
			}

			// Row 0 is kept for the header, so items start at row 1, and only shown items advance
			// the counter.
			var rowNumber = 1;
			foreach (var item in _highlightedGames)
			{
				if (item.StartDate != null && item.StartDate > DateTime.Now.Date)
				{
					continue;
				}
				if (item.EndDate != null && item.EndDate < DateTime.Now.Date)
				{
					continue;
				}
				// An item with a language code is shown only if it matches the system language or
				// the default language setting, ignoring case; a null default is treated as empty.
				if (item.LanguageTwoLetterCode != null)
				{
					var systemLanguage = Helper.GetSystemLanguageTwoLetterCode();
					if (!(systemLanguage.Equals(item.LanguageTwoLetterCode, StringComparison.OrdinalIgnoreCase) ||
						(AppSettings.DefaultLanguageCode ?? "").Equals(item.LanguageTwoLetterCode, StringComparison.OrdinalIgnoreCase)))
					{
						continue;
					}
				}

				Children.Add(new Image { Source = new Uri(item.ImageUrl), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand }, 0, rowNumber);
				var labelTitle = new LabelEx
				{
					Style = ResourceHelper.Get<Style>("text-medium-bold"),
					Text = item.Title,
					LineBreakMode = LineBreakMode.NoWrap,
					TappedCommand = new DelegateCommand(() => { ItemTappedCommand.Execute(item); })
				};
				if (!string.IsNullOrEmpty(item.Subtitle))
				{
					var stackLayout = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = 0 };
					stackLayout.Children.Add(labelTitle);
					stackLayout.Children.Add(new LabelEx
					{
						Style = ResourceHelper.Get<Style>("text-micro-tertiary"),
						Text = item.Subtitle,
						LineBreakMode = LineBreakMode.NoWrap,
						TappedCommand = new DelegateCommand(() => { ItemTappedCommand.Execute(item); })
					});
					Children.Add(stackLayout, 1, rowNumber);
				}
				else
				{
					labelTitle.VerticalOptions = LayoutOptions.CenterAndExpand;
					labelTitle.VerticalTextAlignment = TextAlignment.Center;
					Children.Add(labelTitle, 1, rowNumber);
				}

				rowNumber++;
			}

			// The count is checked before the header is added, so the header appears only when at
			// least one item passed the filters.
			if (Children.Count > 0)
			{
				var lblHighlighted = new Label { Text = AppResources.Highlighted?.ToUpperInvariant(), Margin = new Thickness(0, 12, 0, 0), Style = ResourceHelper.Get<Style>("text-micro-secondary") };
				Children.Add(lblHighlighted, 0, 0);
				Grid.SetColumnSpan(lblHighlighted, 2);
			}
		}
	}
}
