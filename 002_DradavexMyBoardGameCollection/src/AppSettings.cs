/*
 * Stores user settings in the platform preference store through Xamarin.Essentials Preferences,
 * with each property reading and writing one fixed key. Getters return a built-in default when the
 * key is absent, and two of them compute a device-based fallback instead. Three setters save the
 * value first and then call into Helper or App so the change takes effect at once. Nothing is
 * cached, so every get reads the store again.
 */
using System;
using Xamarin.Essentials;

namespace Dradavex.MyBoardGameCollection
{
    public static class AppSettings
    {
        /// <summary>
        /// When no language has been saved, the system's two-letter code is returned but not
        /// written back, so the value follows the device until one is set.
        /// </summary>
        public static string DefaultTranslationLanguage
        {
            get { return Preferences.Get("default-translation-language", null) ?? Helper.GetSystemLanguageTwoLetterCode(); }
            set { Preferences.Set("default-translation-language", value); }
        }

        /// <summary>
        /// Same fallback pattern: an unset key gives the device's default currency, computed again
        /// on each read.
        /// </summary>
        public static string DefaultCurrency
        {
            get { return Preferences.Get("default-currency", null) ?? Helper.GetDefaultCurrencyForDevice(); }
            set { Preferences.Set("default-currency", value); }
        }

        public static string DefaultLanguageCode
        {
            get { return Preferences.Get("default-language-code", null); }
            // The preference is written before Helper.LoadResourceLanguage runs, so the reload
            // happens after the new code is stored. This setting has no fallback, so an unset key
            // reads as null.
            set 
            { 
                Preferences.Set("default-language-code", value);
                Helper.LoadResourceLanguage();
            }
        }

        /// <summary>
        /// Analytics and crash reporting count as enabled until set. Each setter saves first and
        /// then asks App to apply the new choice.
        /// </summary>
        public static bool SendAnalytics
        {
            get { return Preferences.Get("send-analytics", true); }
            set
            {
                Preferences.Set("send-analytics", value);
                App.UpdateAnalytics();
            }
        }

        public static bool SendCrashlytics
        {
            get { return Preferences.Get("send-crashlytics", true); }
            // Works like SendAnalytics, except that it then calls App.UpdateCrashlytics.
            set
            {
                Preferences.Set("send-crashlytics", value);
                App.UpdateCrashlytics();
            }
        }

        public static string BoardGameGeekUsername
        {
            get { return Preferences.Get("bgg-username", null); }
            set { Preferences.Set("bgg-username", value); }
        }

        public static string HighlightedData
        {
            get { return Preferences.Get("highlighted-data", null); }
            set { Preferences.Set("highlighted-data", value); }
        }

        public static string RewardsAsString
        {
            // Defaults to an empty string rather than null.
            get { return Preferences.Get("rewards-as-string", ""); }
            set { Preferences.Set("rewards-as-string", value); }
        }

        /// <summary>
        /// Stored as an eight-digit year-month-day string, so any time of day is dropped on save
        /// and a read returns midnight of that day.
        /// </summary>
        public static DateTime? HighlightedDataDate
        {
            get
            {
                string value = Preferences.Get("highlighted-data-date", null);
                if (value == null)
                {
                    return null;
                } 
                else
                {
                    DateTime date;
                    // A stored string that does not match the format gives null instead of
                    // throwing.
                    if (DateTime.TryParseExact(value, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out date))
                    {
                        return date;
                    }

                    return null;
                }
            }
            set
            {
                // When the date is null, the null-conditional call passes null on to
                // Preferences.Set.
                Preferences.Set("highlighted-data-date", value?.ToString("yyyyMMdd"));
            }
        }

        public static int LaunchCount
        {
            get { return Preferences.Get("launch-count", 0); }
            set { Preferences.Set("launch-count", value); }
        }

        public static bool HasRatedOrFeedback
        {
            get { return Preferences.Get("has-rated-or-feedback", false); }
            set { Preferences.Set("has-rated-or-feedback", value); }
        }

        public static bool FixSmallUrls
        {
            get { return Preferences.Get("fix-small-urls", false); }
            set { Preferences.Set("fix-small-urls", value); }
        }

        public static string TrackingViewJson
        {
            get { return Preferences.Get("tracking-view-json", null); }
            set { Preferences.Set("tracking-view-json", value); }
        }

        public static string LastCurrencyUsed
        {
            get { return Preferences.Get("last-currency-used", null); }
            set { Preferences.Set("last-currency-used", value); }
        }

        public static string SelectedCollectionId
        {
            get { return Preferences.Get("selected-collection-id", null); }
            set { Preferences.Set("selected-collection-id", value); }
        }

        public static bool IgnoreExpansionsForTotalCount
        {
            get { return Preferences.Get("ignore-expansions-for-total-count", false); }
            set { Preferences.Set("ignore-expansions-for-total-count", value); }
        }

        public static bool IndentExpansions
        {
            get { return Preferences.Get("indent-expansions", true); }
            set { Preferences.Set("indent-expansions", value); }
        }

        public static string EbayLanguageCode
        {
            get { return Preferences.Get("ebay-language-code", null); }
            set { Preferences.Set("ebay-language-code", value); }
        }

        public static bool IsSyncEnabledForUWP
        {
            get { return Preferences.Get("sync-enabled-for-uwp", false); }
            set { Preferences.Set("sync-enabled-for-uwp", value); }
        }
    }
}
