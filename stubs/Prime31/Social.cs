// Stand-in for Prime31's Facebook and Twitter plug-ins, not the services: logging in and posting
// succeed at once and raise the plug-in's events, unless a test sets failRequests. Posts are
// written to Debug's log.
using System;
using Prime31;
using UnityEngine;

public static class FacebookCombo
{
	public static bool failRequests;
	private static bool s_bSessionValid;

	public static void init()
	{
	}

	public static bool isSessionValid()
	{
		return s_bSessionValid;
	}

	/// <summary>
	/// The permissions are ignored here, though the plug-in requests them from Facebook; in this
	/// stub only failRequests decides the outcome.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		if (failRequests)
		{
			FacebookManager.loginFailedEvent?.Invoke(new P31Error("login failed"));
			return;
		}
		s_bSessionValid = true;
		FacebookManager.sessionOpenedEvent?.Invoke();
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
	{
		if (failRequests)
			FacebookManager.reauthorizationFailedEvent?.Invoke(new P31Error("authorization failed"));
		else
			FacebookManager.reauthorizationSucceededEvent?.Invoke();
	}

	public static void logout()
	{
		s_bSessionValid = false;
		Debug.Log("facebook logged out");
	}
}

public static class TwitterCombo
{
	public static bool failRequests;
	private static bool s_bLoggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return s_bLoggedIn;
	}

	public static void showLoginDialog()
	{
		if (failRequests)
		{
			TwitterManager.loginFailedEvent?.Invoke("login failed");
			return;
		}
		s_bLoggedIn = true;
		TwitterManager.loginSucceededEvent?.Invoke("player");
	}

	public static void postStatusUpdate(string status)
	{
		if (failRequests)
		{
			TwitterManager.requestDidFailEvent?.Invoke("post failed");
			return;
		}
		Debug.Log("twitter post " + status);
		TwitterManager.requestDidFinishEvent?.Invoke(status);
	}

	public static void logout()
	{
		s_bLoggedIn = false;
		Debug.Log("twitter logged out");
	}
}

namespace Prime31
{
	public enum FacebookSessionDefaultAudience
	{
		OnlyMe,
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}
	}

	public class Facebook
	{
		public static Facebook instance = new Facebook();

		/// <summary>
		/// The link, image and caption are ignored here and only the message is logged, though the
		/// plug-in posts all of them.
		/// </summary>
		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			if (FacebookCombo.failRequests)
			{
				completionHandler("post failed", null);
				return;
			}
			Debug.Log("facebook post " + message);
			completionHandler(null, message);
		}
	}

	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<P31Error> loginFailedEvent;
		public static Action reauthorizationSucceededEvent;
		public static Action<P31Error> reauthorizationFailedEvent;
	}

	public static class TwitterManager
	{
		public static Action<string> loginSucceededEvent;
		public static Action<string> loginFailedEvent;
		public static Action<object> requestDidFinishEvent;
		public static Action<string> requestDidFailEvent;
	}
}
