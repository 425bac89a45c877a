/// <summary>
/// Device language as cDeviceManager.Language resolves it from the locale code: "ko" gives GUK
/// (Korean), anything else English; None only until the first read. Only Korean has its own
/// string file, fonts and textures.
/// </summary>
public enum LanguageType
{
	None = 0,
	English,
	GUK
}
