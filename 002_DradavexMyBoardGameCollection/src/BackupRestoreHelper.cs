/*
 * Saves the repository's backup data as JSON in the platform application folder, zips it into a
 * one-entry archive when it can, and restores a repository from a zipped or plain JSON stream. The
 * async Backup reads the data from the repository and passes it to the synchronous overload. That
 * overload picks a timestamped name when none is given, writes the plain file, compresses it, and
 * deletes the plain copy only if compression succeeded. Restoring picks the format from the
 * filename extension, deserializes the data, calls Migrate on it and hands it to the repository.
 */
using Prism.Events;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Xamarin.Essentials;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace Dradavex.MyBoardGameCollection
{
    public class BackupRestoreHelper
    {
        #region Helper

        /// <summary>
        /// The async Backup calls this before writing, but the synchronous overload does not, so
        /// direct callers of that overload need the folder to exist already.
        /// </summary>
        public static void EnsureBackupLocationExists()
        {
            string path = GetBackupRestoreLocation();

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static string GenerateBackupFilename()
        {
            // Names use local time and are unique only per second, so two backups within the same
            // second share a name; Compress then replaces the earlier archive.
            return "backup_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss");
        }
        #endregion

        #region Backup

        /// <summary>Backup whole database to a specified filename.</summary>
        /// <param name="backupFilename">Name of the backup file.</param>
        /// <returns>
        ///   The backup file path.
        /// </returns>
        public static async Task<string> Backup(DataRepository dataRepository, string backupFilename = null)
        {
            var s = Stopwatch.StartNew();
            EnsureBackupLocationExists();

            // The repository read is awaited first, and all file work then runs synchronously
            // inside the other overload.
            var backupPath = Backup(await dataRepository.GetBackupDataAsync(), backupFilename);

            Helper.LogDebug($"Backup took: {s.ElapsedMilliseconds} ms. Saved to {backupPath}");

            return backupPath;
        }

        /// <summary>
        /// Writes JSON to ".mbgc" and zips it to ".cmbgc"; the plain file is deleted and the
        /// compressed path returned only when compression worked.
        /// </summary>
        public static string Backup(BackupData data, string backupFilename = null)
        {
            // Callers pass a bare name because the extensions are appended below.
            if (String.IsNullOrEmpty(backupFilename))
            {
                backupFilename = GenerateBackupFilename();
            }

            var fileName = backupFilename + ".mbgc";
            var path = Path.Combine(GetBackupRestoreLocation(), fileName);
            var compressedFileName = backupFilename + ".cmbgc";
            var compressedPath = Path.Combine(GetBackupRestoreLocation(), compressedFileName);
            using (var file = File.CreateText(path))
            {
                // Null and default-valued members are left out of the file, so on restore those
                // members keep whatever the BackupData type initializes them to.
                var serializer = new JsonSerializer
                {
                    DefaultValueHandling = DefaultValueHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore
                };
                serializer.Serialize(file, data);
            }

            // The using block above has already closed the JSON file, so the archive reads a
            // complete file.
            bool ok = CompressionHelper.Compress(new[] { path }, compressedPath);
            if (ok)
            {
                File.Delete(path);
            }

            // If compression fails, the plain .mbgc file is kept and its path returned, so the
            // caller still gets a usable backup.
            return ok ? compressedPath : path;
        }

        public static async Task<bool> RestoreFromStream(
            DataRepository dataRepository,
            IEventAggregator eventAggregator,
            Stream zipStream,
            string filename)
        {
            Helper.LogDebug("A");

            BackupData backupData = null;
            // The extension check is case-sensitive, and any name that does not end in ".cmbgc" is
            // read as plain JSON.
            if (filename.EndsWith(".cmbgc"))
            {
                using (Stream stream = CompressionHelper.GetStreamFromCompressedStream(zipStream))
                {
                    // A null here means the input was not a readable zip or had no entries.
                    if (stream == null)
                    {
                        return false;
                    }

                    using (StreamReader readFile = new StreamReader(stream, Encoding.UTF8))
                    {
                        // Only the first archive entry is read, which matches the one-file
                        // archives that Backup writes.
                        backupData = JsonConvert.DeserializeObject<BackupData>(readFile.ReadToEnd());
                    }
                }
            }
            else
            {
                using (StreamReader readFile = new StreamReader(zipStream, Encoding.UTF8))
                {
                    backupData = JsonConvert.DeserializeObject<BackupData>(readFile.ReadToEnd());
                }
            }

            // Empty text or a JSON null deserializes to null, which is reported as failure before
            // the repository is touched.
            if (backupData == null)
            {
                return false;
            }

            backupData.Migrate();

            return await dataRepository.RestoreBackupAsync(backupData, true);

        }
        #endregion

        #region Restore

        /// <summary>
        /// Strips the directory and the last extension, so "/a/backup_x.cmbgc" gives "backup_x". A
        /// backslash is searched for only when there is no slash. A name with no dot makes
        /// Substring(0, -1) throw.
        /// </summary>
        private static string CleanFilename(string filename)
        {
            int index = filename.LastIndexOf('/');
            if (index < 0)
            {
                index = filename.LastIndexOf('\\');
            }
            filename = filename.Substring(index + 1);

            index = filename.LastIndexOf('.');
            filename = filename.Substring(0, index);

            return filename;
        }
        #endregion

        #region Backup/Restore location

        public static string GetBackupRestoreLocation()
        {
            // The platform implementation is resolved on every call, and every backup and archive
            // path is built from this folder.
            return DependencyService.Get<Interfaces.IPlatformSpecific>().GetApplicationFolder();
        }
        #endregion
    }
}
