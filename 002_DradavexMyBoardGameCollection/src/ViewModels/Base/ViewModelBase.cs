/*
 * Supplies the shared behaviour of page view models: it keeps the Prism navigation service, the
 * optional event aggregator and the dialog service given at construction, and wraps them in
 * helpers for navigation, popups, toasts, events, permissions and analytics. Popup helpers open a
 * popup page with NavigationParameters, and the caller later hands the parameters it receives to
 * CheckForMultSelectUpdated or CheckForItemDeleted, which look for reply keys built from the same
 * prefix or return key, so both sides must agree on those names. TrackChanges and HasChanges share
 * one stored JSON snapshot to detect edits. Prism drives the lifecycle through OnNavigatingTo,
 * OnNavigatedTo, OnNavigatedFrom and Destroy, the last ending in DisposeViewModel.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.MultiSelect;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    public abstract class ViewModelBase : ModelBase, INavigationAware, IDestructible, IDisposable
    {
        /// <summary>
        /// Holds the JSON snapshot taken by TrackChanges; it stays null until TrackChanges runs,
        /// and since a serialized object is never null, HasChanges then reports a change.
        /// </summary>
        private string OriginalItemAsJsonString { get; set; }
        public IUserDialogs UserDialogs { get; }
        public IEventAggregator EventAggregator { get; }
        public INavigationService NavigationService { get; }

        /// <summary>
        /// Uses the parameterless Close, so a failed back navigation on the root page closes the
        /// main window.
        /// </summary>
        public ICommand CloseCommand => GetCommand(async () => await Close(), nameof(CloseCommand));

        #region Constructors
        /// <summary>
        /// The event aggregator and dialog service are optional, but the event helpers and
        /// ShowInfoPopup use them without a null check, so a view model built without them must not
        /// call those helpers. InitializeViewModel runs inside this base constructor, before any
        /// derived constructor body has assigned its own fields.
        /// </summary>
        protected ViewModelBase(INavigationService navigationService,
            IEventAggregator eventAggregator = null,
            IUserDialogs userDialogs = null)
        {
            NavigationService = navigationService;
            EventAggregator = eventAggregator;
            UserDialogs = userDialogs;
            InitializeViewModel();
        }

        /// <summary>
        /// Dispose, and Destroy through it, end in DisposeViewModel, the hook where derived classes
        /// release subscriptions or resources.
        /// </summary>
        public void Dispose()
        {
            DisposeViewModel();
        }
        #endregion Constructors

        #region Virtual Methods
        protected virtual void InitializeViewModel() { }
        protected virtual void DisposeViewModel() { }
        #endregion Virtual Methods

        #region PopUps
        /// <summary>
        /// The title is upper-cased with the invariant culture and a null title stays null; this
        /// array overload sends key 'texts', the string overload sends 'text'.
        /// </summary>
        protected async Task ShowTextPopup(string title, string[] texts, bool showTranslateButton = true)
        {
            var navPage = Popup.Text;
            var parameters = new NavigationParameters
            {
                { "title", title?.ToUpperInvariant() },
                { "texts", texts },
                { "show-translate", showTranslateButton }
            };

            await NavigateToAsync(navPage, parameters);
        }
        protected async Task ShowTextPopup(string title, string text, bool showTranslateButton = true)
        {
            var navPage = Popup.Text;
            var parameters = new NavigationParameters
            {
                { "title", title?.ToUpperInvariant() },
                { "text", text },
                { "show-translate", showTranslateButton }
            };

            await NavigateToAsync(navPage, parameters);
        }
        #endregion PopUps

        #region AppCenter
        protected void TrackEvent(string eventMessage, IDictionary<string, string> properties = null)
        {
            try
            {
                Analytics.TrackEvent(eventMessage, properties);
            }
            catch (Exception)
            {
                // For UI and XAML designers
            }
        }
        #endregion AppCenter

        #region Tracking
        /// <summary>
        /// Call this after loading the item and before the user edits it, so HasChanges compares
        /// against the loaded state.
        /// </summary>
        protected void TrackChanges(object o)
        {
            OriginalItemAsJsonString = JsonConvert.SerializeObject(o);
        }
        /// <summary>
        /// The JSON is compared ignoring case, so renaming 'Catan' to 'catan' counts as no change.
        /// </summary>
        protected bool HasChanges(object o)
        {
            var currentItemAsJsonString = JsonConvert.SerializeObject(o);
            return !string.Equals(OriginalItemAsJsonString, currentItemAsJsonString, StringComparison.OrdinalIgnoreCase);
        }
        #endregion Tracking

        #region CheckPermissions
        /// <summary>
        /// Checks the current status first and asks the user only when it is not granted; a refusal
        /// shows an info popup naming the permission type and returns false.
        /// </summary>
        protected async Task<bool> CheckPermissionAsync<TPermission>()
            where TPermission : Permissions.BasePermission, new()
        {
            var status = await Permissions.CheckStatusAsync<TPermission>();
            if (status == PermissionStatus.Granted)
            {
                return true;
            }

            status = await Permissions.RequestAsync<TPermission>();
            if (status == PermissionStatus.Granted)
            {
                return true;
            }

            await ShowInfoPopupAsync("Permission", "Need " + typeof(TPermission).Name + " permission");
            return false;
        }
        #endregion CheckPermissions

        #region Parameters
        /// <summary>
        /// Returns default(T) when the parameters are null, the key is absent, or the stored value
        /// cannot be read as T.
        /// </summary>
        protected T GetParameterValue<T>(INavigationParameters parameters, string key) => GetParameterValue(parameters, key, default(T));

        protected T GetParameterValue<T>(INavigationParameters parameters, string key, T defaultValue)
        {
            if (parameters == null)
            {
                return defaultValue;
            }

            if (!parameters.ContainsKey(key))
            {
                return defaultValue;
            }

            return parameters.TryGetValue(key, out T value)
                ? value
                : defaultValue;
        }

        /// <summary>
        /// Returns false when the parameters are null or lack the key; on a successful read the
        /// stored value is copied out.
        /// </summary>
        protected bool HasParameterValue<T>(INavigationParameters parameters, string key, out T value)
        {
            value = default;
            if (parameters == null)
            {
                return false;
            }

            if (!parameters.ContainsKey(key))
            {
                return false;
            }

            if (parameters.TryGetValue(key, out T resultValue))
            {
                value = resultValue;
                return true;
            }

            value = default;
            return true;
        }
        #endregion Parameters

        #region Navigation Helpers
        /// <summary>
        /// Reads the multi-select popup reply by checking, in order,
        /// '&lt;prefix&gt;-selected-id-array', '&lt;prefix&gt;-selected-cancel' and
        /// '&lt;prefix&gt;-new', and returns true once one is handled. For prefix 'tags', ids
        /// ['5','2'] and items with ids 1, 2, 5, onResult gets the items with ids 2 and 5, in the
        /// order of items, not of ids.
        /// </summary>
        protected bool CheckForMultSelectUpdated<T>(INavigationParameters parameters, string prefix, List<T> items, Func<T, string> getId, Action<T[]> onResult, Action onNew = null)
        {
            if (HasParameterValue(parameters, prefix + "-selected-id-array", out string[] ids))
            {
                // The hash set makes each membership test constant time, and duplicate ids
                // collapse.
                var hash = new HashSet<string>(ids);
                var result = items.Where(x => hash.Contains(getId.Invoke(x))).ToArray();
                onResult.Invoke(result);
                
                return true;
            }

            // A cancel flag set to true is consumed here without calling onResult; a false flag
            // falls through to the '-new' check.
            if (HasParameterValue(parameters, prefix + "-selected-cancel", out bool wasCanceled))
            {
                if (wasCanceled)
                {
                    return true;
                }
            }
            // A '-new' reply requires onNew; without it an InvalidDataException is thrown instead
            // of the press being ignored.
            if (HasParameterValue(parameters, prefix + "-new", out bool wasNewsPressed))
            {
                if (wasNewsPressed)
                {
                    if (onNew == null)
                    {
                        throw new InvalidDataException("No 'onNew' parameter");
                    }

                    onNew.Invoke();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns items into id/text pairs, puts selected entries first and sorts each group by
        /// ordinal text, then opens the multi-select popup with the prefix as return prefix and,
        /// upper-cased, in the title. With items Alpha, Beta, Gamma and Gamma selected, the list
        /// becomes Gamma, Alpha, Beta.
        /// </summary>
        protected virtual async Task ShowMultiSelectPopup<T>(List<T> items, Func<T, string> getId, Func<T, string> getName, T[] selectedItems, string prefix, bool showNew = false)
        {
            var listForSelect = items
                .Select(x => new SelectItemForList { Id = getId(x), Text = getName(x) })
                .ToList();

            // A null selection means nothing starts checked.
            var selected = new HashSet<string>((selectedItems ?? new T[] { }).Select(getId));

            listForSelect.Sort((a, b) =>
            {
                var aChecked = selected.Contains(a.Id);
                var bChecked = selected.Contains(b.Id);
                if (aChecked && !bChecked)
                {
                    return -1;
                }
                if (!aChecked && bChecked)
                {
                    return 1;
                }
                // Ordinal comparison sorts upper-case before lower-case, so 'Zoo' comes before
                // 'apple'.
                return string.CompareOrdinal(a.Text, b.Text);
            });

            var navPage = Popup.MultiSelect;
            // Selected entries are taken from the built list, so a selected item whose id is not
            // among items is left out.
            var parameters = new NavigationParameters
            {
                { "show-new", showNew },
                { "return-prefix", prefix },
                { "title", AppResources.Select + " " + prefix.ToUpperInvariant() },
                { "items-array", listForSelect.ToArray() },
                { "selected-items-array", listForSelect.Where(x => selected.Contains(x.Id)).ToArray() }
            };
            await NavigateToAsync(navPage, parameters);
        }

        /// <summary>
        /// Opens the confirm popup with return key 'delete-item', the key CheckForItemDeleted looks
        /// for; 'extra' is added only when non-empty.
        /// </summary>
        protected async Task ConfirmDelete(string name, string extraValue = null)
        {
            var parameters = new NavigationParameters
            {
                { "title", AppResources.AskDeleteTitle },
                { "text", string.Format(AppResources.AskDeleteDescription, name) },
                { "return-key", "delete-item" }
            };

            if (!string.IsNullOrEmpty(extraValue))
            {
                parameters.Add("extra", extraValue);
            }

            await NavigateToAsync(Popup.Confirm, parameters);
        }
        /// <summary>
        /// Returns true whenever the 'delete-item' key is present, whether or not the user
        /// confirmed, and false when it is absent so callers can go on checking other replies.
        /// </summary>
        protected async Task<bool> CheckForItemDeleted(INavigationParameters parameters, Action onDelete, Func<Task> afterDelete)
        {
            if (HasParameterValue<bool?>(parameters, "delete-item", out var deleteItem))
            {
                // onDelete runs first, then afterDelete is awaited, only on an explicit true.
                if (deleteItem == true)
                {
                    onDelete.Invoke();
                    await afterDelete.Invoke();
                    return true;
                }
                return true;
            }

            return false;
        }
        #endregion Navigation Helpers

        #region User Interactions
        /// <summary>
        /// Shows the message with an 'Error: ' prefix as a four-second toast at the top.
        /// </summary>
        protected void ShowError(string message)
        {
            ShowToast("Error: " + message, 4);
        }

        internal void ShowToast(string message, ToastPosition position) => ShowToast(message, 4, position);

        /// <summary>
        /// Logs before checking the dialog service, so the message is recorded even when a missing
        /// service throws; the background takes the 'PrimaryColor' resource.
        /// </summary>
        internal void ShowToast(string message, int secondsToShow = 4, ToastPosition position = ToastPosition.Top)
        {
            Log("ShowToast: " + message);
            if (UserDialogs == null)
            {
                throw new InvalidDataException("UserDialog is not set. Pass IUserDialog in constructor");
            }

            var config = new ToastConfig(message)
            {
                Position = position,
                Duration = TimeSpan.FromSeconds(secondsToShow),
                MessageTextColor = Color.White,
                BackgroundColor = ResourceHelper.Get<Color>("PrimaryColor")
            };

            UserDialogs.Toast(config);
        }

        /// <summary>
        /// Shows an action sheet with the localized cancel button and maps pressing cancel to null;
        /// any other choice returns the chosen item text.
        /// </summary>
        internal async Task<string> ShowSingleSelectPopup(string title, string[] items)
        {
            Log("ShowSingleSelectPopup: " + title);
            var cancelText = AppResources.Cancel;
            if (UserDialogs == null)
            {
                throw new InvalidDataException("UserDialog is not set. Pass IUserDialog in constructor");
            }

            var result = await UserDialogs.ActionSheetAsync(title, cancelText, null, default(System.Threading.CancellationToken?), items);
            if (result == cancelText)
            {
                return null;
            }
            return result;
        }
        #endregion User Interactions

        #region Event Aggregator
        /// <summary>
        /// Each publish is logged with the event type name and, in the payload overload, the
        /// payload's type name and ToString text.
        /// </summary>
        protected void PublishEvent<TEventType>()
            where TEventType : PubSubEvent, new()
        {
            Log("Publish Event: " + typeof(TEventType).Name + ". Payload Type: None.");

            EventAggregator
                .GetEvent<TEventType>()
                .Publish();
        }

        protected void PublishEvent<TEventType, T>(T eventObject)
            where TEventType : PubSubEvent<T>, new()
        {
            Log("Publish Event: " + typeof(TEventType).Name + ". Payload Type: " + eventObject?.GetType().Name + ". Payload: " + eventObject);

            EventAggregator
                .GetEvent<TEventType>()
                .Publish(eventObject);
        }

        protected void SubscribeEvent<TEventType>(Action onEvent)
            where TEventType : PubSubEvent, new()
        {
            EventAggregator
                .GetEvent<TEventType>()
                .Subscribe(onEvent);
        }

        protected void SubscribeEvent<TEventType, T>(Action<T> onEvent)
            where TEventType : PubSubEvent<T>, new()
        {
            EventAggregator
                .GetEvent<TEventType>()
                .Subscribe(onEvent);
        }

        /// <summary>
        /// Prism matches the delegate on unsubscribe, so pass the same delegate that was
        /// subscribed.
        /// </summary>
        protected void UnsubscribeEvent<TEventType>(Action onEvent)
            where TEventType : PubSubEvent, new()
        {
            EventAggregator
                .GetEvent<TEventType>()
                .Unsubscribe(onEvent);
        }

        protected void UnsubscribeEvent<TEventType, T>(Action<T> onEvent)
            where TEventType : PubSubEvent<T>, new()
        {
            EventAggregator
                .GetEvent<TEventType>()
                .Unsubscribe(onEvent);
        }

        #endregion Event Aggregator

        #region Navigation
        /// <summary>
        /// Goes back passing parameters to the previous page; unlike the parameterless overload it
        /// never closes the window.
        /// </summary>
        protected async Task<INavigationResult> Close(INavigationParameters navigationParameters)
        {
            return await NavigationService.GoBackAsync(navigationParameters);
        }
        /// <summary>
        /// When going back fails and the app reports it is on its root page, the main window of the
        /// current process is closed.
        /// </summary>
        protected async Task<INavigationResult> Close()
        {
            var result = await NavigationService.GoBackAsync();
            if (!result.Success && App.Instance.IsRootPage)
            {
                Process.GetCurrentProcess().CloseMainWindow();
            }
            return result;
        }

        /// <summary>
        /// Navigation failures are only logged, with any exception text, and are not reported to
        /// the caller.
        /// </summary>
        protected async Task NavigateToAsync(string page, INavigationParameters navigationParameters = null)
        {
            Log("NavigateTo - Page: " + page);
            var result = await NavigationService.NavigateAsync(page, navigationParameters);
            if (!result.Success)
            {
                Log("Navigation failed: " + result.Exception?.ToString());
            }
        }

        /// <summary>
        /// Builds parameters from key/value tuples, e.g. NavigateToAsync(page, ("id", 5)) adds key
        /// 'id' with value 5.
        /// </summary>
        protected Task NavigateToAsync(string page, params (string, object)[] parameters)
        {
            var navigationParameters = new NavigationParameters();
            foreach (var (key, value) in parameters)
            {
                navigationParameters.Add(key, value);
            }
            return NavigateToAsync(page, navigationParameters);
        }

        protected async Task NavigateToReplacingCurrentPageAsync(string page, INavigationParameters navigationParameters = null)
        {
            Log($"NavigateTo - Page: {page}. Parameters: {navigationParameters}");
            // The '../' prefix makes Prism remove the current page before pushing the new one, so
            // going back skips it.
            page = "../" + page;

            var result = await NavigationService.NavigateAsync(page, navigationParameters);
            if (!result.Success)
            {
                Log("Navigation failed: " + result.Exception?.ToString());
            }
        }
        #endregion Navigation

        #region Messages
        /// <summary>
        /// Does not wait for the alert; use ShowInfoPopupAsync to wait until the user dismisses it.
        /// </summary>
        protected void ShowInfoPopup(string title, string message)
        {
            Log("ShowInfoPopup - Title: " + title + ". Message: " + message);
            UserDialogs.Alert(message, title, null);
        }
        protected async Task ShowInfoPopupAsync(string title, string message)
        {
            Log("ShowInfoPopup - Title: " + title + ". Message: " + message);
            await UserDialogs.AlertAsync(message, title, null);
        }
        /// <summary>
        /// The title also serves as the share subject; text and url go into the same request.
        /// </summary>
        protected async Task Share(string chooserTitle, string title, string text, string url)
        {
            await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
            {
                Title = title,
                Text = text,
                Uri = url,
                Subject = title
            });
        }
        #endregion Messages

        #region Diagnostics Helper
        protected void Log(string s)
        {
            Helper.LogDebug(s);
        }
        #endregion Diagnostics Helper

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// While consent is not given, each call schedules the consent popup: a new thread waits
        /// two seconds, then opens it on the main thread.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            if (!App.ConsentGiven)
            {
                new System.Threading.Thread(() =>
                {
                    System.Threading.Thread.Sleep(2000);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NavigateToAsync(Popup.Consent);
                    });
                }).Start();
            }
        }

        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Prism calls Destroy when the page is removed; it reuses Dispose so both paths end in
        /// DisposeViewModel.
        /// </summary>
        public virtual void Destroy()
        {
            Dispose();
        }
    }
}
