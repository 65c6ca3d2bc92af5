/*
 * Reads values from the application's resource dictionary and memoizes them in a static cache
 * keyed by resource name. Platform-specific entries are resolved for the current device. Color
 * resources can also be returned as hex strings, which are cached under a separate key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dradavex.MyBoardGameCollection.Extensions;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection
{
    public class ResourceHelper
    {
        /// <summary>
        /// Entries are never removed, so a resource that changes after its first read keeps
        /// returning its first value.
        /// </summary>
        private static Dictionary<string, object> _cache = new Dictionary<string, object>();

        public static T Get<T>(string key)
        {
            if (_cache.TryGetValue(key, out object value))
                return (T) value;

            var resource = Application.Current.Resources[key];
            if (resource is OnPlatform<T> onPlatform)
            {
                // Only the first platform listed on each entry is compared with
                // Device.RuntimePlatform. When nothing matches, Default is used. A string value
                // requested as double is parsed with the invariant culture, so "1.5" gives 1.5 on
                // any locale.
                value = onPlatform.Platforms.FirstOrDefault(p => p.Platform[0] == Device.RuntimePlatform)?.Value;
                if (value == null)
                    value = onPlatform.Default;
                else if (typeof(T) == typeof(double) && value.GetType() == typeof(string))
                    value = double.Parse(value.ToString(), CultureInfo.InvariantCulture);
            }
            else
                value = resource;

            _cache.Add(key, value);

            return (T) value;
        }

        public static string GetHexForColor(string key)
        {
            // The suffix keeps the hex text apart from the Color cached under the plain key, for
            // example "accent" and "accent-hex".
            var hexKey = $"{key}-hex";
            if (_cache.TryGetValue(hexKey, out object value))
                return (string) value;

            var hex = Get<Color>(key).GetHexString();

            _cache.Add(hexKey, hex);
            return hex;
        }
    }
}
