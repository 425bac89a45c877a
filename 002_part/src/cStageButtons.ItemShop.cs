/*
 * Runs the item shop screen one frame at a time; it adds up Time.deltaTime, so it expects to be
 * called every frame. When a window is open, it only handles that window: it matches the window
 * name and its Result code and moves a flow one step on. These flows are in-app purchases through
 * StoreKitManager, purchases paid in Con, server connection waits and nickname changes. When no
 * window is open, it handles the back, scene, profile, restore and shortcut buttons, then the
 * paged scrolling list with its snapping, the list buttons chosen by m_ShopType, and the lobby
 * category buttons. The Selected*Index fields, m_TempBabyWho, m_TempEquipList and m_ShopType are
 * shared with the selection and purchase methods; a purchase confirmation reads whichever index
 * was selected before its window opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour {

	/// <summary>
	/// Window results handled here are 1 and 2, plus 3 for NICKNAME_CONFIRM. Most branches destroy
	/// the current window before acting, so the same name does not match again on the next frame.
	/// </summary>
	private void UpdateItemShop() {
		// The points query runs only outside the Korean version and only while the shop shows its
		// lobby page.
		if( !cClientInfo.isKoreanVersion() ) {
			if( m_ShopType == shopType_e.lobby ) {
				// m_TapjoyTimeCnt adds up frame time and resets to zero once it passes one second,
				// so the query runs about once a second. At 60 fps that is every 61st frame,
				// because the test is strictly greater than 1.0.
				m_TapjoyTimeCnt += Time.deltaTime;
				if( m_TapjoyTimeCnt > 1.0f ) {
					m_TapjoyTimeCnt = 0.0f;
					GalraRexBinding.TapjoyGetPoints();
				}
			}
		}

		// Runs on every frame, whether or not a window is open.
		processNickName();

		// The four ResetUpDown calls after this chain clear any press made on the shop buttons
		// while a window covered them, so the press cannot fire once the window closes.
		if( cWindowManager.instance.WindowOn ) {
			if( cWindowManager.instance.Name == "REQ_BUY" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					
					// A positive cashPrice sends the purchase through the store. The buyItem and
					// receipt handlers are added before product info is requested, so they are in
					// place when the store replies.
					if( m_ShopItems[SelectedItemIndex].cashPrice > 0.0f ) {
						StoreKitManager.buyItem += BuyCashParts;
						StoreKitManager.receipt += ReceiptReceived;
						StoreKitManager.RequestProductInfo( m_ShopItems[SelectedItemIndex].id );
					}
					else {
						// A Con purchase needs the price to be at most the balance. An equal
						// balance is enough: a price of 100 with Con 100 buys the item.
						if( m_ShopItems[SelectedItemIndex].conPrice <= cClientInfo.instance.Con ) {				
							BuyParts();

							// In tutorial mode the buy moves the tutorial state on and opens the
							// TUTORIAL_BLACK overlay. The back button is then forced visible,
							// animated and usable while a window is on, so the TUTORIAL_BLACK
							// branch below can read it.
							if( cTutorialManager.instance.TutorialMode == true ) {
								cTutorialManager.instance.State = cTutorialManager.TutorialState.ItemPurchaseComplete;
								cWindowManager.instance.CreateBlackWindow( "TUTORIAL_BLACK" );

								// 해외 버전일경우에만 활성화. 
								if ( !cClientInfo.isKoreanVersion() && m_OlympicMode){
									m_FreeMedalSportsAnimation.SetIn();
								}

    							m_ConBuyBtnAnimation.SetIn();
    							m_BackBtnAnimation.SetIn();
                                m_BackBtn.GetComponent<GUITextureToGUI>().enabled = true;
                                m_BackBtn.GetComponent<cButtonAnimation>().ForceAnimation = true;
                                m_BackBtn.m_AbleWhenWindowOn = true;
							}
						}
						else {
							// Choosing Yes (result 1) in this window is handled by the
							// NOT_ENOUGH_CON branch below, which returns to the lobby and opens
							// the medal page.
							cWindowManager.instance.CreateYesOrNoWindow( "NOT_ENOUGH_CON", new Rect( 240.0f, 160.0f, 310.0f, 150.0f ), cTextManager.instance.GetString( gameString_e.not_enough_con ) );
						}
					}
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_PKG" ) {
				// Mirrors REQ_BUY for packages, using m_PkgList and SelectedPackageIndex, with no
				// tutorial step.
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					if( m_PkgList[SelectedPackageIndex].cashPrice > 0.0f ) {
						StoreKitManager.buyItem += BuyCashPackages;
						StoreKitManager.receipt += ReceiptReceived;
						StoreKitManager.RequestProductInfo( m_PkgList[SelectedPackageIndex].id );
					}
					else {
						if( m_PkgList[SelectedPackageIndex].conPrice <= cClientInfo.instance.Con ) {
							BuyPackages();
						}
						else {
							cWindowManager.instance.CreateYesOrNoWindow( "NOT_ENOUGH_CON", new Rect( 240.0f, 160.0f, 310.0f, 150.0f ), cTextManager.instance.GetString( gameString_e.not_enough_con ) );
						}
					}
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_MEDAL" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// The Korean version builds a confirmation text: it replaces the &name and
					// &price placeholders with the item name and its won price and appends the
					// error_buy_1 text. Other versions show only that text in an OK window.
					if( cClientInfo.isKoreanVersion() ) {
						string text = cTextManager.instance.GetString( gameString_e.begin_purchase );
						text = text.Replace( "&name", m_ChargeItemList[SelectedMedalIndex].name );
						
						text = text.Replace( "&price", cShopItem.instance.getKoreaWonPrice( m_ChargeItemList[SelectedMedalIndex].CashPrice ).ToString() );
						text += "\n\n" + cTextManager.instance.GetString( gameString_e.error_buy_1 );
						// Both windows use the name REQ_BUY_MEDAL_KOREA, so result 1 from either
						// one reaches the purchase step in the next branch.
						cWindowManager.instance.CreateYesOrNoWindow( "REQ_BUY_MEDAL_KOREA", new Rect( 240.0f, 160.0f, 100.0f, 100.0f ), text );				
					}
					else {
						{
							string sTemp = cTextManager.instance.GetString( gameString_e.error_buy_1 );
							cWindowManager.instance.CreateOKWindowWithOKTexture( "REQ_BUY_MEDAL_KOREA", new Rect(240.0f, 160.0f, 100.0f, 100.0f), sTemp );
						}
					}
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
				}
			else if( cWindowManager.instance.Name == "REQ_BUY_MEDAL_KOREA" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// GlobalDefine.USE_IN_APP_PURCHASE chooses the path. If set, BuyCashCharge is
					// added as the buyItem handler and the store product is requested. If not,
					// BuyCashCharge(true) is called directly and the store is not involved.
					if( GlobalDefine.USE_IN_APP_PURCHASE ) {
						StoreKitManager.buyItem += BuyCashCharge;
						StoreKitManager.RequestProductInfo( m_ChargeItemList[SelectedMedalIndex].ID );
					}
					else {
						BuyCashCharge(true);
					}
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_BABY" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// Baby prices come from cShopItem and are indexed by SelectedBabyIndex. A cash
					// price above zero takes the store confirmation path; otherwise the Con path
					// below is used.
					if( cShopItem.instance.getBabyCashPrice( SelectedBabyIndex ) > 0.0f ) {
						if( cClientInfo.isKoreanVersion() ) {
							string text = cTextManager.instance.GetString( gameString_e.begin_purchase_baby );
							// The display name is found by adding the baby index to
							// gameString_e.avatar; for example, index 2 reads the string two
							// entries after avatar.
							text = text.Replace( "&name", cTextManager.instance.GetString( (gameString_e)( (int)gameString_e.avatar + SelectedBabyIndex ) ) );
							
							text = text.Replace( "&price", cShopItem.instance.getKoreaWonPrice( cShopItem.instance.getBabyCashPrice( SelectedBabyIndex ) ).ToString() );	
							text += "\n\n" + cTextManager.instance.GetString( gameString_e.error_buy_1 );
							cWindowManager.instance.CreateYesOrNoWindow( "REQ_BUY_BABY_KOREA", new Rect( 240.0f, 160.0f, 100.0f, 100.0f ), text );					
						}
						else {
						{
							string sTemp =  cTextManager.instance.GetString( gameString_e.error_buy_1 );
							cWindowManager.instance.CreateOKWindowWithOKTexture( "REQ_BUY_BABY_KOREA", new Rect(240.0f, 160.0f, 100.0f, 100.0f), sTemp );
						}
					}
					}
					else {
						// If the player cannot afford a Con-priced baby, the purchase still goes
						// ahead when HaveFreeBaby() returns false. Only when both tests fail does
						// NOT_ENOUGH_CON appear.
						if( cShopItem.instance.getBabyConPrice( SelectedBabyIndex ) <= cClientInfo.instance.Con ) {
							BuyBaby();
						}						
						else {
							if( cClientInfo.instance.HaveFreeBaby() == false ) {
								BuyBaby();
							}
							else {
								cWindowManager.instance.CreateYesOrNoWindow( "NOT_ENOUGH_CON", new Rect( 240.0f, 160.0f, 310.0f, 150.0f ), cTextManager.instance.GetString( gameString_e.not_enough_con ) );
							}
						}
					}
					
					// Runs after every confirmed baby request, including the cash path, which at
					// this point has only opened another window.
					cMissionManager.instance.CheckMissionComplete();

				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_BABY_KOREA" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// Same switch as the medal flow, using BuyCashBaby as the handler or the
					// direct call.
					if( GlobalDefine.USE_IN_APP_PURCHASE ) {
						StoreKitManager.buyItem += BuyCashBaby;
						StoreKitManager.RequestProductInfo( SelectedBabyIndex + 1 );	// inapp id가 1부터 시작하므로 한칸 넘어서서 계산.
					}
					else {
						BuyCashBaby(true);
					}
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_CASHPOINT" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// Clearing m_SendCashpoint lets the CONNECTING_CASHPOINT branch send its
					// request batch once after the connection is made. The connection starts after
					// a 0.3 s delay through Invoke on cNetworkClient.
					m_SendCashpoint = false;
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );	// 초조함을 조절하기 위해
					cWindowManager.instance.CreateWaitingWindow( "CONNECTING_CASHPOINT" );
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "REQ_BUY_CASHPOINT_PKG" ) {
				// Same as REQ_BUY_CASHPOINT and leads to the same waiting window name, so the
				// steps that follow cannot tell a package purchase from an item purchase.
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					m_SendCashpoint = false;
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );	// 초조함을 조절하기 위해
					cWindowManager.instance.CreateWaitingWindow( "CONNECTING_CASHPOINT" );
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}	
			else if( cWindowManager.instance.Name == "CONNECTING_CASHPOINT" ) {
				// Polled each frame. While ConnectionEnd is false nothing happens except
				// cancelling with result 1. On success the batch of requests is sent only once,
				// guarded by m_SendCashpoint, and CashpointProcessCheckUse is added to
				// cashpointCheck. This branch leaves the waiting window open after success.
				if( cNetworkClient.instance.ConnectionEnd == true ) {
					if( cNetworkClient.instance.Connected == true ) {
						if( m_SendCashpoint == false ) {
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo( );
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqCashPointState();
							cNetworkClient.instance.cashpointCheck += CashpointProcessCheckUse;
							m_SendCashpoint = true;
						}
					}
					else {
						// On failure the waiting window is swapped for a CONNECT_FAILED OK window.
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "CONNECT_FAILED", new Rect( 240.0f, 160.0f, 240.0f, 100.0f ), cTextManager.instance.GetString( gameString_e.can_not_connect_server ) );
					}
				}
				else if( cWindowManager.instance.Result == 1 ) {
					cNetworkClient.instance.CancelConnecting();
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "CONNECTING_CASHPOINT_CHARGE" ) {
				// Same request batch as CONNECTING_CASHPOINT, but it adds
				// CashpointProcessCheckCharge. If the connection fails, it calls
				// CashpointProcessChargeNew(-1) instead of showing an error, then closes the
				// window and shows the store completion window.
				if( cNetworkClient.instance.ConnectionEnd == true ) {
					if( cNetworkClient.instance.Connected == true ) {
						if( m_SendCashpoint == false ) {
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo( );
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqCashPointState();
							cNetworkClient.instance.cashpointCheck += CashpointProcessCheckCharge;
							m_SendCashpoint = true;
						}
					}
					else {
						CashpointProcessChargeNew(-1);

						cWindowManager.instance.DestroyCurWindow();

						StoreKitManager.ShowCompleteWindow();
					}
				}
				else if( cWindowManager.instance.Result == 1 ) {
					cNetworkClient.instance.CancelConnecting();
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "CONNECTING_BUY_CASH_BABY" ) {
				// Baby version of the charge wait: it adds CashpointProcessCheckChargeBaby and
				// falls back to CashpointProcessChargeNewBaby(-1) if the connection fails.
				if( cNetworkClient.instance.ConnectionEnd == true ) {
					if( cNetworkClient.instance.Connected == true ) {
						if( m_SendCashpoint == false ) {
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo( );
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqCashPointState();
							cNetworkClient.instance.cashpointCheck += CashpointProcessCheckChargeBaby;
							m_SendCashpoint = true;
						}
					}
					else {
						CashpointProcessChargeNewBaby(-1);

						cWindowManager.instance.DestroyCurWindow();
						
						StoreKitManager.ShowCompleteWindow();
					}
				}
				else if( cWindowManager.instance.Result == 1 ) {
					cNetworkClient.instance.CancelConnecting();
					cWindowManager.instance.DestroyCurWindow();
				}
			}

			else if( cWindowManager.instance.Name == "CANT_BUY" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "NOT_ENOUGH_CON" || cWindowManager.instance.Name == "NOT_ENOUGH_CASHPOINT" ) {
				// Yes resets the selection and the character preview, returns the shop to its
				// lobby page and then opens the medal page. The m_ConBuyBtn branch further down
				// runs the same sequence.
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					m_ShopScrollPosition = new Vector2( 0.0f, 0.0f );
					SelectedItemIndex = -1;
					SelectedBabyIndex = -1;
					SelectedPackageIndex = -1;
					SelectedMedalIndex = -1;
					SelectedSpecialItemIndex = -1;

					// The previous baby and equipment list are saved before the preview fields are
					// reset from the stored client data, so RefreshCharacter receives what was on
					// screen. new List copies the stored list, so later preview edits do not
					// change cClientInfo.Equip.
					int currentBaby = m_TempBabyWho;
					m_TempBabyWho = cClientInfo.instance.BabyWho;
					List<int> currentEquip = m_TempEquipList;
					m_TempEquipList = new List<int>( cClientInfo.instance.Equip[cClientInfo.instance.BabyWho] );
					RefreshCharacter( currentBaby, currentEquip );

					DeactiveShopParts();
					ActiveShop();

			
					m_ShopCam.ShowDefault();
					m_ShopType = shopType_e.lobby;
					m_RestoreAnimation.SetOut();

					cSoundManager.instance.PlayButtonSound();
					SetShopMedal();
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "BUY_RESULT" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "CHECK_PACKAGE" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();

					// Yes takes off each of the seven parts of the package worn by the previewed
					// baby, clears the package with -1 and writes the data file. It then opens the
					// category asked for in m_ReqShopType. No leaves the shop on its lobby page.
					cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );
					PutOffEquip( m_TempBabyWho, pkgInfo.head );
					PutOffEquip( m_TempBabyWho, pkgInfo.shirts );
					PutOffEquip( m_TempBabyWho, pkgInfo.pants );
					PutOffEquip( m_TempBabyWho, pkgInfo.gloves );
					PutOffEquip( m_TempBabyWho, pkgInfo.shoes );
					PutOffEquip( m_TempBabyWho, pkgInfo.necklace );
					PutOffEquip( m_TempBabyWho, pkgInfo.glasses );

					cClientInfo.instance.EquipPackage( m_TempBabyWho, -1 );
					cClientInfo.instance.WriteDataFile();

					m_ShopType = m_ReqShopType;
					SetShopParts( m_ShopType );
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();

					m_ShopType = shopType_e.lobby;
				}
			}
			else if( cWindowManager.instance.Name == "BUY_FAILED" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "CONNECTING_NICKNAME" ) {
				if( cNetworkClient.instance.ConnectionEnd == true ) {
					if( cNetworkClient.instance.Connected == true ) {
						cWindowManager.instance.DestroyCurWindow();
						// Once connected, the info requests go out and the nickname editor opens.
						// The waiting window is already gone at that point.
						cNetworkClient.instance.send_ReqUserIndex();
						cNetworkClient.instance.send_ReqCheckUserNickname();
						cNetworkClient.instance.send_ReqPlayInfo( );
						cNetworkClient.instance.send_ReqOlympicPlayInfo();
						cNetworkClient.instance.send_ReqOSInfo();
						cNetworkClient.instance.send_ReqLanguageInfo();
						EditNickName();
					}
					else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "CONNECT_FAILED", new Rect( 240.0f, 160.0f, 240.0f, 100.0f ), cTextManager.instance.GetString( gameString_e.can_not_connect_server ) );
					}
				}
				else if( cWindowManager.instance.Result == 1 ) {
					cNetworkClient.instance.CancelConnecting();
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "NICKNAME_FAILED" ) {
				// A failed nickname can be retried (result 1), which reopens the editor, or
				// dropped (result 2), which disconnects.
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					EditNickName();
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			}
			else if( cWindowManager.instance.Name == "NICKNAME_SUCCEED" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			}
			else if( cWindowManager.instance.Name == "NICKNAME_CONFIRM" ) {
				// Result 1 sends the wanted nickname and waits in NICKNAME_WAIT. Result 2 returns
				// to the editor. Result 3 disconnects.
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					
					if( m_NewNickName == true ) {
						cNetworkClient.instance.send_ReqChangeNickname( m_WantNickname );
					}
					else {
						cNetworkClient.instance.send_ReqChangeNickname( m_WantNickname );
					}

					cWindowManager.instance.CreateWaitingWindow( "NICKNAME_WAIT" );
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					EditNickName();
				}
				else if( cWindowManager.instance.Result == 3 ) {
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			}
			else if( cWindowManager.instance.Name == "CONNECT_FAILED" ) {
				if( cWindowManager.instance.Result == 1 ) {
					// Resetting ConnectionEnd also stops the connection-wait branches from reading
					// a finished state left over from this attempt.
					cNetworkClient.instance.ConnectionEnd = false;	// Connected는 true인채로 연결이 실패하는게 있어서
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "KEYBOARD" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					// Opens the native touch keyboard with empty text and sets m_KeyboardInput to
					// mark that the keyboard is open.
					m_Keyboard = TouchScreenKeyboard.Open( "", TouchScreenKeyboardType.Default, false );
					m_KeyboardInput = true;
				}
			}
			else if( cWindowManager.instance.Name == "LOST_CONNECTION" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();			
				}
			}
			else if( cWindowManager.instance.Name == "CASH_EVENT" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();

					// Result 2 switches the screen to the item shop and opens the medal page.
					Type = uiType_e.item_shop;
					SetShopMedal();
				}
			}
			else if( cWindowManager.instance.Name == "TUTORIAL_BLACK" ) {
				// While the tutorial overlay is open, only lobby button 8 and the back button are
				// processed. The rectangle starts one row above m_ShopLobbyPos and spans three
				// buttons with two gaps each way.
				Rect btnRect = new Rect(	m_ShopLobbyPos.x, m_ShopLobbyPos.y - ( ( m_ItemBtnSize + m_ItemGapY ) * 1 ), 
											m_ItemBtnSize * 3 + m_ItemGapX * 2, m_ItemBtnSize * 3 + m_ItemGapY * 2 );

				// GUI rectangles measure y from the top and input measures it from the bottom, so
				// y becomes Screen.height minus yMax. For example, with a height of 320 and yMax
				// 300, y becomes 20.
				btnRect = new Rect( btnRect.x, Screen.height - btnRect.yMax, btnRect.width, btnRect.height );
				cInputManager.InputState buttonInput = cInputManager.instance.GetInputState( btnRect );

				m_ShopLobbyButtons[8].process( buttonInput.Position, buttonInput.State, buttonInput.Down, buttonInput.Up );

				// 튜토리얼 인경우에만, 튜토리얼로 연결
				if( m_ShopLobbyButtons[8].ButtonUp == true ) {
					m_ShopLobbyButtons[8].ForceAnimation = false;

					cSoundManager.instance.PlayButtonSound();

					SetShopTutorial();

					m_ShopLobbyButtons[8].ResetUpDown();

					cTutorialManager.instance.m_Button = null;
					cWindowManager.instance.DestroyCurWindow();
				}

				// Back from the lobby page goes to game select and undoes the forced back-button
				// settings made when the tutorial purchase finished. From any other page it resets
				// to the lobby page as the no-window back branch does.
				if( m_BackBtn.ButtonUp == true ) {
					cSoundManager.instance.PlayBackButtonSound();

					if( m_ShopType == shopType_e.lobby ) {
						m_ItemBtn.ResetUpDown();
						Type = uiType_e.game_select;
						m_BackBtn.GetComponent<GUITextureToGUI>().enabled = false;
						m_BackBtn.GetComponent<cButtonAnimation>().ForceAnimation = false;
						m_BackBtn.m_AbleWhenWindowOn = false;
					}
					else {
						m_ShopScrollPosition = new Vector2( 0.0f, 0.0f );
						SelectedItemIndex = -1;
						SelectedBabyIndex = -1;
						SelectedPackageIndex = -1;
						SelectedMedalIndex = -1;
						SelectedSpecialItemIndex = -1;

						int currentBaby = m_TempBabyWho;
						m_TempBabyWho = cClientInfo.instance.BabyWho;
						List<int> currentEquip = m_TempEquipList;
						m_TempEquipList = new List<int>( cClientInfo.instance.Equip[cClientInfo.instance.BabyWho] );
						RefreshCharacter( currentBaby, currentEquip );

						DeactiveShopParts();
						ActiveShop();

						m_ShopCam.ShowDefault();
						m_ShopType = shopType_e.lobby;
						m_RestoreAnimation.SetOut();
					}
					m_BackBtn.ResetUpDown();
				}
			}
			else if( cWindowManager.instance.Name == "CASHPOINT_INFO" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow(); 
				}
			}
			else if( cWindowManager.instance.Name == "NEED_UPDATE" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow();
					// Yes opens GalrarexManager.REVIEW_URL; No only closes the window.
					Application.OpenURL( GalrarexManager.REVIEW_URL );
				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( cWindowManager.instance.Name == "ITEM_END" ) {
				if( cWindowManager.instance.Result == 1 ) {
					cWindowManager.instance.DestroyCurWindow(); 
					// Yes switches to the item shop and opens the special item page.
					Type = uiType_e.item_shop;
					SetShopSpecialItem();

				}
				else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			m_BackBtn.ResetUpDown();
			m_ItemBtn.ResetUpDown();
			m_SceneBtn.ResetUpDown();
			m_ProfileUI.EditResetUpDown();
		}
		else {
			// Back needs a full press (down and up) or Escape while the back button object is
			// active. From the lobby page it leaves for game select; from any other page it clears
			// selections, restores the preview and returns to the lobby page.
			if( (m_BackBtn.ButtonDown == true && m_BackBtn.ButtonUp == true) || (( m_BackBtn.gameObject.active == true ) && Input.GetKeyUp( KeyCode.Escape ) == true )) {
				cSoundManager.instance.PlayBackButtonSound();

				if( m_ShopType == shopType_e.lobby ) {
					m_ItemBtn.ResetUpDown();
					Type = uiType_e.game_select;
				}
				else {
					m_ShopScrollPosition = new Vector2( 0.0f, 0.0f );
					SelectedItemIndex = -1;
					SelectedBabyIndex = -1;
					SelectedPackageIndex = -1;
					SelectedMedalIndex = -1;
					SelectedSpecialItemIndex = -1;

					int currentBaby = m_TempBabyWho;
					m_TempBabyWho = cClientInfo.instance.BabyWho;
					List<int> currentEquip = m_TempEquipList;
					m_TempEquipList = new List<int>( cClientInfo.instance.Equip[cClientInfo.instance.BabyWho] );
					RefreshCharacter( currentBaby, currentEquip );

					DeactiveShopParts();
					ActiveShop();

			
					m_ShopCam.ShowDefault();
					m_ShopType = shopType_e.lobby;
					m_RestoreAnimation.SetOut();
				}			
				m_BackBtn.ResetUpDown();
			}
			else if( m_SceneBtn.ButtonDown == true && m_SceneBtn.ButtonUp == true ) {

				cSoundManager.instance.PlayButtonSound();
				SceneBtnProcess();

				m_SceneBtn.ResetUpDown();

			}
			else if( m_ProfileUI.EditButtonDown == true && m_ProfileUI.EditButtonUp == true ) {
				// Only starts a connection when not already connected. If already connected, the
				// press is simply cleared. The CONNECTING_NICKNAME branch above continues the
				// flow.
				if( cNetworkClient.instance.Connected == false ) {
					cSoundManager.instance.PlayButtonSound();
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );	// 초조함을 조절하기 위해
					cWindowManager.instance.CreateConnectingServerWindow( "CONNECTING_NICKNAME", new Rect( 240.0f, 160.0f, 240.0f, 100.0f ) );
				}
				
				m_ProfileUI.EditResetUpDown();
			}
			else if( m_RestoreBtn.ButtonUp == true ) {
				StoreKitManager.RestoreProducts();

				m_RestoreBtn.ResetUpDown();
			}
			else if( m_ConBuyBtn.ButtonUp == true ) {
				// Same reset to the lobby page as back, followed by the medal page.
				m_ShopScrollPosition = new Vector2( 0.0f, 0.0f );
				SelectedItemIndex = -1;
				SelectedBabyIndex = -1;
				SelectedPackageIndex = -1;
				SelectedMedalIndex = -1;
				SelectedSpecialItemIndex = -1;

				int currentBaby = m_TempBabyWho;
				m_TempBabyWho = cClientInfo.instance.BabyWho;
				List<int> currentEquip = m_TempEquipList;
				m_TempEquipList = new List<int>( cClientInfo.instance.Equip[cClientInfo.instance.BabyWho] );
				RefreshCharacter( currentBaby, currentEquip );

				DeactiveShopParts();
				ActiveShop();

		
				m_ShopCam.ShowDefault();
				m_ShopType = shopType_e.lobby;
				m_RestoreAnimation.SetOut();

				cSoundManager.instance.PlayButtonSound();
				SetShopMedal();
				m_ConBuyBtn.ResetUpDown();
			}
			else if( m_FreeMedalSlappingBtn.ButtonUp || m_FreeMedalSportsBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				GalraRexBinding.ShowTapjoy();	// 리워드가 들어가 있지 않으면 보이지 않는다.
				m_FreeMedalSlappingBtn.ResetUpDown();
				m_FreeMedalSportsBtn.ResetUpDown();
			}
			else if( m_ItemInfoUI.m_DetailBtn.ButtonUp ) {
				// Only the special and set pages supply an ID. On any other page commonID stays -1
				// and no info window opens.
				int commonID = -1;
				if( m_ShopType == shopType_e.special ) {
					commonID = m_SpecialItemList[m_SelectedSpecialItemIndex].ID;
				}
				else if( m_ShopType == shopType_e.set ) {
					commonID = m_PkgList[m_SelectedPackageIndex].commonID;
				}

				if( commonID != -1 ) {
					cWindowManager.instance.CreateCashpointInfoWindow( "CASHPOINT_INFO", commonID );
				}
				m_ItemInfoUI.m_DetailBtn.ResetUpDown();
			}
			// scrollInput reports a press inside the list area. scrollMoveInput follows the
			// tracked finger by ID, so a drag goes on being read even outside the area.
			Rect itemRect = new Rect( m_ItemPos.x, Screen.height - m_ItemPos.yMax, m_ItemPos.width, m_ItemPos.height );
			cInputManager.InputState scrollInput = cInputManager.instance.GetInputState( itemRect );
			cInputManager.InputState scrollMoveInput = cInputManager.instance.GetInputState( m_ShopScrollFingerId );
	
			// A press inside the list on any page other than the lobby starts a drag: it records
			// the start position and finger, zeroes the speed and shows the bar.
			if( ( scrollInput.Down == true ) && ( ( m_ShopType != shopType_e.lobby ) ) ) {
				m_MousePrevPos = scrollInput.Position;
				m_ScrollView = true;
				m_ScrollBarAlpha = 1.0f;
				m_ShopScrollFingerId = scrollInput.FingerId;
				scrollMoveInput = scrollInput;	// read before the finger was known, it missed this press
				m_ScrollSpeed = Vector2.zero;
			}			
			else if( m_ScrollView == true && scrollMoveInput.State == true && m_ShopMaxPage > 1 ) {
				Vector2 tempPos = m_MousePrevPos - scrollMoveInput.Position;
				
				if( m_ScrollSpeed != Vector2.zero || Mathf.Abs( tempPos.y ) > 3.0f ) {
					m_ScrollSpeed = new Vector2( tempPos.x, -tempPos.y );
	
					m_MousePrevPos = scrollMoveInput.Position;
	
					if( m_ScrollSpeed.y > 0.0f ) {
						m_AddedPage = 1;
					}
					else if( m_ScrollSpeed.y < 0.0f ) {
						m_AddedPage = -1;
					}
	
					m_ShopScrollPosition += m_ScrollSpeed;


					if( m_ScrollSpeed.y != 0.0f ) {
						// Any vertical motion turns off the list buttons, so lifting the finger
						// after a drag does not select an item.
						m_EnableShopButton = false;
					}

					// While dragging, the target matches the current position, so the easing below
					// does nothing.
					m_DistY = m_ShopScrollPosition.y;
				}
			}
			// 발동이 되지 않는 경우.. 즉, 스크롤을 조작하지 않고 무한정 클릭해 있을 경우라든지... 
			else {
				// 넘기기버튼으로 한 페이지 넘어간뒤에 클릭해져 있으면 넘어가는 것을 보이지 않는다.
				// 이런 문제를 처리하기 위해서..
				if( m_AddedPage != 0 ) {
					// On release the page moves one step in the last drag direction, clamped to
					// the range 0 to m_ShopMaxPage-1. For example, page 2 of 3 plus 1 gives 3,
					// which is clamped back to 2. The target then snaps to that page's offset.
					m_ShopCurPage += m_AddedPage;
					m_ShopCurPage = Mathf.Clamp( m_ShopCurPage, 0, m_ShopMaxPage - 1 );
					m_AddedPage = 0;
				}

				// 자동으로 가까이에 있는 위치로 옮김.
				m_DistY = m_ShopCurPage * m_ShopOnePage;
	
				m_ScrollView = false;
			}
			// Each frame the position moves 20% of the way to m_DistY and snaps once within 0.1.
			// From 0 toward 100 it goes 20, 36, 48.8 and so on. List buttons come back on only
			// when the position equals the target and no drag is active.
			m_ShopScrollPosition.x = 0.0f;
			if( m_DistY > m_ShopScrollPosition.y ) {
				m_ShopScrollPosition.y = Mathf.Lerp( m_ShopScrollPosition.y, m_DistY, 0.2f );
				if( m_ShopScrollPosition.y > m_DistY - 0.1f ) {
					m_ShopScrollPosition.y = m_DistY;
				}
			}
			else if( m_DistY < m_ShopScrollPosition.y ) {
				m_ShopScrollPosition.y = Mathf.Lerp( m_ShopScrollPosition.y, m_DistY, 0.2f );
				if( m_ShopScrollPosition.y < m_DistY + 0.1f ) {
					m_ShopScrollPosition.y = m_DistY;
				}
			}
			else if( m_ScrollView == false ) {
				m_EnableShopButton = true;
			}
	
			// This overrides the 1.0 set when a press starts: the scroll bar shows only when there
			// are several pages.
			if( m_ShopMaxPage > 1 ) {
				m_ScrollBarAlpha = 1.0f;
			}
			else {
				m_ScrollBarAlpha = 0.0f;
			}

		// Converts the touch into list content coordinates by removing the scroll offset. The x
		// offset is always zero here because it was just forced to zero.
		Vector2 tempScrollInputPos = new Vector2( scrollMoveInput.Position.x + m_ShopScrollPosition.x, scrollMoveInput.Position.y - m_ShopScrollPosition.y );
	
			// 스크롤 조작중일 때는 버튼을 조작하지 않도록 한다.
			// 스크롤 조작을 하지 않을때도 처리를 해주는 이유는 버튼 애니메이션때문에.
			if( m_EnableShopButton == true && scrollInput.Hit == true ) {
				for( int i = 0; i < m_ShopButtons.Count; ++i ) {
				
					m_ShopButtons[i].process( tempScrollInputPos, scrollMoveInput.State, scrollMoveInput.Down, scrollMoveInput.Up  );
					
					if( m_ShopButtons[i].ButtonUp == true ) {
						cSoundManager.instance.PlayButtonSound();

						// The page type decides what a list button does. On the lobby page list
						// buttons do nothing, and every parts category falls to SelectParts.
						switch( m_ShopType ) {
						case shopType_e.lobby:
							break;
						case shopType_e.baby:
							SelectBaby( i );
							break;
						case shopType_e.set:
							SelectPackage( i );
							break;
						case shopType_e.medal:
							SelectMedal( i );
							break;
						case shopType_e.special:
							SelectSpecial( i );
							break;
						default:
							SelectParts( i );
							break;
						}
						m_ShopButtons[i].ResetUpDown();
					}
				}
			}
			else {
				for( int i = 0; i < m_ShopButtons.Count; ++i ) {
					m_ShopButtons[i].process( tempScrollInputPos, false, false, false );
				}
			}
	
	
			if( m_ShopType == shopType_e.lobby ) {
				// This rectangle is taller than the tutorial one: it adds a third gap and the
				// height of m_ChargeTex.
				Rect btnRect = new Rect(	m_ShopLobbyPos.x, m_ShopLobbyPos.y - ( ( m_ItemBtnSize + m_ItemGapY ) * 1 ), 
											m_ItemBtnSize * 3 + m_ItemGapX * 2, m_ItemBtnSize * 3 + m_ItemGapY * 3 + m_ChargeTex.height );

				btnRect = new Rect( btnRect.x, Screen.height - btnRect.yMax, btnRect.width, btnRect.height );
				cInputManager.InputState buttonInput = cInputManager.instance.GetInputState( btnRect );

				for( int i = 0; i < m_ShopLobbyButtons.Count; ++i ) {
					m_ShopLobbyButtons[i].process( buttonInput.Position, buttonInput.State, buttonInput.Down, buttonInput.Up );
				}

				// The package worn by the previewed baby decides whether buttons 3 to 8 open their
				// category. If the package locks that slot, CreatePackageCheckWindow asks first,
				// and its answer is handled in the CHECK_PACKAGE branch.
				cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo( cClientInfo.instance.PackageEquip[m_TempBabyWho] );

				// The else-if chain lets at most one lobby button act per frame.
				if( m_ShopLobbyButtons[0].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();
					SetShopBaby();

					m_ShopLobbyButtons[0].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[1].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();
					SetShopSpecialItem();

					m_ShopLobbyButtons[1].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[2].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();
					SetShopPackage();

					m_ShopLobbyButtons[2].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[3].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					if( pkgInfo.headLimit == false ) {
						SetShopParts( shopType_e.hair );
					}
					else {
						CreatePackageCheckWindow( shopType_e.hair );
					}

					m_ShopLobbyButtons[3].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[4].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					if( pkgInfo.shirtsLimit == false ) {
						SetShopParts( shopType_e.shirts );
					}
					else {
						CreatePackageCheckWindow( shopType_e.shirts );
					}

					m_ShopLobbyButtons[4].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[5].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					if( pkgInfo.pantsLimit == false ) {
						SetShopParts( shopType_e.pants );
					}
					else {
						CreatePackageCheckWindow( shopType_e.pants );
					}

					m_ShopLobbyButtons[5].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[6].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					if( pkgInfo.glovesLimit == false ) {
						SetShopParts( shopType_e.gloves );
					}
					else {
						CreatePackageCheckWindow( shopType_e.gloves );
					}
					m_ShopLobbyButtons[6].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[7].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					if( pkgInfo.shoesLimit == false ) {
						SetShopParts( shopType_e.shoes );
					}
					else {
						CreatePackageCheckWindow( shopType_e.shoes );
					}

					m_ShopLobbyButtons[7].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[8].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();

					// Accessories open when either glasses or necklace is free. The check window
					// appears only when both are locked.
					if( pkgInfo.glassesLimit == false || pkgInfo.necklaceLimit == false ) {
						SetShopParts( shopType_e.accessories );
					}
					else {
						CreatePackageCheckWindow( shopType_e.accessories );
					}

					m_ShopLobbyButtons[8].ResetUpDown();
				}
				else if( m_ShopLobbyButtons[9].ButtonUp == true ) {
					cSoundManager.instance.PlayButtonSound();
					SetShopMedal();

					m_ShopLobbyButtons[9].ResetUpDown();
				}
			}
		}
	}
}
