/*
 * Form model for a login, holding username and password as strings, both kept through the base's
 * GetValue/SetValue.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Login
{
    public class LoginForUser : ModelBase
    {
        #region Properties

        public string Username { get => GetValue<string>(); set => SetValue(value); }

        public string Password { get => GetValue<string>(); set => SetValue(value); }

        #endregion
    }
}
