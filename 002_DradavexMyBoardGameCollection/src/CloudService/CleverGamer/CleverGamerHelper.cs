/*
 * Calls the app's own web services: an image search on the API service, plus profile, username and
 * data-clearing endpoints on the app portal. Image search responses are cached by their full URL,
 * so a repeated query and offset is answered from the cache. The profile calls send an
 * Authorization header taken from the current user context. They share one static field, the
 * cached share link, which GetProfile fills, GetShareLink reuses and SaveUsername clears. Every
 * network method catches all exceptions and reports them to App Center Crashes instead of
 * throwing; the methods with a result then return an empty result or null.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects;
using Dradavex.MyBoardGameCollection.Objects;

namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer
{
    public class CleverGamerHelper
    {
        /// <summary>
        /// Static, so one cached share URL is shared by all callers until SaveUsername resets it.
        /// </summary>
        private static string _shareLink;

        public static string BuildUserUrl(string username)
        {
            // A username that parses as a Guid goes into the query string ("p?" + id); any other
            // goes into the path ("p/" + name).
            if (Guid.TryParse(username, out _))
            {
                return BuildMbgcUrl("p?" + username);
            }

            return BuildMbgcUrl("p/" + username);
        }

        public static string BuildMbgcUrl(string action)
        {
            return CloudServiceSettings.AppPortal + action;
        }

        public static string BuildCleverGamerUrl(string action)
        {
            return CloudServiceSettings.ApiService + action;
        }

        public static async Task<ImageSearchResult> SearchImages(string query, int offset = 0)
        {
            try
            {
                // The query is encoded before it is placed in the URL, and the full URL doubles as
                // the cache key, so each query and offset pair is cached separately.
                string url = BuildCleverGamerUrl($"api/imagesearch?type=boardgame&query={Helper.EncodeUrlParameter(query)}&offset={offset}");

                if (Cache.Get(url, out string json))
                {
                    return JsonConvert.DeserializeObject<ImageSearchResult>(json);
                }

                using (var client = new HttpClient())
                {
                    Helper.LogDebug("Call: " + url);
                    json = await client.GetStringAsync(url);
                    // The response is added to the cache under its URL before it is deserialized,
                    // so the next call with the same query and offset skips the request.
                    return JsonConvert.DeserializeObject<ImageSearchResult>(Cache.Add(url, json));
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                // On any failure an empty result comes back: its Images list starts empty and
                // NextOffset is zero.
                return new ImageSearchResult();
            }
        }

        public static async ValueTask<string> GetShareLink()
        {
            // Only an empty cache triggers a profile request; a profile without ShareUrl leaves
            // the field empty, so the next call asks again.
            if (string.IsNullOrEmpty(_shareLink))
            {
                var user = await GetProfile();
                if (!string.IsNullOrEmpty(user?.ShareUrl))
                {
                    _shareLink = user.ShareUrl;
                }
            }

            return _shareLink;
        }

        public static async Task<UserProfile> GetProfile()
        {
            try
            {
                string url = BuildMbgcUrl("user/edit-profile");
                var userContext = await App.GetUserContext();
                using (var client = new HttpClient())
                {
                    // Default headers are cleared before the Authorization header is added to this
                    // fresh client.
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Add("Authorization", userContext.AuthenticationResult.CreateAuthorizationHeader());
                    var json = await client.GetStringAsync(url);
                    var result = JsonConvert.DeserializeObject<UserProfile>(json);
                    // Every successful fetch overwrites the cached share link, even with null when
                    // the profile has none.
                    _shareLink = result.ShareUrl;
                    return result;
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Helper.LogDebug(e);
                // Any exception, including one raised while getting the user context, ends in a
                // null profile.
                return null;
            }
        }

        public static async Task<SaveUsername> SaveUsername(string username)
        {
            try
            {
                string url = BuildMbgcUrl("user/save-profile");
                var userContext = await App.GetUserContext();
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Add("Authorization", userContext.AuthenticationResult.CreateAuthorizationHeader());
                    var response = await client.PostAsync(url, new System.Net.Http.StringContent("{ \"username\": \"" + username + "\" }", System.Text.Encoding.UTF8, "application/json"));
                    var json = await response.Content.ReadAsStringAsync();
                    // The share link is cleared whatever the response status, so the next
                    // GetShareLink call reads it again from a fresh profile.
                    _shareLink = null;
                    return JsonConvert.DeserializeObject<SaveUsername>(json);
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Helper.LogDebug(e);
                return null;
            }
        }

        public static async Task DeleteAllOnlineData()
        {
            try
            {
                string url = BuildMbgcUrl("user/clear-all");
                var userContext = await App.GetUserContext();
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Add("Authorization", userContext.AuthenticationResult.CreateAuthorizationHeader());
                    var response = await client.DeleteAsync(url);
                    // The body is read only on a success status; a failure status ends the call
                    // quietly, without an exception.
                    if (response.IsSuccessStatusCode)
                    {
                        await response.Content.ReadAsStringAsync();
                    }
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Helper.LogDebug(e);
            }
        }
    }
}
