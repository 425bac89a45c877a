/// <summary>
/// Kind of a shop item (cShopItem.itemInfo_s.ItemType). specialInfo.dat names it by these
/// strings; charge_medal is also given to the built-in medal packs. The values start at 1, so
/// the default of an unknown type string or an id with no item matches no kind.
/// </summary>
public enum ItemType
{
	charge_cashpoint = 1,
	charge_medal,
	common_package,
	exp_bonus,
	medal_bonus,
	power_bonus,
	speed_bonus,
	skill_energy_up,
	skill_auto_touch,
	costume_free,
	big_head
}
