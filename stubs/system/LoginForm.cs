// Stand-in for the sign-in client (system.form.LoginForm): a plain stand-in. No key is made: the
// key stays what a caller set, and the sign-in page is open only when a caller says so. It keeps
// the keys that it was asked about.
using System;
using System.Collections;
using System.Collections.Generic;

namespace system.form
{
	public class LoginForm
	{
		public static string key_ = String.Empty;
		public static bool openLoginPage_;
		public static readonly List<string> asked_ = new List<string>();

		public LoginForm(int mode) { }

		public static string GetKey() { return key_; }
		public static void SetKey() { }
		public static bool isOpenLoginPage() { return openLoginPage_; }

		/// <summary>Asks the sign-in service for the user's id: here it only notes the key asked about.</summary>
		public IEnumerator GetUsrObjIdFromSrv(string key)
		{
			asked_.Add(key);
			yield break;
		}
	}
}
