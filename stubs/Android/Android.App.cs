// Stand-in for Mono.Android's Android.App/Content/OS/Runtime (not on this machine): activity lifecycle driven by the host, data folders under a host-set root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string[] Categories { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    /// <summary>The process-wide application context; its folders live under <see cref="DataRoot"/>.</summary>
    public class Application : Context
    {
        public static string DataRoot { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "appdata");

        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        bool _stopped;

        public Intent Intent { get; set; } = new Intent(Intent.ActionMain);

        public bool IsFinishing { get; private set; }

        /// <summary>Raised when the activity finishes (Finish, FinishAffinity, back on the last page).</summary>
        public event EventHandler Finished;

        public override Context ApplicationContext => Application.Context;

        public override string PackageName
        {
            get
            {
                var name = GetType().GetCustomAttribute<ActivityAttribute>()?.Name;
                // The package is the ActivityAttribute Name up to its last dot, so
                // "a.b.MainActivity" gives "a.b"; otherwise it is Context's fixed default. On
                // Android it comes from the installed manifest.
                return name != null && name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : base.PackageName;
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            PackageManager.Installed.Add(PackageName);
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Finished?.Invoke(this, EventArgs.Empty);
        }

        public void FinishAffinity()
        {
            // Only this activity finishes. On Android, FinishAffinity also finishes the activities
            // below it in the task that share its affinity.
            Finish();
        }

        // Driver methods for the host (what Android's Instrumentation does); each runs on the UI loop.
        public void PerformCreate(Bundle savedInstanceState)
        {
            Looper.MainLooper.Invoke(() => OnCreate(savedInstanceState));
        }

        public void PerformStart()
        {
            Looper.MainLooper.Invoke(() =>
            {
                if (_stopped)
                    OnRestart();
                _stopped = false;
                OnStart();
            });
        }

        public void PerformResume() => Looper.MainLooper.Invoke(OnResume);

        public void PerformPause() => Looper.MainLooper.Invoke(OnPause);

        public void PerformStop()
        {
            Looper.MainLooper.Invoke(() =>
            {
                _stopped = true;
                OnStop();
            });
        }

        public void PerformBackPressed() => Looper.MainLooper.Invoke(OnBackPressed);

        public void PerformNewIntent(Intent intent)
        {
            Looper.MainLooper.Invoke(() =>
            {
                Intent = intent;
                OnNewIntent(intent);
            });
        }

        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) =>
            Looper.MainLooper.Invoke(() => OnActivityResult(requestCode, resultCode, data));

        public void PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
            Looper.MainLooper.Invoke(() => OnRequestPermissionsResult(requestCode, permissions, grantResults));
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public virtual Context ApplicationContext => this;

        public virtual string PackageName => "com.dradavex.myboardgamecollection";

        public Java.IO.File FilesDir => Dir("files");

        public Java.IO.File CacheDir => Dir("cache");

        public PackageManager PackageManager { get; } = new PackageManager();

        public Java.IO.File[] GetExternalFilesDirs(string type)
        {
            // This always returns one existing folder under DataRoot. A device returns one entry
            // per storage volume, and an entry can be null.
            return new[] { Dir(type == null ? "external" : Path.Combine("external", type)) };
        }

        static Java.IO.File Dir(string name)
        {
            var path = Path.Combine(Android.App.Application.DataRoot, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent(string action, string dataString = null)
        {
            Action = action;
            DataString = dataString;
        }

        public string Action { get; set; }

        public string DataString { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum LaunchMode
    {
        Multiple,
        SingleTop,
        SingleTask,
        SingleInstance
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo
    {
        public string PackageName { get; set; }
    }

    /// <summary>Answers as a device that has only the packages in <see cref="Installed"/> (the app adds itself on create).</summary>
    public class PackageManager
    {
        public static HashSet<string> Installed { get; } = new HashSet<string>();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (!Installed.Contains(packageName))
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        /// <summary>
        /// This Bundle holds strings only, while Android's Bundle also stores other value types and
        /// parcelables.
        /// </summary>
        readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public void PutString(string key, string value) => _strings[key] = value;

        public string GetString(string key) => _strings.TryGetValue(key, out var v) ? v : null;
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // Ids are compile-time constants here; there is no library resource table to update.
        public static void UpdateIdValues()
        {
        }
    }
}
