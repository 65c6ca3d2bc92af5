/*
 * Shows the user's online profile in a popup and lets them rename it, share its link and erase all
 * online data. LoadProfileData fetches the profile through CleverGamerHelper into _profile, which
 * HasUsernameChanged uses as the reference for the edited Username. SaveUsername updates _profile
 * on success so that flag clears. ClearAllOnlineData deletes the data, reinitializes cloud sync
 * and then reloads the profile.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class UserProfilePopupViewModel : Base.ViewModelBase
	{
		/// <summary>
		/// The last profile loaded or saved; it is null until a load returns one.
		/// </summary>
		private UserProfile _profile;


		private DataRepository DataRepository { get; }

		public string Username { get => GetValue<string>(); set { SetValue(value); RaisePropertyChanged(nameof(HasUsernameChanged)); } }

		/// <summary>
		/// True whenever the edited name differs from the stored one, including any non-null name
		/// while no profile is loaded.
		/// </summary>
		public bool HasUsernameChanged { get => string.Equals(Username, _profile?.Username) == false; }

		public string CollectionsAsString { get => GetValue<string>(); set => SetValue(value); }

		public bool IsLoading { get => GetValue<bool>(); set => SetValue(value); }
		

		public ICommand OnSaveUsername => GetCommand(async () => await SaveUsername());

		public ICommand OnShare => GetCommand(async () => await Share());

		public ICommand OnClearAllOnlineData => GetCommand(async () => await ClearAllOnlineData());

		public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());


		public UserProfilePopupViewModel(INavigationService navigationService, IEventAggregator eventAggregator, IUserDialogs userDialogs, DataRepository dataRepository) :
			base(navigationService, eventAggregator, userDialogs)
		{
			DataRepository = dataRepository;
			IsLoading = false;
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			// Started without awaiting, so navigation returns at once and IsLoading drives the
			// view while the fetch runs.
			LoadProfileData().ConfigureAwait(false);
		}

		private async System.Threading.Tasks.Task LoadProfileData()
		{
			IsLoading = true;

			try
			{
				_profile = await CleverGamerHelper.GetProfile();

				Username = _profile?.Username;

				// Each collection is shown as its name and count, joined with HTML line breaks. A
				// missing or empty list shows a dash.
				if (_profile?.Collections?.Count > 0)
					CollectionsAsString = string.Join("<br />", _profile.Collections.Select(x => $"{x.CollectionName} ({x.BoardGameCount})"));
				else
					CollectionsAsString = "-";
			}
			catch (Exception ex)
			{
				// Failures are tracked and logged but not shown to the user. Username and the
				// collections text keep their previous values.
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				Helper.LogDebug(ex);
			}
			finally
			{
				IsLoading = false;
			}
		}

		private async System.Threading.Tasks.Task SaveUsername()
		{
			SaveUsername result = await CleverGamerHelper.SaveUsername(Username);

			if (result.Success)
			{
				// Creates a profile when none was loaded, so HasUsernameChanged has a name to
				// compare against after the save.
				if (_profile == null)
					_profile = new UserProfile() { Username = Username };
				_profile.Username = Username;

				RaisePropertyChanged(nameof(HasUsernameChanged));
			}
			else
			{
				ShowError(result.ErrorMessage);
			}
		}

		private async System.Threading.Tasks.Task ClearAllOnlineData()
		{
			var confirmResult = await UserDialogs.ConfirmAsync(new ConfirmConfig()
			{
				OkText = AppResources.Yes,
				CancelText = AppResources.No,
				Message = AppResources.RemoveAllOnlineDataConfirmation
			});

			if (confirmResult)
			{
				var dialogProgress = UserDialogs.Loading();
				dialogProgress.Show();

				await CleverGamerHelper.DeleteAllOnlineData();

				// Sync is reinitialized after the deletion. The loading dialog is hidden from the
				// sync callback on the main thread, not after this await.
				await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Reinitialize, (synced) =>
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						dialogProgress.Hide();
					});
				}, false);

				await LoadProfileData();
			}
		}

		private async System.Threading.Tasks.Task Share()
		{
			TrackEvent("BoardgameList.Share", new System.Collections.Generic.Dictionary<string, string>() { { "share-link", _profile?.ShareUrl ?? "[NO PROFILE URL]" } });

			if (_profile == null)
			{
				ShowError("No profile url found.");
				return;
			}
			// On UWP the share link opens in the browser; other platforms use the system share
			// sheet with the link placed in the text.
			if (Device.RuntimePlatform == Device.UWP)
			{
				await Helper.OpenBrowser(_profile.ShareUrl);
			}
			else
			{
				await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
				{
					Subject = "My Board Game Collection: " + AppResources.MyGames,
					Text = string.Format(AppResources.ShareMyUrlDescription, _profile.ShareUrl)
				});
			}
		}
	}
}
