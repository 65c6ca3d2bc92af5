/*
 * Keeps response strings in a static, in-memory dictionary keyed by URL, shared by the whole
 * process, each entry valid for six hours from when it was added. Get reports a hit only for an
 * unexpired, non-empty entry and removes an expired entry when it is looked up. Add stores a value
 * and returns it unchanged, so a caller can wrap a freshly fetched response in a single call.
 * Exceptions in either method, such as a null URL key, are logged and turned into a miss or a
 * pass-through.
 */
using System;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.Objects
{
    public class Cache
    {
        private class CacheItem
        {
            public DateTime CacheUntil { get; set; }

            public string Url { get; set; }

            public string Response { get; set; }
        }

        private static Dictionary<string, CacheItem> _cache = new Dictionary<string, CacheItem>();

        /// <summary>
        /// Expiry is checked against local time from DateTime.Now.
        /// </summary>
        public static bool Get(string url, out string returnValue)
        {
            try
            {
                if (_cache.TryGetValue(url, out CacheItem item))
                {
                    if (DateTime.Now < item.CacheUntil)
                    {
                        returnValue = item.Response;
                        return string.IsNullOrEmpty(returnValue) == false;
                    }
                    else
                    {
                        _cache.Remove(url);
                    }
                }
                returnValue = null;
                // returnValue was just set to null, so this path always reports a miss.
                return string.IsNullOrEmpty(returnValue) == false;
            }
            catch (Exception ex)
            {
                Helper.LogDebug(ex.ToString());
                returnValue = null;
                return false;
            }
        }
        public static string Add(string url, string value)
        {
            try
            {
                // Blank or whitespace-only values are returned without being cached, so they never
                // produce a hit.
                if (string.IsNullOrWhiteSpace(value))
                    return value;

                // Adding again for the same URL replaces the entry and restarts its six-hour
                // lifetime.
                if (_cache.ContainsKey(url))
                    _cache.Remove(url);

                _cache.Add(url, new CacheItem() { CacheUntil = DateTime.Now.AddHours(6), Url = url, Response = value });
                return value;
            }
            catch (Exception ex)
            {
                Helper.LogDebug(ex.ToString());
                return value;
            }
        }
    }
}
