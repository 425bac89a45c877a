/// <summary>
/// Mission rewards that unlock a move (cMissionManager.Mission.Reward); positive rewards are
/// medals.
/// </summary>
public enum eMissionRewardType
{
	MRT_CAN_DASH = -1,
	MRT_HAVE_COUNTER = -2,
	MRT_CAN_TAUNT = -3
}
