/// <summary>
/// Special medal prices handed to the buy window (cUIBuyWindow.m_ConPrice): notSell shows the
/// free mark instead of a price.
/// </summary>
public enum ShopItemKind
{
	notSell = -2
}
