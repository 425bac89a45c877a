/// <summary>
/// Kind of a pending cash-point charge (cClientInfo.ChargeData.Type), sent as the type of packet
/// 1122: medal 1, cash point 2, as cStageButtons.Purchases sends a new charge. A baby charge stores the baby
/// index instead.
/// </summary>
public enum ChargeType
{
	MEDAL = 1,
	CASH = 2
}
