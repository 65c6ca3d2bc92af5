// Stand-in for Acr.UserDialogs (not served on NuGet): a headless IUserDialogs whose open dialogs, toasts and loading text the host prints and answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ActionSheet(ActionSheetConfig config);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        void Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task AlertAsync(AlertConfig config);
        void Confirm(ConfirmConfig config);
        Task<bool> ConfirmAsync(ConfirmConfig config);
        Task<PromptResult> PromptAsync(PromptConfig config);
        Task<PromptResult> PromptAsync(string message = null, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, string text = null);
        Task<DatePromptResult> DatePromptAsync(string title = null, DateTime? selectedDate = null);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null);
        IProgressDialog Progress(ProgressDialogConfig config);
        void ShowLoading(string title = null);
        void HideLoading();
        void Toast(ToastConfig config);
    }

    public enum DialogKind
    {
        Alert,
        Confirm,
        ActionSheet,
        Prompt,
        DatePrompt
    }

    /// <summary>A dialog waiting for the user: the host prints it and calls Answer or Cancel.</summary>
    public class OpenDialog
    {
        readonly Action<string> _onAnswer;
        readonly Action _onCancel;

        internal OpenDialog(DialogKind kind, string title, string message, IEnumerable<string> options, string text, string placeholder, Action<string> onAnswer, Action onCancel)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Options = (options ?? Enumerable.Empty<string>()).ToList();
            Text = text;
            Placeholder = placeholder;
            _onAnswer = onAnswer;
            _onCancel = onCancel;
        }

        public DialogKind Kind { get; }
        public string Title { get; }
        public string Message { get; }
        /// <summary>Buttons or choices; empty for prompts.</summary>
        public IReadOnlyList<string> Options { get; }
        /// <summary>Pre-filled input text of a prompt (a date prompt's date as yyyy-MM-dd).</summary>
        public string Text { get; }
        public string Placeholder { get; }
        public InputType InputType { get; internal set; }

        /// <summary>Picks an option (its text, any case, or its 1-based number) or, for prompts, enters the text.</summary>
        public void Answer(string choiceOrText)
        {
            string value = choiceOrText ?? "";
            if (Kind == DialogKind.DatePrompt && ParseDate(value) == null)
            {
                throw new FormatException("Not a date: " + value);
            }
            if (Kind != DialogKind.Prompt && Kind != DialogKind.DatePrompt)
            {
                value = Options.FirstOrDefault(o => o == value)
                    ?? Options.FirstOrDefault(o => string.Equals(o, value, StringComparison.CurrentCultureIgnoreCase))
                    ?? (int.TryParse(value, out int i) && i >= 1 && i <= Options.Count ? Options[i - 1] : null)
                    ?? throw new ArgumentException("No such option: " + choiceOrText);
            }
            if (UserDialogs.Close(this))
            {
                _onAnswer(value);
            }
        }

        public void Cancel()
        {
            if (UserDialogs.Close(this))
            {
                _onCancel();
            }
        }

        internal static DateTime? ParseDate(string s)
        {
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) || DateTime.TryParse(s, out d))
            {
                return d;
            }
            return null;
        }
    }

    /// <summary>A toast that was shown, newest last in UserDialogs.Toasts.</summary>
    public class ShownToast
    {
        public string Text { get; internal set; }
        public DateTime ShownAt { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        public bool IsVisible => DateTime.Now < ShownAt + Duration;
    }

    public class UserDialogs : IUserDialogs
    {
        static readonly object _lock = new object();
        static readonly List<OpenDialog> _open = new List<OpenDialog>();
        static readonly List<ShownToast> _toasts = new List<ShownToast>();
        static readonly List<ProgressDialog> _loading = new List<ProgressDialog>();
        static ProgressDialog _sharedLoading;

        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        /// <summary>Headless: there is no activity to attach to; Instance works without it.</summary>
        public static void Init(object activity)
        {
        }

        /// <summary>The open dialogs, oldest first (the last one is on top).</summary>
        public static IReadOnlyList<OpenDialog> Open
        {
            get { lock (_lock) return _open.ToList(); }
        }

        public static IReadOnlyList<ShownToast> Toasts
        {
            get { lock (_lock) return _toasts.ToList(); }
        }

        /// <summary>The title of the loading/progress overlay on top ("" when untitled), or null when none shows.</summary>
        public static string LoadingText
        {
            get { lock (_lock) return _loading.Count == 0 ? null : _loading[_loading.Count - 1].Title ?? ""; }
        }

        internal static bool Close(OpenDialog dialog)
        {
            lock (_lock) return _open.Remove(dialog);
        }

        static void Show(OpenDialog dialog)
        {
            lock (_lock) _open.Add(dialog);
        }

        static void RunOnMainThread(Action action)
        {
            bool hasPlatform;
            try
            {
                hasPlatform = Device.PlatformServices != null;
            }
            catch (InvalidOperationException)
            {
                hasPlatform = false;
            }
            if (hasPlatform)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }

        static TaskCompletionSource<T> NewSource<T>() => new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

        public void ActionSheet(ActionSheetConfig config)
        {
            var options = config.Options.ToList();
            Show(new OpenDialog(DialogKind.ActionSheet, config.Title, null, options.Select(o => o.Text), null, null,
                text =>
                {
                    var action = options.First(o => o.Text == text).Action;
                    if (action != null)
                    {
                        RunOnMainThread(action);
                    }
                },
                () => { }));
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var tcs = NewSource<string>();
            var options = (buttons ?? new string[0]).Concat(new[] { destructive, cancel }.Where(b => b != null));
            var dialog = new OpenDialog(DialogKind.ActionSheet, title, null, options, null, null, text => tcs.TrySetResult(text), () => tcs.TrySetResult(cancel));
            Show(dialog);
            cancelToken?.Register(dialog.Cancel);
            return tcs.Task;
        }

        public void Alert(string message, string title = null, string okText = null)
        {
            AlertAsync(message, title, okText);
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            var tcs = NewSource<bool>();
            Show(new OpenDialog(DialogKind.Alert, title, message, new[] { okText ?? "Ok" }, null, null, _ => tcs.TrySetResult(true), () => tcs.TrySetResult(false)));
            return tcs.Task;
        }

        public Task AlertAsync(AlertConfig config)
        {
            return AlertAsync(config.Message, null, config.OkText);
        }

        public void Confirm(ConfirmConfig config)
        {
            ConfirmAsync(config).ContinueWith(t =>
            {
                if (config.OnAction != null)
                {
                    RunOnMainThread(() => config.OnAction(t.Result));
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            var tcs = NewSource<bool>();
            string ok = config.OkText ?? "Ok";
            Show(new OpenDialog(DialogKind.Confirm, null, config.Message, new[] { ok, config.CancelText ?? "Cancel" }, null, null,
                text => tcs.TrySetResult(text == ok), () => tcs.TrySetResult(false)));
            return tcs.Task;
        }

        /// <summary>
        /// OkText and CancelText are dropped. A prompt here has no buttons and is answered or
        /// cancelled directly, while the library shows both texts as buttons.
        /// </summary>
        public Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var tcs = NewSource<PromptResult>();
            Show(new OpenDialog(DialogKind.Prompt, config.Title, config.Message, null, config.Text, config.Placeholder,
                text => tcs.TrySetResult(new PromptResult(true, text)), () => tcs.TrySetResult(new PromptResult(false, config.Text)))
            {
                InputType = config.InputType
            });
            return tcs.Task;
        }

        public Task<PromptResult> PromptAsync(string message = null, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default, string text = null)
        {
            return PromptAsync(new PromptConfig { Message = message, Title = title, OkText = okText, CancelText = cancelText, Placeholder = placeholder, InputType = inputType, Text = text });
        }

        public Task<DatePromptResult> DatePromptAsync(string title = null, DateTime? selectedDate = null)
        {
            var tcs = NewSource<DatePromptResult>();
            DateTime current = selectedDate ?? DateTime.Today;
            Show(new OpenDialog(DialogKind.DatePrompt, title, null, null, current.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), null,
                text => tcs.TrySetResult(new DatePromptResult(true, OpenDialog.ParseDate(text).Value)), () => tcs.TrySetResult(new DatePromptResult(false, current))));
            return tcs.Task;
        }

        /// <summary>
        /// The onCancel and cancelText arguments are ignored, so onCancel never runs. The library's
        /// loading dialog shows a cancel button when onCancel is given.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null)
        {
            var dialog = new ProgressDialog { Title = title };
            dialog.Show();
            return dialog;
        }

        public IProgressDialog Progress(ProgressDialogConfig config)
        {
            return Loading(config.Title);
        }

        public void ShowLoading(string title = null)
        {
            lock (_lock) _sharedLoading = _sharedLoading ?? new ProgressDialog();
            _sharedLoading.Title = title;
            _sharedLoading.Show();
        }

        public void HideLoading()
        {
            _sharedLoading?.Hide();
        }

        /// <summary>
        /// Only the message, the time it was shown and the duration are recorded. Position and both
        /// colours are ignored and nothing is drawn, whereas the library shows the toast on screen.
        /// </summary>
        public void Toast(ToastConfig config)
        {
            lock (_lock) _toasts.Add(new ShownToast { Text = config.Message, ShownAt = DateTime.Now, Duration = config.Duration });
        }

        class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }

            public void Show()
            {
                lock (_lock)
                {
                    _loading.Remove(this);
                    _loading.Add(this);
                }
            }

            public void Hide()
            {
                lock (_lock) _loading.Remove(this);
            }
        }
    }
}
