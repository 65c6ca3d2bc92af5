// Stand-in for the Android half of Rg.Plugins.Popup (Android only): Popup.Init/SendBackPressed over PopupNavigation.Instance, and the popup page renderer base.
using System;
using System.Linq;
using Android.Content;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Context context)
        {
            Context = context;
            IsInitialized = true;
        }

        /// <summary>
        /// With a popup open, the top popup gets the back press and is removed unless it handles it; the press counts as handled. Otherwise the handler runs and false is returned.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var navigation = PopupNavigation.Instance;
            if (navigation.PopupStack.Count > 0)
            {
                var page = navigation.PopupStack.Last();
                if (!page.SendBackButtonPressed())
                    Device.BeginInvokeOnMainThread(async () => await navigation.RemovePageAsync(page));
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}

namespace Rg.Plugins.Popup.Droid.Renderers
{
    public class PopupPageRenderer : PageRenderer
    {
        public PopupPageRenderer(Context context) : base(context)
        {
        }
    }
}
