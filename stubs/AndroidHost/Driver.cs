// Part of the headless Android host (stand-in for a phone and its user): starts MainActivity and acts on the screen as a user would; tests use it too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Diagnostics.Metrics;
using Acr.UserDialogs;
using Android.Content;
using Android.OS;
using Android.Widget;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.Droid;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;

namespace AndroidHost
{
    public class Driver
    {
        int _toasts, _userToasts, _requests, _uris, _errors;

        /// <summary>Base URL of the local server (stubs/Server) that the app's web service settings point at; started once per process,
        /// unless MBGC_SERVER names a running one (several hosts on one account share it).</summary>
        public static string ServerUrl { get; }

        static Driver()
        {
            ServerUrl = Environment.GetEnvironmentVariable("MBGC_SERVER")?.TrimEnd('/') ?? global::Server.Program.Start();
            CloudServiceSettings.BoardGameGeekApi = CloudServiceSettings.BoardGameGeekWww = CloudServiceSettings.BoardGameGeek = CloudServiceSettings.CleverGamer
                = CloudServiceSettings.Content = CloudServiceSettings.BoardGameAtlas = ServerUrl;
            CloudServiceSettings.AppPortal = CloudServiceSettings.ApiService = ServerUrl + "/";
            // The app's requests are counted from the moment it sends them, before the server sees them.
            s_requests.InstrumentPublished = (instrument, listener) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            };
            s_requests.SetMeasurementEventCallback<long>((instrument, change, tags, state) => Interlocked.Add(ref s_activeRequests, change));
            s_requests.Start();
        }

        static readonly MeterListener s_requests = new MeterListener();
        static long s_activeRequests;

        /// <param name="dataDirectory">The app's files (database, preferences, backups).</param>
        public Driver(string dataDirectory)
        {
            Android.App.Application.DataRoot = Path.GetFullPath(dataDirectory);
            Directory.CreateDirectory(Android.App.Application.DataRoot);
            // Another phone: the sign-in held in memory by the last one's app is not its.
            if (s_phones++ > 0)
                Dradavex.MyBoardGameCollection.App.SetUserContext(null);
        }

        static int s_phones;

        public MainActivity Activity { get; private set; }

        public bool IsFinished => Activity?.IsFinishing ?? true;

        /// <summary>Launches the app as the launcher does: create, start, resume; returns once idle.</summary>
        public void Start()
        {
            ResetProcessState();
            Activity = new MainActivity();
            Activity.PerformCreate(null);
            Activity.PerformStart();
            Activity.PerformResume();
            WaitIdle();
        }

        /// <summary>A new process has none of what a stopped app left behind: popups, dialogs, the statics the app fills lazily.</summary>
        static void ResetProcessState()
        {
            Looper.MainLooper.Invoke(() =>
            {
                PopupNavigation.Instance.PopAllAsync(false);
                foreach (var dialog in UserDialogs.Open)
                    dialog.Cancel();
                foreach (var dialog in PageDialog.Open.ToList())
                    dialog.Cancel();
            });
            // Not before the first start: touching App would read its statics before the app's folders are set.
            if (s_started)
                foreach (var name in new[] { "_ads", "_rewards" })
                    typeof(Dradavex.MyBoardGameCollection.App).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            s_started = true;
        }

        static bool s_started;

        /// <summary>Leaves the app (pause, stop) and finishes it.</summary>
        public void Stop()
        {
            Activity.PerformPause();
            Activity.PerformStop();
            Activity.Finish();
            WaitIdle();
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        /// <summary>Waits until the UI loop, the app's requests and the local server are idle and no loading dialog or spinner is shown.</summary>
        public bool WaitIdle(double seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            // A spinner is waited for as a person would, but not for ever: some stay on.
            var spinnerEnd = DateTime.UtcNow.AddSeconds(Math.Min(seconds, 5));
            while (true)
            {
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !Looper.MainLooper.WaitIdle(TimeSpan.FromMilliseconds(200), left))
                    return false;
                if (UserDialogs.LoadingText == null && Interlocked.Read(ref s_activeRequests) == 0 && global::Server.Program.IsQuiet(TimeSpan.FromMilliseconds(500))
                    && (DateTime.UtcNow > spinnerEnd || !Read().Busy))
                    return true;
                System.Threading.Thread.Sleep(50);
            }
        }

        public ScreenText Read() => Looper.MainLooper.Invoke(() => ScreenText.Read(Headless.VisiblePages));

        /// <summary>The screen as text: page, popups, then dialogs, toasts and device requests shown since the last call.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            foreach (var line in Read().Lines)
                text.AppendLine(line);
            foreach (var dialog in PageDialog.Open)
            {
                text.AppendLine("--- " + dialog.Kind + (string.IsNullOrEmpty(dialog.Title) ? "" : ": " + dialog.Title) + " ---");
                if (!string.IsNullOrEmpty(dialog.Message))
                    text.AppendLine(dialog.Message);
                if (dialog.Kind == "prompt")
                    text.AppendLine((dialog.Placeholder ?? "text") + ": [" + dialog.InitialValue + "]");
                text.AppendLine(string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")));
            }
            foreach (var dialog in UserDialogs.Open)
            {
                text.AppendLine("--- " + dialog.Kind.ToString().ToLowerInvariant() + (string.IsNullOrEmpty(dialog.Title) ? "" : ": " + dialog.Title) + " ---");
                if (!string.IsNullOrEmpty(dialog.Message))
                    text.AppendLine(dialog.Message);
                if (dialog.Kind == DialogKind.Prompt || dialog.Kind == DialogKind.DatePrompt)
                    text.AppendLine((dialog.Placeholder ?? "text") + ": [" + dialog.Text + "]");
                if (dialog.Options.Count > 0)
                    text.AppendLine(string.Join(" ", dialog.Options.Select(o => "[" + o + "]")));
            }
            if (UserDialogs.LoadingText != null)
                text.AppendLine("(loading: " + UserDialogs.LoadingText + ")");
            if (FilePicker.IsOpen)
                text.AppendLine("--- file picker: answer with a file path ---");
            List<Toast> toasts;
            lock (Toast.Shown)
                toasts = Toast.Shown.ToList();
            foreach (var toast in toasts.Skip(_toasts).Where(t => !t.IsCancelled))
                text.AppendLine("toast: " + toast.Text);
            _toasts = toasts.Count;
            var userToasts = UserDialogs.Toasts;
            foreach (var toast in userToasts.Skip(_userToasts))
                text.AppendLine("toast: " + toast.Text);
            _userToasts = userToasts.Count;
            var requests = HostRequests.Lines;
            foreach (var request in requests.Skip(_requests))
                text.AppendLine("device: " + request);
            _requests = requests.Count;
            List<Uri> uris;
            lock (Headless.OpenedUris)
                uris = Headless.OpenedUris.ToList();
            foreach (var uri in uris.Skip(_uris))
                text.AppendLine("device: open " + uri);
            _uris = uris.Count;
            List<Exception> errors;
            lock (Looper.MainLooper.Errors)
                errors = Looper.MainLooper.Errors.ToList();
            foreach (var error in errors.Skip(_errors))
                text.AppendLine("error: " + error.GetType().Name + ": " + error.Message);
            _errors = errors.Count;
            if (IsFinished)
                text.AppendLine("(app closed)");
            return text.ToString();
        }

        /// <summary>Taps a dialog button, toolbar item, tab, button, list row or tappable text (exact text first, then a part of it).</summary>
        public void Tap(string text)
        {
            if (TryAnswerButton(text))
                return;
            Act(text, t => t.Tap != null, t => t.Tap());
        }

        /// <summary>Types into the entry, editor or search bar found by placeholder, label or name, then presses enter.</summary>
        public void Type(string field, string text) => Act(field, t => t.Type != null, t => t.Type(text));

        /// <summary>Picks an item of the picker (or a date/time) found by title, label or name.</summary>
        public void Pick(string field, string item) => Act(field, t => t.Pick != null, t => t.Pick(item));

        /// <summary>Answers the open dialog (file picker, user dialog or page dialog) with a choice or text.</summary>
        public void Answer(string choiceOrText)
        {
            if (FilePicker.IsOpen)
                FilePicker.Answer(choiceOrText);
            else if (UserDialogs.Open.Count > 0)
                Looper.MainLooper.Invoke(() => UserDialogs.Open.Last().Answer(choiceOrText));
            else if (PageDialog.Open.Count > 0)
                PageDialog.Open.Last().Answer(choiceOrText);
            else
                throw new InvalidOperationException("no dialog is open");
            WaitIdle();
        }

        /// <summary>The back key: closes an open dialog, else goes to the activity.</summary>
        public void Back()
        {
            if (FilePicker.IsOpen)
                FilePicker.Cancel();
            else if (UserDialogs.Open.Count > 0)
                Looper.MainLooper.Invoke(() => UserDialogs.Open.Last().Cancel());
            else if (PageDialog.Open.Count > 0)
                PageDialog.Open.Last().Cancel();
            else
                Activity.PerformBackPressed();
            WaitIdle();
        }

        /// <summary>An incoming app link (Android's VIEW intent).</summary>
        public void Link(string url)
        {
            Activity.PerformNewIntent(new Intent(Intent.ActionView, url));
            WaitIdle();
        }

        /// <summary>Holds a code in front of the camera of the active scanner.</summary>
        public void Scan(string code)
        {
            var formats = new List<ZXing.BarcodeFormat>();
            if (code.All(char.IsDigit))
            {
                if (code.Length == 13)
                    formats.Add(ZXing.BarcodeFormat.EAN_13);
                if (code.Length == 12)
                    formats.Add(ZXing.BarcodeFormat.UPC_A);
                if (code.Length == 8)
                    formats.Add(ZXing.BarcodeFormat.EAN_8);
            }
            formats.Add(ZXing.BarcodeFormat.CODE_128);
            formats.Add(ZXing.BarcodeFormat.QR_CODE);
            if (!Looper.MainLooper.Invoke(() => formats.Any(f => ZXingScannerView.SimulateScan(code, f))))
                throw new InvalidOperationException("no scanner read " + code);
            WaitIdle();
        }

        bool TryAnswerButton(string text)
        {
            var user = UserDialogs.Open.LastOrDefault();
            if (user != null && user.Options.Any(o => string.Equals(o, text, StringComparison.OrdinalIgnoreCase)))
            {
                Answer(text);
                return true;
            }
            var page = PageDialog.Open.LastOrDefault();
            if (user == null && page != null && page.Kind != "prompt" && page.Buttons.Any(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase)))
            {
                Answer(text);
                return true;
            }
            return false;
        }

        void Act(string key, Func<Target, bool> can, Action<Target> act)
        {
            // "key#n" is the n-th of several matches (e.g. a field repeated in each list row).
            var hash = key.LastIndexOf('#');
            var skip = 0;
            if (hash > 0 && int.TryParse(key.Substring(hash + 1), out var n) && n > 0)
            {
                skip = n - 1;
                key = key.Substring(0, hash);
            }
            // A person waits a moment for what they look for to show (a reply may still be on its way).
            for (var wait = 0; !Looper.MainLooper.Invoke(() =>
            {
                var targets = ScreenText.Read(Headless.VisiblePages).Targets.Where(can).ToList();
                // Each line of a text counts as exact (a row's name label "Wishlist\n(0)" is found by "Wishlist").
                var target = targets.Where(t => t.Keys.Any(k => k.Split('\n').Any(l => string.Equals(l.Trim(), key, StringComparison.OrdinalIgnoreCase)))).Skip(skip).FirstOrDefault()
                    ?? targets.Where(t => t.Keys.Any(k => k.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)).Skip(skip).FirstOrDefault();
                if (target != null)
                    act(target);
                return target != null;
            }); wait++)
            {
                if (wait == 50)
                    throw new ArgumentException("nothing on screen matches '" + key + "'");
                System.Threading.Thread.Sleep(100);
            }
            WaitIdle();
        }
    }
}
