/*
 * Synchronises the local SQLite database with the app's cloud sync endpoint through Dotmim.Sync
 * and tells the rest of the app what changed. Sync is the entry point: it checks that a signed-in
 * user, an internet connection and the throttle window allow a run, then does the work on a new
 * thread that builds a SQLite provider, an authorised web orchestrator and a SyncAgent. Static
 * fields shared by every call hold the last start time and an in-progress flag. If the server
 * answers "Unauthorized", RefreshAccessToken renews the login and calls Sync again. After a
 * successful run, change events are published through the Prism event aggregator.
 */
using Dotmim.Sync;
using Dotmim.Sync.Enumerations;
using Dotmim.Sync.Serialization;
using Dotmim.Sync.Sqlite;
using Dotmim.Sync.Web.Client;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.Auth;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.CloudService.CloudSync
{
    public static class CloudSyncManager
    {
        #region Fields
        const int SYNC_WAIT_MINUTES = 240; // Wait 4 hours between normal syncs
        const int BATCH_SIZE = 1500;
        /// <summary>
        /// Built again on each access by the helper rather than stored once.
        /// </summary>
        static string SYNC_URL => Dradavex.MyBoardGameCollection.CloudService.CleverGamer.CleverGamerHelper.BuildMbgcUrl("api/sync");

        /// <summary>
        /// Starting at MinValue means the first Normal sync after launch is never held back by the
        /// wait window.
        /// </summary>
        static DateTime _lastSync = DateTime.MinValue;
        /// <summary>
        /// Guards against overlapping runs; it is set before the worker thread starts and cleared
        /// when that thread finishes or fails.
        /// </summary>
        static bool _isSyncing = false;
        static Thread _syncThread = null;
        #endregion
        #region Methods: IsSyncEnabled
        /// <summary>
        /// Returns true only when a user context exists and has a non-empty UserId. On UWP a failed
        /// check also switches the UWP sync setting off, so later calls stop at the first check
        /// until something turns it back on.
        /// </summary>
        public static async Task<bool> IsSyncEnabled()
        {
            if (Device.RuntimePlatform == Device.UWP && !AppSettings.IsSyncEnabledForUWP)
            {
                // Disable SYNC -- FOR TESTING!
                return false;
            }

            AuthContext userContext = await App.GetUserContext();

            if (userContext == null)
            {
                if (Device.RuntimePlatform == Device.UWP)
                {
                    AppSettings.IsSyncEnabledForUWP = false;
                }

                return false;
            }

            if (String.IsNullOrEmpty(userContext.UserId))
            {
                if (Device.RuntimePlatform == Device.UWP)
                {
                    AppSettings.IsSyncEnabledForUWP = false;
                }

                return false;
            }

            return true;
        }
        #endregion

        #region Methods: Sync
        public static async Task Sync(IEventAggregator eventAggregator, SyncType syncType = SyncType.Normal, Action<Boolean> onDone = null, Boolean forceSync = false)
        {
            // Returns without calling onDone, so callers get no callback while another run is
            // active.
            if (_isSyncing)
            {
                return;
            }

            if (Device.RuntimePlatform == Device.UWP && !AppSettings.IsSyncEnabledForUWP)
            {
                // Disable SYNC -- FOR TESTING!
                return;
            }

            if (!await IsSyncEnabled())
            {
                onDone?.Invoke(false);
                Helper.LogDebug("Sync is disabled");

                return;
            }

            if (!Helper.HasInternet())
            {
                onDone?.Invoke(false);
                Helper.LogDebug("No internet");

                return;
            }

            // A Normal sync is skipped inside the wait window unless forced. Example: last start
            // at 10:00, so 10:00 plus 240 minutes is 14:00; a call at 13:00 is skipped and one at
            // 14:01 proceeds. Other sync types always pass this check.
            if (syncType == SyncType.Normal && !forceSync && _lastSync.AddMinutes(SYNC_WAIT_MINUTES) > DateTime.Now)
            {
                onDone?.Invoke(false);
                Helper.LogDebug("Sync was normal, but only sync'd recently");

                return;
            }

            if (_isSyncing)
            {
                Helper.LogDebug("Already syncing");
                return;
            }

            // The time is taken when the run starts, not when it succeeds, so a failed attempt
            // also starts a new four-hour wait.
            _lastSync = DateTime.Now;
            _isSyncing = true;

            Helper.LogDebug("--==  --==  --==  --==  ");
            Helper.LogDebug("--==  --==  --==  --==  ");
            Helper.LogDebug("--==>> Sync START. (" + DateTime.Now.ToString("HH:mm:ss.fff") + ")");
            Helper.LogDebug("--==  --==  --==  --==  ");
            Helper.LogDebug("--==  --==  --==  --==  ");

            // Sync returns as soon as the thread is started, so awaiting Sync does not wait for
            // the transfer; the outcome is reported only through onDone.
            _syncThread = new Thread(async () =>
            {
                AuthContext ac = await App.GetUserContext();
                Analytics.TrackEvent("Sync", new Dictionary<string, string>
                {
                    { "SyncType", syncType.ToString() },
                    { "UserId", ac?.UserId },
                    { "Email", ac?.Email }
                });

                // A new repository is created for each run and is given the same event aggregator.
                DataRepository r = new DataRepository(eventAggregator);

                try
                {
                    // The database file has to exist before the SQLite provider below opens
                    // DatabaseLocation.
                    await r.EnsureDatabaseExists();

                    CoreProvider clientProvider = CreateClientProvider();
                    WebClientOrchestrator webClientOrchestrator = await CreateClientOrchestrator();
                    SyncAgent syncAgent = new SyncAgent(clientProvider, webClientOrchestrator, CreateOptions(), CreateSetup());

                    if (syncType == SyncType.ReinitializeWithUpload)
                    {
                        // The local user data is purged only when there are neither board games
                        // nor play sessions locally, so any existing games or sessions are kept
                        // for upload.
                        if (!(await r.HasAsync<BoardGame>()) && !(await r.HasAsync<PlaySession>()))
                        {
                            await r.PurgeUserDataAsync();
                        }
                    }

                    // The library is always called with SyncType.Normal; the reinitialise
                    // behaviour comes from the purge before this call and the cleanup and second
                    // pass after it.
                    SyncResult syncResults = await syncAgent.SynchronizeAsync(SyncType.Normal, CreateProgressTracker());
                    Helper.LogDebug("--==>> Sync SUCCESS (" + DateTime.Now.ToString("HH:mm:ss.fff") + "): " + syncResults);

                    if (syncType == SyncType.ReinitializeWithUpload)
                    {
                        // Duplicates can appear once server rows are merged with local ones, so
                        // collections and languages are deduplicated and given unique names before
                        // anything else is uploaded.
                        await r.RemoveUnusedDuplicateCollections(true);
                        await r.RemoveUnusedDuplicateLanguages(true);
                        await r.EnsureUniqueCollectionNamesAsync(true);
                        await r.EnsureUniqueLanguageNamesAsync(true);
                        // Rows written locally without change tracking are marked as tracked so
                        // that the next synchronisation uploads them.
                        await syncAgent.LocalOrchestrator.UpdateUntrackedRowsAsync();
                        await syncAgent.SynchronizeAsync(SyncType.Normal);
                    }

                    NotifySystemAboutChanges(eventAggregator, syncType, syncResults);

                    onDone?.Invoke(true);
                    syncAgent = null;
                    syncResults = null;
                }
                catch (Exception ex)
                {
                    // Cleared before the retry so the nested Sync call is not turned away by the
                    // in-progress guard.
                    _isSyncing = false;

                    // The exception message is compared case-insensitively; only this exact text
                    // leads to a token refresh, and any other error is reported and ends the run.
                    if ("Unauthorized".Equals(ex.Message, StringComparison.CurrentCultureIgnoreCase))
                    {
                        await RefreshAccessToken(eventAggregator, syncType, onDone);
                    }
                    else
                    {
                        Crashes.TrackError(ex);

                        onDone?.Invoke(false);
                        Helper.LogDebug("--==>> Sync FAILED (" + DateTime.Now.ToString("HH:mm:ss.fff") + "): " + ex);
                    }
                }
                finally
                {
                    Helper.LogDebug("--==>> Sync ended (" + DateTime.Now.ToString("HH:mm:ss.fff") + ").");
                    _isSyncing = false;
                }
            });

            _syncThread.Start();
        }
        #endregion
        #region Methods: CleanupData
        private static bool HasData(BackupData backupData)
        {
            if (backupData.Boardgames.Any())
            {
                return true;
            }

            if (backupData.PlaySessions.Any())
            {
                return true;
            }

            return false;
        }

        private static void CleanupData(BackupData newData, BackupData oldData)
        {
            Helper.LogDebug("--==>> Sync CleanUp START. (" + DateTime.Now.ToString("HH:mm:ss.fff") + ") - NewData: " + newData.ToString() + " - OldData: " + oldData.ToString());
            CleanupOldData(oldData.Boardgames, newData.Boardgames);
            CleanupOldData(oldData.BoardgameLinks, newData.BoardgameLinks);
            CleanupOldData(oldData.Collections, newData.Collections);
            CleanupOldData(oldData.Languages, newData.Languages);
            CleanupOldData(oldData.Locations, newData.Locations);
            CleanupOldData(oldData.Medias, newData.Medias);
            CleanupOldData(oldData.Persons, newData.Persons);
            CleanupOldData(oldData.PlaySessionPlayers, newData.PlaySessionPlayers);
            CleanupOldData(oldData.PlaySessions, newData.PlaySessions);
            CleanupOldData(oldData.Tags, newData.Tags);

            Helper.LogDebug("--==>> Sync CleanUp END. (" + DateTime.Now.ToString("HH:mm:ss.fff") + ") - NewData: " + newData.ToString() + " - OldData: " + oldData.ToString());
        }

        private static void CleanupOldData<T>(List<T> oldItems, List<T> newItems) where T : UserEntity
        {
            HashSet<String> hash = Helper.GetAsHashSet<T, String>(newItems, x => x.Id);

            oldItems.RemoveAll(oldItem => hash.Contains(oldItem.Id));
        }
        #endregion
        #region Methods: Sync_Helpers
        /// <summary>
        /// First tries to renew the existing login without a prompt. If IsSyncEnabled still fails,
        /// it asks for a new login. A usable context then reruns Sync with forceSync set, because
        /// _lastSync was already set when the failed run started and would otherwise block a Normal
        /// retry.
        /// </summary>
        private static async Task RefreshAccessToken(IEventAggregator eventAggregator, SyncType syncType, Action<Boolean> onDone)
        {
            Helper.LogDebug("--==>> Sync REFRESHING AccessToken");
            AuthContext authContext = await AuthHelper.GetUserContextForExistingLoginAsync();

            App.SetUserContext(authContext);

            if (!await IsSyncEnabled())
            {
                Helper.LogDebug("--==>> Sync REFRESHING AccessToken FAILED. Redirecting user to a NEW LOGIN");
                authContext = await AuthHelper.GetUserContextForNewLoginAsync();

                App.SetUserContext(authContext);
            }
            else
            {
                Helper.LogDebug("--==>> Sync AccessToken REFRESHED");
            }

            if (await IsSyncEnabled())
            {
                await CloudSyncManager.Sync(eventAggregator, syncType, onDone, true);
            }
            else
            {
                Helper.LogDebug("--==>> Sync Refreshing & New Login FAILED");
                onDone?.Invoke(false);
            }
        }

        private static CoreProvider CreateClientProvider()
        {
            // The client side of the sync works directly on the app's own SQLite file.
            return new SqliteSyncProvider(DataRepository.DatabaseLocation);
        }

        private static async Task<WebClientOrchestrator> CreateClientOrchestrator()
        {
            AuthContext userContext = await App.GetUserContext();
            // Responses are GZip-decompressed automatically, and the twenty-minute timeout leaves
            // room for large batched transfers.
            HttpMessageHandler httpMessageHandler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip
            };
            HttpClient httpClient = new HttpClient(httpMessageHandler)
            {
                Timeout = new TimeSpan(0, 20, 0)
            };
            WebClientOrchestrator orchestrator = new WebClientOrchestrator(SYNC_URL, null, httpClient);

            // Relies on a user context with an authentication result; Sync only starts after
            // IsSyncEnabled has confirmed a context with a user id.
            orchestrator.AddCustomHeader("Authorization", userContext.AuthenticationResult.CreateAuthorizationHeader());

            return orchestrator;
        }

        private static SyncOptions CreateOptions()
        {
            SyncOptions o = new SyncOptions();

            o.BatchSize = BATCH_SIZE;
            // Verbose errors carry more detail from the server into the exception that the catch
            // block in Sync logs or matches.
            o.UseVerboseErrors = true;

            return o;
        }

        private static SyncSetup CreateSetup()
        {
            // No tables or filters are configured on the client here.
            return new SyncSetup();
        }

        private static IProgress<ProgressArgs> CreateProgressTracker()
        {
            // Progress reports from each stage go straight to the debug log as the stage name and
            // its message.
            return new SynchronousProgress<ProgressArgs>(s =>
            {
                Helper.LogDebug($"{s.Context.SyncStage}:\t{s.Message}");
            });
        }

        private static void NotifySystemAboutChanges(IEventAggregator eventAggregator, SyncType syncType, SyncResult syncResults)
        {
            // Only tables that appear in the server-side changes produce events, and each matching
            // entry publishes its own event; other table names are ignored.
            foreach (TableChangesSelected tableChanges in syncResults.ServerChangesSelected.TableChangesSelected)
            {
                if ("_bg_BoardGame".Equals(tableChanges.TableName))
                {
                    eventAggregator?.GetEvent<SyncBoardGameChangesEvent>().Publish();
                }

                if ("_bg_Collection".Equals(tableChanges.TableName))
                {
                    eventAggregator?.GetEvent<SyncCollectionChangesEvent>().Publish();
                }

                if ("_bg_PlaySession".Equals(tableChanges.TableName))
                {
                    eventAggregator?.GetEvent<SyncPlaySessionChangesEvent>().Publish();
                }
            }

            // Reinitialising sync types can change far more than these three tables, so they also
            // ask listeners for a full database refresh.
            if (syncType != SyncType.Normal)
            {
                eventAggregator?.GetEvent<DatabaseRefreshEvent>().Publish();
            }
        }
        #endregion
    }
}
