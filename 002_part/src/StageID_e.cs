/// <summary>
/// Stage ids as held in cClientInfo.MapList and cGlobalManager.StageID: 0 to 2 are the maps every
/// player has, 3 and 4 must be unlocked. The training map roll uses these names.
/// </summary>
public enum StageID_e
{
	OLYMPIC = 0,
	SCHOOL,
	P_STATION,
	MAT_ROOM,
	TUNNEL
}
