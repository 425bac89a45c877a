/*
 * Handles the result code that cNetworkClient's cashpointCharge event delivers for a purchase,
 * with one handler for charge items and one for babies. A result of 1 runs the regular purchase
 * routine, -1 grants and records the purchase here, and any other value shows the failure window.
 * Both successful paths close the current window and show the completion window. Each handler then
 * removes itself from cashpointCharge and disconnects, so it runs once per subscription.
 */
using UnityEngine;

public partial class cStageButtons : MonoBehaviour {
	private void CashpointProcessChargeNew(int res)
	{
		CobDebug.Log("CashpointProcessChargeNew res : " + res);
		
		if(res == 1)
		{
			BuyChargeItem();
			
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		}
		else if(res == -1)
		{
			// SelectedMedalIndex must still be a valid index into m_ChargeItemList when the result
			// arrives.
			cShopItem.itemInfo_s ChargeInfo = m_ChargeItemList[this.SelectedMedalIndex];
			
			int type = -1;
			int medalCount = 0;
			if(ChargeInfo.ItemType == ItemType.charge_medal)
			{
				type = (int)ChargeType.MEDAL;
				// If several medal parameters exist, the last one's value wins; with none,
				// medalCount stays 0 and GotCon receives 0.
				foreach(cShopItem.itemParameter o in ChargeInfo.Parameters )
				{
					if(o.Type == ItemParameterType.medal)
					{
						medalCount = (int)o.Value;
					}
				}
				
				cClientInfo.instance.GotCon(medalCount);
			}
			else
			{
				type = (int)ChargeType.CASH;
				foreach(cShopItem.itemParameter o in ChargeInfo.Parameters )
				{
					if(o.Type == ItemParameterType.cashpoint)
					{
						medalCount = (int)o.Value;
					}
				}
				
				cClientInfo.instance.CashPoint += medalCount;
			}
			
			// The record holds the price, the charge type and the granted amount, and is added
			// before the Write calls so they can include it.
			cClientInfo.ChargeData coinData = new cClientInfo.ChargeData();
			coinData.Price = ChargeInfo.CashPrice;
			coinData.Type = (ChargeType)type;
			coinData.ChargeValue = medalCount;
			
			cClientInfo.instance.ChargeList.Add(coinData);
			
			cClientInfo.instance.WriteChargeFile();
			cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
			
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		}
		else
		{
			StoreKitManager.ShowFailedErrorWindow();
		}
		
		cNetworkClient.instance.cashpointCharge -= this.CashpointProcessChargeNew;
		cNetworkClient.instance.DisconnectFromServer();
	}
	
	private void CashpointProcessChargeNewBaby(int res)
	{
		CobDebug.Log("CashpointProcessChargeNewBaby res : " + res);
		if(res == 1)
		{
			BuyBaby();
			
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		}
		else if(res == -1)
		{
			// Unlike the charge handler, -1 still runs BuyBaby and adds a charge record whose
			// ChargeValue is 0.
			BuyBaby();
			
			cClientInfo.ChargeData babyData = new cClientInfo.ChargeData();
			babyData.Price = cShopItem.instance.getBabyCashPrice(m_SelectedBabyIndex);
			babyData.Type = (ChargeType)m_SelectedBabyIndex;
			babyData.ChargeValue = 0;
			
			cClientInfo.instance.ChargeList.Add(babyData);
			
			cClientInfo.instance.WriteChargeFile();
			
			cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
			
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		}
		else
		{
			StoreKitManager.ShowFailedErrorWindow();
		}
		
		// This runs after every result, including failure.
		cMissionManager.instance.CheckMissionComplete();
		cNetworkClient.instance.cashpointCharge -= this.CashpointProcessChargeNewBaby;
		cNetworkClient.instance.DisconnectFromServer();
	}
}
