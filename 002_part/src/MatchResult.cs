/// <summary>
/// Result of a match from the local player's side. Win, Lose and Draw keep the 0, 1, 2 codes that
/// send_ReqDummyResut also uses; the value goes to the server as an int (packets 1015 and 1096).
/// Perfect and Walkover (the opponent left) both count as wins; None marks a sports event not yet
/// played.
/// </summary>
public enum MatchResult
{
	Win = 0,
	Lose,
	Draw,
	Perfect,
	Walkover,
	None
}
