// Stand-in for Parse, an outside sign-in service: a plain replacement that keeps its accounts in
// memory. Sign-up fails for an empty or taken name, log-in unless name and password match; a
// failure is a faulted task, as the real client's is.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseUser
	{
		internal static readonly Dictionary<string, ParseUser> accounts = new Dictionary<string, ParseUser>();
		readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public string Username { get; set; }
		public string Password { get; set; }
		public string Email { get; set; }
		public bool IsAuthenticated { get { return CurrentUser == this; } }

		public static ParseUser CurrentUser { get; internal set; }

		public Task SignUpAsync()
		{
			if (string.IsNullOrEmpty(Username))
				return Task.FromException(new InvalidOperationException("Cannot sign up user with an empty name."));
			if (accounts.ContainsKey(Username))
				return Task.FromException(new InvalidOperationException("Account already exists for this username."));
			data["emailVerified"] = false;
			accounts[Username] = this;
			CurrentUser = this;
			return Task.CompletedTask;
		}

		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			ParseUser user;
			if (username == null || !accounts.TryGetValue(username, out user) || user.Password != password)
				return Task.FromException<ParseUser>(new InvalidOperationException("Invalid login credentials."));
			CurrentUser = user;
			return Task.FromResult(user);
		}

		public static void LogOut() { CurrentUser = null; }

		public T Get<T>(string key) { return (T)data[key]; }
	}
}
