// Stand-in for Xamarin.Essentials (the served netstandard build only throws): browser, launcher, share, e-mail and file picker requests handed to the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>What the app asked the device to open, share or pick, as text lines, oldest first; the host prints them.</summary>
    public static class HostRequests
    {
        static readonly List<string> _lines = new List<string>();

        public static IReadOnlyList<string> Lines
        {
            get { lock (_lines) return _lines.ToList(); }
        }

        internal static Task Add(string line)
        {
            lock (_lines) _lines.Add(line);
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public static class Browser
    {
        /// <summary>
        /// No browser opens: the absolute address is only recorded, and launchMode is ignored.
        /// </summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => HostRequests.Add("browser " + uri.AbsoluteUri);
    }

    public static class Launcher
    {
        /// <summary>
        /// Records the text instead of asking the system to launch it.
        /// </summary>
        public static Task OpenAsync(string uri) => HostRequests.Add("open " + uri);

        public static Task OpenAsync(Uri uri) => OpenAsync(uri.OriginalString);
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }

        public string FullPath { get; }
        public string ContentType { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        /// <summary>
        /// No share sheet opens: the non-empty fields are recorded once each, joined by " | ".
        /// </summary>
        public static Task RequestAsync(ShareTextRequest request) =>
            HostRequests.Add("share " + string.Join(" | ", new[] { request.Title, request.Subject, request.Text, request.Uri }.Where(s => !string.IsNullOrEmpty(s)).Distinct()));

        public static Task RequestAsync(ShareFileRequest request) => HostRequests.Add($"share file {request.File.FullPath} ({request.File.ContentType})");
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        /// <summary>
        /// No mail composer opens: recipients, subject and any body are only recorded.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message) =>
            HostRequests.Add($"email to {string.Join(", ", message.To ?? new List<string>())}: {message.Subject}" + (string.IsNullOrEmpty(message.Body) ? "" : " | " + message.Body));
    }

    public class PickOptions
    {
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    /// <summary>PickAsync waits until the host or a test calls Answer(path) or Cancel().</summary>
    public static class FilePicker
    {
        static TaskCompletionSource<FileResult> _pending;

        public static bool IsOpen => _pending != null;

        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            var tcs = new TaskCompletionSource<FileResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            // A new pick completes any earlier open pick with null, the same result the library
            // gives when the user cancels.
            Complete(null, tcs);
            HostRequests.Add("pick a file");
            return tcs.Task;
        }

        public static void Answer(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file: " + path, path);
            }
            Complete(new FileResult(Path.GetFullPath(path)), null);
        }

        public static void Cancel() => Complete(null, null);

        static void Complete(FileResult result, TaskCompletionSource<FileResult> next)
        {
            var pending = System.Threading.Interlocked.Exchange(ref _pending, next);
            pending?.TrySetResult(result);
        }
    }
}
