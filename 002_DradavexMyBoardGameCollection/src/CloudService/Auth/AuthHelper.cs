using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.CloudService.Auth
{
    /// <summary>
    /// Signs in through MSAL. An HTTP client factory or web UI registered with DependencyService
    /// is handed to MSAL; otherwise MSAL uses its own.
    /// </summary>
    public static class AuthHelper
    {
        const string ClientId = "myboardgamecollection";
        static readonly string[] Scopes = { "myboardgamecollection/user" };
        static IPublicClientApplication _client;

        static string CacheFile => Path.Combine(FileSystem.AppDataDirectory, "msal.cache");

        static IPublicClientApplication Client
        {
            get
            {
                if (_client == null)
                {
                    var builder = PublicClientApplicationBuilder.Create(ClientId)
                        .WithB2CAuthority(CloudServiceSettings.Auth + "/tfp/myboardgamecollection/signin/")
                        .WithRedirectUri(Constants.LOGIN_RETURN_URI_SCHEME);
                    var httpClientFactory = DependencyService.Get<IMsalHttpClientFactory>();
                    if (httpClientFactory != null)
                    {
                        builder = builder.WithHttpClientFactory(httpClientFactory);
                    }

                    _client = builder.Build();
                    try
                    {
                        // Off-device MSAL keeps tokens in memory only: the cache goes to the app's data folder, so a sign-in lasts.
                        _client.UserTokenCache.SetBeforeAccess(a => a.TokenCache.DeserializeMsalV3(File.Exists(CacheFile) ? File.ReadAllBytes(CacheFile) : null, true));
                        _client.UserTokenCache.SetAfterAccess(a =>
                        {
                            if (a.HasStateChanged)
                            {
                                File.WriteAllBytes(CacheFile, a.TokenCache.SerializeMsalV3());
                            }
                        });
                    }
                    catch (PlatformNotSupportedException)
                    {
                        // On devices MSAL keeps the cache itself.
                    }
                }

                return _client;
            }
        }

        /// <summary>
        /// Silent: null when no account is signed in or its token can't be renewed.
        /// </summary>
        public static async Task<AuthContext> GetUserContextForExistingLoginAsync()
        {
            var account = (await Client.GetAccountsAsync()).FirstOrDefault();
            if (account == null)
            {
                return null;
            }

            try
            {
                return new AuthContext(await Client.AcquireTokenSilent(Scopes, account).ExecuteAsync());
            }
            catch (MsalException e)
            {
                Helper.LogDebug(e);
                return null;
            }
        }

        /// <summary>
        /// Interactive: null when the user cancels the sign-in.
        /// </summary>
        public static async Task<AuthContext> GetUserContextForNewLoginAsync()
        {
            try
            {
                var builder = Client.AcquireTokenInteractive(Scopes).WithParentActivityOrWindow(App.UIParent);
                var webUi = DependencyService.Get<ICustomWebUi>();
                if (webUi != null)
                {
                    builder = builder.WithCustomWebUi(webUi);
                }

                return new AuthContext(await builder.ExecuteAsync());
            }
            catch (MsalClientException e) when (e.ErrorCode == MsalError.AuthenticationCanceledError)
            {
                return null;
            }
        }

        public static async Task<bool> Logout()
        {
            foreach (var account in await Client.GetAccountsAsync())
            {
                await Client.RemoveAsync(account);
            }

            return true;
        }
    }
}
