/*
 * Handles the shop's selection screens: blink flags and per-step button processing, tap handlers
 * for babies, medals, parts, sets and special items, GUI dispatch by shop type, and setup of each
 * tab's button grid. Each Set* method clears m_ShopButtons and builds one button per entry of the
 * list that tab loads, so the index i a Select* handler receives names both a button and the entry
 * at i in m_ShopItems, m_PkgList, m_ChargeItemList or m_SpecialItemList. The handlers use a
 * two-tap pattern. A first tap on a new index moves the ForceDown highlight and, for costumes,
 * previews through the Temp equip helpers. A second tap on the already selected index commits
 * through PutOnEquip/PutOffEquip or opens a buy or notice window, and saves with WriteDataFile.
 * The Selected*Index fields carry the choice between taps, with -1 meaning no highlighted button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상점, 캐릭터 선택창 따위의 선택 UI 처리
/// </summary>
public partial class cStageButtons : MonoBehaviour
{
	/// <summary>
	/// Both flags are derived from real time, not a frame counter, so they keep their phase across
	/// fixed steps; each flag flips only on specific remainders and holds its state in between.
	/// </summary>
	void FixedUpdateItemShop()
	{
		// The value counts tenths of a second, giving a one-second cycle: at 12.93 s, 129 % 10 = 9
		// turns the flag on, and it stays on through remainders 0 to 3 until 4 turns it off, so it
		// is on for about half of each second.
		int nBlink = (int)(Time .realtimeSinceStartup * 10 ) % 10;
		if( nBlink == 9 )
			m_HotNewBlink = true;
		else if( nBlink == 4 )
			m_HotNewBlink = false;

		// A shorter 0.4 s cycle: remainder 3 turns the flag on and remainder 1 turns it off, so it
		// is on for tenths 3 and 0 and off for tenths 1 and 2.
		nBlink = (int)(Time.realtimeSinceStartup * 10) % 4;
		if (nBlink == 3)
			m_2xBlink = true;
		else if (nBlink == 1)
			m_2xBlink = false;

		// Both button lists are processed on every fixed step, whichever tab is currently drawn.
		for( int i = 0; i < m_ShopLobbyButtons.Count; i++ )
		{
			m_ShopLobbyButtons[i].fixedProcess();
		}

		for( int i = 0; i < m_ShopButtons.Count; i++ )
		{
			m_ShopButtons[i].fixedProcess();
		}
	}

	/// <summary>
	/// The index i is used as the button index, as the index into cClientInfo.instance.Equip and as
	/// a babyWho_e value, so SetShopBaby's six buttons must stay in baby order. A first tap
	/// previews the baby with its saved equipment, or its default parts when its Equip list is
	/// empty. A second tap treats an empty Equip list as not yet unlocked and opens a buy or update
	/// window; otherwise it makes the baby active and saves.
	/// </summary>
	void SelectBaby( int i )
	{
		// 이미 장착된 아기가 아닌 경우
		if( i != SelectedBabyIndex )
		{
			// 기존 장착 버튼이 그려지고 있으면 닫음
			if( -1 < SelectedBabyIndex )
			{
				// SelectedBabyIndex is -1 when no button is highlighted, which is why the guard
				// above is needed before indexing.
				m_ShopButtons[SelectedBabyIndex].ForceDown = false;
			}

			// 새로운 장착 버튼은 그림
			m_ShopButtons[i].ForceDown = true;

            // The previous baby and list are captured before m_TempBabyWho and the list contents
            // change, and both are handed to RefreshCharacter below.
            int lastBabyWho = m_TempBabyWho;
            List<int> lastParts = m_TempEquipList;

            m_TempBabyWho = i;

			// 선택된 아기의 첫 장착일 경우 기본 아이템 세팅
            if (cClientInfo.instance.Equip[i].Count == 0)
            {
                // Clear plus AddRange refills the same list object rather than assigning a new
                // one, so every holder of the m_TempEquipList reference sees the new contents.
                m_TempEquipList.Clear();
                m_TempEquipList.AddRange( cShopItem.instance.getDefaultBabyPartsID(i) );
            }
            else
            {
                m_TempEquipList.Clear();
                m_TempEquipList.AddRange(cClientInfo.instance.Equip[i]);
            }

			// 선택된 아기 모습 갱신
			RefreshCharacter( lastBabyWho, lastParts );

			// 선택 아이템 인덱스 세팅
			SelectedBabyIndex = i;
            
			// 날개가 갱신되도록 아기 이름 갱신
			m_ShopCam.ChangeBaby( i );
            // The index is cast to babyWho_e to pick the voice, so button order must follow that
            // enum's order.
            cSoundManager.instance.playSound(cResourcesManager.getBabyNameVoice((babyWho_e)i));
		}
		// 선택된 아기를 다시 누르면 해금 안 된 경우 해금 요청 창, 해금된 경우 아기 변경
		else
		{
            if (cClientInfo.instance.Equip[i].Count == 0)
            {
                int nConPrice = cShopItem.instance.getBabyConPrice(i);
                float nCashPrice = cShopItem.instance.getBabyCashPrice(i);

                // 캐쉬 가격이 없는 아기는 무료 아기 보유 여부에 따라 이미 구매한 것으로 처리
                if ( !cClientInfo.instance.HaveFreeBaby() && nCashPrice == 0 )
                {
                    // The notSell marker travels through the con-price argument, so
                    // CreateBuyWindow receives a marker instead of a price for this case.
                    nConPrice = (int)ShopItemKind.notSell; // Already Bought
                }

                // 서버쪽 아이템 버전이 게임쪽 아이템 버전보다 높을 경우.
                if (cClientInfo.instance.ServerVersion > 120 && nCashPrice > 0)
                {
                    // Only babies with a cash price above 0 are blocked by the version check; a
                    // free baby still reaches the buy window. The current window is destroyed
                    // before the update prompt is created.
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateYesOrNoWindow("NEED_UPDATE", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.New_Item_UI_UPDATE_TEXT1));
                }
                else
                {
                    cWindowManager.instance.CreateBuyWindow("REQ_BUY_BABY", new Rect(240, 160, 310, 100), nConPrice, nCashPrice);
                }

                SelectedBabyIndex = i;
            }
            else
            {
                // Commits the choice: the active baby is switched and then the data file is
                // written so the saved state matches.
                cClientInfo.instance.SetBaby(i);
                cClientInfo.instance.WriteDataFile();
                SelectedBabyIndex = i;
            }
		}
	}

	/// <summary>
	/// Medals have no preview: a first tap only moves the highlight, and a second tap on the same
	/// index opens the buy window for m_ChargeItemList[i], or the update prompt while the server
	/// version is above 120. The con price passed is 0, so only the cash price is offered.
	/// </summary>
	void SelectMedal( int i )
	{
		if( i == SelectedMedalIndex )
		{
            // 서버쪽 아이템 버전이 게임쪽 아이템 버전보다 높을 경우.
            if (cClientInfo.instance.ServerVersion > 120)
            {
                cWindowManager.instance.DestroyCurWindow();
                cWindowManager.instance.CreateYesOrNoWindow("NEED_UPDATE", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.New_Item_UI_UPDATE_TEXT1));
            }
            else
            {
                cWindowManager.instance.CreateBuyWindow("REQ_BUY_MEDAL", new Rect(240, 160, 310, 10), 0, m_ChargeItemList[i].CashPrice);
            }

			SelectedMedalIndex = i;
		}
		else
		{
			// 누르고 있는 버튼이 있을 경우 닫음
			if( -1 < SelectedMedalIndex )
			{
				m_ShopButtons[SelectedMedalIndex].ForceDown = false;
			}

			// 자신이 누르는 버튼은 열음
			m_ShopButtons[i].ForceDown = true;

			SelectedMedalIndex = i;
		}
	}
	
	/// <summary>
	/// A second tap on the selected part takes one of three paths: a part in the baby's saved Equip
	/// list is taken off, and if a set is equipped that set's piece for the slot goes back on; a
	/// part that is neither in Parts nor covered by a held costume_free item opens a buy window
	/// only when Level reaches winLimit; otherwise the part is equipped and saved. A first tap only
	/// previews through ChangeTempEquip.
	/// </summary>
	void SelectParts( int i )
	{
		// 선택된 아이템을 다시 누른 경우 해금되어 있고 장착되어 있는 것이므로 벗김
		// 해금중이면 해금하냐고 물어봄
		if( i == SelectedItemIndex )
		{
			// This tests the saved equipment, not the preview list, so a part that is only
			// previewed goes to the buy or equip branches instead.
			if( cClientInfo.instance.Equip[m_TempBabyWho].Contains( m_ShopItems[i].id ) )
			{
                PutOffEquip(m_TempBabyWho, m_ShopItems[i].id);

                // -1 marks no equipped set; otherwise the emptied slot is refilled from that set,
                // e.g. taking off a hat while a set is equipped puts the set's head piece back on.
                if (cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1)
                {
                    cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[m_TempBabyWho]);

                    // Part types not listed in the switch leave their slot empty after the
                    // take-off.
                    switch (m_ShopItems[i].type)
                    {
                        // HAT and HAIR share the set's head slot, so either one falls back to
                        // pkgInfo.head.
                        case partsType_e.HAT:
                        case partsType_e.HAIR:
                            PutOnEquip(m_TempBabyWho, pkgInfo.head); break;
                        case partsType_e.SHIRTS:
                            PutOnEquip(m_TempBabyWho, pkgInfo.shirts); break;
                        case partsType_e.PANTS:
                            PutOnEquip(m_TempBabyWho, pkgInfo.pants); break;
                        case partsType_e.GLOVES:
                            PutOnEquip(m_TempBabyWho, pkgInfo.gloves); break;
                        case partsType_e.SHOES:
                            PutOnEquip(m_TempBabyWho, pkgInfo.shoes); break;
                        case partsType_e.NECKLACE:
                            PutOnEquip(m_TempBabyWho, pkgInfo.necklace); break;
                        case partsType_e.GLASSES:
                            PutOnEquip(m_TempBabyWho, pkgInfo.glasses); break;
                    }
                }

				// 장착돼 있던 버튼 그림 끔
				m_ShopButtons[SelectedItemIndex].ForceDown = false;
				
				// Resetting to -1 makes the next tap on this index count as a first tap, which
				// previews instead of toggling again.
				SelectedItemIndex = -1;

                cClientInfo.instance.WriteDataFile();
			}
			else if( !cClientInfo.instance.Parts.Contains( m_ShopItems[i].id ) && !cClientInfo.instance.HasItem(ItemType.costume_free) )
			{
				// Level is compared with the item's winLimit: Level 5 against winLimit 8 shows
				// BUY_FAILED, while Level 8 or higher opens the buy window with the item's con and
				// cash prices.
				if( cClientInfo.instance.Level >= m_ShopItems[i].winLimit )
				{
					cWindowManager.instance.CreateBuyWindow( "REQ_BUY", new Rect( 240, 160, 310, 100 ), m_ShopItems[i].conPrice, m_ShopItems[i].cashPrice );
				}
				else
				{
					cWindowManager.instance.CreateOKWindow( "BUY_FAILED", new Rect( 240, 160, 310, 100 ), cTextManager.instance.GetString( gameString_e.BUY_FAILED ) );
				}
			}
			else
			{
				// Reached when the part is owned or a costume_free item is held, so it is equipped
				// without a purchase.
				PutOnEquip( m_TempBabyWho, m_ShopItems[i].id );
				
				SelectedItemIndex = i;

                cClientInfo.instance.WriteDataFile();
			}
		}
		else
		{
			// 선택된 아이템이 있는 경우
			if( -1 < SelectedItemIndex )
			{
				// 선택 버튼 그리기를 멈춤
				m_ShopButtons[SelectedItemIndex].ForceDown = false;
            }

			// 선택된 버튼 그림
			m_ShopButtons[i].ForceDown = true;

			// 선택된 상점 아이템 착용시킴
			ChangeTempEquip( m_TempBabyWho, m_ShopItems[i].id );
			
			// After this, a tap on the same index satisfies i == SelectedItemIndex and goes to the
			// commit branch.
			SelectedItemIndex = i;
		}
	}
	
	/// <summary>
	/// A second tap removes the set if it is the equipped one, offers it for sale if it is not in
	/// Packages, or otherwise swaps it in: the old set's pieces come off, slots flagged by the new
	/// set's limits are emptied, the new pieces go on, the set ID is recorded and the data file is
	/// written. A first tap previews the same steps with the Temp helpers, undoing whichever set
	/// was previewed or equipped before.
	/// </summary>
	void SelectPackage( int i )
	{
		// 선택된 아이템
		if( i == SelectedPackageIndex )
		{
			if( m_PkgList[i].id == cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho] )
			{
                PutOffEquip(m_TempBabyWho, m_PkgList[i].head);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].shirts);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].pants);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].gloves);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].shoes);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].necklace);
                PutOffEquip(m_TempBabyWho, m_PkgList[i].glasses);
                // -1 is the same no-set marker that the other handlers test with PackageEquip !=
                // -1.
                cClientInfo.instance.EquipPackage(m_TempBabyWho, -1 );

				m_ShopButtons[SelectedPackageIndex].ForceDown = false;
				
				SelectedPackageIndex = -1;

                cClientInfo.instance.WriteDataFile();
			}
			// 해금 여부 및 구입 물어봄
			else if( !cClientInfo.instance.Packages.Contains( m_PkgList[i].id ) )
			{
					// Level must reach levelLimit before any buy window opens; below it BUY_FAILED
					// is shown.
					if( cClientInfo.instance.Level >= m_PkgList[i].levelLimit )
					{
						// 공유 복장 구입
						if( 0 < m_PkgList[i].commonID )
						{
							// A commonID above 0 routes to the cash-point window keyed by that ID;
							// 0 or less uses the package window with con and cash prices.
							cWindowManager.instance.CreateCashpointBuyWindow( "REQ_BUY_CASHPOINT_PKG", m_PkgList[i].commonID );
						}
						// 연합 복장 구입
						else
						{
							// The necklace and glasses limits are merged with && into one flag,
							// the same combination OnGUIShopLobby uses for the accessories mask.
							cWindowManager.instance.CreateBuyPackageWindow(
							"REQ_BUY_PKG", new Rect( 240, 160, 310, 150 ),
							m_PkgList[i].conPrice, m_PkgList[i].cashPrice,
							m_PkgList[i].headLimit, m_PkgList[i].shirtsLimit, m_PkgList[i].pantsLimit, m_PkgList[i].glovesLimit, m_PkgList[i].shoesLimit, m_PkgList[i].necklaceLimit && m_PkgList[i].glassesLimit );
						}
					}
					else
					{
						cWindowManager.instance.CreateOKWindow( "BUY_FAILED", new Rect( 240, 160, 310, 100 ), cTextManager.instance.GetString( gameString_e.BUY_FAILED ) );
					}
			}
			else
			{
				// The currently equipped set is stripped first so its pieces are not left in slots
				// the new set does not cover.
				if( cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1 )
				{
					cShopItem.pkgInfo_s pkgTemp = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );

					PutOffEquip( m_TempBabyWho, pkgTemp.head );
					PutOffEquip( m_TempBabyWho, pkgTemp.shirts );
					PutOffEquip( m_TempBabyWho, pkgTemp.pants );
					PutOffEquip( m_TempBabyWho, pkgTemp.gloves );
					PutOffEquip( m_TempBabyWho, pkgTemp.shoes );
					PutOffEquip( m_TempBabyWho, pkgTemp.necklace );
					PutOffEquip( m_TempBabyWho, pkgTemp.glasses );
				}

				// Each limit flag empties its slot by part type before the set's own pieces go on;
				// headLimit empties both HAT and HAIR.
				if( m_PkgList[i].headLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.HAT);
                    PutOffEquip(m_TempBabyWho, partsType_e.HAIR);
				}
				if( m_PkgList[i].shirtsLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.SHIRTS);
				}
				if( m_PkgList[i].pantsLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.PANTS);
				}
				if( m_PkgList[i].glovesLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.GLOVES);
				}
				if( m_PkgList[i].shoesLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.SHOES);
				}
				if( m_PkgList[i].necklaceLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.NECKLACE);
				}
				if( m_PkgList[i].glassesLimit )
				{
                    PutOffEquip(m_TempBabyWho, partsType_e.GLASSES);
				}
				// 장착되어 있지 않은 경우 장착해줌
				PutOnEquip( m_TempBabyWho, m_PkgList[i].head );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].shirts );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].pants );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].gloves );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].shoes );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].necklace );
				PutOnEquip( m_TempBabyWho, m_PkgList[i].glasses );
				
				// The set ID is recorded only after its pieces are on; a later second tap then
				// finds it equal to the equipped package and takes it off.
				cClientInfo.instance.EquipPackage( m_TempBabyWho, m_PkgList[i].id );
				
				cClientInfo.instance.WriteDataFile();
				
				SelectedPackageIndex = i;
			}
		}
		// 선택되지 않은 아이템
		else
		{
			// 누르고 있는 버튼이 있을 경우 닫음
			if( -1 < SelectedPackageIndex )
			{
				m_ShopButtons[SelectedPackageIndex].ForceDown = false;
			}
			
			// 자신이 누르는 버튼은 열음
			m_ShopButtons[i].ForceDown = true;
			
			// 선택이 되어 있는 경우
			if( SelectedPackageIndex != -1 && SelectedPackageIndex != -2 )
			{
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].head );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].shirts );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].pants );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].gloves );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].shoes );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].necklace );
				PutOffTempEquip( m_TempBabyWho, m_PkgList[SelectedPackageIndex].glasses );
			}
			else if( cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1 )
			{
				cShopItem.pkgInfo_s pkgTemp = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );

                PutOffTempEquip(m_TempBabyWho, pkgTemp.head);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.shirts);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.pants);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.gloves);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.shoes);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.necklace);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.glasses);
			}
			
			// 다른사람이 착용하고 있는 의상을 자신을 보여줄때 착용하면 안됨, 벗긴 상태로 보여줌
			if( m_PkgList[i].headLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.HAT);
                PutOffTempEquip(m_TempBabyWho, partsType_e.HAIR);
			}
			if( m_PkgList[i].shirtsLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.SHIRTS);
			}
			if( m_PkgList[i].pantsLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.PANTS);
			}
			if( m_PkgList[i].glovesLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.GLOVES);
			}
			if( m_PkgList[i].shoesLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.SHOES);
			}
			if( m_PkgList[i].necklaceLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.NECKLACE);
			}
			if( m_PkgList[i].glassesLimit )
			{
                PutOffTempEquip(m_TempBabyWho, partsType_e.GLASSES);
			}
			
			// 세팅해줌, 실질적으로 착용은 안하게 함
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].head );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].shirts );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].pants );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].gloves );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].shoes );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].necklace );
			ChangeTempEquip( m_TempBabyWho, m_PkgList[i].glasses );
            
			SelectedPackageIndex = i;
		}
	}

	/// <summary>
	/// Special items: big_head toggles equipped state, common_package acts like a set,
	/// costume_free can be owned only once, and any other unowned item opens the cash-point buy
	/// window.
	/// </summary>
	void SelectSpecial( int i )
	{
		// 선택된 아이템
		if( i == SelectedSpecialItemIndex )
		{
			// Ownership is tested by ID; an owned item whose type is neither big_head nor
			// common_package matches no case and nothing happens.
			if( cClientInfo.instance.HasItem( m_SpecialItemList[i].ID ) )
            {
                switch (m_SpecialItemList[i].ItemType)
                {
                    case ItemType.big_head:
                        {
                            // The equipped flag is flipped, item properties are recomputed and the
                            // olympic data file is written, not WriteDataFile, before the
                            // character is redrawn.
                            bool equipped = cClientInfo.instance.isEquippedItem(m_SpecialItemList[i].ID);
                            CobDebug.Log("BigHead Equipped : " + equipped);
                            cClientInfo.instance.setItemEquip(m_SpecialItemList[i].ID, !equipped);

                            cClientInfo.instance.SetItemProperty();

                            cClientInfo.instance.WriteOlympicDataFile();

                            RefreshCharacter(m_TempBabyWho, m_TempEquipList);
                            // equipped holds the state before the flip, so true means the item was
                            // just removed: the selection clears and the head scales back down.
                            // Both coroutines are stopped first so only one scaling runs at a
                            // time.
                            if (equipped)
                            {
                                m_ShopButtons[SelectedSpecialItemIndex].ForceDown = false;

                                SelectedSpecialItemIndex = -1;

                                this.StopCoroutine("CharacterHeadUpScaleProcess");
                                this.StopCoroutine("CharacterHeadDownScaleProcess");
                                this.StartCoroutine("CharacterHeadDownScaleProcess");
                            }
                            else
                            {
                                SelectedSpecialItemIndex = i;
                            }
                        }
                        break;
                    case ItemType.common_package:
                        {
                            // The common item resolves to a baby-specific package ID, then follows
                            // the same remove-or-replace steps as SelectPackage using that
                            // package's info.
                            int recentPackageID = cShopItem.instance.GetCommonPackageID(m_SpecialItemList[i].ID, cClientInfo.instance.BabyWho);
                            cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(recentPackageID);
                            if (recentPackageID == cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho])
                            {
                                PutOffEquip(m_TempBabyWho, pkgInfo.head);
                                PutOffEquip(m_TempBabyWho, pkgInfo.shirts);
                                PutOffEquip(m_TempBabyWho, pkgInfo.pants);
                                PutOffEquip(m_TempBabyWho, pkgInfo.gloves);
                                PutOffEquip(m_TempBabyWho, pkgInfo.shoes);
                                PutOffEquip(m_TempBabyWho, pkgInfo.necklace);
                                PutOffEquip(m_TempBabyWho, pkgInfo.glasses);
                                cClientInfo.instance.EquipPackage(m_TempBabyWho, -1);

                                m_ShopButtons[SelectedSpecialItemIndex].ForceDown = false;

                                SelectedSpecialItemIndex = -1;

                                cClientInfo.instance.WriteDataFile();
                            }
                            else
                            {
                                if (cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1)
                                {
                                    cShopItem.pkgInfo_s pkgTemp = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[m_TempBabyWho]);

                                    PutOffEquip(m_TempBabyWho, pkgTemp.head);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.shirts);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.pants);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.gloves);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.shoes);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.necklace);
                                    PutOffEquip(m_TempBabyWho, pkgTemp.glasses);
                                }

                                if (pkgInfo.headLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.HAT);
                                    PutOffEquip(m_TempBabyWho, partsType_e.HAIR);
                                }
                                if (pkgInfo.shirtsLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.SHIRTS);
                                }
                                if (pkgInfo.pantsLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.PANTS);
                                }
                                if (pkgInfo.glovesLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.GLOVES);
                                }
                                if (pkgInfo.shoesLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.SHOES);
                                }
                                if (pkgInfo.necklaceLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.NECKLACE);
                                }
                                if (pkgInfo.glassesLimit)
                                {
                                    PutOffEquip(m_TempBabyWho, partsType_e.GLASSES);
                                }
                                PutOnEquip(m_TempBabyWho, pkgInfo.head);
                                PutOnEquip(m_TempBabyWho, pkgInfo.shirts);
                                PutOnEquip(m_TempBabyWho, pkgInfo.pants);
                                PutOnEquip(m_TempBabyWho, pkgInfo.gloves);
                                PutOnEquip(m_TempBabyWho, pkgInfo.shoes);
                                PutOnEquip(m_TempBabyWho, pkgInfo.necklace);
                                PutOnEquip(m_TempBabyWho, pkgInfo.glasses);

                                cClientInfo.instance.EquipPackage(m_TempBabyWho, pkgInfo.id);

                                cClientInfo.instance.WriteDataFile();

                                SelectedSpecialItemIndex = i;
                            }
                        }
                        break;
                }
			}
			else if (m_SpecialItemList[i].ItemType == ItemType.costume_free && cClientInfo.instance.HasItem(ItemType.costume_free))
			{
				cWindowManager.instance.CreateOKWindow( "CANT_BUY", new Rect(240,160,100,100), cTextManager.instance.GetString(gameString_e.CANT_BUY) );
			}
			else
			{
				// Any other unowned item, costume_free included when none is held yet, goes to the
				// cash-point window keyed by the item ID.
				cWindowManager.instance.CreateCashpointBuyWindow("REQ_BUY_CASHPOINT", m_SpecialItemList[i].ID );
			}

		}
		// 선택되지 않은 아이템
		else
		{
			// 누르고 있는 버튼이 있을 경우 닫음
			if( -1 < SelectedSpecialItemIndex )
			{
				m_ShopButtons[SelectedSpecialItemIndex].ForceDown = false;
			}
			
			// 자신이 누르는 버튼은 열음
			m_ShopButtons[i].ForceDown = true;
			
			// 선택이 되어 있는 경우
			if( SelectedSpecialItemIndex != -1 && SelectedSpecialItemIndex != -2 )
			{
				// The previous preview is undone by its type: a common package's pieces are
				// removed and the preview list reset from saved equipment, while big_head redraws
				// and shrinks the head only when it is not actually equipped.
				cShopItem.itemInfo_s info = m_SpecialItemList[SelectedSpecialItemIndex];

                if (info.ItemType == ItemType.common_package)
                {
					int recentPackageID = cShopItem.instance.GetCommonPackageID(info.ID,m_TempBabyWho);
					cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(recentPackageID);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.head);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.shirts);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.pants);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.gloves);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.shoes);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.necklace);
                    PutOffTempEquip(m_TempBabyWho, pkgInfo.glasses);

					// A new list copied from the saved Equip entry replaces the preview list,
					// discarding preview changes.
					m_TempEquipList = new List<int>(cClientInfo.instance.Equip[m_TempBabyWho]);
                    RefreshCharacter(m_TempBabyWho, m_TempEquipList);
                }
                else if (info.ItemType == ItemType.big_head)
                {
                    RefreshCharacter(m_TempBabyWho, m_TempEquipList);

                    bool nowV = cClientInfo.instance.isEquippedItem(ItemType.big_head);
                    if (!nowV)
                    {
                        this.StopCoroutine("CharacterHeadUpScaleProcess");
                        this.StopCoroutine("CharacterHeadDownScaleProcess");
                        this.StartCoroutine("CharacterHeadDownScaleProcess");
                    }
                }
			}
			else if( cClientInfo.instance.PackageEquip[m_TempBabyWho] != -1 )
			{
				// With no previewed special item, an equipped set is stripped from the preview and
				// the preview list is rebuilt from saved equipment before the new item is shown.
				cShopItem.pkgInfo_s pkgTemp = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );

                PutOffTempEquip(m_TempBabyWho, pkgTemp.head);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.shirts);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.pants);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.gloves);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.shoes);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.necklace);
                PutOffTempEquip(m_TempBabyWho, pkgTemp.glasses);

				m_TempEquipList = new List<int>(cClientInfo.instance.Equip[m_TempBabyWho]);
				RefreshCharacter(m_TempBabyWho, m_TempEquipList);
			}

			// 다른사람이 착용하고 있는 의상을 자신을 보여줄때 착용하면 안됨, 벗긴 상태로 보여줌
			cShopItem.itemInfo_s stemp = m_SpecialItemList[i];

			if (stemp.ItemType == ItemType.common_package)
            {
                // The preview resolves the package for m_TempBabyWho and applies the same
                // limit-based slot clearing as SelectPackage.
                int recentPackageID = cShopItem.instance.GetCommonPackageID(stemp.ID, m_TempBabyWho);
                cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(recentPackageID);
                if (pkgInfo.headLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.HAT);
					PutOffTempEquip(m_TempBabyWho, partsType_e.HAIR);
				}
                if (pkgInfo.shirtsLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.SHIRTS);
				}
                if (pkgInfo.pantsLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.PANTS);
				}
                if (pkgInfo.glovesLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.GLOVES);
				}
                if (pkgInfo.shoesLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.SHOES);
				}
                if (pkgInfo.necklaceLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.NECKLACE);
				}
                if (pkgInfo.glassesLimit)
				{
					PutOffTempEquip(m_TempBabyWho, partsType_e.GLASSES);
				}
				
				// 세팅해줌, 실질적으로 착용은 안하게 함
				ChangeTempEquip( m_TempBabyWho, pkgInfo.head );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.shirts );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.pants );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.gloves );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.shoes );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.necklace );
				ChangeTempEquip( m_TempBabyWho, pkgInfo.glasses );
			}
			else if (stemp.ItemType == ItemType.big_head)
            {
                // The head is scaled up as a preview only while big_head is not equipped.
                bool nowV = cClientInfo.instance.isEquippedItem(ItemType.big_head);
                if (!nowV)
                {
                    this.StopCoroutine("CharacterHeadUpScaleProcess");
                    this.StopCoroutine("CharacterHeadDownScaleProcess");
                    this.StartCoroutine("CharacterHeadUpScaleProcess");
                }
            }
            // Set for every first tap, so the next tap on this index enters the owned,
            // costume_free or buy branches.
            SelectedSpecialItemIndex = i;
		}
	}
	
	
	// GUI
	void OnGUIItemShop()
	{
		// The skin is applied before drawing; the six part tabs share OnGUIShopParts, and a shop
		// type not listed draws nothing here.
		GUI.skin = m_ShopSkin;
		switch( m_ShopType )
		{
		case shopType_e.lobby:
			OnGUIShopLobby();
			break;
			
		case shopType_e.baby:
			OnGUIShopBaby();
			break;
			
		case shopType_e.hair:
		case shopType_e.shirts:
		case shopType_e.pants:
		case shopType_e.gloves:
		case shopType_e.shoes:
		case shopType_e.accessories:
			OnGUIShopParts();
			break;
			
		case shopType_e.set:
			OnGUIShopPackage();
			break;
			
		case shopType_e.medal:
			OnGUIShopMedal();
			break;
		case shopType_e.special:
			OnGUIShopSpecial();
			break;
		}
	}
	
	/// <summary>
	/// Draws all lobby buttons, then masks the category buttons whose slots the equipped set
	/// covers; accessories, button 8, is masked only when the set covers both necklace and glasses.
	/// </summary>
	void OnGUIShopLobby()
	{
		for( int i = 0; i < m_ShopLobbyButtons.Count; i++ )
		{
			m_ShopLobbyButtons[i].Draw();
		}
		
		// 장착된 복장중 모자류 복장이 있을 경우 모자 마스크를 씌움
		cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );
		
		// 장착 중인 패키지가 없을 경우 마스크는 표시되면 안됨
		if( pkgInfo.id != -1 )
		{
			// Buttons 3 to 8 are fixed positions in m_ShopLobbyButtons, so changing that list's
			// order means updating these indices.
			m_ShopLobbyButtons[3].SetMask( pkgInfo.headLimit, m_ItemMask );
			m_ShopLobbyButtons[4].SetMask( pkgInfo.shirtsLimit, m_ItemMask );
			m_ShopLobbyButtons[5].SetMask( pkgInfo.pantsLimit, m_ItemMask );
			m_ShopLobbyButtons[6].SetMask( pkgInfo.glovesLimit, m_ItemMask );
			m_ShopLobbyButtons[7].SetMask( pkgInfo.shoesLimit, m_ItemMask );
			m_ShopLobbyButtons[8].SetMask( pkgInfo.glassesLimit && pkgInfo.necklaceLimit, m_ItemMask );
		}
	}
	
	/// <summary>
	/// Each Set* method follows the same order: set m_ShopType, deactivate then activate the shop
	/// parts, reset page and scroll, set the title texture, then rebuild m_ShopButtons.
	/// </summary>
	void SetShopBaby()
	{
		m_ShopType = shopType_e.baby;
		
		DeactiveShop();
		ActiveShopParts();
		
		// 현재 페이지와 스크롤 포지션, 제목 초기화
		m_ShopCurPage = 0;
		m_ShopScrollPosition = Vector2.zero;
		
		m_PartsNameGT.texture = m_BabyPartsText;
		
		// 아이템 페이지 버튼 세팅
		m_ShopButtons.Clear();
		
		int x, y;
		// Six fixed slots are laid out three per row: i = 4 gives x = 1, y = 1, one step right and
		// one row down from m_ItemPos, each step being m_ItemBtnSize plus the gap. The buttons
		// themselves are always 59 by 59.
		for( int i = 0; i < 6; i++ )
		{
			x = i % 3;
			y = i / 3;
			
			m_ShopButtons.Add( new cCobButton( new Rect( m_ItemPos.x + ( m_ItemBtnSize + m_ItemGapX ) * x, m_ItemPos.y + ( m_ItemBtnSize + m_ItemGapY ) * y, 59, 59 ),
			                                  m_ShopButtonUp, m_ShopButtonDown, m_BabyTexture[i] ) );
		}
		
		m_ItemInfoUI.SetNoInfo();
		// The outline colour differs per tab: yellow for babies, green for sets, orange for medals
		// and blue for special items.
		m_ItemInfoUI.m_Outline.color = new Color( 1f, 1f, 0f );

		// 한글 버전은 인앱이니 스킵해준다.
		if( !cClientInfo.isKoreanVersion() )
		{
			m_RestoreAnimation.SetIn();
		}

	}
	
	// 팩키지는 아이템 타입이 재입력되므로 따로 묶음
	void SetShopPackage()
	{
		m_ShopType = shopType_e.set;
		
		DeactiveShop();
		ActiveShopParts();
		
		// 현재 페이지와 스크롤 포지션, 제목 초기화
		m_ShopCurPage = 0;
		m_ShopScrollPosition = Vector2.zero;
		
		m_PartsNameGT.texture = m_PackagePartsTex;
		
		// 리스트를 새로 읽어옴
		m_PkgList = cShopItem.instance.GetPackageItems( cClientInfo.instance.BabyWho );
		m_PkgList.AddRange( cShopItem.instance.GetCommonPackageItems( cClientInfo.instance.BabyWho ) );
		m_PkgList.Sort( ComparePackages );
		
		// 아이템 페이지 버튼 세팅
		m_ShopButtons.Clear();
		
		int x, y;
		for( int i = 0; i < m_PkgList.Count; i++ )
		{
			x = i % 3;
			y = i / 3;
			
			// Each set's button image is loaded from Resources using its numeric ID as the path.
			m_ShopButtons.Add( new cCobButton( new Rect( m_ItemPos.x + ( m_ItemBtnSize + m_ItemGapX ) * x, m_ItemPos.y + ( m_ItemBtnSize + m_ItemGapY ) * y, 59, 59 ),
			                                  m_ShopButtonUp, m_ShopButtonDown, (Texture2D)Resources.Load( m_PkgList[i].id.ToString(), typeof( Texture2D ) ) ) );
		}
		
		m_ItemInfoUI.SetNoInfo();
		m_ItemInfoUI.m_Outline.color = new Color( 0.27450982f, 0.9019608f, 0f );

		// 한글 버전은 인앱이니 스킵해준다.
		if( !cClientInfo.isKoreanVersion() )
		{
			m_RestoreAnimation.SetIn();
		}
	}

	void SetShopMedal()
	{
        // HELP_CHARGE is written as 1 in PlayerPrefs every time the medal tab opens.
        PlayerPrefs.SetInt("HELP_CHARGE", 1);

		m_ShopType = shopType_e.medal;

		DeactiveShop();
		ActiveShopParts();
		
		// 현재 페이지와 스크롤 포지션, 제목 초기화
		m_ShopCurPage = 0;
		m_ShopScrollPosition = Vector2.zero;

		m_PartsNameGT.texture = m_MedalPartsTex;
		
		// 아이템 페이지 버튼 세팅
		m_ShopButtons.Clear();

		// The charge list is sorted with CompareSpecialItem before the buttons are built, so
		// SelectMedal's index matches the sorted order; images are requested with -1 as the baby
		// argument.
		m_ChargeItemList = cShopItem.instance.GetShopChargeItems();
		m_ChargeItemList.Sort(CompareSpecialItem);
        

		int x, y;
		for (int i = 0; i < m_ChargeItemList.Count; i++)
		{
            x = i % 3;
            y = i / 3;

            m_ShopButtons.Add(new cCobButton(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * x, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * y, 59, 59),
                                                m_ShopButtonUp, m_ShopButtonDown, cShopItem.instance.GetSpecialItemShopImage(m_ChargeItemList[i].ID, -1 )));
		}
		
		// The medal tab uses its own info panel state and, unlike the baby and set tabs, does not
		// play the restore animation.
		m_ItemInfoUI.SetMedalNoInfo();
		m_ItemInfoUI.m_Outline.color = new Color( 1f, 0.60784316f, 0f );
		m_ItemInfoUI.enableMedalInfo();
	}

	void SetShopSpecialItem()
	{
		m_ShopType = shopType_e.special;
		
		DeactiveShop();
		ActiveShopParts();
		
		// 현재 페이지와 스크롤 포지션, 제목 초기화
		m_ShopCurPage = 0;
		m_ShopScrollPosition = Vector2.zero;
		
		m_PartsNameGT.texture = m_SpecialPartsTex;
		
		// 아이템 페이지 버튼 세팅
		m_ShopButtons.Clear();

		m_ItemInfoUI.SetNoInfo();
		m_ItemInfoUI.m_Outline.color = new Color( 0.39215687f, 0.6666667f, 1f );

		// Loaded and sorted before the loop so button i matches m_SpecialItemList[i], which
		// SelectSpecial indexes directly.
		m_SpecialItemList = cShopItem.instance.GetShopSpecialItems();
		m_SpecialItemList.Sort(CompareSpecialItem);

		int x, y;
		for( int i = 0; i < m_SpecialItemList.Count; i++ )
		{
			x = i % 3;
			y = i / 3;
			
			// Special item images are requested for the current baby, unlike medal images, which
			// pass -1.
			m_ShopButtons.Add( new cCobButton( new Rect( m_ItemPos.x + ( m_ItemBtnSize + m_ItemGapX ) * x, m_ItemPos.y + ( m_ItemBtnSize + m_ItemGapY ) * y, 59, 59 ),
			                                  m_ShopButtonUp, m_ShopButtonDown, cShopItem.instance.GetSpecialItemShopImage(m_SpecialItemList[i].ID, cClientInfo.instance.BabyWho ) ) );
		}
	}
}
