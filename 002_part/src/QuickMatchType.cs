/// <summary>
/// Quick-match pool, sent to the server as an int with the match request (packet 1005).
/// </summary>
public enum QuickMatchType
{
	Internal = 0,
	World
}
