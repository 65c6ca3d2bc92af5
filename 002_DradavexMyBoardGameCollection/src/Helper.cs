/*
 * Static helpers shared across the app: platform flags, localized resource text and the active UI
 * culture, JSON and delimiter-based string conversions, list joining, and collection syncing. It
 * also covers HTTP calls with a URL-keyed cache, and launchers for sharing, email, the browser,
 * translation and store pages. LoadResourceLanguage sets AppResources.Culture, and
 * GetTranslationText reads it, so the language must be loaded before translated text is fetched.
 * The HTTP helpers catch request errors and return null, default or nothing instead of throwing.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.Base;
using Dradavex.MyBoardGameCollection.Objects;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection
{
    public static class Helper
    {
        #region Properties

        /// <summary>
        /// This is the base name of the embedded resources, which are looked up in the assembly
        /// that contains TranslateExtension.
        /// </summary>
        private const string ResourceId =
            "Dradavex.MyBoardGameCollection.Resources.AppResources";

        public static readonly string HtmlNewLine = "<br />";

        /// <summary>
        /// These flags are computed once, when the type initializes, from Device.RuntimePlatform.
        /// </summary>
        public static readonly bool IsUWP =
            Device.RuntimePlatform == "UWP";

        public static readonly bool IsNotUWP =
            Device.RuntimePlatform != "UWP";

        public static readonly bool IsiOS =
            Device.RuntimePlatform == "iOS";

        public static readonly bool IsNotiOS =
            Device.RuntimePlatform != "iOS";

        /// <summary>
        /// Lazy, so the ResourceManager is built on the first translation lookup rather than when
        /// the class initializes.
        /// </summary>
        public static readonly Lazy<ResourceManager> ResourceManager =
            new Lazy<ResourceManager>(() => new ResourceManager
            (
                ResourceId,
                typeof(Extensions.TranslateExtension).GetTypeInfo().Assembly
            ));

        #endregion

        #region UI

        public static ImageSource GetFontImageSource(string name, Color? color = null, double size = 24)
        {
            if (color == null)
            {
                // When no color is passed, it is looked up in the app resources at call time.
                color = ResourceHelper.Get<Color>("TextPrimaryColor");
            }

            return new FontImageSource
            {
                FontFamily = "icon-font",
                Size = size,
                Glyph = name,
                Color = color.Value
            };
        }

        #endregion

        #region Date

        /// <summary>
        /// Uses the current culture's long date pattern; a null input gives null.
        /// </summary>
        public static string ConvertDateToUIString(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return null;
            }

            return dt.Value.ToLongDateString();
        }

        #endregion

        #region String

        public static string GetResourceString(string file)
        {
            // The file name is relative to the embedded Assets folder, so "x.html" resolves to
            // "Dradavex.MyBoardGameCollection.Assets.x.html". An unknown name gives a null stream,
            // and StreamReader then throws ArgumentNullException.
            using (Stream stream = typeof(Helper).Assembly.GetManifestResourceStream("Dradavex.MyBoardGameCollection.Assets." + file))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion

        #region Language

        public static void LoadResourceLanguage()
        {
            // The language is chosen in this order: the saved setting, then the device language. A
            // code the Language list does not know, or one shorter than two characters, becomes
            // "en".
            string languageCode = AppSettings.DefaultLanguageCode;
            if (string.IsNullOrEmpty(languageCode))
            {
                languageCode = GetSystemLanguageTwoLetterCode();
            }

            if (Objects.Language.GetLanguageByTwoLetterCode(languageCode) == null)
            {
                languageCode = null;
            }

            if (string.IsNullOrEmpty(languageCode) || languageCode.Length < 2)
            {
                languageCode = "en";
            }

            var properties = new Dictionary<string, string>
            {
                { "Language", languageCode}
            };
            Analytics.TrackEvent("LoadResourceLanguage", properties);

            // Only the first two letters are matched against neutral cultures, so a code such as
            // "pt-BR" would map to neutral "pt".
            CultureInfo ci = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList()
                .FirstOrDefault(element => element.TwoLetterISOLanguageName == languageCode.Substring(0, 2));
            if (ci == null)
            {
                ci = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList()
                    .FirstOrDefault(element => element.TwoLetterISOLanguageName == "en");
            }
            
            Resources.AppResources.Culture = ci;
            // The thread UI culture is set as well, so other culture-aware resource lookups on
            // this thread use the same language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = Resources.AppResources.Culture;
        }

        public static string GetTranslationText(string code, params object[] parameters)
        {
            if (code == null)
            {
                return "";
            }

            CultureInfo ci = Resources.AppResources.Culture;
            // A missing key falls back to the key itself, so untranslated codes are shown as their
            // code text.
            string s = ResourceManager.Value.GetString(code, ci);

            if (s == null)
            {
                s = code;
            }

            // The text is formatted only when arguments are given, so text with literal braces and
            // no arguments is returned as is; with arguments, a placeholder that does not match
            // throws FormatException.
            if (parameters != null && parameters.Length > 0)
            {
                s = string.Format(s, parameters);
            }
            return s;
        }

        #endregion

        #region Network

        public static bool HasInternet()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        #endregion

        #region String <-> String[]

        /// <summary>
        /// This separator packs a string array into one stored string; an element that contains it
        /// would split into extra parts when read back.
        /// </summary>
        public static readonly string StringSplitString = "^o^";
        public static readonly string[] StringSplitStringArray = new[] { Helper.StringSplitString };

        public static string ConvertToString(string[] array)
        {
            if (array == null || array.Length == 0)
            {
                return null;
            }

            return string.Join(StringSplitString, array);
        }

        public static string[] ConvertFromString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return new string[0];
            }

            // Empty elements are dropped, so ["a","","b"] comes back as ["a","b"]. A null or empty
            // string gives an empty array, while ConvertToString turns an empty array into null.
            return s.Split(StringSplitStringArray, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion

        #region Json

        public static T ToObject<T>(string s)
        {
            return JsonConvert.DeserializeObject<T>(s);
        }

        public static String ToString<T>(T s)
        {
            return JsonConvert.SerializeObject(s);
        }

        #endregion

        #region List<String> <-> String

        /// <summary>
        /// Each item is projected and joined in the "a, b &amp; c" form by Join; an empty sequence
        /// gives null.
        /// </summary>
        public static string JoinForRead<T>(IEnumerable<T> items, Func<T, string> selector)
        {
            if (items == null)
            {
                return null;
            }

            return Join(items.Select(selector).ToArray());
        }

        public static string ConvertListToSortedString(IEnumerable<string> arr)
        {
            if (arr == null)
            {
                return null;
            }

            List<string> sortedList = new List<string>(arr);
            // An ordinal sort puts uppercase before lowercase, so "b","A","a" becomes "A","a","b"
            // and is joined as "A, a & b".
            sortedList.Sort(string.CompareOrdinal);

            return Helper.Join(sortedList);
        }

        /// <summary>
        /// Uses a plain ", " with no ampersand; an empty list gives null.
        /// </summary>
        public static string JoinForEdit(IList<string> items)
        {
            if (items == null)
            {
                return null;
            }

            return Helper.Join(items, ", ");
        }

        #endregion

        #region Base64

        public static string NewBase64()
        {
            return GetAsBase64(Guid.NewGuid());
        }

        public static string GetAsBase64(Guid g)
        {
            // A Guid's 16 bytes give 24 Base64 characters, the last two being "=". Removing the
            // padding, "+" and "/" leaves at most 22 characters made only of letters and digits.
            return Convert.ToBase64String(g.ToByteArray()).
                Replace("=", "").
                Replace("+", "").
                Replace("/", "");
        }

        #endregion

        #region Compare Object lists

        /// <summary>
        /// Makes target hold the same ids as source while keeping target's own objects. Ids found
        /// only in source are appended in source order, then target items whose id is not in source
        /// are removed. The removal loop walks backwards so RemoveAt does not shift indexes that
        /// are still to be visited. An item present in both lists keeps the target instance. A null
        /// source throws from ToDictionary.
        /// </summary>
        public static void SyncCollections<T>(
            IList<T> source,
            IList<T> target) where T : SaveableEntity
        {
            if (target is null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // Duplicate ids in either list make ToDictionary throw.
            Dictionary<string, T> targetById = target.ToDictionary(x => x.Id);
            Dictionary<string, T> sourceById = source.ToDictionary(x => x.Id);

            foreach (T item in source)
            {
                if (!targetById.ContainsKey(item.Id))
                {
                    target.Add(item);
                }
            }

            for (int i = target.Count - 1; i >= 0; --i)
            {
                if (!sourceById.ContainsKey(target[i].Id))
                {
                    target.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Works like the overload above, but reads ids through getId so it can handle types that
        /// are not SaveableEntity; duplicate ids make ToDictionary throw here too.
        /// </summary>
        public static void SyncCollections<T>(
            IList<T> source,
            IList<T> target,
            Func<T, string> getId)
        {
            if (target is null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            Dictionary<string, T> targetById = target.ToDictionary(getId);
            Dictionary<string, T> sourceById = source.ToDictionary(getId);

            foreach (T item in source)
            {
                if (!targetById.ContainsKey(getId(item)))
                {
                    target.Add(item);
                }
            }

            for (int i = target.Count - 1; i >= 0; --i)
            {
                if (!sourceById.ContainsKey(getId(target[i])))
                {
                    target.RemoveAt(i);
                }
            }
        }

        #endregion

        
        #region Api

        /// <summary>
        /// Each call uses a new HttpClient. Any failure, including a malformed URL or a non-success
        /// status, is sent to crash tracking and gives null.
        /// </summary>
        public static async Task<string> DownloadTextAsync(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    return await client.GetStringAsync(new Uri(url)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
                Helper.LogDebug("Error downloading text: " + ex);
                return null;
            }
        }

        public static async Task<T> CallJsonApiAsync<T>(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return default;
            }

            // On a cache hit the stored JSON is parsed again without a request, so each call
            // returns a newly built object.
            if (Cache.Get(url, out string cachedJson))
            {
                return JsonConvert.DeserializeObject<T>(cachedJson);
            }

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string json = await client.GetStringAsync(new Uri(url));
                    // An empty reply returns default before Cache.Add, so it is not cached and the
                    // next call requests it again.
                    if (string.IsNullOrEmpty(json))
                    {
                        return default;
                    }

                    return JsonConvert.DeserializeObject<T>(Cache.Add(url, json));
                }
            }
            catch (Exception ex)
            {
                Helper.LogDebug("Error downloading json: " + ex);
                return default;
            } 
        }

        #endregion

        #region Share

        public static void ShareFile(string title, string filepath)
        {
            // The share sheet must be started on the main thread, so the request is queued there
            // and this method returns before the sheet opens.
            Device.BeginInvokeOnMainThread(
                async () =>
                {
                    var request = new ShareFileRequest()
                    {
                        Title = Resources.AppResources.Backup,
                        File = new ShareFile(filepath, "application/json")
                    };

                    await Share.RequestAsync(request);
                });
        }

        #endregion

        #region Debug Time
        public static Stopwatch Stopwatch { get; private set; }

        /// <summary>
        /// Starting again discards any running stopwatch, so only one measurement is live at a
        /// time; elapsed time is read through the Stopwatch property.
        /// </summary>
        public static void StartStopwatch()
        {
            if (Stopwatch != null && Stopwatch.IsRunning)
            {
                Stopwatch.Stop();
                Stopwatch = null;
            }

            Stopwatch = new Stopwatch();
            Stopwatch.Start();
        }
        #endregion

        #region Business Object - HashSet

        /// <summary>
        /// Duplicate keys end up as a single entry, and a null items list throws in the foreach.
        /// </summary>
        public static HashSet<TReturn> GetAsHashSet<T, TReturn>(List<T> items, Func<T, TReturn> selector) where T : UserEntity
        {
            HashSet<TReturn> hashSet = new HashSet<TReturn>();

            foreach (T item in items)
            {
                TReturn key = selector(item);
                if (!hashSet.Contains(key))
                {
                    hashSet.Add(key);
                }
            }

            return hashSet;
        }

        #endregion

        #region Map OS Culture Info to Name and Currency info

        public static string GetSystemLanguageTwoLetterCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        #endregion

        #region Open Web - String/Translation

        public static string EncodeUrlParameter(string urlParameter)
        {
            if (String.IsNullOrEmpty(urlParameter))
            {
                return "";
            }

            // EscapeDataString encodes spaces as %20, and these are turned into '+', so "a b&c"
            // gives "a+b%26c".
            return Uri.EscapeDataString(urlParameter).Replace("%20", "+");
        }

        public static async Task OpenWebTranslate(string text)
        {
            // Slashes become dashes so they are not read as path separators in the fragment URL,
            // and text longer than 5000 characters is cut to its first 5000.
            text = text.Replace("/", "-");
            if (text.Length > 5000)
            {
                text = text.Substring(0, 5000);
            }

            var translationLang = AppSettings.DefaultTranslationLanguage?.ToLowerInvariant();
            if (String.IsNullOrEmpty(translationLang))
            {
                translationLang = "en";
            }

            var transUrl = "https://translate.google.com/#auto/" + translationLang + "/" + text.AsUrlParameter();
            // On iOS the URL uses query-string parameters instead of the fragment form.
            if (Device.RuntimePlatform == "iOS")
            {
                transUrl = "https://translate.google.com/?sl=auto&op=translate&tl=" + translationLang + "&text=" + text.AsUrlParameter();
            }

            await Launcher.OpenAsync(transUrl);
        }

        #endregion

        #region Logging
        public static void LogDebug(string message)
        {
        }

        /// <summary>
        /// As an extension method, an exception can log itself, and ToString includes its stack
        /// trace.
        /// </summary>
        public static void LogDebug(this Exception ex)
        {
            LogDebug(ex.ToString());
        }
        #endregion

        #region Mailer

        /// <summary>
        /// Opens the device mail composer with an empty body. ReturnValue true means the composer
        /// opened, not that any mail was sent. FeatureNotSupportedException gives false without
        /// crash tracking, while any other error is also tracked.
        /// </summary>
        public static async Task<Result<bool>> SendEmail(string to, string subject)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = "",
                    To = new List<string> { to }
                };
                await Email.ComposeAsync(message);

                return new Result<bool>()
                {
                    ReturnValue = true
                };
            }
            catch (FeatureNotSupportedException ex)
            {
                // Email is not supported on this device
                return new Result<bool>()
                {
                    ReturnValue = false,
                    ErrorMessage = "Failed. Reason: " + ex.Message
                };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
                // Some other exception occurred
                return new Result<bool>()
                {
                    ReturnValue = false,
                    ErrorMessage = "Failed. Reason: " + ex.Message
                };
            }
        }
        #endregion

        #region Open Browser

        public static async Task OpenBrowser(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                url = "http://" + url;
            }

            if (!string.IsNullOrEmpty(url))
            {
                await Xamarin.Essentials.Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);
            }
        }
        #endregion

        #region Manage Language->Currency mapping helper
        public static string GetDefaultCurrencyForDevice()
        {
            // Falls back to the currency mapped for "us" when the device language has no mapping.
            var cur = CurrencyHelper.Instance.GetCurrencyForLanguageTwoLetterCode(Helper.GetSystemLanguageTwoLetterCode());
            return cur ?? CurrencyHelper.Instance.GetCurrencyForLanguageTwoLetterCode("us");
        }
        #endregion

        #region Join for fitting Names Arrays

        /// <summary>
        /// Joins with the given separator; an empty list gives null rather than an empty string.
        /// </summary>
        public static string Join(IList<string> items, string joinChar)
        {
            if (items == null || !items.Any())
            {
                return null;
            }

            return string.Join(joinChar, items);
        }

        public static string Join(IList<string> items)
        {
            if (items == null || !items.Any())
            {
                return null;
            }

            StringBuilder result = new StringBuilder();
            int i = 0;
            for (; i < items.Count; i++)
            {
                if (result.Length > 0)
                {
                    // The last item is preceded by " & " and earlier ones by ", ". So
                    // ["a","b","c"] gives "a, b & c", two items give "a & b", and one item gives
                    // "a". Because the check is on result.Length, an empty first string means no
                    // separator is added before the next item.
                    result.Append(i == items.Count - 1 ? " & " : ", ");
                }

                result.Append(items[i]);
            }

            return result.ToString();
        }
        #endregion

        #region General - Image URL Cleanup
        public static string UpdateImageUrl(string imageUrl)
        {
            if (string.IsNullOrEmpty(imageUrl))
            {
                return imageUrl;
            }

            // A dropbox.com link without raw=1 loses "?dl=0" and gains "?raw=1", so "f.png?dl=0"
            // becomes "f.png?raw=1".
            if (imageUrl.Contains("dropbox.com") && !imageUrl.Contains("raw=1"))
            {
                imageUrl = imageUrl.Replace("?dl=0", "") + "?raw=1";
            }

            return imageUrl;
        }
        #endregion

        #region Rating process

        public static void OpenRatingUrl()
        {
            // The store page is chosen by runtime platform, and other platforms do nothing. The
            // launch task is not awaited, so this method returns at once.
            if (Device.RuntimePlatform == "Android")
            {
                Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=PLAY_STORE_APP_ID")).ConfigureAwait(false);
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                Launcher.OpenAsync(new Uri("itms-apps://itunes.apple.com/us/app/my-board-game-collection/idAPP_STORE_ID?action=write-review")).ConfigureAwait(false);
            }
            else if (Device.RuntimePlatform == "UWP")
            {
                Launcher.OpenAsync(new Uri("https://www.microsoft.com/en-us/p/my-board-game-collection/MICROSOFT_STORE_ID")).ConfigureAwait(false);
            }
        }

        #endregion

        #region Use Api Calls

        /// <summary>
        /// Sends jsonObject as UTF-8 JSON. The status is only logged, and any exception, including
        /// one from a null jsonObject, is tracked and not rethrown.
        /// </summary>
        public static async Task PostData(string url, JObject jsonObject)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            try
            {
                using (var client = new HttpClient())
                {
                    var content = new StringContent(jsonObject.ToString(), Encoding.UTF8, "application/json");
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    var response = await client.PostAsync(new Uri(url), content);
                    Helper.LogDebug(response.IsSuccessStatusCode.ToString());
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
                Helper.LogDebug("Error posting to url " + url + ": " + ex);
            }
        }

        public static async Task CallUrl(string url, string type)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(type))
            {
                return;
            }

            try
            {
                using (var client = new HttpClient())
                {
                    // Only GET and POST are sent, in any letter case, and any other type does
                    // nothing. Responses are discarded, and POST sends an empty body.
                    if (type.Equals("GET", StringComparison.OrdinalIgnoreCase))
                    {
                        await client.GetAsync(new Uri(url));
                    }
                    else if (type.Equals("POST", StringComparison.OrdinalIgnoreCase))
                    {
                        await client.PostAsync(new Uri(url), new StringContent(""));
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.LogDebug("Error calling url " + url + ": " + ex);
            }
        }
        #endregion

        #region Filename cleanup

        public static string CleanForFilename(string filename)
        {
            var invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // The first alternative matches a run of dots at the end, together with any invalid
            // characters just before it; the second matches a run of invalid characters. Each
            // match becomes a single "_", spaces then become dashes, and the result is lowercased,
            // so "A/B Game." gives "a_b-game_".
            var invalidReStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);
            return Regex.Replace(filename, invalidReStr, "_").Replace(" ", "-").ToLowerInvariant();
        }

        #endregion
    }
}
