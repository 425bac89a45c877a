/// <summary>
/// Slot of a costume part (cPartsInfo.type), read from partsDatabase.dat as an int. HAIR and HAT
/// share the head slot: a hat also drops the base FACE and EYES parts, hair brings them back.
/// NECKLACE and GLASSES make up the accessories tab. The portrait heads of the games carry HAIR,
/// HAT, FACE, EYES and GLASSES.
/// </summary>
public enum partsType_e
{
	HAIR = 0,
	HAT,
	FACE,
	EYES,
	SHIRTS,
	PANTS,
	GLOVES,
	SHOES,
	NECKLACE,
	GLASSES
}
