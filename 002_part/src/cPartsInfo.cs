using UnityEngine;

/// <summary>
/// One costume part as read from the parts file by cShopItem.
/// </summary>
public class cPartsInfo : ScriptableObject
{
	// How a part becomes available in the shop: sold openly, or only with a coupon.
	public enum openStatus
	{
		open,
		conpon,
	}

	public int			id;
	public string		name;
	public string		nameEnglish;
	public babyWho_e	babyWho;
	public partsType_e	type;
	public int			power;
	public int			speed;
	public int			conPrice;
	public float		cashPrice;
	public int			cashPointPrice;
	public int			sortIndex;
	public int			winLimit;
	public openStatus	open;
}
