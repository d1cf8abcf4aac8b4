// Stand-in for Stan's Assets Android Native Google sign-in (SA.Android.GMS.Auth) and the Drive scope
// it asks for (SA.Android.GMS.Drive). A local player is signed in: the interactive sign-in always
// succeeds; the silent one succeeds once a player has signed in during this run.
using System;
using SA.Android.GMS.Common;
using SA.Android.GMS.Drive;

namespace SA.Android.GMS.Drive
{
	public class AN_Scope { }

	public static class AN_Drive
	{
		public static readonly AN_Scope SCOPE_APPFOLDER = new AN_Scope();
	}
}

namespace SA.Android.GMS.Auth
{
	/// <summary>The local player of this machine.</summary>
	public class AN_GoogleSignInAccount
	{
		internal AN_GoogleSignInAccount() { }
	}

	/// <summary>What is asked for does not matter here: the local player grants everything.</summary>
	public class AN_GoogleSignInOptions
	{
		public const int DEFAULT_GAMES_SIGN_IN = 1;

		AN_GoogleSignInOptions() { }

		public class Builder
		{
			public Builder(int options) { }
			public void RequestId() { }
			public void RequestEmail() { }
			public void RequestProfile() { }
			public void RequestScope(AN_Scope scope) { }
			public AN_GoogleSignInOptions Build() { return new AN_GoogleSignInOptions(); }
		}
	}

	public static class AN_GoogleSignIn
	{
		internal static AN_GoogleSignInAccount lastAccount;

		public static AN_GoogleSignInAccount GetLastSignedInAccount() { return lastAccount; }
		public static AN_GoogleSignInClient GetClient(AN_GoogleSignInOptions options) { return new AN_GoogleSignInClient(); }
	}

	/// <summary>Results are given at once, inside the call.</summary>
	public class AN_GoogleSignInClient
	{
		internal AN_GoogleSignInClient() { }

		public void SignIn(Action<AN_GoogleSignInResult> callback)
		{
			if (AN_GoogleSignIn.lastAccount == null) AN_GoogleSignIn.lastAccount = new AN_GoogleSignInAccount();
			callback?.Invoke(new AN_GoogleSignInResult());
		}

		public void SilentSignIn(Action<AN_GoogleSignInResult> callback)
		{
			if (AN_GoogleSignIn.lastAccount != null) callback?.Invoke(new AN_GoogleSignInResult());
			else callback?.Invoke(new AN_GoogleSignInResult(new SA_Error(4, "Sign-in required: no player has signed in yet")));
		}
	}
}
