// Stand-in for Prism.Forms navigation with Prism.Plugin.Popups behaviour (not served on NuGet): names are resolved to registered pages, popups go on the Rg popup stack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Prism.Mvvm;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface IInitializeAsync
    {
        Task InitializeAsync(INavigationParameters parameters);
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        int Count { get; }
        void Add(string key, object value);
        bool ContainsKey(string key);
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
        Task<INavigationResult> GoBackAsync();
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public int Count => _entries.Count;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(x => x.Key == key);

        public T GetValue<T>(string key) => TryGetValue(key, out T value) ? value : default;

        // Values are read as the asked type: null as default, assignable values as they are, enums
        // from names or numbers, IConvertible values converted (an int read as string), T? as T.
        public bool TryGetValue<T>(string key, out T value)
        {
            value = default;
            foreach (var entry in _entries.Where(x => x.Key == key))
            {
                if (entry.Value == null || entry.Value is T)
                {
                    value = (T)entry.Value;
                    return true;
                }
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                try
                {
                    if (type.IsEnum)
                        value = (T)(entry.Value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, entry.Value));
                    else if (entry.Value is IConvertible)
                        value = (T)Convert.ChangeType(entry.Value, type);
                    else
                        return false;
                    return true;
                }
                catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
                {
                    return false;
                }
            }
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Keys and values are joined as they are, without the URI escaping that Prism's ToString
        /// applies to each of them.
        /// </summary>
        public override string ToString() => "?" + string.Join("&", _entries.Select(x => x.Key + "=" + x.Value));
    }

    internal class NavigationResult : INavigationResult
    {
        public NavigationResult(Exception exception) => Exception = exception;

        public bool Success => Exception == null;
        public Exception Exception { get; }
    }

    // Navigation bound to a page (null: the app's service, which works from the page on top).
    // Names: "/A/B" replaces the app's main page, "name" pushes, "../name" replaces the bound page,
    // "../" goes back. The parameters object reaches OnNavigatedFrom of the page left and
    // OnNavigatedTo of the page shown; a TabbedPage passes them on to its selected tab.
    public class PageNavigationService : INavigationService
    {
        internal static readonly Dictionary<string, Type> Routes = new Dictionary<string, Type>();
        internal static IServiceProvider Container;
        // Popups opened by navigation; when one is closed elsewhere (background, back button) the
        // callbacks still run.
        private static readonly HashSet<PopupPage> Popups = new HashSet<PopupPage>();
        private static bool _popping;
        private readonly Page _page;

        static PageNavigationService()
        {
            PopupNavigation.Instance.Popped += OnPopped;
        }

        public PageNavigationService(Page page)
        {
            _page = page;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
            => Run(() => Navigate(name, parameters ?? new NavigationParameters()));

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
            => Run(() => GoBack(parameters ?? new NavigationParameters()));

        private static async Task<INavigationResult> Run(Func<Task> navigation)
        {
            try
            {
                await navigation();
                return new NavigationResult(null);
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        private async Task Navigate(string name, INavigationParameters parameters)
        {
            if (name.StartsWith("/"))
            {
                var oldMainPage = Application.Current.MainPage;
                var left = Top();
                Page root = null, last = null;
                // Each segment is looked up whole as a registered name. A query string such as
                // "A?id=1" is therefore not split off into parameters as Prism does: the lookup
                // fails and the result carries the exception.
                foreach (var segment in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    last = await Create(segment, parameters);
                    // Every segment after the first is pushed into the first page, so that page
                    // must be a NavigationPage. With any other page the cast throws and the
                    // navigation fails, where Prism would show the later pages modally.
                    if (root == null)
                        root = last;
                    else
                        await ((NavigationPage)root).PushAsync(last, false);
                }
                Application.Current.MainPage = root;
                Notify(left, parameters, false);
                foreach (var page in (oldMainPage as NavigationPage)?.Navigation.NavigationStack ?? new[] { oldMainPage })
                    Destroy(page);
                Notify(last, parameters, true);
            }
            else if (name == "../")
            {
                await GoBack(parameters);
            }
            else
            {
                // Only one leading "../" is taken off, so "../../B" looks up the name "../B" and
                // fails, where Prism removes one more page for each further "../".
                var replace = name.StartsWith("../");
                var left = replace ? _page ?? Top() : Top();
                var page = await Create(replace ? name.Substring(3) : name, parameters);
                if (page is PopupPage popup)
                {
                    Popups.Add(popup);
                    await PopupNavigation.Instance.PushAsync(popup);
                }
                else
                {
                    // Root casts the app's main page to NavigationPage, so pushing a page that is
                    // not a popup throws under any other main page, where Prism pushes modally.
                    await Root().PushAsync(page);
                }
                if (replace)
                    await Remove(left);
                Notify(left, parameters, false);
                Notify(page, parameters, true);
                if (replace)
                    Destroy(left);
            }
        }

        private async Task GoBack(INavigationParameters parameters)
        {
            var left = _page ?? Top();
            if (!(left is PopupPage) && (Root().Navigation.NavigationStack.Count < 2 || !Root().Navigation.NavigationStack.Contains(left)))
                throw new InvalidOperationException("There is no page to go back to.");
            await Remove(left);
            Notify(left, parameters, false);
            Notify(Top(), parameters, true);
            Destroy(left);
        }

        private static async Task Remove(Page page)
        {
            if (page is PopupPage popup)
            {
                Popups.Remove(popup);
                await PopupNavigation.Instance.RemovePageAsync(popup);
            }
            else if (Root().CurrentPage == page)
            {
                _popping = true;
                try { await Root().PopAsync(); }
                finally { _popping = false; }
            }
            else
            {
                Root().Navigation.RemovePage(page);
            }
        }

        private static void OnPopped(object sender, PopupNavigationEventArgs e)
        {
            if (!Popups.Remove(e.Page))
                return;
            var parameters = new NavigationParameters();
            Notify(e.Page, parameters, false);
            Notify(Top(), parameters, true);
            Destroy(e.Page);
        }

        // The device's back key pops the navigation page itself; the pages are told as on a GoBack.
        private static void OnSystemPopped(object sender, NavigationEventArgs e)
        {
            if (_popping)
                return;
            var parameters = new NavigationParameters();
            Notify(e.Page, parameters, false);
            Notify(Top(), parameters, true);
            Destroy(e.Page);
        }

        private static async Task<Page> Create(string name, INavigationParameters parameters)
        {
            if (!Routes.TryGetValue(name, out var type))
                throw new KeyNotFoundException($"No page is registered for navigation as '{name}'.");
            var page = (Page)ActivatorUtilities.CreateInstance(Container, type);
            if (page is NavigationPage navigationPage)
                navigationPage.Popped += OnSystemPopped;
            if (ViewModelLocator.GetAutowireViewModel(page) == null)
                ViewModelLocator.SetAutowireViewModel(page, true);
            if (page.BindingContext is IInitializeAsync initialize)
                await initialize.InitializeAsync(parameters);
            return page;
        }

        private static NavigationPage Root() => (NavigationPage)Application.Current.MainPage;

        // The page the user sees: the top popup, else the top of the main page's stack.
        private static Page Top()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
                return popups[popups.Count - 1];
            var main = Application.Current?.MainPage;
            return (main as NavigationPage)?.CurrentPage ?? main;
        }

        private static void Notify(Page page, INavigationParameters parameters, bool to)
        {
            foreach (var aware in new object[] { page, page?.BindingContext }.OfType<INavigationAware>().Distinct())
            {
                if (to)
                    aware.OnNavigatedTo(parameters);
                else
                    aware.OnNavigatedFrom(parameters);
            }
            if (page is TabbedPage tabbedPage)
                Notify(tabbedPage.CurrentPage, parameters, to);
        }

        private static void Destroy(Page page)
        {
            foreach (var destructible in new object[] { page, page?.BindingContext }.OfType<IDestructible>().Distinct())
                destructible.Destroy();
            if (page is TabbedPage tabbedPage)
            {
                foreach (var child in tabbedPage.Children)
                    Destroy(child);
            }
        }
    }
}
