using Microsoft.Identity.Client;

namespace Dradavex.MyBoardGameCollection.CloudService.Auth
{
    /// <summary>
    /// A signed-in account: the token result from MSAL and who it belongs to.
    /// </summary>
    public class AuthContext
    {
        public AuthContext(AuthenticationResult authenticationResult)
        {
            AuthenticationResult = authenticationResult;
        }

        public AuthenticationResult AuthenticationResult { get; }

        public string UserId => AuthenticationResult.UniqueId;

        public string Email => AuthenticationResult.Account?.Username;

        public bool IsLoggedIn()
        {
            return !string.IsNullOrEmpty(UserId);
        }
    }
}
