/// <summary>
/// Game ids. The five sports events come first, in the order the ranking lists and packets use
/// (100 m, jump rope, rhino, octopus, balance), because cRankUIOlympic uses 0..4 as the index of
/// its event buttons. cheek is the slap duel; ARCADE is the value when no event is set.
/// </summary>
public enum gameID_e
{
	eID_100M = 0,
	eID_JUMPROPE,
	eID_RHINO,
	eID_OCTOPUS,
	eID_PARASAIL,
	cheek,
	ARCADE
}
