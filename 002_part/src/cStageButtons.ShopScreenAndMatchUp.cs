/*
 * Draws and drives two screens of the stage UI: the special-item shop grid and the online match-up
 * screen with its friend list. Each screen has an OnGUI drawing method and a pair of
 * Active/Deactive methods that slide panel animations in and out; the match-up screen also has
 * per-frame and fixed-step updates. UpdateMatchUp first polls the on-screen keyboard, then either
 * answers the open modal window by its name and result or handles button presses, and finally runs
 * the friend list's paged drag scrolling. The scroll position and scrollbar alpha it writes are
 * read by OnGUIMatchUp, which in turn recomputes m_MatchupMaxPage, the bound the next
 * UpdateMatchUp clamps the page to.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour {

	/// <summary>
	/// Lays the special items out three to a row inside a scroll view, marking owned, equipped,
	/// counted, new and hot items. m_ShopButtons is indexed in step with m_SpecialItemList, so it
	/// needs at least as many entries as the list.
	/// </summary>
	private void OnGUIShopSpecial()
	{
		// A page is three rows of three items. For example, 10 items give (9 / 3) / 3 + 1 = 2
		// pages and 9 items give 1. An empty list gives 1 because -1 / 3 truncates to 0.
		m_ShopMaxPage = ((m_SpecialItemList.Count - 1) / 3) / 3 + 1;
		
		float beforeY = 0.0f;
		float afterY = 0.0f;
		// When the scroll position is above the top (negative y), the content rect is shifted up
		// by that amount and made taller by it, so the rect still covers the current position.
		if (0.0f > m_ShopScrollPosition.y)
		{
			beforeY = m_ShopScrollPosition.y;
			afterY = m_ShopScrollPosition.y;
		}
		// Past the last page the overshoot becomes a negative afterY, which the content height
		// below subtracts. For example, with 2 pages and y = 200, afterY = 180 - 200 = -20 and the
		// height is 360 + 20 = 380.
		if (180.0f * (m_ShopMaxPage - 1) < m_ShopScrollPosition.y)
		{
			afterY = 180.0f * (m_ShopMaxPage - 1) - m_ShopScrollPosition.y;
		}

		// The alpha applies only to what BeginScrollView draws; the color is reset to opaque right
		// after, so the item grid is never faded.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_ScrollBarAlpha);
		// The panel's transform position is read as a fraction of the screen, so the scroll view
		// follows the slide animation; for example, x = 0.5 on a 960-pixel-wide screen moves it
		// 480 pixels right.
		float _x = m_ShopPartsAnimation.transform.position.x;
		float _y = m_ShopPartsAnimation.transform.position.y;
		Rect viewRect = new Rect(Screen.width * _x + m_ItemPos.x, Screen.height * _y + m_ItemPos.y, m_ItemPos.width, m_ItemPos.height);

		GUI.BeginScrollView(viewRect, m_ShopScrollPosition, new Rect(m_ItemPos.x, m_ItemPos.y + beforeY, m_ItemPos.width - 17.0f, 180 * m_ShopMaxPage - afterY));



		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		int tempColumn = 0;
		int tempRow = 0;
		for(int i = 0; i < m_SpecialItemList.Count; ++i)
		{
			// Item i sits at column i % 3 and row i / 3. For example, i = 7 is row 2, column 1.
			tempColumn = i % 3;
			tempRow = i / 3;

			bool bHadItem = cClientInfo.instance.HasItem(m_SpecialItemList[i].ID);

			// Items the player does not own are drawn under m_ItemMask.
			if (!bHadItem)
			{
				m_ShopButtons[i].SetMask(true, m_ItemMask);
			}
			else
			{
				m_ShopButtons[i].SetMask(false, m_ItemMask);
			}
			m_ShopButtons[i].Draw();

			
			if (bHadItem)
			{
				switch (m_SpecialItemList[i].ItemType)
				{
					// An equipped common package is found through the package shared by the item and
					// m_TempBabyWho, not through the item ID itself.
					case ItemType.big_head:
 						if (cClientInfo.instance.isEquippedItem(m_SpecialItemList[i].ID))
 						{
 							GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 3, 30, 30), m_EquipMark);
 						}
						break;
					case ItemType.common_package:
						int packageID = cShopItem.instance.GetCommonPackageID(m_SpecialItemList[i].ID, m_TempBabyWho);
						if (packageID == cClientInfo.instance.PackageEquip[m_TempBabyWho])
						{
							GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 3, 30, 30), m_EquipMark);
						}
						break;
					default:
 						if (cClientInfo.instance.isEquippedItem(m_SpecialItemList[i].ID))
 						{
 							GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 3, 30, 30), m_EquipMark);
						}
						break;
				}
 
 				// The quantity is drawn only for owned items with a count above zero.
 				int itemQuantity = cClientInfo.instance.GetItemQuantity(m_SpecialItemList[i].ID);
				if (itemQuantity > 0)
				{
					// This counts the decimal digits. For example, 125 gives log10 of about 2.097,
					// truncated to 2, so length is 3.
					int length = 1 + (int)Mathf.Log10(itemQuantity);
					int totalWidth = 0;
					int drawnWidth = 0;
					int number;
					// The first pass only sums glyph widths, so the second pass can right-align
					// the number.
					for (int j = 0; j < length; j++)
					{
						// Digit j is taken from the most significant end. For 125: 125 / 100 % 10
						// = 1, then 125 / 10 % 10 = 2, then 125 / 1 % 10 = 5.
						number = (itemQuantity / (int)Mathf.Pow(10, (length - j - 1))) % 10;
						totalWidth += m_ItemInfoUI.m_WhiteText[number].width;
					}
					for (int j = 0; j < length; j++)
					{
						number = (itemQuantity / (int)Mathf.Pow(10, (length - j - 1))) % 10;
						// drawnWidth is the width already drawn, so each glyph starts where the
						// previous one ended and the last one ends at x + 51.
						GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn + 51 - totalWidth + drawnWidth, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow + 40, m_ItemInfoUI.m_WhiteText[number].width, m_ItemInfoUI.m_WhiteText[number].height), m_ItemInfoUI.m_WhiteText[number]);
						drawnWidth += m_ItemInfoUI.m_WhiteText[number].width;
					}
				}
			}

			// The marker appears only on a costume_free item the player lacks while the player already
			// owns some other costume_free item.
			if (m_SpecialItemList[i].ItemType == ItemType.costume_free && !bHadItem && cClientInfo.instance.HasItem(ItemType.costume_free))
			{
				GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn + 38, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow, 19, 24), m_NoHaveMark);
			}
			// The new-item badge takes precedence, so an item in both lists shows only the new
			// badge. m_HotNewBlink switches between the two textures of each badge.
			if (cShopItem.instance.NewItemList.Contains(m_SpecialItemList[i].ID))
			{
				if (m_HotNewBlink)
				{
					GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 1, 26, 22), m_NewItemTexture);
				}
				else
				{
					GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 1, 26, 22), m_NewItemTexture2);
				}
			}
			else if (cShopItem.instance.HotItemList.Contains(m_SpecialItemList[i].ID))
			{
				if (m_HotNewBlink)
				{
					GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 1, 26, 22), m_HotItemTexture);
				}
				else
				{
					GUI.DrawTexture(new Rect(m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * tempColumn - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * tempRow - 1, 26, 22), m_HotItemTexture2);
				}
			}
		}

		GUI.EndScrollView();
	}

	/// <summary>
	/// Opens the shop lobby: it slides the lobby and the currency panels in and the profile and
	/// scene panels out. DeactiveShop reverses this.
	/// </summary>
	private void ActiveShop()
	{
		cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Shop);

		m_ShopLobbyAnimation.SetIn();
		// The free-medal panel is shown only when cClientInfo.isTapjoyEnable() returns true.
		if (cClientInfo.isTapjoyEnable())
		{
			m_FreeMedalSportsAnimation.SetIn();
		}

		// The item button is held down while the shop is open; DeactiveShop sets ForceDown back to
		// false.
		m_ItemBtn.ForceDown = true;

		m_ConInfoAnimation.SetIn();
		m_ConBuyBtnAnimation.SetIn();
		
		m_ProfileAnimation.SetOut();
		m_SceneAnimation.SetOut();
	}

	private void DeactiveShop()
	{
		cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
		m_ShopLobbyAnimation.SetOut();
		// Both free-medal panels are sent out whether or not they were shown.
		m_FreeMedalSportsAnimation.SetOut();
		m_FreeMedalSlappingAnimation.SetOut();

		m_ItemBtn.ForceDown = false;

		m_ConInfoAnimation.SetOut();
		m_ConBuyBtnAnimation.SetOut();

		m_ProfileAnimation.SetIn();
		m_ProfileUI.SetClose();
	}

	/// <summary>
	/// Opens the shop parts view. StoreKitManager.StoreStart here is paired with StoreEnd in
	/// DeactiveShopParts.
	/// </summary>
	void ActiveShopParts()
	{
		StoreKitManager.StoreStart();

		m_ShopPartsAnimation.SetIn();
		m_ShopItemInfoAnimation.SetIn();

		if (!cClientInfo.isKoreanVersion())
		{
			m_FreeMedalSportsAnimation.SetIn();
		}

		m_ItemBtn.ForceDown = true;

		m_ConInfoAnimation.SetIn();
		m_ConBuyBtnAnimation.SetIn();

		// These SetOut calls run after the SetIn calls above, so in tutorial mode they override
		// them and hide the free-medal panel and the buy button. The back button is also hidden,
		// and DeactiveShopParts does not set it back in.
		if (cTutorialManager.instance.TutorialMode)
		{
			m_FreeMedalSportsAnimation.SetOut();
			m_ConBuyBtnAnimation.SetOut();
			m_BackBtnAnimation.SetOut();
		}

		m_ProfileAnimation.SetOut();
	}

	void DeactiveShopParts()
	{
		StoreKitManager.StoreEnd();

		m_ShopPartsAnimation.SetOut();
		m_ShopItemInfoAnimation.SetOut();
		m_FreeMedalSportsAnimation.SetOut();
		m_FreeMedalSlappingAnimation.SetOut();
		// The medal info on the item panel is disabled along with the panels.
		m_ItemInfoUI.disableMedalInfo();

		m_ConInfoAnimation.SetOut();
		m_ConBuyBtnAnimation.SetOut();
		m_ProfileAnimation.SetIn();
		m_ProfileUI.SetClose();
	}

	/// <summary>
	/// Runs once per frame on the match-up screen. Keyboard results are handled first, so a
	/// finished entry can close or open a window before this frame's window check.
	/// </summary>
	private void UpdateMatchUp()
	{
		processAddRival();
		processNickName();
		
		// While a modal window is open, only its Result is acted on: 1 and 2 are the window's
		// first and second choices, and NICKNAME_CONFIRM also has 3. Every screen button is then
		// reset and the method returns, so taps under the window are dropped and the friend list
		// does not scroll.
		if (cWindowManager.instance.WindowOn)
		{
			// These are notice windows, and their first choice simply closes them.
			if (
				"ADD_RIVAL_SUCCESS" == cWindowManager.instance.Name
				|| "DEL_RIVAL_SUCCESS" == cWindowManager.instance.Name
				|| "ADD_RIVAL_FAILED" == cWindowManager.instance.Name
				|| "RIVAL_MATCH_REJ" == cWindowManager.instance.Name
				|| "RIVAL_MATCH_CANCELD" == cWindowManager.instance.Name
				|| "RIVAL_MATCH_UNAVAILABLE" == cWindowManager.instance.Name
				|| "FRIEND_OFF" == cWindowManager.instance.Name
				|| "CANT_MATCH_RIVAL" == cWindowManager.instance.Name
				|| "GOT_GIFT" == cWindowManager.instance.Name
				)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("DELETE_FRIEND" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					// m_SelectedFriendInfo is the friend whose list button was last released,
					// which is also what opened this window.
					cNetworkClient.instance.send_ReqDeleteFriend(m_SelectedFriendInfo.name);
					cWindowManager.instance.CreateWaitingWindow("DEL_RIVAL_WAIT");
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("FRIEND_ON" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					// Accepting sends a match request to the selected friend and replaces the
					// prompt with a connecting window named WAIT_RIVAL_MATCH, which the next
					// branch polls.
					cNetworkClient.instance.send_ReqRivalMatch(m_SelectedFriendInfo.name);
					cWindowManager.instance.CreateConnectingWindow("WAIT_RIVAL_MATCH", new Rect(240.0f, 160.0f, 180.0f, 70.0f),
					                                               cTextManager.instance.GetString(gameString_e.EID_WAIT_RIVAL_MATCH)
						+ "\t\t");
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("RIVAL_MATCH_REQ" == cWindowManager.instance.Name)
			{
				// This is an incoming request: the first choice accepts and waits for the match,
				// and the second rejects it.
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_AcceptRivalMatch();
					cWindowManager.instance.CreateWaitingWindow("RIVAL_MATCH_WAIT");
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_RejectRivalMatch();
				}
			}
			else if ("WAIT_RIVAL_MATCH" == cWindowManager.instance.Name)
			{
				// Result 1 cancels the outgoing request. With no result, the window is polled
				// every frame until the network client reports a peer type, then the screen
				// switches to the game room.
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_CancelRivalMatchRequest();
				}
				else
				{
					if (cNetworkClient.instance.PeerType != PeerType.NONE)
					{
						cWindowManager.instance.DestroyCurWindow();
						Type = uiType_e.game_room;
					}
				}
			}
			else if ("NICKNAME_FAILED" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					EditNickName();
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("NICKNAME_CONFIRM" == cWindowManager.instance.Name)
			{
				// The first choice sends m_WantNickname, the second goes back to editing, and the
				// third disconnects from the server.
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					if (m_NewNickName)
					{
						cNetworkClient.instance.send_ReqChangeNickname(m_WantNickname);
					}
					else
					{
						cNetworkClient.instance.send_ReqChangeNickname(m_WantNickname);
					}
					cWindowManager.instance.CreateWaitingWindow("NICKNAME_WAIT");
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					EditNickName();
				}
				else if (3 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			}
			else if ("NICKNAME_SUCCEED" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}

			else if ("KEYBOARD" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					// The keyboard opened here sets m_KeyboardInput, not m_RivalInput, so
					// processAddRival does not pick up its result.
					m_Keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false);
					m_KeyboardInput = true;
				}
			}
			
			else if ("RIVAL_MATCH_WAIT" == cWindowManager.instance.Name ||
			         "WAIT_RIVAL_MATCH" == cWindowManager.instance.Name)
			{
				// RIVAL_MATCH_WAIT, opened after accepting an incoming match, closes as soon as a
				// peer type is set and the screen switches to the game room.
				if (cNetworkClient.instance.PeerType != PeerType.NONE)
				{
					cWindowManager.instance.DestroyCurWindow();
					Type = uiType_e.game_room;
				}
			}

			else if ("LOST_CONNECTION" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					// The timer ends before the screen switches back to game selection.
					cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
					Type = uiType_e.game_select;
				}
			}

			else if ("ADD_RIVAL_MISS" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
					// Retrying reopens an empty keyboard in rival-entry mode, the same as pressing
					// the rival button.
					m_Keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false);
					m_RivalInput = true;
					m_RivalBtn.ResetUpDown();
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("LEVEL_UP" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}

			else if ("ITEM_END" == cWindowManager.instance.Name)
			{
				if (1 == cWindowManager.instance.Result)
				{
					// The connection is dropped before switching to the item shop, then the shop's
					// special items are set up.
					cNetworkClient.instance.DisconnectFromServer();
					cWindowManager.instance.DestroyCurWindow();
					Type = uiType_e.item_shop;
					SetShopSpecialItem();
				}
				else if (2 == cWindowManager.instance.Result)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			
			m_BackBtn.ResetUpDown();
			m_ChannelBtn.ResetUpDown();
			m_RivalBtn.ResetUpDown();
			m_SceneMatchupBtn.ResetUpDown();
			return;
		}
		else
		{
			// The help message shows only while friends exist and the list is on its first page.
			if (0 < cNetworkClient.instance.m_FriendList.Count && 0 == m_MatchupCurPage)
			{
				m_MatchupHelpMessage.active = true;
			}
			else
			{
				m_MatchupHelpMessage.active = false;
			}
			
			// The branches form an else-if chain, so at most one button is handled per frame.
			// Escape acts like the back button.
			if ((m_BackBtn.ButtonDown && m_BackBtn.ButtonUp) ||
			    Input.GetKeyUp(KeyCode.Escape))
			{
				cSoundManager.instance.PlayBackButtonSound();
				cNetworkClient.instance.DisconnectFromServer();
				cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
				Type = uiType_e.game_select;
				m_BackBtn.ResetUpDown();
			}
			else if (m_ChannelBtn.ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				m_ChannelBtn.ResetUpDown();
			}
			else if (m_RivalBtn.ButtonDown && m_RivalBtn.ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				m_Keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false);
				m_RivalInput = true;
				m_RivalBtn.ResetUpDown();
			}
			else if (m_InternalMatchBtn.ButtonDown && m_InternalMatchBtn.ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				cNetworkClient.instance.QuickMatchType = QuickMatchType.Internal;
				cNetworkClient.instance.send_ServerPingResult(cNetworkClient.instance.ServerPingTimeMS);
				cNetworkClient.instance.send_ReqQuickMatch();
				
				Type = uiType_e.game_room;
				
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				m_InternalMatchBtn.ResetUpDown();
			}
			else if (m_WorldMatchBtn.ButtonDown && m_WorldMatchBtn.ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				cNetworkClient.instance.QuickMatchType = QuickMatchType.World;
				cNetworkClient.instance.send_ServerPingResult(cNetworkClient.instance.ServerPingTimeMS);
				cNetworkClient.instance.send_ReqQuickMatch();
				
				Type = uiType_e.game_room;
				
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				m_WorldMatchBtn.ResetUpDown();
			}
			else if (m_ProfileUI.EditButtonUp)
			{
				EditNickName();
				m_ProfileUI.EditResetUpDown();
			}
			else if (m_SceneBtn.ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				SceneBtnProcess();
				m_SceneBtn.ResetUpDown();
			}
			else if (m_ItemBtn.ButtonUp)
			{
				// The server connection is closed before switching to the item shop.
				cNetworkClient.instance.DisconnectFromServer();
				cSoundManager.instance.PlayButtonSound();

				Type = uiType_e.item_shop;
				m_ItemBtn.ResetUpDown();
			}
		}
		
		// The rect is flipped vertically for an input space measured from the bottom of the
		// screen. For example, with a screen height of 320 and a rect at y = 100 with height 150,
		// yMax is 250, so the input rect starts at y = 70.
		Rect realScrollRect = new Rect(
			m_MatchUpViewRect.x,
			Screen.height - m_MatchUpViewRect.yMax,
			m_MatchUpViewRect.width,
			m_MatchUpViewRect.height
			);
		cInputManager.InputState state = cInputManager.instance.GetInputState(realScrollRect);
		// The drag is tracked by the finger that started it, so it keeps following that finger
		// after it leaves the list rect.
		cInputManager.InputState scrollState = cInputManager.instance.GetInputState(m_MatchupScrollFingerId);

		if (0 < cNetworkClient.instance.m_FriendList.Count)
		{
			// A new touch in the list starts a drag: it stores the start point and finger, shows
			// the scrollbar at full alpha and zeroes the speed.
			if (state.Down)
			{
				m_MousePrevPos = state.Position;
				m_ScrollView = true;
				m_ScrollBarAlpha = 1.0f;

				m_MatchupScrollFingerId = state.FingerId;
				m_ScrollSpeed = Vector2.zero;
			}
			else if (m_ScrollView && scrollState.State)
			{
				// pos is the previous point minus the current one. A drag starts only after more
				// than 3 pixels of vertical movement; once the speed is non-zero, every later
				// movement is followed.
				Vector2 pos = m_MousePrevPos - scrollState.Position;
				if (m_ScrollSpeed != Vector2.zero || 
				    Mathf.Abs(pos.y) > 3.0f)
				{
					m_ScrollSpeed = new Vector2(pos.x, -pos.y);
				
					m_MousePrevPos = scrollState.Position;
					// m_AddedPage keeps the last vertical direction of the drag, +1 or -1, and is
					// applied once on release.
					if (m_ScrollSpeed.y > 0.0f)
					{
						m_AddedPage = 1;
					}
					else if (m_ScrollSpeed.y < 0.0f)
					{
						m_AddedPage = -1;
					}

					// Any vertical movement disables the friend buttons, so a drag is not also
					// taken as a tap.
					if (0.0f != m_ScrollSpeed.y)
						m_EnableMatchupButton = false;

					m_MatchUpScrollPosition += m_ScrollSpeed;
					
					// During a drag the target follows the finger, so the easing below does not
					// pull against it.
					m_DistY = m_MatchUpScrollPosition.y;
				}
			}
			else
			{
				if (0 != m_AddedPage)
				{
					// One release moves at most one page whatever the drag length, clamped to
					// 0..m_MatchupMaxPage from the last OnGUIMatchUp. For example, a drag up from
					// page 0 with a max page of 2 gives page 1 and a target of m_MatchupOnePage.
					m_MatchupCurPage += m_AddedPage;
					m_MatchupCurPage = Mathf.Clamp(m_MatchupCurPage, 0, m_MatchupMaxPage);
					m_AddedPage = 0;
				}
				m_DistY = m_MatchupCurPage * m_MatchupOnePage;
				
				m_ScrollView = false;
			}
		}
		
		// Eases 20% of the remaining distance per frame and snaps once within 0.01. For example,
		// from 0 toward 152 it goes to 30.4, then 54.7, and so on.
		if (m_DistY > m_MatchUpScrollPosition.y)
		{
			m_MatchUpScrollPosition.y = Mathf.Lerp(m_MatchUpScrollPosition.y, m_DistY, 0.2f);
			if (m_MatchUpScrollPosition.y > m_DistY - 0.01f)
			{
				m_MatchUpScrollPosition.y = m_DistY;
			}
		}
		else if (m_DistY < m_MatchUpScrollPosition.y)
		{
			m_MatchUpScrollPosition.y = Mathf.Lerp(m_MatchUpScrollPosition.y, m_DistY, 0.2f);
			if (m_MatchUpScrollPosition.y < m_DistY + 0.01f)
			{
				m_MatchUpScrollPosition.y = m_DistY;
			}
		}
		else
		{
			// Once settled and not dragging, the scrollbar fades by 0.05 per frame (20 frames from
			// full to none) and the friend buttons work again.
			if (!m_ScrollView)
			{
				m_ScrollBarAlpha -= 0.05f;
				if (m_ScrollBarAlpha < 0.0f)
				{
					m_ScrollBarAlpha = 0.0f;
				}

				m_EnableMatchupButton = true;
			}
		}

		if (m_EnableMatchupButton)
		{
			if (state.Hit)
			{
				// The scroll offset is subtracted so the touch is compared in the list's content
				// space, where row i sits at a fixed offset.
				Vector2 scrolledTouchPos = new Vector2(state.Position.x, state.Position.y - m_MatchUpScrollPosition.y);

				// m_MatchUpButtons is indexed in step with the friend list, so it needs at least
				// as many entries as there are friends.
				for(int i = 0, count = cNetworkClient.instance.m_FriendList.Count; i < count; ++i)
				{
					m_MatchUpButtons[i].process(scrolledTouchPos, state.State, state.Down, state.Up);
					if (m_MatchUpButtons[i].ButtonUp)
					{
						PlayerPrefs.SetInt("HELP_RIVAL", 1);

						// Status 1 opens the challenge prompt; any other status opens the offline
						// notice. The friend is recorded so the FRIEND_ON and DELETE_FRIEND
						// handlers know whom to address.
						if (1 == cNetworkClient.instance.m_FriendList[i].status)
						{
							cWindowManager.instance.CreateFriendOnWindow("FRIEND_ON",
							                                             new Rect(240.0f, 160.0f, 310.0f, 150.0f),
							                                             cNetworkClient.instance.m_FriendList[i]);
						}
						else
						{
							cWindowManager.instance.CreateFriendOffWindow("FRIEND_OFF",
							                                              new Rect(240.0f, 160.0f, 310.0f, 150.0f),
							                                              cNetworkClient.instance.m_FriendList[i]);
						}
						m_SelectedFriendInfo = cNetworkClient.instance.m_FriendList[i];
						m_MatchUpButtons[i].ResetUpDown();
					}
				}
			}
			else
			{
				// Without a touch in the list, each button gets an empty input.
				for(int i = 0, count = cNetworkClient.instance.m_FriendList.Count; i < count; ++i)
				{
					m_MatchUpButtons[i].process(Vector2.zero, false, false, false);
				}

			}
		}
		else
		{
			for(int i = 0, count = cNetworkClient.instance.m_FriendList.Count; i < count; ++i)
			{
				m_MatchUpButtons[i].process(Vector2.zero, false, false, false);
			}
		}
	}

	/// <summary>
	/// Gives each friend button its fixed-step update, one per entry in the friend list.
	/// </summary>
	private void FixedUpdateMatchUp()
	{
		for(int i = 0, count = cNetworkClient.instance.m_FriendList.Count; i < count; ++i)
		{
			m_MatchUpButtons[i].fixedProcess();
		}
	}

	/// <summary>
	/// Draws the friend list inside a scroll view. It also recomputes m_MatchupMaxPage, which
	/// UpdateMatchUp uses to clamp the page.
	/// </summary>
	private void OnGUIMatchUp()
	{
		GUI.skin = m_MatchUpSkin;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_ScrollBarAlpha);
		
		float beforeY = 0.0f;
		float afterY = 0.0f;
		
		// The list is sorted in place on every draw. tempList refers to that same list, not a
		// copy, so row i here and button i in UpdateMatchUp refer to the same friend.
		cNetworkClient.instance.SortFriendList();
		List<cNetworkClient.friendInfo_s> tempList = cNetworkClient.instance.m_FriendList;
		// A page holds four rows, with page indexes counted from 0. For example, 9 friends give (9
		// - 1) / 4 = 2; an empty list gives 0 because -1 / 4 truncates to 0.
		m_MatchupMaxPage = (tempList.Count - 1) / 4;
		// Same overscroll stretching as the shop grid, using the m_MatchupOnePage page height.
		if (0.0f > m_MatchUpScrollPosition.y)
		{
			beforeY = m_MatchUpScrollPosition.y;
			afterY = m_MatchUpScrollPosition.y;
		}
		if (m_MatchupOnePage * m_MatchupMaxPage < m_MatchUpScrollPosition.y)
		{
			afterY = (m_MatchupOnePage * m_MatchupMaxPage) - m_MatchUpScrollPosition.y;
		}
		
		float _x = m_FriendListAnimation.transform.position.x;
		float _y = m_FriendListAnimation.transform.position.y;
		Rect viewRect = new Rect(Screen.width * _x + m_MatchUpViewRect.x, Screen.height * _y + m_MatchUpViewRect.y, m_MatchUpViewRect.width, m_MatchUpViewRect.height);
		GUI.BeginScrollView(viewRect, m_MatchUpScrollPosition, new Rect(m_MatchUpViewRect.x, m_MatchUpViewRect.y + beforeY, m_MatchUpViewRect.width - 17.0f, 4 + (m_MatchupOnePage * (m_MatchupMaxPage + 1)) - afterY));
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		for(int i = 0, count = tempList.Count; i < count; ++i)
		{
			GUI.skin.label.font = cFontManager.instance.Font14BoldEnglish;
			m_MatchUpButtons[i].Draw();
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			// Rows are 38 pixels apart, starting 4 pixels below the top of the view.
			GUI.Label(new Rect(m_MatchUpViewRect.x + 18.0f, m_MatchUpViewRect.y + 4 + 38 * i, 173.0f, 32),
			          tempList[i].name);
			Texture2D texture;
			// Status 0 shows the offline texture, 1 the online texture, and any other value the
			// playing texture.
			if (0 == tempList[i].status)
			{
				texture = m_OffTexture;
			}
			else if (1 == tempList[i].status)
			{
				texture = m_OnTexture;
			}
			else
			{
				texture = m_PlayTexture;
			}
			GUI.DrawTexture(new Rect(m_MatchUpViewRect.x + 143.0f, 7 + m_MatchUpViewRect.y + 4 + 38 * i, 51, 19),
			                texture);
		}
		
		// An empty list shows the EID_ADD_SOON text in grey, centred in the view.
		if (0 == tempList.Count)
		{
			GUI.skin.label.normal.textColor = new Color(0.7058824f, 0.7058824f, 0.7058824f);
			GUI.skin.label.font = cFontManager.instance.Font14Bold;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(m_MatchUpViewRect.x + 18.0f, m_MatchUpViewRect.y + 2 + 57, 173.0f, 30),
			          cTextManager.instance.GetString(gameString_e.EID_ADD_SOON));
		}
	
		GUI.EndScrollView();
	}

	/// <summary>
	/// Opens the match-up screen: it plays the match-up music, slides in the list and currency
	/// panels, and starts the list at page 0 with no scroll.
	/// </summary>
	private void ActiveMatchUp()
	{
		cSoundManager.instance.playBGM(cResourcesManager.getMatchupBGM(), false);
		m_OnlineUpAnimation.SetIn();
		m_FriendListAnimation.SetIn();
		m_ConInfoAnimation.SetIn();
		m_ConBuyBtnAnimation.SetOut();
		m_MatchUpScrollPosition = Vector2.zero;
		m_MatchupCurPage = 0;

		// The profile panel's SportsMode follows m_OlympicMode, and the scene panel appears only
		// outside Olympic mode.
		if (m_OlympicMode)
		{
			m_ProfileUI.SportsMode = true;
		}
		else
		{
			m_ProfileUI.SportsMode = false;
		}

		m_ItemAnimation.SetIn();
		if(!m_OlympicMode)
			m_SceneAnimation.SetIn();
		cNetworkClient.instance.send_ReqServerTime();
	}

	private void DeactiveMatchUp()
	{
		cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);

		m_OnlineUpAnimation.SetOut();
		m_FriendListAnimation.SetOut();
		m_ConInfoAnimation.SetOut();
		// The buy button is slid back in, reversing ActiveMatchUp, which hid it.
		m_ConBuyBtnAnimation.SetIn();
		m_SceneMatchupAnimation.SetOut();
		m_ItemAnimation.SetOut();
		m_SceneAnimation.SetOut();
	}

	/// <summary>
	/// Handles the finished rival-name entry. It runs only while m_RivalInput is set, which happens
	/// only right after a keyboard is opened for a rival.
	/// </summary>
	private void processAddRival()
	{
		if (m_RivalInput && m_Keyboard.done)
		{
			// Whatever window is open is closed first, and the flag is cleared so the result is
			// handled once.
			cWindowManager.instance.DestroyCurWindow();
			m_RivalInput = false;
			
			// Empty text closes the entry without sending anything or showing a message.
			if (string.Empty != m_Keyboard.text)
			{
				char[] TempNickname = new char[m_Keyboard.text.Length];
				int i = 0;
				for (int Index = 0; Index < m_Keyboard.text.Length; ++Index)
				{
					char wanted = m_Keyboard.text[Index];
					TempNickname[i] = wanted;
					i++;
				}
				string NewNickname = new string(TempNickname);
				// Names must be 4 to 10 characters long. For example, "ab" fails here.
				if (4 > NewNickname.Length || 10 < NewNickname.Length)
				{
					cWindowManager.instance.CreateOKWindow("ADD_RIVAL_FAILED",
					                                       new Rect(240.0f, 160.0f, 310.0f, 150.0f),
					                                       cTextManager.instance.GetString(gameString_e.EID_ADD_RIVAL_FAILED));
					m_Keyboard = null;
					return;
				}
				
				for (int i2 = 0, len = NewNickname.Length; i2 < len; ++i2)
				{
					char eng = NewNickname[i2];
					// Only ASCII letters and digits are accepted. For example, "Rival99" passes
					// and "Player_1" fails on the underscore.
					if (('a' > eng || 'z' < eng)
					    && ('A' > eng || 'Z' < eng)
					    && ('0' > eng || '9' < eng))
					{
						cWindowManager.instance.CreateOKWindow("ADD_RIVAL_FAILED",
						                                       new Rect(240.0f, 160.0f, 310.0f, 150.0f),
						                                       cTextManager.instance.GetString(gameString_e.EID_ADD_RIVAL_FAILED));
						m_Keyboard = null;
						return;
					}
				}
				
				// The request carries the keyboard text unchanged, and a RIVAL_WAIT window is
				// shown until the reply.
				cNetworkClient.instance.send_ReqAddFriend(m_Keyboard.text);
				cWindowManager.instance.CreateWaitingWindow("RIVAL_WAIT");
			}
			m_Keyboard = null;
		}
	}
}
