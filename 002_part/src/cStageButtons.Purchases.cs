/*
 * Drives the shop and game-select side of the stage UI: it shows or hides the mode buttons and
 * applies purchases of parts, packages, medals, babies, special items and sports mode to the
 * shared cClientInfo store, saving after each. Store purchases arrive through StoreKitManager
 * callbacks (BuyCash*), which close the waiting window, apply the purchase on success and then
 * unsubscribe themselves and ReceiptReceived so the next purchase starts with fresh handlers.
 * ReceiptReceived turns a tab-separated receipt into a log request, and the Restore* methods grant
 * past purchases while skipping anything already owned. The Cashpoint* methods first send every
 * pending ChargeData entry to the server one response at a time, and only then send the request
 * that was actually wanted. They share m_TempChargeList, which must be filled before the chain
 * starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour
{
    /// <summary>
    /// One-shot handler: it sends the link request, then removes itself from userNicknameHandler so
    /// later nickname checks do not send it again.
    /// </summary>
    private void LinkHubAfterCheckNickname()
    {
        cNetworkClient.instance.send_ReqLinkHub();

		cNetworkClient.instance.userNicknameHandler -= LinkHubAfterCheckNickname;
    }

    private void ActiveGameSelect()
    {

        // Restarts the basic BGM and slides in the game-select and client-info panels before any
        // tutorial or review window is opened on top of them.
        cSoundManager.instance.playBGM(cResourcesManager.getBasicBGM(), false);
        m_GameSelectAnimation.SetIn();        
        m_ClientInfoAnimation.SetIn();


        // The "review_request" preference acts as a one-time flag: it is reset to 0 right after
        // the dialog is shown, so the dialog appears once per time something sets it to 1.
        if (PlayerPrefs.GetInt("review_request", 0) == 1)
        {
            GalraRexBinding.ReviewDialog(cTextManager.instance.GetString(gameString_e.REVIEW_TITLE), cTextManager.instance.GetString(gameString_e.REVIEW_CONTENTS));
            PlayerPrefs.SetInt("review_request", 0);
        }

        // In tutorial mode the profile panel and its help text are hidden so that they do not
        // cover the tutorial windows.
        if (cTutorialManager.instance.TutorialMode == true)
        {
            m_ProfileAnimation.SetOut();
            m_ProfileUI.HideHelpMessage();

            // Reaching game select in the ItemPurchaseComplete state ends the tutorial: the window
            // currently open is destroyed and the completion window replaces it, unless the
            // tutorial is flagged as an exception.
            if (!cTutorialManager.instance.IsException && cTutorialManager.instance.State == cTutorialManager.TutorialState.ItemPurchaseComplete)
            {
                cWindowManager.instance.DestroyCurWindow();

                cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                cWindowManager.instance.CreateTutorialOKWindow("TUTORIAL_COMPLETE1", cResourcesManager.getTutorialGuideByeTexture(), cTextManager.instance.GetString(gameString_e.TUTORIAL_DONE_DESC1), cTextManager.instance.GetString(gameString_e.TUTORIAL_DONE_DESC2));
            }
        }
        
        // The three button pairs are swapped as a group: outside Olympic mode Training, Slapping
        // and OnlineSlap are shown and clickable, and in Olympic mode Challenge, Olympic and
        // Online are. Both the texture and the component are toggled so that a hidden button also
        // stops taking input.
        if (m_OlympicMode == false)
        {
            m_TrainingBtn.guiTexture.enabled = true;
            m_TrainingBtn.enabled = true;
            m_ChallengeBtn.guiTexture.enabled = false;
            m_ChallengeBtn.enabled = false;

            m_SlappingBtn.guiTexture.enabled = true;
            m_SlappingBtn.enabled = true;
            m_OlympicBtn.guiTexture.enabled = false;
            m_OlympicBtn.enabled = false;

            m_OnlineSlapBtn.guiTexture.enabled = true;
            m_OnlineSlapBtn.enabled = true;
            m_OnlineBtn.guiTexture.enabled = false;
            m_OnlineBtn.enabled = false;

            m_ProfileUI.SportsMode = false;
        }
        else
        {
            m_TrainingBtn.guiTexture.enabled = false;
            m_TrainingBtn.enabled = false;
            m_ChallengeBtn.guiTexture.enabled = true;
            m_ChallengeBtn.enabled = true;

            m_SlappingBtn.guiTexture.enabled = false;
            m_SlappingBtn.enabled = false;
            m_OlympicBtn.guiTexture.enabled = true;
            m_OlympicBtn.enabled = true;

            m_OnlineSlapBtn.guiTexture.enabled = false;
            m_OnlineSlapBtn.enabled = false;
            m_OnlineBtn.guiTexture.enabled = true;
            m_OnlineBtn.enabled = true;

            m_ProfileUI.SportsMode = true;
        }

        m_ConInfoAnimation.SetIn();
        m_ConBuyBtnAnimation.SetIn();

        // The help panel slides in only in Olympic mode, but DeactiveGameSelect slides it out in
        // both modes.
        if (m_OlympicMode == true)
        {
            m_HelpAnimation.SetIn();
        }
    }

    private void DeactiveGameSelect()
    {
        m_GameSelectAnimation.SetOut();
        m_ClientInfoAnimation.SetOut();

        m_HelpAnimation.SetOut();
    }

    /// <summary>
    /// The scene button only appears outside Olympic mode, while DeactiveItemSceneBtn slides both
    /// panels out whatever the mode.
    /// </summary>
    private void ActiveItemSceneBtn()
    {
        m_ItemAnimation.SetIn();

        if (m_OlympicMode == false)
            m_SceneAnimation.SetIn();
    }

    private void DeactiveItemSceneBtn()
    {
        m_ItemAnimation.SetOut();
        m_SceneAnimation.SetOut();
    }

    /// <summary>
    /// Callback for BluetoothManager.enableBluetooth. On success it opens the device list; on
    /// failure it sets Type back to game_select. In both cases it unsubscribes itself, so it runs
    /// once per enable request.
    /// </summary>
    private void EnableBluetooth(bool success)
    {
        if (success == true)
            BluetoothManager.instance.showDeviceListDialog();
        else
            Type = uiType_e.game_select;

        BluetoothManager.enableBluetooth -= EnableBluetooth;
    }

    /// <summary>
    /// Applies a con-priced part purchase for m_TempBabyWho. SelectedItemIndex must be a valid
    /// index into m_ShopItems. The part is recorded as owned, its price is deducted, it is worn and
    /// the data file is saved before the statistic is logged.
    /// </summary>
    private void BuyParts()
    {
        cClientInfo.instance.BuyParts(m_ShopItems[SelectedItemIndex].id);
        cClientInfo.instance.UseCon(m_ShopItems[SelectedItemIndex].conPrice);

        PutOnEquip(m_TempBabyWho, m_ShopItems[SelectedItemIndex].id);
        cClientInfo.instance.WriteDataFile();

        cStatisticManager.instance.BuyItem(m_TempBabyWho, m_ShopItems[SelectedItemIndex].id);

        cSoundManager.instance.PlayShopBuySound();

        SelectedItemIndex = SelectedItemIndex;
    }

    /// <summary>
    /// Applies a package purchase. The steps run in this order: add the seven parts to owned parts,
    /// take off the previously equipped package, clear the slots the new package restricts, pay,
    /// record and equip the package id, wear its parts, then save.
    /// </summary>
    private void BuyPackages()
    {
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].head);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].shirts);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].pants);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].gloves);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].shoes);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].necklace);
        cClientInfo.instance.BuyParts(m_PkgList[SelectedPackageIndex].glasses);

        //Remove previous package.
        if (cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1)
        {
            cShopItem.pkgInfo_s package_info = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[m_TempBabyWho]);

            PutOffEquip(m_TempBabyWho, package_info.head);
            PutOffEquip(m_TempBabyWho, package_info.shirts);
            PutOffEquip(m_TempBabyWho, package_info.pants);
            PutOffEquip(m_TempBabyWho, package_info.gloves);
            PutOffEquip(m_TempBabyWho, package_info.shoes);
            PutOffEquip(m_TempBabyWho, package_info.necklace);
            PutOffEquip(m_TempBabyWho, package_info.glasses);
        }

        // Each *Limit flag empties a whole slot type so that nothing else stays worn there; a head
        // limit clears both HAT and HAIR.
        if (m_PkgList[SelectedPackageIndex].headLimit == true)
        {
            PutOffEquip(m_TempBabyWho, partsType_e.HAT);
            PutOffEquip(m_TempBabyWho, partsType_e.HAIR);
        }

        if (m_PkgList[SelectedPackageIndex].shirtsLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.SHIRTS);

        if (m_PkgList[SelectedPackageIndex].pantsLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.PANTS);

        if (m_PkgList[SelectedPackageIndex].glovesLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.GLOVES);

        if (m_PkgList[SelectedPackageIndex].shoesLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.SHOES);

        if (m_PkgList[SelectedPackageIndex].necklaceLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.NECKLACE);

        if (m_PkgList[SelectedPackageIndex].glassesLimit == true)
            PutOffEquip(m_TempBabyWho, partsType_e.GLASSES);

        cClientInfo.instance.UseCon(m_PkgList[SelectedPackageIndex].conPrice);

        //Buy new package.
        cClientInfo.instance.BuyPackage(m_PkgList[SelectedPackageIndex].id);
        cClientInfo.instance.EquipPackage(m_TempBabyWho, m_PkgList[SelectedPackageIndex].id);
        cSoundManager.instance.PlayShopBuySound();

        //Wear new package
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].head);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].shirts);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].pants);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].gloves);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].shoes);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].necklace);
        PutOnEquip(m_TempBabyWho, m_PkgList[SelectedPackageIndex].glasses);

        cClientInfo.instance.WriteDataFile();

        cStatisticManager.instance.BuyPackage(m_PkgList[SelectedPackageIndex].id);

        SelectedPackageIndex = SelectedPackageIndex;
    }

    /// <summary>
    /// Credits medals bought with real money. On the Korean version every selection past the first
    /// is shifted up by one before the medal value is looked up, so index 0 stays 0 and index 1
    /// reads table entry 2. The shifted index is also the one logged.
    /// </summary>
    private void BuyMedals()
    {
        int selectedMedalIndex = SelectedMedalIndex;
        if (cClientInfo.isKoreanVersion() && SelectedMedalIndex > 0)
        {
        	selectedMedalIndex++;
        }
        int medalValue = cShopItem.instance.getMedalValue(selectedMedalIndex);

        // During a cash event the credited amount is doubled, e.g. a 100-medal entry credits 200
        // con.
        if (cClientInfo.instance.isCashEventOn())
            medalValue *= 2;

        cClientInfo.instance.GotCon(medalValue);
        cClientInfo.instance.WriteDataFile();

        cStatisticManager.instance.BuyMedal(selectedMedalIndex);
    }

    /// <summary>
    /// Grants baby SelectedBabyIndex. Its default parts are equipped, every part in its product
    /// list is marked as owned, the con price is deducted only when HaveFreeBaby returns true, and
    /// then the baby is recorded, made the current baby and saved.
    /// </summary>
    private void BuyBaby()
    {
        int[] partsID = cShopItem.instance.getDefaultBabyPartsID(SelectedBabyIndex);
        cClientInfo.instance.EquipParts(SelectedBabyIndex, partsID);

        partsID = cShopItem.instance.getBabyProducts(SelectedBabyIndex);

		foreach(int id in partsID)
		{
			cClientInfo.instance.BuyParts(id);
		}

		if (cClientInfo.instance.HaveFreeBaby())
		{
			cClientInfo.instance.UseCon(cShopItem.instance.getBabyConPrice(SelectedBabyIndex));
		}

        cClientInfo.instance.BuyBaby(SelectedBabyIndex);

        cClientInfo.instance.SetBaby(SelectedBabyIndex);
        cClientInfo.instance.WriteDataFile();
    }

    /// <summary>
    /// Handler for cashpointUse, subscribed in CashpointProcessBuy; boughtDate comes from that
    /// server response. The item is the selected package's commonID in the set shop and the
    /// selected special item otherwise, so the shop type and the selected index must not change
    /// while the request is in flight.
    /// </summary>
    private void BuySpecialItem(DateTime boughtDate)
    {
        int itemID = -1;

        if (m_ShopType == shopType_e.set)
            itemID = m_PkgList[SelectedPackageIndex].commonID;
        else
            itemID = m_SpecialItemList[SelectedSpecialItemIndex].ID;

        cClientInfo.instance.BuyItem(itemID, boughtDate);

        RefreshCharacter(m_TempBabyWho, m_TempEquipList);

        // A common_package item carries its package ids in a package_ids parameter. For each id,
        // the package and all of its parts become owned, but the package is worn only under the
        // condition in the comment below.
        cShopItem.itemInfo_s itemInfo = cShopItem.instance.GetItemInfo(itemID);

        if (itemInfo.ItemType == ItemType.common_package)
        {
            foreach ( cShopItem.itemParameter itemParameter in itemInfo.Parameters)
            {
                if (itemParameter.Type == ItemParameterType.package_ids)
                {
                    List<int> pkgInfoIDList = (List<int>)itemParameter.Value;
                    for (int pkgInfoIDIndex = 0; pkgInfoIDIndex < pkgInfoIDList.Count; pkgInfoIDIndex++)
                    {
                        cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(pkgInfoIDList[pkgInfoIDIndex]);

                        cClientInfo.instance.BuyParts(pkgInfo.head);
                        cClientInfo.instance.BuyParts(pkgInfo.shirts);
                        cClientInfo.instance.BuyParts(pkgInfo.pants);
                        cClientInfo.instance.BuyParts(pkgInfo.gloves);
                        cClientInfo.instance.BuyParts(pkgInfo.shoes);
                        cClientInfo.instance.BuyParts(pkgInfo.necklace);
                        cClientInfo.instance.BuyParts(pkgInfo.glasses);
                        cClientInfo.instance.BuyPackage(pkgInfo.id);
                        
                        //babyWho가 TempBabyWho일때만 패키지 아이템중 해당 아기에게 해당하는 아이템이 있을 수 있으므로
                        //패키지의 babyWho와 TempBabyWho가 일치하는 경우에만 장착.
                        if ((int)pkgInfo.babyWho == m_TempBabyWho)
                        {
                            // This repeats BuyPackages' take-off, limit and put-on sequence for
                            // each matching package. When several packages in the list match
                            // m_TempBabyWho, each one replaces the one equipped before it, so the
                            // last match stays worn.
                            if (cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1)
                            {
                                cShopItem.pkgInfo_s package_info = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[m_TempBabyWho]);

                                PutOffEquip(m_TempBabyWho, package_info.head);
                                PutOffEquip(m_TempBabyWho, package_info.shirts);
                                PutOffEquip(m_TempBabyWho, package_info.pants);
                                PutOffEquip(m_TempBabyWho, package_info.gloves);
                                PutOffEquip(m_TempBabyWho, package_info.shoes);
                                PutOffEquip(m_TempBabyWho, package_info.necklace);
                                PutOffEquip(m_TempBabyWho, package_info.glasses);
                            }

                            if (pkgInfo.headLimit == true)
                            {
                                PutOffEquip(m_TempBabyWho, partsType_e.HAT);
                                PutOffEquip(m_TempBabyWho, partsType_e.HAIR);
                            }

                            if (pkgInfo.shirtsLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.SHIRTS);

                            if (pkgInfo.pantsLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.PANTS);

                            if (pkgInfo.glovesLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.GLOVES);

                            if (pkgInfo.shoesLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.SHOES);

                            if (pkgInfo.necklaceLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.NECKLACE);

                            if (pkgInfo.glassesLimit == true)
                                PutOffEquip(m_TempBabyWho, partsType_e.GLASSES);

                            cClientInfo.instance.EquipPackage(m_TempBabyWho, pkgInfo.id);

                            PutOnEquip(m_TempBabyWho, pkgInfo.head);
                            PutOnEquip(m_TempBabyWho, pkgInfo.shirts);
                            PutOnEquip(m_TempBabyWho, pkgInfo.pants);
                            PutOnEquip(m_TempBabyWho, pkgInfo.gloves);
                            PutOnEquip(m_TempBabyWho, pkgInfo.shoes);
                            PutOnEquip(m_TempBabyWho, pkgInfo.necklace);
                            PutOnEquip(m_TempBabyWho, pkgInfo.glasses);
                        }
                    }
                }
            }
        }

        cSoundManager.instance.PlayShopBuySound();

        // Both the main and the Olympic data files are written, since an item purchase may change
        // state stored in either.
        cClientInfo.instance.WriteDataFile();
        cClientInfo.instance.WriteOlympicDataFile();


        if (m_ShopType == shopType_e.special)
            SelectedSpecialItemIndex = SelectedSpecialItemIndex;
        else if (m_ShopType == shopType_e.set)
            SelectedPackageIndex = SelectedPackageIndex;
    }

    /// <summary>
    /// Sports mode is stored in the paid data file instead of the main one, and a confirmation
    /// window is opened.
    /// </summary>
    private void BuySportsMode()
    {
        cClientInfo.instance.SportsModeBought = true;

        cClientInfo.instance.WritePaidDataFile();

        cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
        cWindowManager.instance.CreateOKWindow("SPORTS_OPEN", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.SPORTS_MODE_OPEN_DESC));
    }

    /// <summary>
    /// Credits a charge-medal item from m_ChargeItemList, indexed by SelectedMedalIndex. Every
    /// medal parameter adds its value, doubled during a cash event, and the data file is saved
    /// after each one. Items of any other type credit nothing here.
    /// </summary>
    private void BuyChargeItem()
    {
        cShopItem.itemInfo_s itemInfo = m_ChargeItemList[SelectedMedalIndex];

        if (itemInfo.ItemType == ItemType.charge_medal)
        {
            foreach (cShopItem.itemParameter itemParameter in itemInfo.Parameters)
            {
                if (itemParameter.Type == ItemParameterType.medal)
                {
                    if (cClientInfo.instance.isCashEventOn())
                    {
                    	CobDebug.Log("CashEvenTOn");
                        cClientInfo.instance.GotCon((int)itemParameter.Value * 2);
                    }
                    else
                    {
                        cClientInfo.instance.GotCon((int)itemParameter.Value);
                    }
                        

                    cClientInfo.instance.WriteDataFile();
                }
            }
        }
    }

    /// <summary>
    /// StoreKitManager.buyItem callback for a part. It closes the waiting window and, on success,
    /// shows the completion window and applies BuyParts. It always disconnects, checks missions and
    /// unsubscribes itself and ReceiptReceived.
    /// </summary>
    private void BuyCashParts(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            StoreKitManager.ShowCompleteWindow();
            BuyParts();
        }

        cNetworkClient.instance.DisconnectFromServer();
        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashParts;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// Same callback pattern as BuyCashParts, applying BuyPackages on success.
    /// </summary>
    private void BuyCashPackages(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            StoreKitManager.ShowCompleteWindow();
            BuyPackages();
        }

        cNetworkClient.instance.DisconnectFromServer();
        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashPackages;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// Same callback pattern as BuyCashParts, applying BuyMedals on success.
    /// </summary>
    private void BuyCashMedals(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            StoreKitManager.ShowCompleteWindow();
            BuyMedals();
        }

        cNetworkClient.instance.DisconnectFromServer();
        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashMedals;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// On success nothing is granted here. Instead m_SendCashpoint is cleared and ConnectToServer
    /// is invoked on the network client after 0.3 s behind a waiting window, leaving the charge to
    /// the server round trip. Unlike the part, package and medal callbacks, this one does not
    /// disconnect.
    /// </summary>
    private void BuyCashCharge(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            m_SendCashpoint = false;
            cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
            cWindowManager.instance.CreateWaitingWindow("CONNECTING_CASHPOINT_CHARGE");
        }

        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashCharge;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// On success it schedules the reconnect and waiting window like BuyCashCharge, then calls
    /// DisconnectFromServer right away, before the invoked ConnectToServer runs.
    /// </summary>
    private void BuyCashBaby(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            m_SendCashpoint = false;
            cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
            cWindowManager.instance.CreateWaitingWindow("CONNECTING_BUY_CASH_BABY");
        }

        cNetworkClient.instance.DisconnectFromServer();

        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashBaby;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// Same callback pattern as BuyCashParts, applying BuySportsMode on success.
    /// </summary>
    private void BuyCashSportsMode(bool success)
    {
        cWindowManager.instance.DestroyCurWindow();

        if (success)
        {
            StoreKitManager.ShowCompleteWindow();
            BuySportsMode();
        }

        cNetworkClient.instance.DisconnectFromServer();
        cMissionManager.instance.CheckMissionComplete();

        StoreKitManager.buyItem -= BuyCashSportsMode;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// StoreKitManager.restore callback. The product id string must parse as an integer, or
    /// Convert.ToInt32 throws. Ids below 10 are babies numbered from 1, so "3" restores baby index
    /// 2. Ids from 9000 to 9999 are packages, and every other id is restored as a part.
    /// </summary>
    public static void RestoreProduct(string itemId)
    {
        int id = System.Convert.ToInt32(itemId);

        if (id < 10)
        {
            RestoreBaby(id - 1);
        }
        else if (id >= 9000 && id < 10000)
        {
            RestorePackage(id);
        }
        else
        {
        	RestoreParts(id);
        }
    }

    /// <summary>
    /// A baby that already has any equipped parts counts as owned and is skipped. The same
    /// early-return check in each Restore* method stops repeated restore callbacks from granting
    /// and logging a product twice.
    /// </summary>
    private static void RestoreBaby(int id)
    {
        if (cClientInfo.instance.Equip[id].Count > 0)
        {
            return;
        }

        // Grants the same parts as BuyBaby, but charges no con and does not make the baby current.
        int[] tempParts = cShopItem.instance.getDefaultBabyPartsID(id);
        cClientInfo.instance.EquipParts(id, tempParts);

        tempParts = cShopItem.instance.getBabyProducts(id);
        foreach (int itemId in tempParts)
        {
            cClientInfo.instance.BuyParts(itemId);
        }

        cStatisticManager.instance.StoreKitRestore(id, cStatisticManager.GetBabyString(id), cShopItem.instance.getBabyCashPrice(id));

        cClientInfo.instance.BuyBaby(id);

        cClientInfo.instance.WriteDataFile();
    }

    /// <summary>
    /// Package restore grants the seven parts and the package id only. It neither equips the
    /// package nor unequips anything.
    /// </summary>
    private static void RestorePackage(int id)
    {
        if (cClientInfo.instance.Packages.Contains(id))
        {
            return;
        }

        cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(id);
        cClientInfo.instance.BuyParts(pkgInfo.head);
        cClientInfo.instance.BuyParts(pkgInfo.shirts);
        cClientInfo.instance.BuyParts(pkgInfo.pants);
        cClientInfo.instance.BuyParts(pkgInfo.gloves);
        cClientInfo.instance.BuyParts(pkgInfo.shoes);
        cClientInfo.instance.BuyParts(pkgInfo.necklace);
        cClientInfo.instance.BuyParts(pkgInfo.glasses);

        cStatisticManager.instance.StoreKitRestore(id, pkgInfo.name, pkgInfo.cashPrice);

        cClientInfo.instance.BuyPackage(id);

        cClientInfo.instance.WriteDataFile();
    }

    /// <summary>
    /// Skipped when the part is already owned; otherwise the restore is logged with the part's name
    /// and cash price, then the part is granted and saved.
    /// </summary>
    private static void RestoreParts(int id)
    {
        if (cClientInfo.instance.Parts.Contains(id))
        {
            return;
        }

        cPartsInfo partInfo = cShopItem.instance.GetPartsInfo(id);

        cStatisticManager.instance.StoreKitRestore(id, partInfo.name, partInfo.cashPrice);
        cClientInfo.instance.BuyParts(id);

        cClientInfo.instance.WriteDataFile();
    }

    /// <summary>
    /// StoreKitManager.restoreFinished callback. It closes the waiting window, disconnects and
    /// removes all three restore-related handlers, so a later restore must subscribe them again.
    /// </summary>
    private void RestoreFinished()
    {
        cWindowManager.instance.DestroyCurWindow();

        cNetworkClient.instance.DisconnectFromServer();

        StoreKitManager.restore -= RestoreProduct;
        StoreKitManager.restoreFinished -= RestoreFinished;
        StoreKitManager.receipt -= ReceiptReceived;
    }

    /// <summary>
    /// StoreKitManager.receipt callback. It first queues the player info requests, then logs the
    /// receipt. receiptStr must have at least ten tab-separated fields (indices 0 to 9), field 0
    /// must be an integer, and field 1's last dot-separated segment must be the numeric item id.
    /// </summary>
    private void ReceiptReceived(string receiptStr)
    {
        cNetworkClient.instance.send_ReqCheckUserNickname();
        cNetworkClient.instance.send_ReqPlayInfo();
        cNetworkClient.instance.send_ReqOlympicPlayInfo();
        cNetworkClient.instance.send_ReqOSInfo();
        cNetworkClient.instance.send_ReqLanguageInfo();

        string[] receiptComponent = receiptStr.Split('\t');
        string[] itemIdComponent = receiptComponent[1].Split('.');
        // e.g. a field 1 of "a.b.9005" yields item id 9005, which selects the package branch
        // below.
        int itemId = System.Convert.ToInt32(itemIdComponent[itemIdComponent.Length - 1]);

        string itemName = string.Empty;
        float price = 0;

        if (itemId < 10)
        {
            itemName = cStatisticManager.GetBabyString(itemId - 1);
            price = cShopItem.instance.getBabyCashPrice(itemId -1);
        }
        else if (itemId == 20000)
        {
            itemName = "SportsMode";
            price = 2.99f;
        }
        else if (itemId >= 9000 && itemId < 10000)
        {
            itemName = cShopItem.instance.GetPackageInfo(itemId).nameEnglish;
            price = cShopItem.instance.GetPackageInfo(itemId).cashPrice;
        }
        else if(itemId >= 12000)
        {
			itemName = cShopItem.instance.getMedalValue(itemId-12000) + " Medals";
			price = cShopItem.instance.getMedalPrice(itemId-12000);
        }else
        {
			itemName = cShopItem.instance.GetPartsInfo(itemId).nameEnglish;
			price = cShopItem.instance.GetPartsInfo(itemId).cashPrice;
        }

        // The receipt fields are sent in this order: 3, 5, 1, the derived name and price, 0 as an
        // integer, 2, 4, 6, 7, 8, the device model, then 9.
        cNetworkClient.instance.send_ReceiptLog(receiptComponent[3], receiptComponent[5], receiptComponent[1], itemName, price, System.Convert.ToInt32(receiptComponent[0]), receiptComponent[2], receiptComponent[4], receiptComponent[6], receiptComponent[7], receiptComponent[8], SystemInfo.deviceModel, receiptComponent[9]);
    }

    /// <summary>
    /// Response to the cash point use check. On success it snapshots ChargeList into
    /// m_TempChargeList and starts CashpointProcessBuy with 0, which matches no result branch. That
    /// first call therefore removes nothing and only sends the first pending entry, or the use
    /// request when none is pending. On failure it shows a restart message.
    /// </summary>
    private void CashpointProcessCheckUse(bool res)
    {
        if (res == true)
        {
            m_TempChargeList = new List<cClientInfo.ChargeData>(cClientInfo.instance.ChargeList);
            CashpointProcessBuy(0);
        }
        else
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("BUY_RESULT", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.BUY_RESULT_RESTART));
        }
    }

    /// <summary>
    /// Same as CashpointProcessCheckUse, but it starts the CashpointProcessCharge chain.
    /// </summary>
    private void CashpointProcessCheckCharge(bool res)
    {
        CobDebug.Log("CashpointProcessCheckCharge res : " + res);

        if (res == true)
        {
            m_TempChargeList = new List<cClientInfo.ChargeData>(cClientInfo.instance.ChargeList);
            CashpointProcessCharge(0);
        }
        else
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("BUY_RESULT", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.BUY_RESULT_RESTART));
        }
    }

    /// <summary>
    /// Same as CashpointProcessCheckCharge for babies, except that on failure it only closes the
    /// window and shows no message.
    /// </summary>
    private void CashpointProcessCheckChargeBaby(bool res)
    {
        CobDebug.Log("CashpointProcessCheckChargeBaby res : " + res);

        if (res == true)
        {
            m_TempChargeList = new List<cClientInfo.ChargeData>(cClientInfo.instance.ChargeList);
            CashpointProcessChargeBaby(0);
        }
        else
        {
            cWindowManager.instance.DestroyCurWindow();
        }
    }

    /// <summary>
    /// Handler for cashpointCharge while pending entries are resent before a cash point use. A
    /// result of 1 drops the head entry from both lists. A result of -1 or -2 moves it to the end
    /// of ChargeList, so it stays pending, and drops it from the snapshot. Either way the charge
    /// file is rewritten.
    /// </summary>
    private void CashpointProcessBuy(int res)
    {
        CobDebug.Log("CashpointProcessBuy res : " + res);
        if (res == 1)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }
        else if (res == -1 || res == -2)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            cClientInfo.instance.ChargeList.Add(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }

        // Trace with pending entries [A, B]: the start call sends A; result 1 removes A and sends
        // B; result -1 moves B to the back of ChargeList, and with the snapshot now empty the use
        // request goes out. Any other result leaves the head in place, so the same entry is sent
        // again.
        if (m_TempChargeList.Count == 0)
        {
            int itemId = -1;
            if(m_ShopType == shopType_e.set)
            	itemId = m_PkgList[SelectedPackageIndex].commonID;
            else
            	itemId = m_SpecialItemList[SelectedSpecialItemIndex].ID;

            cShopItem.itemInfo_s itemInfo = cShopItem.instance.GetItemInfo(itemId);

            // The chain ends here: this handler is unsubscribed and BuySpecialItem listens on
            // cashpointUse to apply the item when the server answers. The item is chosen from the
            // shop type and the selected index, as in BuySpecialItem.
            cNetworkClient.instance.cashpointCharge -= CashpointProcessBuy;
            cNetworkClient.instance.cashpointUse += BuySpecialItem;
            cNetworkClient.instance.send_ReqCashPointUse(itemInfo.ID, itemInfo.nameEnglish, itemInfo.CashpointPrice);
        }
        else
        {
            cClientInfo.ChargeData nextItem = m_TempChargeList[0];
            // Removing the handler before adding it back keeps a single subscription, so one
            // response does not start the next step twice. The final argument 2 is the one used
            // for pending entries; the new charge request below passes 1.
            cNetworkClient.instance.cashpointCharge -= CashpointProcessBuy;
            cNetworkClient.instance.cashpointCharge += CashpointProcessBuy;
            cNetworkClient.instance.send_ReqCashPointCharge(nextItem.Price, (int)nextItem.Type, nextItem.ChargeValue, 2);
        }
    }

    /// <summary>
    /// Same pending-entry loop as CashpointProcessBuy. Once the snapshot is empty it sends a charge
    /// request for the selected m_ChargeItemList entry instead of a use request.
    /// </summary>
    private void CashpointProcessCharge(int res)
    {
        CobDebug.Log("CashpointProcessCharge res : " + res);
        if (res == 1)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }
        else if (res == -1 || res == -2)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            cClientInfo.instance.ChargeList.Add(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }


        if (m_TempChargeList.Count == 0)
        {
            cShopItem.itemInfo_s itemInfo = m_ChargeItemList[SelectedMedalIndex];


			int type = -1;
			int value = 0;

        	// Charge-medal items send ChargeType.MEDAL with the medal parameter's value; all other
        	// items send ChargeType.CASH with the cashpoint parameter's value. When several
        	// parameters match, the last one wins, and the value stays 0 when none matches.
        	if(itemInfo.ItemType == ItemType.charge_medal)
        	{
				type = (int)ChargeType.MEDAL;

				foreach (cShopItem.itemParameter itemParameter in itemInfo.Parameters)
				{
					if (itemParameter.Type == ItemParameterType.medal)
					{

						value = (int)itemParameter.Value;

					}
				}
			}
			else
			{
				type = (int)ChargeType.CASH;

				foreach (cShopItem.itemParameter itemParameter in itemInfo.Parameters)
				{
					if (itemParameter.Type == ItemParameterType.cashpoint)
					{
						value = (int)itemParameter.Value;
					}
				}
			}
            

            // The handler is swapped to CashpointProcessChargeNew, so the response to this request
            // is handled there and not by this loop.
            cNetworkClient.instance.cashpointCharge -= CashpointProcessCharge;
            cNetworkClient.instance.cashpointCharge += CashpointProcessChargeNew;
            cNetworkClient.instance.send_ReqCashPointCharge(itemInfo.CashPrice, type, value, 1);
        }
        else
        {
            cClientInfo.ChargeData nextItem = m_TempChargeList[0];
            cNetworkClient.instance.cashpointCharge -= CashpointProcessCharge;
            cNetworkClient.instance.cashpointCharge += CashpointProcessCharge;
            cNetworkClient.instance.send_ReqCashPointCharge(nextItem.Price, (int)nextItem.Type, nextItem.ChargeValue, 2);
        }
    }

    /// <summary>
    /// Same pending-entry loop, used for babies. The final request sends the baby's cash price,
    /// m_SelectedBabyIndex as the type argument and 0 as the value, and
    /// CashpointProcessChargeNewBaby handles the response.
    /// </summary>
    private void CashpointProcessChargeBaby(int res)
    {
        CobDebug.Log("CashpointProcessChargeBaby res : " + res);
        if (res == 1)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }
        else if (res == -1 || res == -2)
        {
            cClientInfo.ChargeData temp = m_TempChargeList[0];
            cClientInfo.instance.ChargeList.Remove(temp);
            cClientInfo.instance.ChargeList.Add(temp);
            m_TempChargeList.RemoveAt(0);
            cClientInfo.instance.WriteChargeFile();
        }

        if (m_TempChargeList.Count == 0)
        {
            cNetworkClient.instance.cashpointCharge -= CashpointProcessChargeBaby;
            cNetworkClient.instance.cashpointCharge += CashpointProcessChargeNewBaby;
            cNetworkClient.instance.send_ReqCashPointCharge(cShopItem.instance.getBabyCashPrice(m_SelectedBabyIndex), m_SelectedBabyIndex, 0, 1);
        }
        else
        {
            cClientInfo.ChargeData nextItem = m_TempChargeList[0];
            cNetworkClient.instance.cashpointCharge -= CashpointProcessChargeBaby;
            cNetworkClient.instance.cashpointCharge += CashpointProcessChargeBaby;
            cNetworkClient.instance.send_ReqCashPointCharge(nextItem.Price, (int)nextItem.Type, nextItem.ChargeValue, 2);
        }
    }
}
