/*
 * Keeps a list of health or resource counters between visits, stored as JSON in
 * AppSettings.TrackingViewJson. The list loads on navigation only when it is empty, and it is
 * saved on every navigation away. Keeping more than two trackers depends on a premium action from
 * App.RewardTracker, both when loading and when adding. A tracker is removed by its id through
 * RemoveTrackerEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Objects.Enumerations;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
	public class ToolHealthTrackerViewModel : ViewModelBase
	{
		public ObservableCollection<Tracker> TrackingItems { get => GetValue<ObservableCollection<Tracker>>(); set => SetValue(value); }
		public ICommand AddCommand => GetCommand(Add);

		public ToolHealthTrackerViewModel(INavigationService navigationService, IEventAggregator eventAggregator, IUserDialogs userDialogs)
			: base(navigationService, eventAggregator, userDialogs)
		{
			SubscribeEvent<RemoveTrackerEvent, string>(OnRemoveTracker);
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			// Don't refresh it if it's already loaded.
			if (TrackingItems != null && TrackingItems.Count > 0)
				return;

			var trackerNameListJson = AppSettings.TrackingViewJson;

			if (trackerNameListJson != null)
			{
				TrackingItems = JsonConvert.DeserializeObject<ObservableCollection<Tracker>>(trackerNameListJson);

				// If more than two are saved and the premium check returns false, the extras are
				// dropped from the end. For example, four saved trackers shrink to the first two.
				if (TrackingItems != null && TrackingItems.Count > 2 && !App.RewardTracker.DoPremiumAction(PremiumActions.TrackingViewMoreThenTwo, NavigationService))
				{
					while (TrackingItems.Count > 2)
					{
						TrackingItems.RemoveAt(TrackingItems.Count - 1);
					}
				}
			}

			// Covers missing JSON, JSON that yields null and an empty list. In each case the page
			// starts with one tracker at 50.
			if (TrackingItems == null || TrackingItems.Count == 0)
				TrackingItems = new ObservableCollection<Tracker> { new Tracker { Value = 50 } };
		}

		public override void OnNavigatedFrom(INavigationParameters parameters)
		{
			base.OnNavigatedFrom(parameters);

			AppSettings.TrackingViewJson = JsonConvert.SerializeObject(TrackingItems);
		}

		void OnRemoveTracker(string trackerId)
		{
			// Removes only the first match, scanning from the end.
			for (var x = TrackingItems.Count - 1; x >= 0; x--)
			{
				if (TrackingItems[x].TrackerId == trackerId)
				{
					TrackingItems.RemoveAt(x);
					break;
				}
			}
		}

		void Add()
		{
			// The first two trackers are added directly. A third or later one is added only by the
			// callback passed to DoPremiumAction.
			if (TrackingItems.Count < 2)
				TrackingItems.Add(new Tracker());
			else
				App.RewardTracker.DoPremiumAction(PremiumActions.TrackingViewMoreThenTwo, NavigationService, () => TrackingItems.Add(new Tracker()));
		}

		public class Tracker
		{
			public int Value { get; set; }
			public int Rotation { get; set; }
			public string TrackerName { get; set; }
			/// <summary>
			/// A new id is made at construction. Json.NET then overwrites it with the saved id when
			/// a tracker is deserialized.
			/// </summary>
			public string TrackerId { get; set; } = Guid.NewGuid().ToString();
		}
	}
}
