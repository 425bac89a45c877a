/// <summary>
/// The playable babies. The value is the baby index used everywhere: cClientInfo.BabyWho, arrays
/// and buttons indexed by baby, part ids (1000 + index and so on), the IAP product (index + 1) and
/// voice file names ("dmg-b{index}1"). By name: 0 Doogie, 1 Momoka, 2 Cafleo, 3 Zambie, 4 Donburi,
/// 5 Panpan. max is the count and marks "no baby chosen" in lists, gorilla is the blank boss
/// record's value, none (-1) is cClientInfo.BabyWho before any baby is bought.
/// </summary>
public enum babyWho_e
{
	none = -1,
	inHouseArcadeBigDigger = 0,
	inHouseArcadeClimber,
	inHouseArcadeFootFighter,
	inHouseArcadeJumper,
	inHouseArcadeMonkey,
	inHouseArcadeSkater,
	max,
	gorilla
}
