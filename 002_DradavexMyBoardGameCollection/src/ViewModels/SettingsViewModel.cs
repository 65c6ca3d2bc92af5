/*
 * Backs the settings screen: it loads the stored preferences into bindable properties, lets the
 * user change them through action sheets, and writes back only the values that differ from those
 * loaded when the page is left or the UI language changes. Changing the expansion options also
 * publishes invalidation events so other views refresh their counts or lists. It also runs login
 * and logout, backup to a user-named file, restore from a picked file followed by a cloud sync,
 * and re-running the database upgrade.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.CloudService.Auth;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Helpers;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshots of the stored settings, taken in InitializeViewModel, which SaveSettings
        /// compares against so that unchanged values are not written and change events are not
        /// raised. They are never refreshed after a save, so a later SaveSettings writes again any
        /// value that still differs from the snapshot.
        /// </summary>
        private Language _defaultLanguageOriginal;
        private string _defaultCurrencyOriginal;
        private string _defaultTranslationLanguageOriginal;
        private bool _defaultSendAnalyticsOriginal;
        private bool _defaultSendCrashlyticsOriginal;
        private bool _ignoreExpansionsForTotalCount;
        private bool _indentExpansions;

        public DataRepository DataRepository { get; }

        /// <summary>
        /// True while a restore and its follow-up sync run. Restore resets it in a finally block,
        /// so it clears even when the restore throws.
        /// </summary>
        public bool IsLoading
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public string DefaultCurrency
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public string DefaultTranslationLanguage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public Language DefaultLanguage
        {
            get { return GetValue<Language>(); }
            set { SetValue(value); }
        }
        public bool IgnoreExpansionsForTotalCount
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public bool IndentExpansions
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public bool SendAnalytics
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public bool SendCrashlytics
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string AuthenticatedAsUserEmail
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ICommand OnRemoveUpgradedDatabaseCommand => GetCommand(async () => await ReUpgradedDatabaseCommand());
        public ICommand OnLoginCommand => GetCommand(async () => await Login());
        public ICommand OnLogoutCommand => GetCommand(async () => await Logout());
        public ICommand OnProfileCommand => GetCommand(async () => await Profile());
        public ICommand SelectLanguageCommand => GetCommand(SelectLanguage);
        public ICommand SelectTranslationLanguageCommand => GetCommand(SelectTranslationLanguage);
        public ICommand SelectCurrencyCommand => GetCommand(SelectCurrency);
        public ICommand SelectIgnoreExpansionsForTotalCountCommand => GetCommand(SelectIgnoreExpansionsForTotalCount);
        public ICommand SelectIndentExpansionsCommand => GetCommand(SelectIndentExpansions);
        public ICommand BackupCommand => GetCommand(async () => await Backup());
        public ICommand RestoreCommand => GetCommand(async () => await Restore());
        public ICommand SelectCrashlyticsCommand => GetCommand(SelectCrashlytics);
        public ICommand SelectAnalyticsCommand => GetCommand(SelectAnalytics);
        public ICommand HelpTranslatingCommand => GetCommand(() =>
        {
            Helper.OpenBrowser("https://translations.example/").ConfigureAwait(false);
        });

        /// <summary>
        /// Any non-empty string returned by the migration helper is treated as an error message and
        /// shown to the user. Only an empty or null result lets the method end the running process.
        /// </summary>
        private async Task ReUpgradedDatabaseCommand()
        {
            try
            {
                var result = await MigrationHelper.ReUpgradedDatabase(DataRepository);
                if (!string.IsNullOrEmpty(result))
                {
                    ShowError(result);
                    return;
                }

                Process.GetCurrentProcess().Kill();
            }
            catch (Exception e)
            {
                ShowError(e.Message);
            }
        }

        public SettingsViewModel(INavigationService navigationService, IUserDialogs userDialogs, IEventAggregator eventAggregator, DataRepository dataRepository, ICloudService cloudService) : base(navigationService, eventAggregator, userDialogs)
        {
            DataRepository = dataRepository;
            IsLoading = false;
        }

        protected override async void InitializeViewModel()
        {
            // Each property and its snapshot get the same value here. The UI language is resolved
            // first because the translation-language and currency fallbacks both derive from its
            // two-letter code.
            DefaultLanguage = _defaultLanguageOriginal = Language.GetLanguageByCode(AppSettings.DefaultLanguageCode);
            // The snapshot keeps the stored casing while the property is upper-cased. For example,
            // a stored "en" shows as "EN", and because "en" differs from "EN", SaveSettings later
            // writes "EN" back even if the user changed nothing.
            DefaultTranslationLanguage = (_defaultTranslationLanguageOriginal = AppSettings.DefaultTranslationLanguage ?? DefaultLanguage.TwoLetterCode)?.ToUpperInvariant();
            DefaultCurrency = _defaultCurrencyOriginal = AppSettings.DefaultCurrency ?? CurrencyHelper.Instance.GetCurrencyForLanguageTwoLetterCode(DefaultLanguage.TwoLetterCode);
            IgnoreExpansionsForTotalCount = _ignoreExpansionsForTotalCount = AppSettings.IgnoreExpansionsForTotalCount;
            IndentExpansions = _indentExpansions = AppSettings.IndentExpansions;
            SendAnalytics = _defaultSendAnalyticsOriginal = AppSettings.SendAnalytics;
            SendCrashlytics = _defaultSendCrashlyticsOriginal = AppSettings.SendCrashlytics;
            // Awaited after all settings are set, so the page already shows the settings while the
            // user context loads. A null context leaves the email empty.
            var context = await App.GetUserContext();
            AuthenticatedAsUserEmail = context?.Email;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            SaveSettings();
        }

        private void SaveSettings()
        {
            // Each setting is written only when it differs from its snapshot. The
            // ignore-expansions and indent-expansions changes also publish count and list
            // invalidation events, which other view models can use to refresh.
            if (_defaultCurrencyOriginal != DefaultCurrency)
            {
                AppSettings.DefaultCurrency = DefaultCurrency;
            }
            if (_defaultTranslationLanguageOriginal != DefaultTranslationLanguage)
            {
                AppSettings.DefaultTranslationLanguage = DefaultTranslationLanguage;
            }
            // The snapshot may be null, which makes the comparison differ and forces a write.
            // DefaultLanguage itself is dereferenced directly.
            if (_defaultLanguageOriginal?.Code != DefaultLanguage.Code)
            {
                AppSettings.DefaultLanguageCode = DefaultLanguage.Code;
            }
            if (_ignoreExpansionsForTotalCount != IgnoreExpansionsForTotalCount)
            {
                AppSettings.IgnoreExpansionsForTotalCount = IgnoreExpansionsForTotalCount;
                PublishEvent<BoardGameCountInvalidatedEvent>();
            }
            if (_indentExpansions != IndentExpansions)
            {
                AppSettings.IndentExpansions = IndentExpansions;
                PublishEvent<BoardGameListInvalidatedEvent>();
            }
            if (_defaultSendAnalyticsOriginal != SendAnalytics)
            {
                AppSettings.SendAnalytics = SendAnalytics;
            }
            if (_defaultSendCrashlyticsOriginal != SendCrashlytics)
            {
                AppSettings.SendCrashlytics = SendCrashlytics;
            }
        }

        private void SelectLanguage()
        {
            var config = new ActionSheetConfig();
            // Each option's callback captures its own language. Picking one reloads the resources
            // and saves at once, then navigates with an absolute URI, which in Prism resets the
            // navigation stack to the main page so it is rebuilt in the new language.
            Language.UiLanguages.ForEach(language => config.Options.AddOption(language.Text, () =>
            {
                DefaultLanguage = language;
                Helper.LoadResourceLanguage();
                SaveSettings();
                NavigationService.NavigateAsync("/NavigationPage/MainPage").ConfigureAwait(false);
            }));
            UserDialogs.ActionSheet(config);
        }

        private void SelectTranslationLanguage()
        {
            var config = new ActionSheetConfig();
            // Unlike the UI language, these choices only set the property. They are persisted
            // later by SaveSettings when the page is navigated away from.
            CurrencyHelper.Instance.GetLanguageTwoLetterCodes().ForEach(language => config.Options.AddOption(language, () =>
            {
                DefaultTranslationLanguage = language;
            }));
            UserDialogs.ActionSheet(config);
        }

        private void SelectCurrency()
        {
            var config = new ActionSheetConfig();
            CurrencyHelper.Instance.GetCurrencies().ForEach(currency => config.Options.AddOption(currency, () =>
            {
                DefaultCurrency = currency;
            }));
            UserDialogs.ActionSheet(config);
        }

        /// <summary>
        /// This and the other yes/no sheets below only set the bound property. Any event publishing
        /// and storage happen in SaveSettings.
        /// </summary>
        private void SelectIgnoreExpansionsForTotalCount()
        {
            Analytics.TrackEvent(nameof(SelectIgnoreExpansionsForTotalCount));
            var config = new ActionSheetConfig();
            config.Options.AddOption(AppResources.Yes, () =>
            {
                IgnoreExpansionsForTotalCount = true;
            });
            config.Options.AddOption(AppResources.No, () =>
            {
                IgnoreExpansionsForTotalCount = false;
            });
            UserDialogs.ActionSheet(config);
        }

        private void SelectIndentExpansions()
        {
            Analytics.TrackEvent(nameof(SelectIndentExpansions));
            var config = new ActionSheetConfig();
            config.Options.AddOption(AppResources.Yes, () =>
            {
                IndentExpansions = true;
            });
            config.Options.AddOption(AppResources.No, () =>
            {
                IndentExpansions = false;
            });
            UserDialogs.ActionSheet(config);
        }

        private async Task Login()
        {
            // Checked before the login flow, so that local board games that existed before this
            // login are backed up before the cloud data is reinitialized.
            var hasAny = await DataRepository.HasAsync<Models.User.BoardGame>();
            var userContext = await AuthHelper.GetUserContextForNewLoginAsync();
            // A null context means no login took place, and the method skips straight to the
            // navigation at the end.
            if (userContext != null)
            {
                App.SetUserContext(userContext);
                AuthenticatedAsUserEmail = userContext.Email;
                var progressDialog = UserDialogs.Loading(AppResources.ConnectingWithCloudAndDownloadingData);
                try
                {
                    if (hasAny)
                    {
                        var filepath = await BackupRestoreHelper.Backup(DataRepository);
                        ShowToast($"{AppResources.Backup} @ {filepath}");
                    }
                    Analytics.TrackEvent("Login", new Dictionary<string, string> {
                        {"UserId", userContext?.UserId },
                        {"Email", userContext?.Email },
                    });
                    // The sync runs as ReinitializeWithUpload. The loading dialog is hidden in the
                    // completion callback, marshalled to the main thread. If anything in the try
                    // block throws, the dialog is hidden there instead and the exception is
                    // rethrown to the command.
                    await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.ReinitializeWithUpload, (bool success) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            progressDialog.Hide();
                        });
                    }, false);
                }
                catch
                {
                    progressDialog.Hide();
                    throw;
                }
            }
            // Runs whether or not the login succeeded. It navigates relative to the current page
            // to the settings page.
            await NavigationService.NavigateAsync("../" + Pages.Settings);
        }

        private async Task Logout()
        {
            if (!await UserDialogs.ConfirmAsync(new ConfirmConfig
            {
                OkText = AppResources.Yes,
                CancelText = AppResources.No,
                Message = AppResources.LogoutConfirmation,
            }))
            {
                return;
            }

            // The stored user context is cleared only when the auth helper reports a successful
            // logout. Navigation to settings happens in either case.
            if (await AuthHelper.Logout())
            {
                App.SetUserContext(null);
            }
            await NavigationService.NavigateAsync("../" + Pages.Settings);
        }

        private async Task Profile()
        {
            // Only an explicit false returns early. A null context makes the expression null,
            // which is not equal to false, so the profile popup still opens.
            if ((await App.GetUserContext())?.IsLoggedIn() == false)
            {
                return;
            }
            await NavigationService.NavigateAsync(Popup.UserProfile);
        }

        private async Task Backup()
        {
            // The storage-write permission is checked first. If it is refused, or the name prompt
            // is cancelled, the method ends before any dialog or file work starts.
            if (!await this.CheckPermissionAsync<Permissions.StorageWrite>())
            {
                return;
            }

            var namePrompt = await UserDialogs.PromptAsync(new PromptConfig
            {
                Title = AppResources.Backup,
                Text = BackupRestoreHelper.GenerateBackupFilename(),
            });
            if (!namePrompt.Ok)
            {
                return;
            }
            var progressDialog = UserDialogs.Progress(new ProgressDialogConfig
            {
                Title = AppResources.Backup,
            });
            // The backup runs as a long-running task with a progress dialog. Exceptions are
            // tracked, shown as a toast and logged rather than propagated. The finally block hides
            // the dialog on every path, including the early return on UWP.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var filepath = await BackupRestoreHelper.Backup(DataRepository, namePrompt?.Value);
                    // On UWP the backup folder is opened on the main thread instead of sharing the
                    // file. Other platforms hand the file path to the share helper.
                    if (Device.RuntimePlatform == Device.UWP)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<IPlatformSpecific>().OpenBackupFolder();
                        });
                        return;
                    }

                    Helper.ShareFile(AppResources.Backup, filepath);
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                    ShowToast("Backup Failed: " + e.Message);
                    Helper.LogDebug(e);
                }
                finally
                {
                    progressDialog?.Hide();
                }
            }, TaskCreationOptions.LongRunning);
        }

        private async Task Restore()
        {
            if (!await this.CheckPermissionAsync<Permissions.StorageWrite>())
            {
                return;
            }

            // A cancelled picker or a result without a file name ends the method before IsLoading
            // is set.
            var fileResult = await FilePicker.PickAsync(new PickOptions());
            if (fileResult == null || string.IsNullOrEmpty(fileResult.FileName))
            {
                return;
            }

            IsLoading = true;
            try
            {
                // A true result publishes a database refresh event and then runs a normal cloud
                // sync before reporting success. A false result and a thrown exception both show
                // the same failure toast, and only the exception is tracked and logged.
                if (await BackupRestoreHelper.RestoreFromStream(DataRepository, EventAggregator, await fileResult.OpenReadAsync(), fileResult.FileName))
                {
                    EventAggregator.GetEvent<Events.DatabaseRefreshEvent>().Publish();
                    await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Normal, null, false);
                    ShowToast(AppResources.RestoreDone, 1);
                }
                else
                {
                    ShowToast("Restore Failed", 2);
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Helper.LogDebug(e);
                ShowToast("Restore Failed", 2);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void SelectCrashlytics()
        {
            var config = new ActionSheetConfig();
            config.Options.AddOption(AppResources.Yes, () =>
            {
                SendCrashlytics = true;
            });
            config.Options.AddOption(AppResources.No, () =>
            {
                SendCrashlytics = false;
            });
            UserDialogs.ActionSheet(config);
        }

        private void SelectAnalytics()
        {
            var config = new ActionSheetConfig();
            config.Options.AddOption(AppResources.Yes, () =>
            {
                SendAnalytics = true;
            });
            config.Options.AddOption(AppResources.No, () =>
            {
                SendAnalytics = false;
            });
            UserDialogs.ActionSheet(config);
        }
    }
}
