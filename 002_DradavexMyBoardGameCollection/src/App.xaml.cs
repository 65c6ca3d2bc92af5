/*
 * Starts the Prism and DryIoc application on Xamarin.Forms. RegisterTypes binds services and each
 * page or popup name to its view and view model. OnInitialized loads the language, builds the XAML
 * resources and opens the root page, then refreshes the premium flag and counts the launch;
 * OnStart starts App Center and applies the user's crash and analytics choices. Static members
 * hold state shared across the app: the cached auth context, which is refreshed on demand, lazily
 * built ad and reward objects, and the running App instance. A start-up failure replaces MainPage
 * with a page that shows the exception, and links to the board game site open the detail page for
 * the id in the path.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.CloudService.Auth;
using Dradavex.MyBoardGameCollection.Objects;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection
{
  public partial class App : Prism.DryIoc.PrismApplication
  {
    /// <summary>
    /// Replaces the cached context outright, and GetUserContext keeps returning it until its
    /// token's ExpiresOn has passed.
    /// </summary>
    public static void SetUserContext(AuthContext userContext)
    {
      App._userContext = userContext;
    }

    public static async Task<AuthContext> GetUserContext()
    {
      // A refresh happens only when nothing is cached or the expiry is already in the past. For
      // example, ExpiresOn 10:00 checked at 10:01 refreshes, while at 9:59 the cached context is
      // reused even though it expires a minute later.
      if (App._userContext == null || App._userContext.AuthenticationResult.ExpiresOn < DateTimeOffset.Now)
      {
        Helper.LogDebug("Authorisation token expired. Refreshing");
        // The refreshed context replaces the cache, so later calls reuse it until it expires in
        // turn.
        App._userContext = await AuthHelper.GetUserContextForExistingLoginAsync();
        Helper.LogDebug("Authorisation token refreshed.");
      }
      else
        Helper.LogDebug("Authorisation token found. Expires on " + App._userContext.AuthenticationResult.ExpiresOn.ToString("dd/MM/yyyy HH:mm:ss") + ", now " + DateTimeOffset.Now.ToString("dd/MM/yyyy HH:mm:ss") + ".");
      return App._userContext;
    }

    /// <summary>
    /// Hands the platform's initializer to Prism, which uses it for platform-specific registrations
    /// alongside RegisterTypes.
    /// </summary>
    public App(IPlatformInitializer initializer = null)
      : base(initializer)
    {
    }

    public bool IsRootPage
    {
      get
      {
        // True when the navigation stack holds exactly one page. Assumes MainPage is set, as by
        // the "/NavigationPage/MainPage" navigation.
        return this.MainPage.Navigation.NavigationStack.Count == 1;
      }
    }

    public static AdDirector Ads
    {
      get
      {
        // Built on first access and then reused for the rest of the app's life.
        return App._ads ?? (App._ads = new AdDirector());
      }
    }

    public static RewardTracker RewardTracker
    {
      get
      {
        // The full namespace is needed because this property has the same name as the type; Create
        // runs once, on the first read.
        return App._rewards ?? (App._rewards = Dradavex.MyBoardGameCollection.Objects.RewardTracker.Create());
      }
    }

    /// <summary>
    /// Assigned in OnInitialized, so it is null until initialization has begun.
    /// </summary>
    public static App Instance { get; private set; }

    public static object UIParent { get; set; }

    public App()
    {
    }

    protected override async void OnInitialized()
    {
      // The part logs read this one stopwatch, so each time is cumulative from the start of the
      // method, not the cost of that step alone.
      Stopwatch stopwatch = Stopwatch.StartNew();
      Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
      App.Instance = this;
      Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 1) took {0}ms.", stopwatch.ElapsedMilliseconds));

      try
      {
        // The language is loaded before InitializeComponent and before any page is built.
        Helper.LoadResourceLanguage();
        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 2) took {0}ms.", stopwatch.ElapsedMilliseconds));

        try
        {
          this.InitializeComponent();
          Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 3) took {0}ms.", stopwatch.ElapsedMilliseconds));
        }
        catch (Exception ex)
        {
          // Logged here and rethrown so the outer catch still shows the error page and reports to
          // Crashes.
          Helper.LogDebug(ex);
          throw;
        }

        // The cached purchase flag lets the main page be built without waiting; the awaited
        // HasPurchased call further down overwrites it after navigation.
        App.HasBoughtPremium = PurchaseHelper.HasPurchasedCached();
        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 4) took {0}ms.", stopwatch.ElapsedMilliseconds));
        // The absolute path resets the stack so MainPage is the only page inside a NavigationPage,
        // which is the state IsRootPage tests for.
        INavigationResult navResult = await this.NavigationService.NavigateAsync("/NavigationPage/MainPage");

        // A failed navigation is reported through the result rather than thrown, so it has to be
        // checked here to reach the error page.
        if (!navResult.Success)
          this.SetMainPageFromException(navResult.Exception);

        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 5) took {0}ms.", stopwatch.ElapsedMilliseconds));
        // A null default language is recorded as "[NONE]" so the property is always present.
        Analytics.TrackEvent("AppLaunch", new Dictionary<string, string>()
        {
          {
            "Language",
            AppSettings.DefaultLanguageCode ?? "[NONE]"
          }
        });
        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 6) took {0}ms.", stopwatch.ElapsedMilliseconds));
        App.HasBoughtPremium = await PurchaseHelper.HasPurchased();
        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 7) took {0}ms.", stopwatch.ElapsedMilliseconds));
        // An exception in any earlier step jumps to the catch, so only a launch that got this far
        // is counted.
        ++AppSettings.LaunchCount;
        this.PreventLinkerFromStrippingCommonLocalizationReferences();
        Helper.LogDebug(string.Format(" = = = = => OnInitialized (part 8) took {0}ms.", stopwatch.ElapsedMilliseconds));
      }
      catch (Exception ex)
      {
        // The error page replaces whatever MainPage was; the exception is then logged and sent to
        // Crashes.
        this.SetMainPageFromException(ex);
        Helper.LogDebug(ex.ToString());
        Crashes.TrackError(ex);
      }

      Helper.LogDebug(string.Format(" = = = = => OnInitialized took {0}ms.", stopwatch.ElapsedMilliseconds));
    }

    // Pages and popups are registered under the names in Pages and Popup; a view's model is
    // built by the container with a navigation service bound to that view.
    protected override void RegisterTypes(IContainerRegistry containerRegistry)
    {
      // One shared aggregator, so publishers and subscribers in different view models use the same
      // hub.
      containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
      containerRegistry.RegisterInstance<IUserDialogs>(UserDialogs.Instance);
      containerRegistry.RegisterSingleton<Data.DataRepository>();
      // Each resolve of ICloudService gets a new BoardGameGeekCloudService, and the concrete type
      // is also registered so it can be requested directly.
      containerRegistry.Register<CloudService.ICloudService, CloudService.BoardGameGeek.BoardGameGeekCloudService>();
      containerRegistry.Register<CloudService.BoardGameGeek.BoardGameGeekCloudService>();
      containerRegistry.RegisterForNavigation<NavigationPage>();
      containerRegistry.RegisterForNavigation<Views.MainPage, ViewModels.MainViewModel>();
      containerRegistry.RegisterForNavigation<Views.BoardGameDetailPage, ViewModels.BoardGameDetailViewModel>(Pages.BoardGame);
      containerRegistry.RegisterForNavigation<Views.BoardGameEditPage, ViewModels.BoardGameEditViewModel>(Pages.BoardGameEdit);
      containerRegistry.RegisterForNavigation<Views.CollectionListPage, ViewModels.CollectionListViewModel>(Pages.CollectionList);
      containerRegistry.RegisterForNavigation<Views.CollectionEditPage, ViewModels.CollectionEditViewModel>(Pages.CollectionEdit);
      containerRegistry.RegisterForNavigation<Views.TagListPage, ViewModels.TagListViewModel>(Pages.TagList);
      containerRegistry.RegisterForNavigation<Views.TagEditPage, ViewModels.TagEditViewModel>(Pages.TagEdit);
      containerRegistry.RegisterForNavigation<Views.PersonListPage, ViewModels.PersonListViewModel>(Pages.PersonList);
      containerRegistry.RegisterForNavigation<Views.PersonEditPage, ViewModels.PersonEditViewModel>(Pages.PersonEdit);
      containerRegistry.RegisterForNavigation<Views.LocationListPage, ViewModels.LocationListViewModel>(Pages.LocationList);
      containerRegistry.RegisterForNavigation<Views.LocationEditPage, ViewModels.LocationEditViewModel>(Pages.LocationEdit);
      containerRegistry.RegisterForNavigation<Views.PlaySessionListPage, ViewModels.PlaySessionListViewModel>(Pages.PlaySessionList);
      containerRegistry.RegisterForNavigation<Views.PlaySessionEditPage, ViewModels.PlaySessionEditViewModel>(Pages.PlaySessionEdit);
      containerRegistry.RegisterForNavigation<Views.LanguageListPage, ViewModels.LanguageListViewModel>(Pages.LanguageList);
      containerRegistry.RegisterForNavigation<Views.LanguageEditPage, ViewModels.LanguageEditViewModel>(Pages.LanguageEdit);
      containerRegistry.RegisterForNavigation<Views.SettingsPage, ViewModels.SettingsViewModel>(Pages.Settings);
      containerRegistry.RegisterForNavigation<Views.ToolHealthTrackerPage, ViewModels.ToolHealthTrackerViewModel>(Pages.ToolHealthTracker);
      containerRegistry.RegisterForNavigation<Views.ToolDicePage, ViewModels.ToolDiceViewModel>(Pages.ToolDice);
      containerRegistry.RegisterForNavigation<Views.Popups.TextPopupPage, ViewModels.Popups.TextPopupViewModel>(Popup.Text);
      containerRegistry.RegisterForNavigation<Views.Popups.ImagePopupPage, ViewModels.Popups.ImagePopupViewModel>(Popup.Image);
      containerRegistry.RegisterForNavigation<Views.Popups.CommentsPopupPage, ViewModels.Popups.CommentsPopupViewModel>(Popup.Comments);
      containerRegistry.RegisterForNavigation<Views.Popups.VideosPopupPage, ViewModels.Popups.VideosPopupViewModel>(Popup.Videos);
      containerRegistry.RegisterForNavigation<Views.Popups.RecommendedPopupPage, ViewModels.Popups.RecommendedPopupViewModel>(Popup.Recommended);
      containerRegistry.RegisterForNavigation<Views.Popups.FilterPopupPage, ViewModels.Popups.FilterPopupViewModel>(Popup.Filter);
      containerRegistry.RegisterForNavigation<Views.Popups.MultiSelectPopupPage, ViewModels.Popups.MultiSelectPopupViewModel>(Popup.MultiSelect);
      containerRegistry.RegisterForNavigation<Views.Popups.ConfirmPopupPage, ViewModels.Popups.ConfirmPopupViewModel>(Popup.Confirm);
      containerRegistry.RegisterForNavigation<Views.Popups.MediaEditPopupPage, ViewModels.Popups.MediaEditPopupViewModel>(Popup.MediaEdit);
      containerRegistry.RegisterForNavigation<Views.Popups.MediaListPopupPage, ViewModels.Popups.MediaListPopupViewModel>(Popup.MediaList);
      containerRegistry.RegisterForNavigation<Views.Popups.ConsentPopupPage, ViewModels.Popups.ConsentPopupViewModel>(Popup.Consent);
      containerRegistry.RegisterForNavigation<Views.Popups.PurchasePopupPage, ViewModels.Popups.PurchasePopupViewModel>(Popup.Purchase);
      containerRegistry.RegisterForNavigation<Views.Popups.BarcodeScanPopupPage, ViewModels.Popups.BarcodeScanPopupViewModel>(Popup.BarcodeScan);
      containerRegistry.RegisterForNavigation<Views.Popups.SearchFilterPopupPage, ViewModels.Popups.SearchFilterPopupViewModel>(Popup.SearchFilter);
      containerRegistry.RegisterForNavigation<Views.Popups.BarcodePopupPage, ViewModels.Popups.BarcodePopupViewModel>(Popup.Barcode);
      containerRegistry.RegisterForNavigation<Views.Popups.LoanPopupPage, ViewModels.Popups.LoanPopupViewModel>(Popup.Loan);
      containerRegistry.RegisterForNavigation<Views.Popups.StatisticsPopupPage, ViewModels.Popups.StatisticsPopupViewModel>(Popup.Statistics);
      containerRegistry.RegisterForNavigation<Views.Popups.UserProfilePopupPage, ViewModels.Popups.UserProfilePopupViewModel>(Popup.UserProfile);
      containerRegistry.RegisterForNavigation<Views.Popups.RedditPostsPopupPage, ViewModels.Popups.RedditPostsPopupViewModel>(Popup.RedditPosts);
      containerRegistry.RegisterForNavigation<Views.Popups.CarouselPopupPage, ViewModels.Popups.CarouselPopupViewModel>(Popup.Carousel);
      // Tabs of MainPage: their models come from ViewModelLocator.AutowireViewModel in XAML.
      ViewModelLocationProvider.Register<Views.BoardGameSearchPage, ViewModels.BoardGameSearchViewModel>();
      ViewModelLocationProvider.Register<Views.BoardGameListPage, ViewModels.BoardGameListViewModel>();
      ViewModelLocationProvider.Register<Views.ToolListPage, ViewModels.ToolListViewModel>();
      ViewModelLocationProvider.Register<Views.MoreListPage, ViewModels.MoreListViewModel>();
    }

    protected override void OnAppLinkRequestReceived(Uri uri)
    {
      base.OnAppLinkRequestReceived(uri);
      Helper.LogDebug("AppLinkRequest: " + uri.ToString());

      // Only links on that host with at least two path parts are handled; anything else is ignored
      // after the base call and the log line.
      if (!(uri.Host.ToLowerInvariant() == "boardgamegeek.com") || uri.Segments.Length < 3)
        return;
      Helper.StartStopwatch();
      string cloudId = uri.Segments[2].Replace("/", "");
      string nameSegment = "";

      // Without a fourth segment the name stays empty, and ToTitleCase returns it unchanged.
      if (uri.Segments.Length >= 4)
        nameSegment = uri.Segments[3].Replace("/", "");
      string name = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(nameSegment);

      NavigationParameters parameters = new NavigationParameters()
      {
        {
          "cloudid",
          (object) cloudId
        },
        {
          "name",
          (object) name
        }
      };
      // The navigation is started but not awaited, so this handler returns before the detail page
      // opens.
      this.NavigationService.NavigateAsync(Pages.BoardGame, parameters).ConfigureAwait(false);
    }

    protected override void OnStart()
    {
      Stopwatch stopwatch = Stopwatch.StartNew();
      // Analytics and Crashes are switched on or off from the settings only after AppCenter.Start
      // has registered them.
      base.OnStart();
      AppCenter.Start("android=YOUR_ANDROID_APP_SECRET;uwp=YOUR_UWP_APP_SECRET;ios=YOUR_IOS_APP_SECRET", typeof (Microsoft.AppCenter.Analytics.Analytics), typeof (Crashes));
      App.UpdateCrashlytics();
      App.UpdateAnalytics();
      Helper.LogDebug(string.Format(" = = = = => OnStart took {0}ms.", stopwatch.ElapsedMilliseconds));
    }

    private void PreventLinkerFromStrippingCommonLocalizationReferences()
    {
      // These objects are created only so the calendar types are referenced and kept in the build;
      // the instances are discarded at once.
      new ThaiBuddhistCalendar();
      new GregorianCalendar();
      new PersianCalendar();
      new UmAlQuraCalendar();
    }

    private void SetMainPageFromException(Exception ex)
    {
      // Builds a bare page instead of navigating, so it still works when navigation itself is what
      // failed.
      this.MainPage = new ContentPage()
      {
        BackgroundColor = Color.White,
        Content = new StackLayout()
        {
          Padding = new Thickness(40.0),
          Children = {
            new Label()
            {
              // The title is the exception's type name, or the fallback text when ex is null; the
              // body below shows ex.ToString(), which is an empty string when ex is null.
              Text = ex?.GetType()?.Name ?? "Unknown Error encountered",
              FontAttributes = FontAttributes.Bold,
              HorizontalOptions = LayoutOptions.Center
            },
            new ScrollView()
            {
              Content = new Label()
              {
                Text = string.Format("{0}", ex),
                LineBreakMode = LineBreakMode.WordWrap
              }
            }
          }
        }
      };
    }

    private void LogUnobservedTaskExceptions()
    {
      TaskScheduler.UnobservedTaskException += (sender, e) => {};
    }

    /// <summary>
    /// Public and static so it can be called again when AppSettings.SendCrashlytics changes; being
    /// async void, it returns before the new state has been applied.
    /// </summary>
    public static async void UpdateCrashlytics() => await Crashes.SetEnabledAsync(AppSettings.SendCrashlytics);

    /// <summary>
    /// Works the same way as UpdateCrashlytics, using AppSettings.SendAnalytics for the Analytics
    /// service.
    /// </summary>
    public static async void UpdateAnalytics() => await Analytics.SetEnabledAsync(AppSettings.SendAnalytics);
  }
}
