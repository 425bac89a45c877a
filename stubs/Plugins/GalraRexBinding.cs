// Stand-in for the "Galrarex" hub plug-in binding: the publisher's account hub, Facebook and
// Tapjoy, reached through a native SDK that is not part of this build.
// No one is signed in until the game asks for a login (ShowLogin for the hub, LoginFacebook for
// Facebook); then a placeholder user named "player" is signed in until the matching logout.
// Tapjoy holds no points, so it never awards anything. Calls that would open native UI or post
// somewhere print a line through Debug.Log instead.
using UnityEngine;

public static class GalraRexBinding
{
	public const string PLACEHOLDER_USER_NAME = "player";

	static bool s_HubLogin;
	static bool s_FacebookLogin;

	static void Report(string call)
	{
		Debug.Log("[Galrarex] " + call);
	}

	// Hub
	public static void InitializeHub(int gameCode)		{ }
	public static void DownloadCheck(string gameCode)	{ }
	public static void ActiveUserStart()				{ }
	public static void ActiveUserSetEnableUserAgreeUI()	{ }
	public static void SetHubOrientation(bool landscape)	{ }
	public static void ShowHubIcon(bool show)			{ }
	public static void OpenHub()						{ Report("OpenHub"); }
	public static void SendSMSAgreement(bool agree)		{ Report("SendSMSAgreement " + agree); }

	public static void ShowLogin()
	{
		s_HubLogin = true;
		Report("hub login: " + PLACEHOLDER_USER_NAME);
	}

	public static void LogoutHub()
	{
		s_HubLogin = false;
		Report("hub logout");
	}

	public static bool isLoginHub()
	{
		return s_HubLogin;
	}

	public static string GetHubUserName()
	{
		return s_HubLogin ? PLACEHOLDER_USER_NAME : string.Empty;
	}

	// Facebook
	public static void InitializeFacebook(string apiKey, string secret)	{ }
	public static void SetOrientationFacebook(bool landscape)			{ }

	public static void LoginFacebook()
	{
		s_FacebookLogin = true;
		Report("Facebook login: " + PLACEHOLDER_USER_NAME);
	}

	public static void LogoutFacebook()
	{
		s_FacebookLogin = false;
		Report("Facebook logout");
	}

	public static bool isLoginFacebook()
	{
		return s_FacebookLogin;
	}

	public static string GetFacebookUserName()
	{
		return s_FacebookLogin ? PLACEHOLDER_USER_NAME : string.Empty;
	}

	public static void PostMessageFacebook(string title, string message)
	{
		Report("Facebook post (not sent): " + title + " | " + message);
	}

	// The real page reports back through AlertManager.LikeSuccess; here nothing is liked.
	public static void LikeFanPageFacebook()	{ Report("LikeFanPageFacebook (nothing liked)"); }

	// Tapjoy: no offers, no points.
	public static void InitializeTapjoy(string appId, string secretKey)	{ }
	public static void ShowTapjoy()			{ Report("ShowTapjoy (no offers)"); }
	public static void TapjoyGetPoints()	{ }

	// Device UI
	public static void MakeToast(string text)	{ Report("toast: " + text); }

	// The real dialog answers through AlertManager.ReviewYes/ReviewNo; here no answer comes.
	public static void ReviewDialog(string title, string contents)
	{
		Report("review dialog (no answer): " + title + " | " + contents);
	}
}
