// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (not served on NuGet): nothing is sent; calls are recorded in AppCenter.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly List<string> _log = new List<string>();

        /// <summary>Every recorded call as a text line, oldest first.</summary>
        public static IReadOnlyList<string> Log
        {
            get { lock (_log) return _log.ToList(); }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            Record("Start " + string.Join(", ", services.Select(s => s.Name)));
        }

        internal static void Record(string line)
        {
            lock (_log) _log.Add(line);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// This flag lives only in memory and starts as true on each run; App Center keeps the
        /// enabled state across app launches.
        /// </summary>
        static bool _enabled = true;

        public static Task SetEnabledAsync(bool enabled)
        {
            _enabled = enabled;
            AppCenter.Record("Analytics enabled " + enabled);
            return Task.CompletedTask;
        }

        public static Task<bool> IsEnabledAsync() => Task.FromResult(_enabled);

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (_enabled)
            {
                AppCenter.Record("Event " + name + (properties == null ? "" : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value))));
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        static bool _enabled = true;

        public static Task SetEnabledAsync(bool enabled)
        {
            _enabled = enabled;
            AppCenter.Record("Crashes enabled " + enabled);
            return Task.CompletedTask;
        }

        public static Task<bool> IsEnabledAsync() => Task.FromResult(_enabled);

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (_enabled)
            {
                string line = "Error " + exception.GetType().Name + ": " + exception.Message;
                AppCenter.Record(line);
                // This stub also prints the error to Console.Error; App Center's TrackError
                // reports the handled error to its service instead.
                Console.Error.WriteLine("[AppCenter] " + line);
            }
        }
    }
}
