/*
 * Prepares the data store when the main page is shown: it makes sure the current database exists,
 * moves content out of an older v1 repository when a migration is needed, and then starts a cloud
 * sync. The upgrade dialog is only shown when a migration is pending and the old database is not
 * empty.
 */
using Prism.Commands;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data.v1;
using Dradavex.MyBoardGameCollection.Helpers;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using System.Threading.Tasks;
using System.Diagnostics;
using Prism.Events;
using Data = Dradavex.MyBoardGameCollection.Data;
using Acr.UserDialogs;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        private Data.DataRepository DataRepository { get; }

        public MainViewModel(INavigationService navigationService, Data.DataRepository dataRepository, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, eventAggregator, userDialogs)
        {
            DataRepository = dataRepository;
        }

        #region " Page event handlers "
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Update database if needed
             UpdateDatabase().ConfigureAwait(false);
        }
        #endregion

        #region " Methods "
        private async Task UpdateDatabase()
        {
            var stopwatch = Stopwatch.StartNew();

            Helper.LogDebug("==>> ==>> MainViewModel.UpdateDatabase");
            // Runs first so the target repository exists before the migration is given it.
            await DataRepository.EnsureDatabaseExists();

            if (MigrationHelper.NeedsMigrate()) // Check for v1 migrations
            {
                var oldRepository = new Repository();
                // An empty v1 database skips the migration and its dialog entirely.
                if (!await MigrationHelper.HasEmptyDatabase(oldRepository))   // Check if v1 database has contents
                {
                    // Upgrade with dialog
                    var dialog = UserDialogs.Loading("Upgrading ...", null, null);
                    try
                    {
                        var errorResult = await MigrationHelper.EnsureMigratedToEFCoreDatabaseAsync(oldRepository, DataRepository);
                        // A non-empty string is treated as an error message and shown to the user,
                        // but the method still goes on to the sync below.
                        if (!string.IsNullOrEmpty(errorResult))
                        {
                            ShowError(errorResult);
                        }

                        // Holds the dialog on screen for a further 500 ms after the migration
                        // finishes, before the finally block hides it.
                        await Task.Delay(500);
                    }
                    finally
                    {
                        // In the finally block, so the loading dialog is hidden even when the
                        // migration throws.
                        dialog.Hide();
                    }
                }
            }

            // Sync
            await CloudSyncManager.Sync(EventAggregator).ConfigureAwait(false);

            // Logs the total time from the database check to the end of the sync, in milliseconds.
            Helper.LogDebug($"{nameof(MainViewModel)}.{nameof(UpdateDatabase)} took {stopwatch.ElapsedMilliseconds}ms.");
        }
        #endregion
    }
}
