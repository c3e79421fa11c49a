// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service that can't be had here. Init calls back
// at once; no one is ever signed in, so there is no access token, and login and share answer "cancelled".
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }

		public string UserId { get; private set; }
	}

	public static class FB
	{
		class CancelledResult : IResult
		{
			public string Error { get { return null; } }
			public bool Cancelled { get { return true; } }
			public string RawResult { get { return "{\"cancelled\":true}"; } }
		}

		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<IResult> callback = null)
		{
			if (callback != null) callback(new CancelledResult());
		}

		public static void LogOut()
		{
		}

		public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IResult> callback = null)
		{
			if (callback != null) callback(new CancelledResult());
		}
	}
}
