// Stand-in for the settings class of the "Galrarex" hub plug-in (hub, Facebook, Tapjoy and Flurry
// ids). The real ids belong to the publisher's accounts; these are placeholders.
public static class GalrarexManager
{
	public static string	FACEBOOK_APP_API_KEY		= "PLACEHOLDER";
	public static string	FACEBOOK_APP_SECRET_CODE	= "PLACEHOLDER";
	public static string	FLURRY_APP_ID				= "PLACEHOLDER";
	public static string	HUB_GAME_CODE				= "PLACEHOLDER";
	public static int		HUB_GAME_CODE_INT			= 0;
	public static string	TAPJOY_APP_ID				= "PLACEHOLDER";
	public static string	TAPJOY_APP_SECRET_KEY		= "PLACEHOLDER";
	// Opened with Application.OpenURL (review and update prompts).
	public static string	REVIEW_URL					= "https://example.com/review";
}
