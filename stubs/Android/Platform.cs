// Stand-in for Xamarin.Forms.Platform.Android (Android only, not usable here): FormsAppCompatActivity and renderer/effect bases over a headless platform that draws nothing and keeps page state for the host.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application _application;
        bool _activityCreated, _started;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            _activityCreated = true;
            Application.ClearCurrent();
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            if (!_activityCreated)
                throw new InvalidOperationException("Activity OnCreate was not called prior to loading the application.");
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            // The Android activity builds a platform and sets its content view, but this only
            // records the activity and application and computes the visible pages once.
            Headless.Load(this, application);
            CheckForAppLink(Intent);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started)
            {
                _application?.SendResume();
            }
            else
            {
                _started = true;
                _application?.SendStart();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            _application?.SendSleep();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            CheckForAppLink(intent);
        }

        /// <summary>The top modal page (or the main page) handles the press first; unhandled, the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var page = _application?.MainPage;
            var top = page?.Navigation.ModalStack.LastOrDefault() ?? page;
            if (top != null && top.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        void CheckForAppLink(Intent intent)
        {
            if (intent?.Action == Intent.ActionView && !string.IsNullOrEmpty(intent.DataString))
                _application?.SendOnAppLinkRequestReceived(new Uri(intent.DataString));
        }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        public ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        /// <summary>
        /// The control is only stored; the Android renderer also adds it as a child view.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B), (int)(255 * self.A));
        }
    }

    /// <summary>What the headless platform shows: the loaded app's visible pages, renderers made for them, and URIs opened.</summary>
    public static class Headless
    {
        static readonly ConditionalWeakTable<VisualElement, object> s_renderers = new ConditionalWeakTable<VisualElement, object>();
        static readonly object s_none = new object();
        static Activity s_activity;
        static Application s_app;
        static List<Page> s_visible = new List<Page>();

        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        /// <summary>Pages on screen, outermost first: the top modal or main page with the current page of each container, then open popups.</summary>
        public static IReadOnlyList<Page> VisiblePages => s_visible;

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return s_renderers.TryGetValue(element, out var r) ? r as IVisualElementRenderer : null;
        }

        internal static void Load(Activity activity, Application app)
        {
            s_activity = activity;
            s_app = app;
            s_visible = new List<Page>();
            Update();
        }

        // Runs after every UI loop item: pages that came on screen get Appearing, pages that left get Disappearing.
        internal static void Update()
        {
            if (s_app == null || s_activity.IsFinishing)
                return;
            var now = new List<Page>();
            var main = s_app.MainPage;
            if (main != null)
                Collect(main.Navigation.ModalStack.LastOrDefault() ?? main, now);
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                Collect(popup, now);
            var old = s_visible;
            s_visible = now;
            foreach (var page in old.Where(p => !now.Contains(p)).Reverse())
                page.SendDisappearing();
            foreach (var page in now.Where(p => !old.Contains(p)))
                page.SendAppearing();
            foreach (var page in now)
                AttachRenderers(page);
        }

        static void Collect(Page page, List<Page> into)
        {
            if (page == null)
                return;
            into.Add(page);
            if (page is FlyoutPage flyout)
            {
                if (flyout.IsPresented)
                    Collect(flyout.Flyout, into);
                Collect(flyout.Detail, into);
            }
            else if (page is IPageContainer<Page> container)
            {
                Collect(container.CurrentPage, into);
            }
        }

        // Like the Android platform, an element on screen is platform-enabled, and one whose type has a registered renderer gets one, made once.
        static void AttachRenderers(Element element)
        {
            if (element is VisualElement visual && !s_renderers.TryGetValue(visual, out _))
            {
                visual.IsPlatformEnabled = true;
                var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(visual, s_activity);
                s_renderers.Add(visual, (object)renderer ?? s_none);
                renderer?.SetElement(visual);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                AttachRenderers(child);
        }
    }

    /// <summary>A page's DisplayAlert/DisplayActionSheet/DisplayPromptAsync request, open until the host or a test answers it.</summary>
    public sealed class PageDialog
    {
        readonly Action<string> _answer;
        readonly Action _cancel;

        PageDialog(string kind, Page page, string title, string message, IEnumerable<string> buttons, Action<string> answer, Action cancel)
        {
            Kind = kind;
            Page = page;
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => b != null).ToList();
            _answer = answer;
            _cancel = cancel;
        }

        /// <summary>Open dialogs, oldest first.</summary>
        public static List<PageDialog> Open { get; } = new List<PageDialog>();

        public string Kind { get; }
        public Page Page { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
        public string Placeholder { get; private set; }
        public string InitialValue { get; private set; }

        /// <summary>Taps the button with this text (alert, action sheet) or enters this text and accepts (prompt).</summary>
        public void Answer(string choiceOrText) => Close(() => _answer(choiceOrText));

        /// <summary>Dismisses the dialog as the back key does.</summary>
        public void Cancel() => Close(_cancel);

        void Close(Action complete)
        {
            Looper.MainLooper.Post(() =>
            {
                if (Open.Remove(this))
                    complete();
            });
        }

        internal static void Subscribe()
        {
            var subscriber = new object();
            // Android's platform answers these messages with native dialogs, but here each request
            // waits in Open until Answer or Cancel is called.
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, a) =>
                Open.Add(new PageDialog("alert", page, a.Title, a.Message, new[] { a.Accept, a.Cancel },
                    s => a.SetResult(a.Accept != null && string.Equals(s, a.Accept, StringComparison.OrdinalIgnoreCase)),
                    () => a.SetResult(false))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, a) =>
            {
                var buttons = new[] { a.Destruction }.Concat(a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Cancel }).ToList();
                Open.Add(new PageDialog("actionsheet", page, a.Title, null, buttons,
                    s => a.SetResult(buttons.FirstOrDefault(b => string.Equals(b, s, StringComparison.OrdinalIgnoreCase)) ?? s),
                    () => a.SetResult(a.Cancel)));
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, a) =>
                Open.Add(new PageDialog("prompt", page, a.Title, a.Message, new[] { a.Accept, a.Cancel }, a.SetResult, () => a.SetResult(null))
                {
                    Placeholder = a.Placeholder,
                    InitialValue = a.InitialValue
                }));
        }
    }
}
