// Stand-in for Xamarin.Essentials (the served netstandard build only throws): Preferences kept in a file in FileSystem.AppDataDirectory, and the app's folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        static string _appData;
        static string _cache;

        /// <summary>
        /// Until Configure runs, data is kept under the system temp folder, unlike
        /// Xamarin.Essentials, where this is the platform's own app data folder.
        /// </summary>
        public static string AppDataDirectory => Ensure(_appData ?? (_appData = Path.Combine(Path.GetTempPath(), "Xamarin.Essentials", "files")));

        public static string CacheDirectory => Ensure(_cache ?? (_cache = Path.Combine(Path.GetTempPath(), "Xamarin.Essentials", "cache")));

        /// <summary>Host hook (called by the Android stand-in's Platform.Init): sets the app's data and cache folders.</summary>
        public static void Configure(string appDataDirectory, string cacheDirectory)
        {
            _appData = Path.GetFullPath(appDataDirectory);
            _cache = Path.GetFullPath(cacheDirectory);
            Preferences.Reload();
        }

        static string Ensure(string dir)
        {
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>Read once from preferences.txt (one escaped "key value" pair a line), written through on each change.</summary>
    public static class Preferences
    {
        static readonly object _lock = new object();
        static Dictionary<string, string> _values;

        public static string Get(string key, string defaultValue) => Read(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(Read(key), out bool v) ? v : defaultValue;

        public static int Get(string key, int defaultValue) => int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value.ToString());

        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Remove(string key) => Write(key, null);

        /// <summary>Clears the shared container of that name (kept in its own file), not a key of the default one.</summary>
        public static void Clear(string sharedName)
        {
            lock (_lock) File.Delete(FilePath(sharedName));
        }

        internal static void Reload()
        {
            lock (_lock) _values = null;
        }

        static string FilePath(string sharedName) => Path.Combine(FileSystem.AppDataDirectory, string.IsNullOrEmpty(sharedName) ? "preferences.txt" : "preferences." + sharedName + ".txt");

        static Dictionary<string, string> Values()
        {
            if (_values == null)
            {
                string path = FilePath(null);
                _values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
                    : new Dictionary<string, string>();
            }
            return _values;
        }

        static string Read(string key)
        {
            lock (_lock) return Values().TryGetValue(key, out string v) ? v : null;
        }

        static void Write(string key, string value)
        {
            lock (_lock)
            {
                var values = Values();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                // Every change rewrites the whole file, and escaping turns spaces into %20, so on
                // reading each line splits into exactly one key and one value.
                File.WriteAllLines(FilePath(null), values.Select(p => Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value)));
            }
        }
    }
}
