using System.Globalization;

/// <summary>
/// The device's language, as the two-letter ISO 639-1 code ("en", "ko", ...).
/// </summary>
public static class cDeviceLocaleInfo
{
	public static string GetLanguageCode()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// The invariant culture reports "iv", which is no language.
		if(culture.Equals(CultureInfo.InvariantCulture) || string.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
		{
			return "en";
		}
		return culture.TwoLetterISOLanguageName;
	}
}
