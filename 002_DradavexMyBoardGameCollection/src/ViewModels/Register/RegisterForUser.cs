/*
 * Holds the email, username and two password fields of a registration form. Each is stored through
 * the ModelBase GetValue/SetValue pair.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Register
{
	public class RegisterForUser : ModelBase
	{
		public string Email { get => GetValue<string>(); set => SetValue(value); }
		public string Username { get => GetValue<string>(); set => SetValue(value); }
		public string Password { get => GetValue<string>(); set => SetValue(value); }
		public string Password2 { get => GetValue<string>(); set => SetValue(value); }
	}
}
