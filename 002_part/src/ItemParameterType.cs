/// <summary>
/// Kind of a shop item parameter (cShopItem.itemParameter.Type). specialInfo.dat names it by these
/// strings. power and speed are flat additions, the _bonus kinds are percentages. The values start
/// at 1, so the default of an unknown type string matches no kind.
/// </summary>
public enum ItemParameterType
{
	cashpoint = 1,
	medal,
	package_ids,
	exp_bonus,
	medal_bonus,
	power_bonus,
	speed_bonus,
	quantity,
	period,
	power,
	speed
}
