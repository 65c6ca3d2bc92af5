// Stand-in for Dotmim.Sync (not served on NuGet): a small sync agent that runs local SQLite changes up to a web endpoint and applies the server's changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dotmim.Sync.Enumerations;
using Dotmim.Sync.Web.Client;

namespace Dotmim.Sync.Enumerations
{
    public enum SyncType
    {
        Normal,
        Reinitialize,
        ReinitializeWithUpload
    }

    public enum SyncStage
    {
        BeginSession,
        ChangesSelecting,
        ChangesApplying,
        EndSession
    }
}

namespace Dotmim.Sync.Serialization
{
    public interface ISerializerFactory
    {
    }
}

namespace Dotmim.Sync
{
    /// <summary>
    /// BatchSize here caps how many local rows go into one request, and 0 sends them all in one; in
    /// Dotmim.Sync, BatchSize is instead an approximate size in kilobytes for each batch file.
    /// </summary>
    public class SyncOptions
    {
        /// <summary>Most local changes sent in one request; 0 sends them all at once.</summary>
        public int BatchSize { get; set; }
        /// <summary>Puts the server's error text into the exception message.</summary>
        public bool UseVerboseErrors { get; set; }
    }

    /// <summary>Empty: the server names the tables to sync.</summary>
    public class SyncSetup
    {
    }

    public class TableChangesSelected
    {
        public string TableName { get; set; }
        public int Upserts { get; set; }
        public int Deletes { get; set; }
        public int TotalChanges => Upserts + Deletes;
    }

    public class DatabaseChangesSelected
    {
        public List<TableChangesSelected> TableChangesSelected { get; } = new List<TableChangesSelected>();
        public int TotalChangesSelected => TableChangesSelected.Sum(t => t.TotalChanges);
    }

    public class SyncResult
    {
        /// <summary>The server's changes applied on this client, per table.</summary>
        public DatabaseChangesSelected ServerChangesSelected { get; } = new DatabaseChangesSelected();
        public int TotalChangesUploaded { get; internal set; }
        public int TotalChangesDownloaded => ServerChangesSelected.TotalChangesSelected;

        public override string ToString() => $"Uploaded: {TotalChangesUploaded}. Downloaded: {TotalChangesDownloaded}";
    }

    public class SyncContext
    {
        public SyncStage SyncStage { get; internal set; }
    }

    public class ProgressArgs
    {
        internal ProgressArgs(SyncStage stage, string message)
        {
            Context = new SyncContext { SyncStage = stage };
            Message = message;
        }

        public SyncContext Context { get; }
        public string Message { get; }
    }

    public class SynchronousProgress<T> : IProgress<T>
    {
        readonly Action<T> _handler;

        public SynchronousProgress(Action<T> handler)
        {
            _handler = handler;
        }

        public void Report(T value) => _handler(value);
    }

    /// <summary>The client database: its change tracking, and applying what the server sends.</summary>
    public abstract class CoreProvider
    {
        internal abstract SyncRequest CreateRequest(int batchSize, bool reinitialize, out long lastSeq, out int selected);
        internal abstract List<TableChangesSelected> ApplyResponse(SyncResponse response, long lastSeq, bool reinitialize);
        internal abstract void MarkUntrackedRows();
    }

    public class LocalOrchestrator
    {
        internal LocalOrchestrator(CoreProvider provider)
        {
            Provider = provider;
        }

        internal CoreProvider Provider { get; }

        /// <summary>Marks rows that existed before change tracking began as changed, so the next sync uploads them.</summary>
        public Task UpdateUntrackedRowsAsync() => Task.Run(() => Provider.MarkUntrackedRows());
    }

    public class SyncAgent
    {
        readonly WebClientOrchestrator _remote;
        readonly SyncOptions _options;

        /// <summary>
        /// The setup argument is never read, so the tables come from the server's answer; in
        /// Dotmim.Sync a SyncSetup names the tables the sync covers.
        /// </summary>
        public SyncAgent(CoreProvider clientProvider, WebClientOrchestrator remoteOrchestrator, SyncOptions options, SyncSetup setup)
        {
            LocalOrchestrator = new LocalOrchestrator(clientProvider);
            _remote = remoteOrchestrator;
            _options = options ?? new SyncOptions();
        }

        public LocalOrchestrator LocalOrchestrator { get; }

        /// <summary>Normal: local changes up, server changes down. Reinitialize: local changes dropped, the synced tables
        /// replaced by the server's rows. ReinitializeWithUpload: local changes up first, then the same.</summary>
        public async Task<SyncResult> SynchronizeAsync(SyncType syncType, IProgress<ProgressArgs> progress = null)
        {
            var provider = LocalOrchestrator.Provider;
            var result = new SyncResult();
            progress?.Report(new ProgressArgs(SyncStage.BeginSession, syncType.ToString()));
            int selected = 0;
            do
            {
                bool reinitialize = syncType == SyncType.Reinitialize;
                var request = provider.CreateRequest(_options.BatchSize, reinitialize, out long lastSeq, out selected);
                int count = request.Changes.Sum(c => c.Rows.Count + c.Deleted.Count);
                result.TotalChangesUploaded += count;
                progress?.Report(new ProgressArgs(SyncStage.ChangesSelecting, $"{count} local changes to upload"));
                var response = await _remote.SendAsync(request, _options.UseVerboseErrors);
                Merge(result, provider.ApplyResponse(response, lastSeq, reinitialize), progress);
            }
            while (syncType != SyncType.Reinitialize && _options.BatchSize > 0 && selected == _options.BatchSize);

            if (syncType == SyncType.ReinitializeWithUpload)
            {
                var request = provider.CreateRequest(0, true, out long lastSeq, out selected);
                Merge(result, provider.ApplyResponse(await _remote.SendAsync(request, _options.UseVerboseErrors), lastSeq, true), progress);
            }
            progress?.Report(new ProgressArgs(SyncStage.EndSession, result.ToString()));
            return result;
        }

        static void Merge(SyncResult result, List<TableChangesSelected> applied, IProgress<ProgressArgs> progress)
        {
            foreach (var table in applied)
            {
                var total = result.ServerChangesSelected.TableChangesSelected.FirstOrDefault(t => t.TableName == table.TableName);
                if (total == null)
                {
                    result.ServerChangesSelected.TableChangesSelected.Add(table);
                }
                else
                {
                    total.Upserts += table.Upserts;
                    total.Deletes += table.Deletes;
                }
                progress?.Report(new ProgressArgs(SyncStage.ChangesApplying, $"{table.TableName}: {table.Upserts} upserts, {table.Deletes} deletes"));
            }
        }
    }
}
