/*
 * Holds the editable state of one play session for a form, with each value kept in the ModelBase
 * GetValue/SetValue store. PlayedOn is edited through separate date and time views that rebuild
 * it. The board game and location selections push their id and name into the plain id and name
 * properties, keeping both in step. Typing a location name that differs from the selected
 * location's name drops the location id.
 */
using System;
using System.Collections.ObjectModel;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList
{
	public class PlaySessionForEdit : ModelBase
	{
		/// <summary>
		/// A session counts as new until it has a non-empty Id.
		/// </summary>
		public bool IsNew { get => string.IsNullOrEmpty(Id); }

		public string Id { get; set; }

		public DateTime? PlayedOn 
		{ 
			get => GetValue<DateTime?>(); 
			set => SetValue(value); 
		}

		public DateTime? PlayedOnDate
		{
			get => PlayedOn?.Date;
			// Setting only the date keeps the current time of day. A null date becomes
			// DateTime.MinValue's date in SetDateTime, which is the year 1.
			set => SetDateTime(value, PlayedOnTime);
		}
		public TimeSpan? PlayedOnTime
		{
			get => PlayedOn?.TimeOfDay;
			set => SetDateTime(PlayedOnDate, value);
		}

		public int MinutesPlayed 
		{
			get => GetValue<int>(); 
			set => SetValue(value); 
		}

		public int NumberOfPlays 
		{
			get => GetValue<int>(); 
			set => SetValue(value); 
		}

		public string LocationId 
		{
			get => GetValue<string>(); 
			set => SetValue(value); 
		}
		
		public string LocationName
		{
			get => GetValue<string>();
			set
			{
				SetValue(value);

				// This runs after the new name is stored. When SelectedLocation's setter pushes
				// its own name here, the names match and the id it just set is kept. A free-typed
				// name that differs clears LocationId.
				if (SelectedLocation == null || !string.Equals(SelectedLocation.Name, value))
					LocationId = null;
			}
		}
		
		public string BoardGameName 
		{
			get => GetValue<string>(); 
			set => SetValue(value); 
		}
		
		public string BoardGameId 
		{
			get => GetValue<string>(); 
			set => SetValue(value); 
		}

		public string Notes 
		{
			get => GetValue<string>(); 
			set => SetValue(value); 
		}

		public bool HasFinished 
		{
			get => GetValue<bool>(); 
			set => SetValue(value); 
		}

		public Models.User.PlaySession Source { get; internal set; }
		

		/// <summary>
		/// Rebuilds PlayedOn from whole seconds, so fractions are dropped: a time of 19:30:15.5
		/// becomes 19:30:15. A null time gives midnight.
		/// </summary>
		private void SetDateTime(DateTime? date, TimeSpan? time)
		{
			DateTime nonNullableDate = date ?? DateTime.MinValue;
			TimeSpan nonNullableTime = time ?? TimeSpan.Zero;

			PlayedOn = new DateTime(nonNullableDate.Year, nonNullableDate.Month, nonNullableDate.Day,
									nonNullableTime.Hours, nonNullableTime.Minutes, nonNullableTime.Seconds);
		}



		public Models.User.BoardGame SelectedBoardGame 
		{ 
			get => GetValue<Models.User.BoardGame>();
			set			
			{
				SetValue(value);

				// Only changed values are written, so selecting the same game again raises no id
				// or name change.
				if (!string.Equals(value?.Id, BoardGameId))
					BoardGameId = value?.Id;
				if (!string.Equals(value?.Name, BoardGameName))
					BoardGameName = value?.Name;
			}
		}

		public Models.User.Location SelectedLocation 
		{ 
			get => GetValue<Models.User.Location>();
			set
			{
				SetValue(value);

				if (!string.Equals(value?.Id, LocationId))
					LocationId = value?.Id;
				if (!string.Equals(value?.Name, LocationName))
					LocationName = value?.Name;
			}
		}

		public ObservableCollection<PlaySessionPlayerForEdit> PlaySessionPlayers { get => GetValue<ObservableCollection<PlaySessionPlayerForEdit>>(); set => SetValue(value); }
	
	
		public PlaySessionForEdit() : base()
		{ }
	}
}
