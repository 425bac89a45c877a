/*
 * Drives the match lobby for online quick match and for local peer-to-peer match, and also the
 * stage-select button. Each frame the update methods read the shared cNetworkClient singleton.
 * While no peer is linked, they tear down any opponent model and run the waiting and matching
 * indicators. Once opponent info arrives, they build the opponent once, seat both characters and
 * info panels left or right by peer role, then handle popup results, the buttons, ready marks and
 * timeouts. The Activate and Deactivate methods show and hide the room UI, and the local-match
 * pair also adds and removes the GameKit peer handlers.
 */
using UnityEngine;

public partial class cStageButtons : MonoBehaviour { 
	
	/// <summary>
	/// Per-frame game-room update for quick match. PeerType NONE means no opponent is paired yet.
	/// Any other PeerType means a peer is linked and its character should be shown.
	/// </summary>
	private void UpdateGameRoom()
	{
		// 내가 클라이언트일 때
		if( cNetworkClient.instance.PeerType == PeerType.NONE ) {
			// 상대편이 들어와 있던 경우 처리
			if( null != m_CharacterNetwork ) {
				// The departed opponent's equipped parts are unloaded while m_NetworkBabyWho and
				// m_NetworkEquip still describe it, so this loop must stay before the reset below.
				for( int i = 0; i < cNetworkClient.instance.m_NetworkEquip.Count; ++i )
				{	// 장착 아이템 + 기본 캐릭터
					cShopItem.instance.UnloadPartsObject( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
				}					
				// Unity's overloaded null comparison treats a destroyed object as null, so the
				// room can build a fresh opponent when the next peer arrives.
				Object.DestroyImmediate( m_CharacterNetwork );
				cNetworkClient.instance.ResetNetworkInfo();

				m_GameRoomNetworkInfoAnimation.SetOut();				
				// If the own panel had been seated on the right, as happens when this side was
				// CLIENT, its out animation is finished at once before the panel moves back to the
				// waiting spot and slides in again.
				if( m_ClientInfo.UIPosition == m_RightInfoPos ) {
					m_GameRoomClientInfoAnimation.SetOutEnd();
				}
				m_ClientInfo.SetPosition( m_WaitingInfoPos );
				m_GameRoomClientInfoAnimation.SetIn();
				// The own character always returns to the left pose, and the right stand is hidden
				// until a new opponent is built.
				m_Character.transform.position = m_CharacterPositionLeft.position;
				m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
				m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
				m_CharacterPositionRight.gameObject.SetActiveRecursively(false);
				m_GameRoomVSAnimation.SetOut();
				m_WaitingGT.gameObject.active = true;
				m_LeftReadyAnimation.SetOut();
				m_RightReadyAnimation.SetOut();
				
				m_LeftChatAnimation.SetOut();
				m_RightChatAnimation.SetOut();
				m_LeftChatUI.SetOff();
				m_RightChatUI.SetOff();
			}			
			
			// Edge detection against m_PrevMatching makes each block run only on the frame
			// m_Matching changes. On false to true, the exit button is dimmed to alpha 0.25 and
			// disabled, and the matching timer restarts. On true to false, alpha 0.5 and input
			// come back.
			if( cNetworkClient.instance.m_Matching ) {
				if( m_PrevMatching == false ) {
					m_WaitingGT.gameObject.active = false;
					m_ComingGT.gameObject.active = true;
					m_GameRoomExitBtn.guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, 0.25f );
					m_GameRoomExitBtn.enabled = false;
					m_GameRoomExitBtn.ButtonState = false;
					m_MatchingTimeCnt = 0.0f;
				} 
			} else {
				if( m_PrevMatching == true ) {
					m_WaitingGT.gameObject.active = true;
					m_ComingGT.gameObject.active = false;
					m_GameRoomExitBtn.guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
					m_GameRoomExitBtn.enabled = true;
				}
			}
			
			// Stored after the comparisons so that the next frame sees only real changes.
			m_PrevMatching = cNetworkClient.instance.m_Matching;
		} 
		// 내가 서버일 때
		else {
			// The opponent is built once. Later frames skip this block because m_CharacterNetwork
			// is no longer null, and nothing happens until m_HasNetworkInfo is set.
			if( null == m_CharacterNetwork ) {
				if( cNetworkClient.instance.m_HasNetworkInfo ) {
					// These are parallel arrays with one part object and one bone holder per
					// equipped item, in equip order. CreateCharacter pairs them by index with the
					// prefab selected by m_NetworkBabyWho.
					GameObject[] itemGO = new GameObject[cNetworkClient.instance.m_NetworkEquip.Count];
					cStringHolder[] itemBoneHolder = new cStringHolder[cNetworkClient.instance.m_NetworkEquip.Count];
					for( int i = 0; i < cNetworkClient.instance.m_NetworkEquip.Count; ++i ) {
						itemGO[i] = cShopItem.instance.GetPartsObject( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
						itemBoneHolder[i] = cShopItem.instance.GetPartsBoneHolder( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
					}
					// 생성
					m_CharacterNetwork = cCharacterGenerator.CreateCharacter( m_CharacterPrefab[cNetworkClient.instance.m_NetworkBabyWho], itemGO, itemBoneHolder );
					m_CharacterPositionRight.gameObject.SetActiveRecursively(true);
					m_NetworkInfo.gameObject.SetActiveRecursively(true);
					m_NetworkInfo.SetUserInfo( 
						cNetworkClient.instance.m_NetworkId,
						cNetworkClient.instance.m_NetworkExp,
						cNetworkClient.instance.m_NetworkWinCount,
						cNetworkClient.instance.m_NetworkDrawCount,
						cNetworkClient.instance.m_NetworkLoseCount,
						cNetworkClient.instance.m_NetworkRank,
						cNetworkClient.instance.m_NetworkCountry,
						// Add Friend Enable 조건 - 친구 등록 안되있을 때
						!cNetworkClient.instance.m_NetworkIsMyRival );
					
					// The big-head flag only changes the bone controller's head scale to the
					// shared constant. This assumes the generated character carries a
					// cCharacterBoneController.
					if( cNetworkClient.instance.m_NetworkHasBigHead ) {
						cCharacterBoneController boneCon;
						boneCon = m_CharacterNetwork.GetComponent<cCharacterBoneController>();
						boneCon.m_HeadScale = cShopItem.BIG_HEAD_SCALE;
					}
					
					m_WaitingGT.gameObject.active = false;
					m_ComingGT.gameObject.active = false;	
					m_GameRoomExitBtn.guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
					m_GameRoomExitBtn.enabled = true;
					
					m_GameRoomReadyAnimation.SetIn();
					m_GameRoomVSAnimation.SetIn();
					// As SERVER, this side sits on the left with the opponent on the right and the
					// left chat. Otherwise the seats swap, and the own panel's SetOutEnd then
					// SetIn restarts its slide from the right slot.
					if( cNetworkClient.instance.PeerType == PeerType.SERVER ) {
						m_ClientInfo.SetPosition( m_LeftInfoPos );
						m_NetworkInfo.SetPosition( m_RightInfoPos );
						m_GameRoomNetworkInfoAnimation.SetIn();
						m_Character.transform.position = m_CharacterPositionLeft.position;
						m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
						m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
						m_CharacterNetwork.transform.position = m_CharacterPositionRight.position;
						m_CharacterNetwork.transform.rotation = m_CharacterPositionRight.rotation;
						m_CharacterNetwork.transform.localScale = m_CharacterPositionRight.localScale;
						m_LeftChatAnimation.SetIn();
					} else { // etc. PeerType.CLIENT
						m_ClientInfo.SetPosition( m_RightInfoPos );
						m_NetworkInfo.SetPosition( m_LeftInfoPos );						
						m_GameRoomClientInfoAnimation.SetOutEnd();
						m_GameRoomClientInfoAnimation.SetIn();
						m_GameRoomNetworkInfoAnimation.SetIn();
						m_Character.transform.position = m_CharacterPositionRight.position;
						m_Character.transform.rotation = m_CharacterPositionRight.rotation;
						m_Character.transform.localScale = m_CharacterPositionRight.localScale;
						m_CharacterNetwork.transform.position = m_CharacterPositionLeft.position;
						m_CharacterNetwork.transform.rotation = m_CharacterPositionLeft.rotation;
						m_CharacterNetwork.transform.localScale = m_CharacterPositionLeft.localScale;
						m_RightChatAnimation.SetIn();
					}
					
					// The online room shows a blinking link indicator. The local match turns the
					// same objects off.
					m_LinkGT.enabled = true;
					m_LinkState.enabled = true;
					
					cGUIBlinkAnimation blink = m_LinkState.GetComponent<cGUIBlinkAnimation>();
					blink.enabled = true;
				
					// These timers restart whenever a new opponent appears. The dummy limit is
					// drawn anew each time, somewhere from 10 to 15 seconds.
					m_ReadyTimeCnt = 0.0f;
					m_DummyReadyTimeCnt = 0.0f;
					m_DummyReadyTimeLimit = Random.Range( 10.0f, 15.0f );					
				}
			}
			
			// The mapping is Normal status to the normal texture and any other status to the good
			// texture. The texture is left unchanged while not connected.
			if( cNetworkClient.instance.Connected ) {
				// 연결
				if( cNetworkClient.instance.NetworkStatus == cNetworkClient.NetworkStatus_e.Normal ) {
					m_LinkState.texture = m_LinkNormalTexture;
				} else {
					m_LinkState.texture = m_LinkGoodTexture;
				}
			}
		}
		
		// While a popup is open, only its result is handled. Both room buttons have their press
		// state cleared before the early return, so a tap made under the popup cannot fire once it
		// closes.
		if( cWindowManager.instance.WindowOn ) {
			if( "CANT_MATCH" == cWindowManager.instance.Name ) {
				// Result 1 is YES and 2 is NO. Any other value leaves the popup up, and it is
				// checked again next frame.
				if( cWindowManager.instance.Result == 1 ) { // YES
					cWindowManager.instance.DestroyCurWindow();
                    // Clearing m_PrevMatching lets the next rise of m_Matching rerun the
                    // waiting-to-coming swap and restart the matching timer.
                    m_PrevMatching = false;
					// 다시 매칭 요청을 보낸다.
					cNetworkClient.instance.send_ServerPingResult( cNetworkClient.instance.ServerPingTimeMS  );
					cNetworkClient.instance.send_ReqQuickMatch();
				} else if( cWindowManager.instance.Result == 2 ) { // NO
					cWindowManager.instance.DestroyCurWindow();				
					Type = uiType_e.match_up;
				}
			} else if( "ADD_RIVAL_FAILED" == cWindowManager.instance.Name || 
						"ADD_RIVAL_SUCCESS" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ) { // OK
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "DISCONNECT_P2P" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ) { // OK
					cWindowManager.instance.DestroyCurWindow();
					// OK here ends the current game with the server and queues a new quick match,
					// sending the ping result first as the retry above does. It then clears peer
					// info and results and hides the ready button.
					cNetworkClient.instance.send_ReqGameOver();
					cNetworkClient.instance.send_ServerPingResult( cNetworkClient.instance.ServerPingTimeMS  );
					cNetworkClient.instance.send_ReqQuickMatch();				
					cNetworkClient.instance.ResetNetworkInfo();
					cNetworkClient.instance.ResetNetworkResult();
                    m_GameRoomReadyBtn.gameObject.active = false;
				}
			} else if( "LOST_CONNECTION" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ) { // OK
					cWindowManager.instance.DestroyCurWindow();
					// OK on a lost connection stops the statistics timer and leaves for game
					// selection.
					cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
					Type = uiType_e.game_select;
				}
			} else if( "LEVEL_UP" == cWindowManager.instance.Name ) {
                if (cWindowManager.instance.Result == 1)  // OK
                {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			
			m_GameRoomExitBtn.ResetUpDown();
			m_GameRoomReadyBtn.ResetUpDown();
			return;
		}
		
		// Exit needs both the down and up flags, so a full click. It is ignored once both players
		// are ready. With no peer, it drops the local link and cancels matching. With a peer, it
		// tells the peer and requests game over.
		if( m_GameRoomExitBtn.ButtonDown && m_GameRoomExitBtn.ButtonUp ) {
			if( !cNetworkClient.instance.NetworkReady || !cNetworkClient.instance.ClientReady ) {
				cSoundManager.instance.PlayButtonSound();
				if( cNetworkClient.instance.PeerType == PeerType.NONE ) {
					cNetworkClient.instance.DisconnectP2P();
					cNetworkClient.instance.send_CancelQuickMatch();
				} else {
					cNetworkClient.instance.send_DisconnectP2P();
					cNetworkClient.instance.send_ReqGameOver();
				}
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				Type = uiType_e.match_up;
				m_GameRoomExitBtn.ResetUpDown();						
			}
		} else if( m_GameRoomReadyBtn.ButtonUp ) {
			// The results reset runs on every click, but the ready message is sent only once,
			// guarded by ClientReady. The add-rival button is hidden along with the ready button.
			cSoundManager.instance.PlayButtonSound();
			cNetworkClient.instance.ResetNetworkResult();
			if( !cNetworkClient.instance.ClientReady ) {
				cNetworkClient.instance.ClientReady = true;
				cNetworkClient.instance.send_Ready( true );
				m_GameRoomReadyBtn.ResetUpDown();	
				m_GameRoomReadyBtn.gameObject.active = false;
				m_GameRoomAddRivalBtn.gameObject.active = false;
			}
		} else if( m_GameRoomAddRivalBtn.ButtonUp ) {	
			// The rival flag is set locally right after the request, so the opponent panel no
			// longer offers Add Friend. The reply popups ADD_RIVAL_SUCCESS and ADD_RIVAL_FAILED
			// are only dismissed above.
			cNetworkClient.instance.send_ReqAddFriend( cNetworkClient.instance.m_NetworkId );
			cWindowManager.instance.CreateWaitingWindow( "RIVAL_WAIT" );
			m_GameRoomAddRivalBtn.ResetUpDown();
			m_GameRoomAddRivalBtn.gameObject.active = false;
			cNetworkClient.instance.m_NetworkIsMyRival = true;
		}
		
		// The ready marks follow the seating. As SERVER, the own ready mark shows on the left; as
		// CLIENT, the peer's mark shows on the left.
		if( cNetworkClient.instance.PeerType == PeerType.SERVER ) {			
			if( cNetworkClient.instance.ClientReady ) {
				m_LeftReadyAnimation.SetIn();
			} 
			if( cNetworkClient.instance.NetworkReady ) {
				m_RightReadyAnimation.SetIn();
			} 			
			if( cNetworkClient.instance.NetworkReady && cNetworkClient.instance.ClientReady ) {
				// Once both sides are ready, frame time accumulates, and start is sent after it
				// passes 1 second. At 60 fps that is about 60 frames. The delay returns to 0 only
				// while no peer is linked.
				m_GameStartDelay += Time.deltaTime;
				if( m_GameStartDelay > 1.0f ) {
					cNetworkClient.instance.send_StartGame();
				}
			}
		} else if( cNetworkClient.instance.PeerType == PeerType.CLIENT ) {
			if( cNetworkClient.instance.NetworkReady ) {
				m_LeftReadyAnimation.SetIn();
			}
			if( cNetworkClient.instance.ClientReady ) {
				m_RightReadyAnimation.SetIn();
			}
			// 더미일때만 시작한다.
			if( cNetworkClient.instance.m_NetworkIsDummy ) {
				if( cNetworkClient.instance.NetworkReady && cNetworkClient.instance.ClientReady ) {
					m_GameStartDelay += Time.deltaTime;
					if( m_GameStartDelay > 1.0f ) {
						cNetworkClient.instance.send_StartGame();
					}
				}
			}
		} else { // None 일때
			m_GameStartDelay = 0.0f;
		}
		
		if( cNetworkClient.instance.PeerType != PeerType.NONE ) {
			// 둘 다 Ready인 채로 제한 시간이 지나면 종료
			if( cNetworkClient.instance.NetworkReady && cNetworkClient.instance.ClientReady ) {
				// m_ReadyTimeCnt is reset only when an opponent is built. If both sides stay ready
				// past m_ReadyTimeLimit, the link and game are dropped and the CANT_MATCH popup
				// offers a new match.
				m_ReadyTimeCnt += Time.deltaTime;
				if( m_ReadyTimeCnt > m_ReadyTimeLimit ) { 
					cNetworkClient.instance.send_DisconnectP2P();
					cNetworkClient.instance.send_ReqGameOver();
					cNetworkClient.instance.ResetNetworkInfo();
					cNetworkClient.instance.ResetNetworkResult();
					cWindowManager.instance.CreateYesOrNoWindow( "CANT_MATCH", new Rect(240, 160, 310, 150), 
								cTextManager.instance.GetString( gameString_e.STR_ASK_NEW_MATCHING ));
				}
			}
			
			// 더미일 때 자신이 준비를 안하면 P2P를 끊는다.
			if( cNetworkClient.instance.m_NetworkIsDummy && cNetworkClient.instance.NetworkReady && !cNetworkClient.instance.ClientReady ) {				
				// This counts only while a dummy opponent is ready and this side is not. Exceeding
				// the 10 to 15 second limit drawn earlier raises the OK popup and drops the link.
				m_DummyReadyTimeCnt += Time.deltaTime;
				if( m_DummyReadyTimeCnt > m_DummyReadyTimeLimit ) {
					cWindowManager.instance.CreateOKWindow( "DISCONNECT_P2P", new Rect(240, 160, 310, 140), 
								cTextManager.instance.GetString( gameString_e.STR_DISCONNECT_P2P ) );
					// The popup is created before the disconnect. Once PeerType returns to NONE
					// this block stops running, so the popup is raised only once.
					cNetworkClient.instance.DisconnectP2P();
				}
			}
		}		
		
		// 매칭을 못찾았을 때
		if( m_ComingGT.gameObject.active ) {			
			// The matching timeout runs while the coming indicator is shown, counting from the
			// frame matching began. After m_MatchingTimeLimit, matching is cancelled and
			// CANT_MATCH appears. YES requeues, and NO returns to match_up.
			m_MatchingTimeCnt += Time.deltaTime;
			if( m_MatchingTimeCnt > m_MatchingTimeLimit ) { // N초이상이 지나면
				cNetworkClient.instance.DisconnectP2P();
				cNetworkClient.instance.send_CancelQuickMatch();
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				cWindowManager.instance.CreateYesOrNoWindow( "CANT_MATCH", new Rect(240, 160, 310, 150), 
							cTextManager.instance.GetString( gameString_e.STR_ASK_NEW_MATCHING ) );
			}
		}
	}
	
	/// <summary>
	/// Sets only the opponent-ready flag on the shared client.
	/// </summary>
	void setDummyReady()
	{
		cNetworkClient.instance.NetworkReady = true;
	}
	
	private void ActiveGameRoom()
	{
		// Olympic mode shows the sports win, draw and lose counts and the matchup ranking.
		// Otherwise the general counts and online ranking are shown. The final false turns off Add
		// Friend on the own panel.
		cSoundManager.instance.playBGM( cResourcesManager.getMatchupBGM(), false );
        if (m_OlympicMode)
        {
            m_ClientInfo.SetUserInfo(
                cClientInfo.instance.UserID,
                cClientInfo.instance.Exp,
                cClientInfo.instance.SportsWinCount,
                cClientInfo.instance.SportsDrawCount,
                cClientInfo.instance.SportsLoseCount,
                cClientInfo.instance.SportsMatchupRanking,
                cClientInfo.instance.Country,
                false);
        }
        else
        {
            m_ClientInfo.SetUserInfo(
                cClientInfo.instance.UserID,
                cClientInfo.instance.Exp,
                cClientInfo.instance.WinCount,
                cClientInfo.instance.DrawCount,
                cClientInfo.instance.LoseCount,
                cClientInfo.instance.OnlineRanking,
                cClientInfo.instance.Country,
                false);
        }
		
		// The own panel starts at the waiting spot. Profile, connection info, buy and back
		// controls are hidden, and the camera moves to the room view.
		m_ClientInfo.SetPosition( m_WaitingInfoPos );
		m_GameRoomClientInfoAnimation.SetIn();
		m_ProfileUI.SetClose();
		m_ProfileAnimation.SetOut();
		m_WaitingGT.gameObject.active = true;
		m_GameRoomExitAnimation.SetIn();
		m_ConInfoAnimation.SetOut();
		m_ConBuyBtnAnimation.SetOut();
		m_BackBtnAnimation.SetOut();
		m_ShopCam.ShowGameRoom();
	}
	
	private void DeactiveGameRoom()
	{
		// Undoes ActiveGameRoom: the room panels, indicators and chat go away, and the shop
		// controls and default camera return.
		m_GameRoomClientInfoAnimation.SetOut();
		m_GameRoomNetworkInfoAnimation.SetOut();
		m_ProfileAnimation.SetIn();
		m_ProfileUI.SetClose();
		m_WaitingGT.gameObject.active = false;
		m_ComingGT.gameObject.active = false;
		m_GameRoomVSAnimation.SetOut();
		m_GameRoomReadyAnimation.SetOut();
		m_GameRoomExitAnimation.SetOut();
		// The own character is reset to the left pose only if it exists. The opponent model is
		// destroyed here without the parts unload that the update loops do.
		if( null != m_Character ) {
			m_Character.transform.position = m_CharacterPositionLeft.position;
			m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
			m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
		}
		if( null != m_CharacterNetwork ) {
			Object.DestroyImmediate( m_CharacterNetwork );
		}
		m_CharacterPositionRight.gameObject.SetActiveRecursively(false);
		m_ConInfoAnimation.SetIn();
		m_ConBuyBtnAnimation.SetIn();
		m_BackBtnAnimation.SetIn();
		m_LeftReadyAnimation.SetOut();
		m_RightReadyAnimation.SetOut();		
		m_ShopCam.ShowDefault();
		
		m_LeftChatAnimation.SetOut();
		m_RightChatAnimation.SetOut();
		m_LeftChatUI.SetOff();
		m_RightChatUI.SetOff();
		m_ChatMessageLeft.HideMessage();
		m_ChatMessageRight.HideMessage();
	}
		
	/// <summary>
	/// Same seating flow as UpdateGameRoom, but with no matching edge, no chat, rival or timeouts,
	/// and the Add Friend option is always off.
	/// </summary>
	private void UpdateLocalMatch()
	{
		// 내가 클라이언트일 때
		if( cNetworkClient.instance.PeerType == PeerType.NONE ) {
			// 상대편이 들어와 있던 경우 처리
			if( null != m_CharacterNetwork ) {
				for( int i = 0; i < cNetworkClient.instance.m_NetworkEquip.Count; ++i ) {
					cShopItem.instance.UnloadPartsObject( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
				}					
				Object.DestroyImmediate( m_CharacterNetwork );
				cNetworkClient.instance.ResetNetworkInfo();

				m_GameRoomNetworkInfoAnimation.SetOut();				
				if( m_ClientInfo.UIPosition == m_RightInfoPos ) {
					m_GameRoomClientInfoAnimation.SetOutEnd();
				}
				m_ClientInfo.SetPosition( m_WaitingInfoPos );
				m_GameRoomClientInfoAnimation.SetIn();
				m_Character.transform.position = m_CharacterPositionLeft.position;
				m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
				m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
				m_CharacterPositionRight.gameObject.SetActiveRecursively(false);
				m_GameRoomVSAnimation.SetOut();
				m_WaitingGT.gameObject.active = true;
				m_LeftReadyAnimation.SetOut();
				m_RightReadyAnimation.SetOut();
			}			
		} 
		// 내가 서버일 때
		else {
			if( null == m_CharacterNetwork ) {
				if( cNetworkClient.instance.m_HasNetworkInfo ) {
					GameObject[] itemGO = new GameObject[cNetworkClient.instance.m_NetworkEquip.Count];
					cStringHolder[] itemBoneHolder = new cStringHolder[cNetworkClient.instance.m_NetworkEquip.Count];
					for( int i = 0; i < cNetworkClient.instance.m_NetworkEquip.Count; ++i ) {
						itemGO[i] = cShopItem.instance.GetPartsObject( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
						itemBoneHolder[i] = cShopItem.instance.GetPartsBoneHolder( cNetworkClient.instance.m_NetworkBabyWho, cNetworkClient.instance.m_NetworkEquip[i] );
					}
					// 생성
					m_CharacterNetwork = cCharacterGenerator.CreateCharacter( m_CharacterPrefab[cNetworkClient.instance.m_NetworkBabyWho], itemGO, itemBoneHolder );
					m_CharacterPositionRight.gameObject.SetActiveRecursively(true);
					m_NetworkInfo.gameObject.SetActiveRecursively(true);
					m_NetworkInfo.SetUserInfo( 
						cNetworkClient.instance.m_NetworkId,
						cNetworkClient.instance.m_NetworkExp,
						cNetworkClient.instance.m_NetworkWinCount,
						cNetworkClient.instance.m_NetworkDrawCount,
						cNetworkClient.instance.m_NetworkLoseCount,
						cNetworkClient.instance.m_NetworkRank,
						cNetworkClient.instance.m_NetworkCountry,
						false );
					
					m_WaitingGT.gameObject.active = false;
					m_ComingGT.gameObject.active = false;	
					m_GameRoomReadyAnimation.SetIn();
					m_GameRoomVSAnimation.SetIn();
					if( cNetworkClient.instance.PeerType == PeerType.SERVER ) {
						m_ClientInfo.SetPosition( m_LeftInfoPos );
						m_NetworkInfo.SetPosition( m_RightInfoPos );
						m_GameRoomNetworkInfoAnimation.SetIn();
						m_Character.transform.position = m_CharacterPositionLeft.position;
						m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
						m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
						m_CharacterNetwork.transform.position = m_CharacterPositionRight.position;
						m_CharacterNetwork.transform.rotation = m_CharacterPositionRight.rotation;
						m_CharacterNetwork.transform.localScale = m_CharacterPositionRight.localScale;
					} else { // etc. PeerType.CLIENT
						m_ClientInfo.SetPosition( m_RightInfoPos );
						m_NetworkInfo.SetPosition( m_LeftInfoPos );								
						m_GameRoomClientInfoAnimation.SetOutEnd();
						m_GameRoomClientInfoAnimation.SetIn();
						m_GameRoomNetworkInfoAnimation.SetIn();
						m_Character.transform.position = m_CharacterPositionRight.position;
						m_Character.transform.rotation = m_CharacterPositionRight.rotation;
						m_Character.transform.localScale = m_CharacterPositionRight.localScale;
						m_CharacterNetwork.transform.position = m_CharacterPositionLeft.position;
						m_CharacterNetwork.transform.rotation = m_CharacterPositionLeft.rotation;
						m_CharacterNetwork.transform.localScale = m_CharacterPositionLeft.localScale;
					}
					
					// The link indicator and its blink are switched off for the local match.
					m_LinkGT.enabled = false;
					m_LinkState.enabled = false;
					
					cGUIBlinkAnimation blink = m_LinkState.GetComponent<cGUIBlinkAnimation>();
					blink.enabled = false;
				}
			}
		}
		
		if( cWindowManager.instance.WindowOn ) {
			if( "CANT_MATCH" == cWindowManager.instance.Name ) {
				// Only YES is handled here. It leaves for match_up after telling the peer and
				// ending the game.
				if( cWindowManager.instance.Result == 1 ) { // YES
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_DisconnectP2P();
					cNetworkClient.instance.send_ReqGameOver();
					Type = uiType_e.match_up;
				}
			} else if( "DISCONNECT_P2P" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ) { // OK
					// DISCONNECT_P2P and VERSION_DIFF share the same OK handling: end the game,
					// hide the ready button, clear peer state, stop the statistics timer and go to
					// game selection.
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_ReqGameOver();
                    m_GameRoomReadyBtn.gameObject.active = false;
					cNetworkClient.instance.ResetNetworkInfo();
					cNetworkClient.instance.ResetNetworkResult();
					cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
					Type = uiType_e.game_select;
				}
			} else if( "VERSION_DIFF" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ) { // OK
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_ReqGameOver();
                    m_GameRoomReadyBtn.gameObject.active = false;
					cNetworkClient.instance.ResetNetworkInfo();
					cNetworkClient.instance.ResetNetworkResult();
					cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
					Type = uiType_e.game_select;
				}
			} 
			
			m_GameRoomExitBtn.ResetUpDown();
			m_GameRoomReadyBtn.ResetUpDown();
			return;
		}
		
		// Unlike the online room, exit is never blocked by ready state and always leads to game
		// selection.
		if( m_GameRoomExitBtn.ButtonDown && m_GameRoomExitBtn.ButtonUp ) {
			cSoundManager.instance.PlayButtonSound();
			if( cNetworkClient.instance.PeerType == PeerType.NONE ) {
				cNetworkClient.instance.send_CancelQuickMatch();
			} else {
				cNetworkClient.instance.send_DisconnectP2P();
				cNetworkClient.instance.send_ReqGameOver();
			}
			Type = uiType_e.game_select;					
			cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
			m_GameRoomExitBtn.ResetUpDown();
		} else if( m_GameRoomReadyBtn.ButtonUp ) {
			cSoundManager.instance.PlayButtonSound();
			cNetworkClient.instance.ResetNetworkResult();
			if( !cNetworkClient.instance.ClientReady ) {
				cNetworkClient.instance.ClientReady = true;
				cNetworkClient.instance.send_Ready( true );
				m_GameRoomReadyBtn.ResetUpDown();	
				m_GameRoomReadyBtn.gameObject.active = false;
			}
		}
		
		if( cNetworkClient.instance.PeerType == PeerType.SERVER ) {			
			if( cNetworkClient.instance.ClientReady ) {
				m_LeftReadyAnimation.SetIn();
			} 
			if( cNetworkClient.instance.NetworkReady ) {
				m_RightReadyAnimation.SetIn();
			} 			
			// In a local match, only the SERVER side ever sends start.
			if( cNetworkClient.instance.NetworkReady && cNetworkClient.instance.ClientReady ) {
				m_GameStartDelay += Time.deltaTime;
				if( m_GameStartDelay > 1.0f ) {
					cNetworkClient.instance.send_StartGame();
				}
			}
		} else if( cNetworkClient.instance.PeerType == PeerType.CLIENT ) {
			if( cNetworkClient.instance.NetworkReady ) {
				m_LeftReadyAnimation.SetIn();
			}
			if( cNetworkClient.instance.ClientReady ) {
				m_RightReadyAnimation.SetIn();
			}
		} else { // None 일때
			m_GameStartDelay = 0.0f;
		}
	}
	
	private void ActiveLocalMatch()
	{
		// Reuses the online room UI, then subscribes the three GameKit handlers.
		// DeactiveLocalMatch must be called once for each call here, or handlers stack and fire
		// more than once.
		ActiveGameRoom();
		GameKitManager.peerPickerCancelled += new GameKitManager.PeerPickerCancelledEventHandler( OnPeerPickerCancel );
		GameKitManager.peerConnected += new GameKitManager.PeerChangeEventHandler( OnPeerConnected );
		GameKitManager.peerDisconnected += new GameKitManager.PeerChangeEventHandler( OnPeerDisconnected );
	}

	private void DeactiveLocalMatch()
	{
		// Removing a freshly created delegate works because C# delegate removal matches by target
		// and method, not by instance.
		GameKitManager.peerPickerCancelled -= new GameKitManager.PeerPickerCancelledEventHandler( OnPeerPickerCancel );
		GameKitManager.peerConnected -= new GameKitManager.PeerChangeEventHandler( OnPeerConnected );
		GameKitManager.peerDisconnected -= new GameKitManager.PeerChangeEventHandler( OnPeerDisconnected );
	}	

	private void OnPeerPickerCancel()
	{
		cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
		Type = uiType_e.game_select;
	}	

	private void OnPeerConnected( string peerId )
	{
		// Both peers compare the same two ids in opposite order, so they get opposite roles. For
		// example, own "B" and peer "A" gives a positive result, so this side is CLIENT, while the
		// other side sees a negative result and becomes SERVER. Equal ids give SERVER.
		if( 0 < GameKitBinding.getPeerId().CompareTo( peerId ) ) {
			cNetworkClient.instance.PeerType = PeerType.CLIENT;
		} else {
			cNetworkClient.instance.PeerType = PeerType.SERVER;
		}

		// Own profile and mission power/speed are sent as soon as roles are set.
		cNetworkClient.instance.send_MyInfoP2P();
		cNetworkClient.instance.send_MissionPowerSpeed();
	}
	
	private void OnPeerDisconnected( string peerId )
	{
		// Losing the peer behaves like cancelling the picker: the statistics timer stops and the
		// view returns to game selection.
		cStatisticManager.instance.EndTimer( cStatisticManager.StatisticTimeState.Others );
		Type = uiType_e.game_select;
	}	
	
	private void SceneBtnProcess()
	{
		int prevIndex = m_StageIndex;
		do
		{
			// There are Length+1 slots, and the last one, equal to Length, stands for random.
			// Indices missing from MapList are skipped. Reaching the random slot always ends the
			// loop, even when MapList is empty.
			m_StageIndex = (m_StageIndex + 1) % (1 + m_StageObject.Length);
		}
		while( !cClientInfo.instance.MapList.Contains( m_StageIndex ) && m_StageIndex != m_StageObject.Length );
		
		// For example, with Length 3 and MapList {0,2}: from 0, 1 is skipped and 2 is chosen. From
		// 2, slot 3 becomes -1 with m_RandomStageIndex 2. From -1, (−1+1)%4 gives 0.
		if( m_StageIndex == m_StageObject.Length )
		{
			m_StageIndex = -1;
			m_RandomStageIndex = prevIndex;
		}
		// The stored value is -1 when random is chosen.
		PlayerPrefs.SetInt("StageIndex", m_StageIndex );
		ChangeScene( m_StageIndex );
		m_RandomSceneTimeCnt = float.MaxValue;
		
		SetSceneBtnTexture();
	}
	
	private void SetSceneBtnTexture()
	{
		// Both the normal and matchup scene buttons use one texture for up and down: the random
		// texture for -1, and the shared scene texture otherwise.
		if( m_StageIndex == -1 )
		{
			m_SceneBtn.m_DownTexture = m_SceneRandTexture;
			m_SceneBtn.m_UpTexture = m_SceneRandTexture;
			m_SceneMatchupBtn.m_DownTexture = m_SceneRandTexture;
			m_SceneMatchupBtn.m_UpTexture = m_SceneRandTexture;
		}
		else
		{
			m_SceneBtn.m_DownTexture = m_SceneTexture;
			m_SceneBtn.m_UpTexture = m_SceneTexture;
			m_SceneMatchupBtn.m_DownTexture = m_SceneTexture;
			m_SceneMatchupBtn.m_UpTexture = m_SceneTexture;			
		}
	}	
}
