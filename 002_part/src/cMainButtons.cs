/*
 * Runs the title and menu scene as a state machine over uiType_e: Update sends each frame to the
 * handler for m_Type, and each state has Active and Deactive methods that show or hide its panels
 * and slide cGUIAnimation groups in or out. While a cWindowManager window is open, the handlers
 * read its Name and Result every frame, close it, and often open the next window in a chain.
 * Network replies come back through cNetworkClient events whose handlers remove themselves after
 * one call. The character selection state also runs baby purchases, including the paid path
 * through StoreKitManager and the cash point charge queue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cMainButtons : MonoBehaviour {
#region declaration	
	/// <summary>
	/// State values for m_Type. Update, FixedUpdate and OnGUI switch on them, and the object starts
	/// in loading until network data arrives.
	/// </summary>
	public enum uiType_e {
		loading = 0,
		agreement,
		start_scene,
		make_char,
		ranking,
		ranking_olympic,
		mission,
		credit
	};
	
	/// <summary>
	/// Number of selectable babies. Start builds this many buttons and every baby loop runs over
	/// it, while the repositioning in Update indexes slots 0 to 5 directly, so the grid assumes
	/// exactly six.
	/// </summary>
	private const int MAX_BABY = 6;
	
	/// <summary>
	/// The only state variable for the menu. Code that changes it also calls the matching Active
	/// and Deactive methods so the visible panels agree with it.
	/// </summary>
	private uiType_e m_Type = uiType_e.loading;
	
	public Texture2D m_ShopBtnUp = null;
	public Texture2D m_ShopBtnDown = null;

	public GUITexture m_Black = null;
	public GUITexture m_Copyright = null;

	public cInputButton m_HubBtn = null;

	/// <summary>
	/// Static, so another scene can set it before this one loads. UpdateLoading reads it once when
	/// loading ends, opens the mission view, and clears it.
	/// </summary>
	public static bool s_ShowMission = false;
	private static bool s_ChartBoostOn = false;

	// Use this for initialization
	void Start () {
		// The three toggles take their starting index from the saved client settings before any of
		// them is shown.
		m_BgmBtn.setTexture( cClientInfo.instance.BGM );
		m_EffectBtn.setTexture( cClientInfo.instance.Effect );
		m_VibrationBtn.setTexture( cClientInfo.instance.Vibration );

		// Hides the start scene controls at once. They stay hidden until UpdateLoading calls
		// ActiveStartScene after the data request finishes.
		DeactiveStartScene();
		m_BackBtnAnimation.SetOut();

		// Lays the six buttons out in three columns and two rows, 60 pixels apart (58 plus a gap
		// of 2). For i = 4, x = 1 and y = 1, so the rect is (305, 180, 59, 59) from the 245, 120
		// origin.
		for( int i=0; i<MAX_BABY; i++ ){
			int x = i % 3;
			int y = i / 3;
			Rect pos = new Rect( m_ItemPos.x + (m_ItemBtnSize+m_ItemGapX)*x, m_ItemPos.y + (m_ItemBtnSize+m_ItemGapY)*y, 59.0f, 59.0f );
			m_BabyBtn.Add( new cCobButton( pos, m_ShopBtnUp, m_ShopBtnDown, m_BabyTexture[i], false ) );
		}

		cSoundManager.instance.playBGM(cResourcesManager.getMainBGM(),true);

		// The hub button stays hidden during loading. ActiveStartScene turns it back on.
		m_HubBtn.gameObject.active = false;
	}

	private float m_TimeCnt;
	private bool m_PlaySubLogoSound;
	// Update is called once per frame
	void Update () {
		// Nothing runs during a scene fade, and that includes the sub-logo timer below, so the
		// one-second wait counts only frames outside a fade.
		if( cSceneManager.instance.Fading ) return;

		// play sub_logo sound after 1 second
		if( !m_PlaySubLogoSound ){
			// Time builds up only until the sound has played once. m_PlaySubLogoSound then stays
			// true for the life of this object.
			m_TimeCnt += Time.deltaTime;
			if( m_TimeCnt > 1.0f ){
				cSoundManager.instance.playSubLogoSound();
				m_PlaySubLogoSound = true;
			}
		}

		// Only one state handler runs per frame. A handler that changes m_Type takes effect from
		// the next frame.
		switch( m_Type ){
		case uiType_e.loading:			UpdateLoading();		break;
		case uiType_e.agreement:		UpdateAgreement();		break;
		case uiType_e.start_scene:		UpdateStartScene();		break;
		case uiType_e.make_char:		UpdateMakeCharScene();	break;
		case uiType_e.ranking:			UpdateRanking();		break;
		case uiType_e.ranking_olympic:	UpdateRankingOlympic();	break;
		case uiType_e.mission:			UpdateMission();		break;
		case uiType_e.credit:			UpdateCredit();			break;
		}

		// update baby button position when fitting
		if( m_MakeCharRightAnimation.m_State == cGUIAnimation.aniState_e.as_in || 
			m_MakeCharRightAnimation.m_State == cGUIAnimation.aniState_e.as_out ){
			// The panel's transform x and y are scaled by the screen size into pixels. With a
			// 480-wide screen and panelX = 0.5, button 0 sits at 240 + 245 = 485.
			float panelX = m_MakeCharRightAnimation.transform.position.x;
			float panelY = m_MakeCharRightAnimation.transform.position.y;
			m_BabyBtn[0].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x, 
													Screen.height * panelY + m_ItemPos.y ) );
			m_BabyBtn[1].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x + (m_ItemBtnSize+m_ItemGapX)*1.0f, 
													Screen.height * panelY + m_ItemPos.y ) );
			m_BabyBtn[2].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x + (m_ItemBtnSize+m_ItemGapX)*2.0f, 
													Screen.height * panelY + m_ItemPos.y ) );
			m_BabyBtn[3].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x, 
													Screen.height * panelY + m_ItemPos.y + (m_ItemBtnSize+m_ItemGapY)*1.0f ) );
			m_BabyBtn[4].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x + (m_ItemBtnSize+m_ItemGapX)*1.0f, 
													Screen.height * panelY + m_ItemPos.y + (m_ItemBtnSize+m_ItemGapY)*1.0f ) );
			m_BabyBtn[5].SetPosition( new Vector2( Screen.width * panelX + m_ItemPos.x + (m_ItemBtnSize+m_ItemGapX)*2.0f, 
													Screen.height * panelY + m_ItemPos.y + (m_ItemBtnSize+m_ItemGapY)*1.0f ) );
		}
	}

	/// <summary>
	/// The baby buttons get their fixed-step processing only while character selection is active.
	/// </summary>
	void FixedUpdate() {
		if( m_Type != uiType_e.make_char ) return;
		FixedUpdateMakeCharScene();
	}

	/// <summary>
	/// Only character selection draws immediate-mode GUI. The start_scene case and the other states
	/// draw nothing here.
	/// </summary>
	void OnGUI() {
		switch( m_Type ){
		case uiType_e.start_scene:		break;
		case uiType_e.make_char:		OnGUIMakeChar();	break;
		}
	}
#endregion
#region Loading
	public GUITexture m_LoadingBar = null;
	public GUITexture m_LoadingDot1 = null;
	public GUITexture m_LoadingDot2 = null;
	public GUITexture m_LoadingDot3 = null;
	/// <summary>
	/// Seconds since the last dot change. It resets to zero every 0.5 s.
	/// </summary>
	private float m_LoadingTime;
	/// <summary>
	/// Counter that only goes up. Its value mod 3 picks how many loading dots show.
	/// </summary>
	private int m_LoadingType;

	/// <summary>
	/// Animates the loading dots until the network data request reports done. It then hides the
	/// loading UI and picks the first real state, each frame until the request ends.
	/// </summary>
	void UpdateLoading() {
		if( !cNetworkClient.instance.GetDataRequest ) {
			m_LoadingTime += Time.deltaTime;
			
			// The counter goes up before the test, so the first step (type 1) shows two dots, then
			// three (2), then one (3 mod 3 = 0), and the cycle repeats.
			if( m_LoadingTime > 0.5f ){
				m_LoadingType += 1;
				m_LoadingTime = 0.0f;
				
				if( m_LoadingType % 3 == 0 ) { 
					m_LoadingDot1.enabled = true; m_LoadingDot2.enabled = false; m_LoadingDot3.enabled = false; 
				} else if( m_LoadingType % 3 == 1 ) { 
					m_LoadingDot1.enabled = true; m_LoadingDot2.enabled = true;  m_LoadingDot3.enabled = false;
				} else if( m_LoadingType % 3 == 2 ) { 					  
					m_LoadingDot1.enabled = true; m_LoadingDot2.enabled = true;  m_LoadingDot3.enabled = true; 
				}
			}
		} else {
			// Once the data request ends, the bar and all three dots are deactivated for good,
			// since loading is never re-entered.
			m_LoadingBar.gameObject.active = false;
			m_LoadingDot1.gameObject.active = false;
			m_LoadingDot2.gameObject.active = false;
			m_LoadingDot3.gameObject.active = false;
			// A missing Agreement key reads as 0, so this branch runs on the first launch. It
			// skips the agreement pages, stores the flag, and writes fresh default data to all
			// three data files.
			if( PlayerPrefs.GetInt("Agreement") == 0 ) {
				// Setting the version key here means a fresh install never gets the update reward
				// in the later branch.
				PlayerPrefs.SetInt( cClientInfo.VERSION_STRING , 1 );
				ActiveStartScene();
				m_Type = uiType_e.start_scene;
				
				// set initial settings
				PlayerPrefs.SetInt("Agreement", 1);
				cClientInfo.instance.ResetData();
				cClientInfo.instance.WriteDataFile();
				cClientInfo.instance.WriteOlympicDataFile();
				cClientInfo.instance.WritePaidDataFile();
			} else if( s_ShowMission ) {
				// A mission request set by another scene takes priority over the normal start
				// scene. The mission button's stale click state is cleared so it does not fire
				// again.
				ActiveMission();
				m_Type = uiType_e.mission;
				m_MissionBtn.ResetUpDown();
				s_ShowMission = false;
			}else {
				// The version key is 0 only on the first launch after it appears. Players who
				// already own a baby get 1000 con, the data file is saved, and an UPDATE_REWARD
				// gift window opens, which UpdateStartScene closes on OK.
				if(PlayerPrefs.GetInt(cClientInfo.VERSION_STRING,0) == 0){
					PlayerPrefs.SetInt( cClientInfo.VERSION_STRING , 1 );
					if(cClientInfo.instance.BabyNum > 0){
						cClientInfo.instance.GotCon(1000);
						cClientInfo.instance.WriteDataFile();
						cWindowManager.instance.CreateGiftWindow( "UPDATE_REWARD", new Rect( 240, 160, 100, 100 ), 1000, 0, -1, cTextManager.instance.GetString( gameString_e.new_version ) );
					}
				}
				ActiveStartScene();
				m_Type = uiType_e.start_scene;
			}
		}
	}
#endregion
#region Agreement
	public GUITexture m_AgreeBg = null;
	public GUITexture m_AgreePage1 = null;
	public GUITexture m_AgreePage2 = null;

	/// <summary>
	/// Handles the two-page agreement. The agree button is active only on page 2, so accepting
	/// needs the right arrow first.
	/// </summary>
	void UpdateAgreement() {
		// A click counts only when the button reports both down and up. ResetUpDown after each
		// handled click stops the same press firing again next frame.
		if( m_AgreeBtn.ButtonDown && m_AgreeBtn.ButtonUp ) {
			// click button
			cSoundManager.instance.PlayButtonSound();

			// go to next scene
			DeactiveAgreement();
			ActiveStartScene();
			m_Type = uiType_e.start_scene;
			
			// set initial settings
			PlayerPrefs.SetInt("Agreement", 1);
			// Accepting does the same first-run setup as UpdateLoading: the Agreement flag, then
			// reset data saved to all three files.
			cClientInfo.instance.ResetData();
			cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
			cClientInfo.instance.WritePaidDataFile();
			
			// The SMS consent window opens only in the Korean build. The start scene handles its
			// Result because m_Type has just changed to start_scene.
			if(cClientInfo.isKoreanVersion()){
				cWindowManager.instance.CreateSMSAgreementWindow("SMS_AGREE");
			}
			
			m_AgreeBtn.ResetUpDown();
		} else if( m_AgreeLeftBtn.ButtonDown && m_AgreeLeftBtn.ButtonUp ) {
			// click button
			cSoundManager.instance.PlayButtonSound();

			// active left page
			m_AgreePage1.gameObject.active = true;
			// The left arrow goes back to page 1: page 2, the left arrow and the agree button are
			// hidden, and the right arrow is shown.
			m_AgreePage2.gameObject.active = false;
			m_AgreeLeftBtn.gameObject.active = false;
			m_AgreeRightBtn.gameObject.active = true;
			m_AgreeBtn.gameObject.active = false;

			m_AgreeLeftBtn.ResetUpDown();
		} else if( m_AgreeRightBtn.ButtonDown && m_AgreeRightBtn.ButtonUp ) {
			// click button
			cSoundManager.instance.PlayButtonSound();

			// active right page
			m_AgreePage1.gameObject.active = false;
			// The right arrow shows page 2, which is the only page where the agree button becomes
			// active.
			m_AgreePage2.gameObject.active = true;
			m_AgreeLeftBtn.gameObject.active = true;
			m_AgreeRightBtn.gameObject.active = false;
			m_AgreeBtn.gameObject.active = true;

			m_AgreeRightBtn.ResetUpDown();
		}
	}

	/// <summary>
	/// Shows page 1 of the agreement with only the right arrow, hides the logo, and slides the back
	/// button out.
	/// </summary>
	void ActiveAgreement() {
		m_AgreeBg.gameObject.active = true;
		m_AgreePage1.gameObject.active = true;
		m_AgreeRightBtn.gameObject.active = true;

		m_Logo.gameObject.active = false;
		m_BackBtnAnimation.SetOut();
	}

	/// <summary>
	/// Hides every agreement object, including both pages and all three buttons, whichever page was
	/// open, and brings the logo back.
	/// </summary>
	void DeactiveAgreement() {
		m_AgreeBg.gameObject.active = false;
		m_AgreePage1.gameObject.active = false;
		m_AgreePage2.gameObject.active = false;
		m_AgreeBtn.gameObject.active = false;
		m_AgreeLeftBtn.gameObject.active = false;
		m_AgreeRightBtn.gameObject.active = false;

		m_Logo.gameObject.active = true;
	}
#endregion
#region StartScene
	// start scene
	public cRankUI m_RankUI = null;
	/// <summary>
	/// Ranking tab buttons. Only one has ForceDown set at a time, to mark the active list.
	/// </summary>
	public cInputButton2 m_MatchupBtn = null;
	public cInputButton2 m_ArcadeBtn = null;
	public cInputButton2 m_TrainingBtn = null;

	public cRankUIOlympic m_RankUIOlympic = null;
	public cInputButton2 m_MatchupOlympicBtn = null;
	public cInputButton2 m_ArcadeOlympicBtn = null;
	public cInputButton2 m_ChallengeOlympicBtn = null;

    public GUITexture m_Logo;

	public cGUIAnimation m_StartSceneUp = null;
	public cGUIAnimation m_StartSceneLeftUp = null;
	public cGUIAnimation m_StartSceneDown = null;
	public cGUIAnimation m_StartSceneLeftDown = null;
	public cGUIAnimation m_BackBtnAnimation = null;
	public cGUIAnimation m_FacebookPostAnimation = null;
	public cGUIAnimation m_MissionAnimation = null;
	public cGUIAnimation m_RankAnimation = null;
	public cGUIAnimation m_RankOlympicAnimation = null;
	public cGUIAnimation m_CreditAnimation = null;
	public cGUIAnimation m_MakeCharDescriotipnAnimation = null;
	public cGUIAnimation m_MakeCharUpAnimation = null;
	public cGUIAnimation m_MakeCharRightAnimation = null;
	public cGUIAnimation m_MakeCharDownAnimation = null;
	public cGUIAnimation m_DetailMissionAnimation = null;
	public cGUIAnimation m_DetailRankAnimation = null;

	public cInputButton m_AgreeBtn = null;
	public cInputButton m_AgreeLeftBtn = null;
	public cInputButton m_AgreeRightBtn = null;

	public cInputButton2 m_RankBtn = null;
	public cInputButton2 m_MissionBtn = null;
	public cInputButton m_StartBtn = null;
	public cInputButton m_CreditBtn = null;
	public cInputButton m_SyncBtn = null;
	
	public cOptionUI m_OptionUI = null;

	public cInputButton m_GameGradeIcon = null;

	public cToggleButton m_BgmBtn = null;
	public cToggleButton m_EffectBtn = null;
	public cToggleButton m_VibrationBtn = null;

	
	/// <summary>
	/// Two-phase flag for the ranking connect flow. False means the request batch has not been
	/// sent, and true means the flow is waiting for the ranking lists to fill.
	/// </summary>
	private bool m_SendRank = false;
	/// <summary>
	/// Stops the hub ID check from being sent more than once while the CONNECTING_HUB window is
	/// open.
	/// </summary>
	private bool m_SendHub = false;

	/// <summary>
	/// Static, so the grade icon shows only on the first ActiveStartScene in the process, even
	/// across scene reloads.
	/// </summary>
	private static bool s_GradeIconShow = false;
	
	/// <summary>
	/// While a window is open, handles it by name and Result. Otherwise it handles at most one
	/// start scene button per frame, in the order of the else-if chain. Each window name must match
	/// the string used when the window was created.
	/// </summary>
	void UpdateStartScene() {
		if( cWindowManager.instance.WindowOn ) {
			// YES starts a connection after 0.3 s and swaps in a CONNECTING window, which this
			// method then polls.
			if( "SERVER_CONNECTION" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					// YES
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateConnectingServerWindow( "CONNECTING", new Rect( 240, 160, 240, 100 ) );
				} else if( cWindowManager.instance.Result == 2 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "LOST_CONNECTION" == cWindowManager.instance.Name ){
				// On YES, closes the connection and the ranking panels and returns to the start
				// state. Any other Result leaves the window open.
				if( cWindowManager.instance.Result == 1 ){
					// YES
					cWindowManager.instance.DestroyCurWindow();
					
					// close connection
					cNetworkClient.instance.DisconnectFromServer();
					
					// deactive windows
					DeactiveRanking();
					
					// go to start scene
					m_Type = uiType_e.start_scene;
				}
			} else if( "CONNECTING" == cWindowManager.instance.Name ){
				// Polled each frame. Until ConnectionEnd is true, only the cancel Result is
				// checked. After a connection succeeds, the first frame sends the request batch,
				// and later frames wait for the replies.
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						if(m_SendRank){
							// All three ranking lists must be non-empty before the ranking view
							// opens. If any reply stays empty, the connecting window stays up.
							if(cNetworkClient.instance.m_ArcadeRank.Count > 0 && cNetworkClient.instance.m_MatchupRank.Count > 0 && cNetworkClient.instance.m_TrainingRank.Count > 0){
								// An empty notice goes straight to ranking. Otherwise the notice
								// window opens first, and its OK opens ranking in the
								// SERVER_NOTICE branch.
								if(cNetworkClient.instance.ServerNoticeStr == string.Empty){		
									cWindowManager.instance.DestroyCurWindow();
									ActiveRanking();
									m_Type = uiType_e.ranking;
									m_SendRank = false;
								}else{
									cWindowManager.instance.DestroyCurWindow();
									cWindowManager.instance.CreateOKWindow( "SERVER_NOTICE", new Rect( 240, 160, 100, 100 ), cNetworkClient.instance.ServerNoticeStr );
								}
							}
						}else{	
							// Sends all requests on the frame the connection is confirmed. The
							// ranking requests themselves wait for the version reply in
							// SendSlappingRank.
							cNetworkClient.instance.send_ReqServerStatus();
							cNetworkClient.instance.send_ReqServerNotice();
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo();
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqVersionCheck();
							
							// SendSlappingRank removes itself from versionCheck when it runs, so
							// each connect adds exactly one handler.
							cNetworkClient.instance.versionCheck += SendSlappingRank;
							
							m_SendRank = true;
						}
					} else {
						// A failed connection replaces the connecting window with an error window.
						// Its OK clears ConnectionEnd in the CONNECT_FAILED branch.
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					// Result 1 during connecting means cancel: the attempt is stopped and the
					// window closed.
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
					}
				}
			} else if( "SERVER_NOTICE" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
					ActiveRanking();
					m_Type = uiType_e.ranking;
					m_SendRank = false;
				}
			} else if( "CONNECTING_OLYMPIC" == cWindowManager.instance.Name ){
				// Same two-phase flow as CONNECTING, but it waits for the seven Olympic lists and
				// routes through SendOlympicRank and the SERVER_NOTICE_OLYMPIC window.
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						if(m_SendRank){
							if(cNetworkClient.instance.m_ArcadeRank.Count > 0 && cNetworkClient.instance.m_MatchupRank.Count > 0 &&
								cNetworkClient.instance.m_100MRank.Count > 0 && cNetworkClient.instance.m_JumpRopeRank.Count > 0 &&
								cNetworkClient.instance.m_RhinoRank.Count > 0 && cNetworkClient.instance.m_OctoRank.Count > 0 &&
								cNetworkClient.instance.m_BalanceRank.Count > 0
								){
								if(cNetworkClient.instance.ServerNoticeStr == string.Empty){		
									cWindowManager.instance.DestroyCurWindow();
									ActiveRankingOlympic();
									m_Type = uiType_e.ranking_olympic;
									m_SendRank = false;
								}else{
									cWindowManager.instance.DestroyCurWindow();
									cWindowManager.instance.CreateOKWindow( "SERVER_NOTICE_OLYMPIC", new Rect( 240, 160, 100, 100 ), cNetworkClient.instance.ServerNoticeStr );
								}
							}
						}else{	
							cNetworkClient.instance.send_ReqServerStatus();
							cNetworkClient.instance.send_ReqServerNotice();
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo();
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqVersionCheck();
							
							cNetworkClient.instance.versionCheck += SendOlympicRank;
							
							m_SendRank = true;
						}
					} else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
					} else {
						// While the connection is still pending, m_SendRank is cleared every
						// frame, so the Olympic request batch is always sent once the connection
						// is made.
						m_SendRank = false;
					}
				}
			} else if( "SERVER_NOTICE_OLYMPIC" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
					ActiveRankingOlympic();
					m_Type = uiType_e.ranking_olympic;
					m_SendRank = false;
				}
			} else if( "SERVER_STATUS" == cWindowManager.instance.Name ){
                if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
                }
            } else if( "CONNECTING_HUB" == cWindowManager.instance.Name ){
				// Sends the hub user name check once per connection. On failure the window closes
				// without a message, and ConnectionEnd is cleared for the next attempt.
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						if(!m_SendHub){	
							cNetworkClient.instance.send_ReqCheckHubID(GalraRexBinding.GetHubUserName());
							
							m_SendHub = true;
						}
					} else {
						cNetworkClient.instance.ConnectionEnd = false;
						cWindowManager.instance.DestroyCurWindow();
					}
				} else {
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
					} else {
						// Clearing m_SendHub while the connection is pending lets the ID check go
						// out once the connection succeeds.
						m_SendHub = false;
					}
				}
			}  else if( "HUB_INFO_DIFF" == cWindowManager.instance.Name ){
				// Yes opens a waiting window and requests the server data load. No logs out of the
				// hub and disconnects.
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateWaitingWindow("LOAD_WAITING");
					cNetworkClient.instance.send_ReqLoadData();
				}else if(cWindowManager.instance.Result == 2){
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.LogoutHub();
					cNetworkClient.instance.DisconnectFromServer();
				}
			}  else if( "HUB_ASK_LINK" == cWindowManager.instance.Name ){
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateWaitingWindow("HUB_WAITING");
					cNetworkClient.instance.send_ReqCheckUserNickname();
					// The nickname check runs before the link request. LinkHubAfterCheckNickname
					// sends the link once the nickname reply arrives, then removes itself.
					cNetworkClient.instance.userNicknameHandler += LinkHubAfterCheckNickname;
				}else if(cWindowManager.instance.Result == 2){
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.LogoutHub();
					cNetworkClient.instance.DisconnectFromServer();
				}
			} else if( "HUB_ASK_CREATE" == cWindowManager.instance.Name ){
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateWaitingWindow("HUB_WAITING");
					// Creating a new link first wipes local data and writes it to all three files,
					// then follows the same nickname-then-link chain as HUB_ASK_LINK.
					cClientInfo.instance.ResetData();
					cClientInfo.instance.WriteDataFile();
					cClientInfo.instance.WriteOlympicDataFile();
					cClientInfo.instance.WritePaidDataFile();
					cNetworkClient.instance.send_ReqCheckUserNickname();
					cNetworkClient.instance.userNicknameHandler += LinkHubAfterCheckNickname;
				}else if(cWindowManager.instance.Result == 2){
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.LogoutHub();
					cNetworkClient.instance.DisconnectFromServer();
				}
			} else if( "HUB_GIFT" == cWindowManager.instance.Name || "UPDATE_REWARD" == cWindowManager.instance.Name ){
				// Both gift windows only need closing. The con they show was already granted
				// before they opened.
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "HUB_LINK_FAIL" == cWindowManager.instance.Name ){
				if(cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.LogoutHub();
					cNetworkClient.instance.DisconnectFromServer();
				}
			} else if( "NEED_UPDATE" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result ==  1) {
					// m_SendRank is cleared on both answers so a later ranking connect starts by
					// sending its batch again. YES also opens the review page.
					m_SendRank = false;
					
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
					Application.OpenURL( GalrarexManager.REVIEW_URL );
				}else if(cWindowManager.instance.Result == 2){
					m_SendRank = false;
					cNetworkClient.instance.DisconnectFromServer();
					cWindowManager.instance.DestroyCurWindow();
				} 
			} else if( "CONNECT_FAILED" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cNetworkClient.instance.ConnectionEnd = false;
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "SYNC" == cWindowManager.instance.Name ) {
				// The sync menu: 1 closes it, 2 asks to save, 3 asks to load. The ask windows
				// reopen SYNC when declined.
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
				} else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateYesOrNoWindow( "ASK_SAVE", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.save_msg ) );
				} else if( cWindowManager.instance.Result == 3 ) {
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateYesOrNoWindow( "ASK_LOAD", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.load_msg ));
				}
			} else if( "ASK_LOGIN" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.ShowLogin();
				} else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "ASK_SAVE" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					// Saving needs a hub login. If logged in, a connection starts. If not,
					// ASK_LOGIN opens, and its YES shows the login screen.
					if(GalraRexBinding.isLoginHub()){	
						cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
						cWindowManager.instance.CreateConnectingServerWindow( "SAVE_CONNECTING", new Rect( 240, 160, 240, 100 ) );
					}else{
						cWindowManager.instance.CreateYesOrNoWindow( "ASK_LOGIN", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.login_msg ) );
					}
				} else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
				}
			} else if( "ASK_LOAD_WARNING" == cWindowManager.instance.Name ) {
				// Loading needs two confirmations (ASK_LOAD, then this warning) before the same
				// login check and connection as saving.
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					if(GalraRexBinding.isLoginHub()){
						cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
						cWindowManager.instance.CreateConnectingServerWindow( "LOAD_CONNECTING", new Rect( 240,  160, 240, 100 ) );
					}else{
						cWindowManager.instance.CreateYesOrNoWindow( "ASK_LOGIN", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.login_msg ) );
					}
				} else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
				}
			} else if( "ASK_LOAD" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateYesOrNoWindow( "ASK_LOAD_WARNING", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.load_warning_msg ) );
				} else if( cWindowManager.instance.Result == 2 ) {
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
				}
			} else if( "SAVE_CONNECTING" == cWindowManager.instance.Name ) {
				// Once connected, a nickname check runs first. CheckHubIDAfterCheckNickname then
				// sends the hub ID check while the SAVE_PROCESS waiting window is shown.
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						cWindowManager.instance.DestroyCurWindow();
						cNetworkClient.instance.send_ReqCheckUserNickname();
						cNetworkClient.instance.userNicknameHandler += CheckHubIDAfterCheckNickname;
						cWindowManager.instance.CreateWaitingWindow( "SAVE_PROCESS" );
					} else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "SYNC_CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					// Cancelling a save or load connection returns to the sync menu instead of
					// just closing.
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
					}
				}
			} else if( "LOAD_CONNECTING" == cWindowManager.instance.Name ) {
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						cWindowManager.instance.DestroyCurWindow();
						cNetworkClient.instance.send_ReqCheckUserNickname();
						cNetworkClient.instance.userNicknameHandler += CheckHubIDAfterCheckNickname;
						cWindowManager.instance.CreateWaitingWindow( "LOAD_PROCESS" );
					} else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "SYNC_CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
					}
				}
			} else if( "SYNC_CANT_LOAD" == cWindowManager.instance.Name ) {
				// OK asks the server for the hub link status. The LinkStatusLoad handler on
				// cNetworkClient takes the reply.
				if(cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_ReqCheckHubLinkStatus();
					cNetworkClient.instance.hubLinkStatusHandler += cNetworkClient.instance.LinkStatusLoad;
				}
			} else if( "SYNC_CANT_SAVE_RESET" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow();
					// A save that cannot proceed is offered a new registration through
					// ASK_LINK_HUB_NEW.
					cWindowManager.instance.CreateYesOrNoWindow("ASK_LINK_HUB_NEW",new Rect( 240, 160, 100, 100 ),cTextManager.instance.GetString( gameString_e.new_reg_info_msg ));
				}
			} else if( "ASK_LINK_HUB_NEW" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow();
					// Accepting wipes local data before linking, as in HUB_ASK_CREATE, and shows a
					// SAVE_NEW_PROCESS waiting window.
					cClientInfo.instance.ResetData();
					cClientInfo.instance.WriteDataFile();
					cClientInfo.instance.WriteOlympicDataFile();
					cClientInfo.instance.WritePaidDataFile();
					cNetworkClient.instance.send_ReqCheckUserNickname();
					cNetworkClient.instance.userNicknameHandler += LinkHubAfterCheckNickname;
					
					cWindowManager.instance.CreateWaitingWindow( "SAVE_NEW_PROCESS" );
				}else if(cWindowManager.instance.Result == 2){
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			} else if( "ASK_LINK_HUB" == cWindowManager.instance.Name ) {
				if(cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow();
					// Sends the link request directly, without the nickname step the other link
					// paths use.
					cNetworkClient.instance.send_ReqLinkHub();
					
					cWindowManager.instance.CreateWaitingWindow( "LINK_PROCESS" );
				}else if(cWindowManager.instance.Result == 2){
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.DisconnectFromServer();
				}
			} else if( "RESET_CONNECTING" == cWindowManager.instance.Name ) {
				if( cNetworkClient.instance.ConnectionEnd ) {
					if( cNetworkClient.instance.Connected ){
						cWindowManager.instance.DestroyCurWindow();
						// Once connected, the reset request is sent 0.3 s later through Invoke,
						// while a RESET_PROCESS waiting window is shown.
						cNetworkClient.instance.Invoke( "send_ReqResetData", 0.3f );
						cWindowManager.instance.CreateWaitingWindow( "RESET_PROCESS" );
					} else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "SYNC_CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
					}
				}			
			} else if( "SAVE_SUCCESS_FIRST" == cWindowManager.instance.Name ) {
				// First successful save: on OK, disconnects, grants and saves 1000 con, plays the
				// mission-complete sound, and shows a HUB_GIFT window.
				if( cWindowManager.instance.Result == 1){
					cNetworkClient.instance.DisconnectFromServer();
					cWindowManager.instance.DestroyCurWindow();
					cClientInfo.instance.GotCon(1000);
					cClientInfo.instance.WriteDataFile();
					cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
					cWindowManager.instance.CreateGiftWindow( "HUB_GIFT", new Rect( 240,  160, 100, 100 ), 1000, 0, -1, cTextManager.instance.GetString( gameString_e.first_save ) );
				}
			}else if( "LOAD_FAILED" == cWindowManager.instance.Name ||
						"SAVE_FAILED" == cWindowManager.instance.Name ||
						"SYNC_CANT_SAVE" == cWindowManager.instance.Name ||
						"LOAD_SUCCESS" == cWindowManager.instance.Name ||
						"SAVE_SUCCESS" == cWindowManager.instance.Name ||
						"RESET_SUCCESS" == cWindowManager.instance.Name ||
						"RESET_FAILED" == cWindowManager.instance.Name ) {
				// Result windows that end a sync action all disconnect from the server when
				// dismissed.
				if( cWindowManager.instance.Result == 1 ){
					cNetworkClient.instance.DisconnectFromServer();
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "SYNC_CONNECT_FAILED" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
					// Clears the connection-finished flag that the connecting windows poll, then
					// reopens the sync menu.
					cNetworkClient.instance.ConnectionEnd = false;
					cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
				}
			} else if( "FACEBOOK_SELECT" == cWindowManager.instance.Name ) {
				// 1 closes, 2 logs out of Facebook, 3 turns input processing off, then calls the
				// fan-page like and records it in the statistics.
				if( cWindowManager.instance.Result == 1 ){
					// NO
					cWindowManager.instance.DestroyCurWindow();
				} else if( cWindowManager.instance.Result == 2 ){
					// LOGOUT
					GalraRexBinding.LogoutFacebook();
					cWindowManager.instance.DestroyCurWindow();
				} else if( cWindowManager.instance.Result == 3 ){
					// LIKE
					cInputManager.instance.Process = false;
					GalraRexBinding.LikeFanPageFacebook();
					cStatisticManager.instance.FacebookLike();
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "LIKE_BONUS" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					// OK
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "RANK_SELECT" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					// cancel
					cWindowManager.instance.DestroyCurWindow();
				} else if ( cWindowManager.instance.Result == 2 ) {
					// Slapping ranking: m_SendRank is cleared before connecting so the CONNECTING
					// branch starts by sending its batch.
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
					cWindowManager.instance.CreateConnectingServerWindow( "CONNECTING", new Rect( 240, 160, 240, 100 ) );
					m_SendRank = false;
				} else if ( cWindowManager.instance.Result == 3 ) {
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
					// Olympic ranking uses its own connecting window, which clears m_SendRank
					// itself while the connection is pending.
					cWindowManager.instance.CreateConnectingServerWindow( "CONNECTING_OLYMPIC", new Rect( 240, 160, 240, 100 ) );
				}
			} else if( "QUIT_APP" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					// YES quits the application. NO only closes the window.
					Application.Quit();
				} else if( cWindowManager.instance.Result == 2) {
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "PAID_BONUS" == cWindowManager.instance.Name
						|| "HUB_LOGOUT_SUCCESS" == cWindowManager.instance.Name){
				if( cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "SMS_AGREE" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1){
					cWindowManager.instance.DestroyCurWindow();
					// The SMS consent answer goes to GalraRexBinding as true for result 1 and
					// false for result 2.
					GalraRexBinding.SendSMSAgreement(true);
				} else if( cWindowManager.instance.Result == 2) {
					cWindowManager.instance.DestroyCurWindow();
					GalraRexBinding.SendSMSAgreement(false);
				}
			}
		} else {
			// With no window open, the first matching control in this chain is handled and the
			// rest wait for later frames. Each branch resets its own click state.
			if( m_RankBtn.ButtonUp ) {
				cWindowManager.instance.CreateRankingModeWindow( "RANK_SELECT", new Rect( 240, 160, 240, 100 ) );
				m_RankBtn.ResetUpDown();
			}

			else if( m_MissionBtn.ButtonUp ) {
				// go to mission
				ActiveMission();
				m_Type = uiType_e.mission;
				m_MissionBtn.ResetUpDown();
			}

			else if( m_StartBtn.ButtonUp ) {
				// go to baby select
				cSoundManager.instance.PlayStartButtonSound();

				m_StartBtn.ResetUpDown();

				// With no baby chosen yet, Start opens character selection. Otherwise it hides the
				// hub button and icon and loads the stage scene.
				if( cClientInfo.instance.BabyWho == (int)babyWho_e.none ) {	// if not have yet selected any baby
					m_Type = uiType_e.make_char;
					DeactiveStartScene();
					ActiveMakeCharScene();
				}
				else {
					m_HubBtn.gameObject.active = false;
					GalraRexBinding.ShowHubIcon(false);
					cStageButtons.s_CashEventWindowOn = false;
					cSceneManager.instance.LoadLevel( "stageScene" );
				}
				
				m_StartBtn.ResetUpDown();
			}

			else if( m_BgmBtn.Changed ) {
				// The toggle's current index goes to the client settings, and the Changed flag is
				// reset so the change is applied only once.
				cClientInfo.instance.BGMOn( m_BgmBtn.CurIndex );
				cSoundManager.instance.PlayButtonSound(  );

				m_BgmBtn.ResetChanged();
			}
			
			else if( m_EffectBtn.Changed ) {
				cClientInfo.instance.EffectOn( m_EffectBtn.CurIndex );
				cSoundManager.instance.PlayButtonSound(  );

				m_EffectBtn.ResetChanged();
			}

			else if( m_VibrationBtn.Changed ) {
				cClientInfo.instance.VibrationOn( m_VibrationBtn.CurIndex );
				// When vibration has just been turned on, the device vibrates once as feedback.
				if( cClientInfo.instance.Vibration == (int)saveData_e.On ) {
					cDeviceManager.Vibrate();
				}
				cSoundManager.instance.PlayButtonSound(  );

				m_VibrationBtn.ResetChanged();
			}
			
			else if( m_CreditBtn.ButtonUp ) {
				// go to credit
				cSoundManager.instance.PlayButtonSound();
				ActiveCredit();
				m_Type = uiType_e.credit;
				m_CreditBtn.ResetUpDown();
			} else if( m_SyncBtn.ButtonUp ) {
				// goto sync
				cSoundManager.instance.PlayButtonSound();
				cWindowManager.instance.CreateSyncWindow( "SYNC", new Rect( 240, 160, 150, 150 ) );
				m_SyncBtn.ResetUpDown();
			} else if (Input.GetKeyUp( KeyCode.Escape )) {    
				// exit game
				cWindowManager.instance.CreateYesOrNoWindow( "QUIT_APP", new Rect( 240, 160, 100, 100 ), cTextManager.instance.GetString( gameString_e.exit_game ) );
			} else if (m_HubBtn.ButtonUp) {	
				// go to login
				GalraRexBinding.OpenHub();
				
				m_HubBtn.ResetUpDown();
			}
		}
	}
	
	/// <summary>
	/// versionCheck handler for the slapping ranking. A server version above 120 replaces the
	/// connecting window with NEED_UPDATE. Otherwise it requests the three lists the CONNECTING
	/// branch is waiting for.
	/// </summary>
	void SendSlappingRank() {
		if(cClientInfo.instance.ServerVersion > 120){
			cWindowManager.instance.DestroyCurWindow();
			cWindowManager.instance.CreateYesOrNoWindow( "NEED_UPDATE", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.beta_msg10 ) );
		}else{
			cNetworkClient.instance.send_ReqMatchupRanking();
			cNetworkClient.instance.send_ReqArcadeRanking();
			cNetworkClient.instance.send_ReqTrainingRanking();
		}
		// Removes itself so the next connect, which adds the handler again, does not run it twice.
		cNetworkClient.instance.versionCheck -= SendSlappingRank;
	}
	
	/// <summary>
	/// Olympic version of SendSlappingRank. It requests the seven Olympic lists that
	/// CONNECTING_OLYMPIC waits for, including matchup and arcade.
	/// </summary>
	void SendOlympicRank() {
		if(cClientInfo.instance.ServerVersion > 120){
			cWindowManager.instance.DestroyCurWindow();
			cWindowManager.instance.CreateYesOrNoWindow( "NEED_UPDATE", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.beta_msg10 ) );
		}else{
			cNetworkClient.instance.send_ReqOlympicMatchupRanking();
			cNetworkClient.instance.send_ReqOlympicArcadeRanking();
			cNetworkClient.instance.send_ReqOlympic100mRanking();
			cNetworkClient.instance.send_ReqOlympicJumpRopeRanking();
			cNetworkClient.instance.send_ReqOlympicRhinoRanking();
			cNetworkClient.instance.send_ReqOlympicOctoRanking();
			cNetworkClient.instance.send_ReqOlympicBalanceRanking();
		}
		cNetworkClient.instance.versionCheck -= SendOlympicRank;
	}
	
	/// <summary>
	/// One-shot userNicknameHandler for save and load: sends the hub ID check with the hub user
	/// name, then removes itself.
	/// </summary>
	void CheckHubIDAfterCheckNickname(){
		cNetworkClient.instance.send_ReqCheckHubID(GalraRexBinding.GetHubUserName());
		cNetworkClient.instance.userNicknameHandler -= CheckHubIDAfterCheckNickname;
	}
	
	/// <summary>
	/// One-shot userNicknameHandler used by the link paths. It sends the link request only after
	/// the nickname reply.
	/// </summary>
	void LinkHubAfterCheckNickname(){
		cNetworkClient.instance.send_ReqLinkHub();
		cNetworkClient.instance.userNicknameHandler -= LinkHubAfterCheckNickname;
	}
	
	/// <summary>
	/// Called through Invoke three seconds after the grade icon appears. The button runs its
	/// FadeOut coroutine.
	/// </summary>
	void FadeOutGradeIcon() {
		m_GameGradeIcon.StartCoroutine("FadeOut");
	}
		
	void ActiveStartScene(){
		if(cClientInfo.isKoreanVersion()) {
			// The grade icon shows only in the Korean build and only the first time. Later calls
			// keep it hidden.
			if(!s_GradeIconShow) {
				m_GameGradeIcon.gameObject.active = true;
				Invoke("FadeOutGradeIcon",3);
				s_GradeIconShow = true;
			} else {
				m_GameGradeIcon.gameObject.active = false;
			}
		}
		
		m_RankBtn.gameObject.active = true;
		m_MissionBtn.gameObject.active = true;
		m_StartBtn.gameObject.active = true;
		m_BgmBtn.gameObject.active = true;
		m_EffectBtn.gameObject.active = true;
		m_VibrationBtn.gameObject.active = true;
		m_CreditBtn.gameObject.active = true;

		// copyright
		m_Copyright.gameObject.active = true;
		
		m_StartSceneUp.SetIn();
		m_StartSceneDown.SetIn();
		m_StartSceneLeftUp.SetIn();
		m_StartSceneLeftDown.SetIn();
		
		m_BackBtnAnimation.SetOut();
        
        // to show HUD icon
        m_HubBtn.gameObject.active = true;
        // The native hub icon is shown after a delay through Invoke. Leaving the start scene again
        // within 0.3 s still lets this call run.
        Invoke("ShowHubIcon",0.3f);
	}		
	void ShowHubIcon(){
        GalraRexBinding.ShowHubIcon(true);
	}	
	
	/// <summary>
	/// Hides the start scene before a full-screen state. The four start panels slide out and the
	/// back button slides in, and both the hub button and the native hub icon are hidden.
	/// </summary>
	void DeactiveStartScene() {
		m_GameGradeIcon.gameObject.active = false;
		
		m_StartBtn.gameObject.active = false;
		m_BgmBtn.gameObject.active = false;

		// copyright
		m_Copyright.gameObject.active = false;
		
		m_StartSceneUp.SetOut();
		m_StartSceneDown.SetOut();
		m_StartSceneLeftUp.SetOut();
		m_StartSceneLeftDown.SetOut();
		m_BackBtnAnimation.SetIn();
		// hide HUD icon
		m_HubBtn.gameObject.active = false;
		GalraRexBinding.ShowHubIcon(false);
	}
	
	#endregion
	#region MakeCharScene
	// make char scene
	private Rect m_ItemPos = new Rect( 245, 120, 217, 180 );
	/// <summary>
	/// Grid spacing for the baby buttons: each cell steps 58 pixels plus a 2-pixel gap. m_ItemPos
	/// gives the grid origin and input area in GUI coordinates.
	/// </summary>
	private float m_ItemBtnSize = 58.0f;
	private float m_ItemGapX = 2.0f;
	private float m_ItemGapY = 2.0f;
	public Vector2 m_BabyPos;
	public Vector2 m_BabySize;
	public Vector2 m_Gap;
	public Texture2D[] m_BabyTexture;
	public GameObject[] m_BabyPrefab;
	public Transform m_BabyPosition;
	public GUITexture m_SelectBaby;
	public AudioClip m_SelectBabySound;
	
	/// <summary>
	/// babyWho_e.max means no baby is selected. DeactiveMakeCharScene sets it back, and it is also
	/// used as the buttons' ForceDown index.
	/// </summary>
	private babyWho_e m_CurBaby = babyWho_e.max;
	private GameObject m_Baby;
	private List<cCobButton> m_BabyBtn = new List<cCobButton>();
	public GUISkin m_ShopSkin = null;
	
	/// <summary>
	/// Drag area for rotating the preview character, in GUI coordinates with the top left as
	/// origin.
	/// </summary>
	private Rect m_CharacterScrollRect = new Rect( 10.0f, 60.0f, 200.0f, 200.0f );
	/// <summary>
	/// Finger that started the current drag. Later frames read input by this ID, so the drag
	/// continues outside the rect.
	/// </summary>
	private int m_CharacterScrollFingerId = -1;
	private Vector2 m_CharacterScrollMousePrevPos;
	private bool m_CharacterScrollState;
	/// <summary>
	/// Target yaw in degrees, changed by horizontal drag distance. m_CharacterRotateCurAngle eases
	/// toward it.
	/// </summary>
	private float m_CharacterRotateDistAngle;
	private float m_CharacterRotateCurAngle;
	private float m_CharacterRotateInitAngle;
	/// <summary>
	/// Seconds of idle time, with no drag and the target away from the initial angle, before the
	/// target snaps back.
	/// </summary>
	private float m_CharacterScrollBackTimeLimit = 1.0f;
	private float m_CharacterScrollTime;
	public Texture2D m_NoHaveMark = null;
	public cItemInfoUI m_ItemInfoUI = null;
	
	public cInputButton m_BabyOkBtn;
	public cInputButton m_BackBtn;

	/// <summary>
	/// Makes sure the CONNECTING_BUY_CASH_BABY request batch is sent only once per purchase
	/// connection.
	/// </summary>
	private bool m_SendCashpoint = false;
	/// <summary>
	/// Working copy of the pending charge list. The charge handlers use its first entry and remove
	/// entries one by one.
	/// </summary>
	private List<cClientInfo.ChargeData> m_TempChargeList;
	
	/// <summary>
	/// Grants the selected baby. It equips the default parts, adds the baby's product parts, takes
	/// the con price only when HaveFreeBaby() is true, records and selects the baby, turns tutorial
	/// mode on, and loads the stage scene.
	/// </summary>
	void BuyBaby(){
		int[] defaultPart = cShopItem.instance.getDefaultBabyPartsID((int)m_CurBaby);
		cClientInfo.instance.EquipParts( (int)m_CurBaby, defaultPart );
		
		defaultPart = cShopItem.instance.getBabyProducts((int)m_CurBaby);
		foreach(int n in defaultPart){
			cClientInfo.instance.BuyParts(n);
		}
		
		if( cClientInfo.instance.HaveFreeBaby() ) {
			cClientInfo.instance.UseCon( cShopItem.instance.getBabyConPrice((int)m_CurBaby) );
		}
		cClientInfo.instance.BuyBaby( (int)m_CurBaby );
		cClientInfo.instance.SetBaby( (int)m_CurBaby );
		cClientInfo.instance.FinishShop();
		
		cStatisticManager.instance.ChooseCharacter();
		cStageButtons.s_CashEventWindowOn = false;
		cTutorialManager.instance.TutorialMode = true;
		
		// The store session opened by ActiveMakeCharScene is closed here, because the scene change
		// skips DeactiveMakeCharScene.
		StoreKitManager.StoreEnd();
		
		cSceneManager.instance.LoadLevel( "stageScene" );	
	}
	
	/// <summary>
	/// StoreKitManager purchase callback. On success it starts a delayed server connection under a
	/// CONNECTING_BUY_CASH_BABY window, whose handler sends the cash point requests.
	/// </summary>
	void BuyCashBaby( bool success ) {
		cWindowManager.instance.DestroyCurWindow();
		if(success){
			m_SendCashpoint = false;
			cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
			cWindowManager.instance.CreateWaitingWindow( "CONNECTING_BUY_CASH_BABY" );
		}
		// The disconnect runs at once, before the 0.3 s delayed ConnectToServer, and both store
		// handlers are removed whatever the outcome.
		cNetworkClient.instance.DisconnectFromServer();
		cMissionManager.instance.CheckMissionComplete();
		StoreKitManager.buyItem -= BuyCashBaby;
		StoreKitManager.receipt -= ReceiptReceived;
	}
		
	/// <summary>
	/// Logs a purchase receipt. The string is split on tabs, and field 1's last dot-separated
	/// segment is parsed as an integer key. At least ten fields are needed, and fields 0 and that
	/// key must parse as integers.
	/// </summary>
	void ReceiptReceived( string receiptStr ){
		string[] parse = receiptStr.Split('\t');
		string[] parse2 = parse[1].Split('.');
		// The key picks the catalog. With field 1 ending in ".3", key 3 names baby index 2. This
		// matches RequestProductInfo sending baby index + 1.
		int key = Convert.ToInt32(parse2[parse2.Length-1]);
		string itemName = string.Empty;
		float itemPrice = 0.0f;
		if( key < 10 ) {
			itemName = cStatisticManager.GetBabyString(key-1);
			itemPrice = cShopItem.instance.getBabyCashPrice(key-1);
		} else if( key >= 9000 && key < 10000 ) {
			itemName = cShopItem.instance.GetPackageInfo( key ).name;
			itemPrice = cShopItem.instance.GetPackageInfo( key ).cashPrice;
		} else {
			itemName = cShopItem.instance.GetPartsInfo( key ).name;
			itemPrice = cShopItem.instance.GetPartsInfo( key ).cashPrice;
		}
		
		// The remaining receipt fields go to the server by position, along with the device model
		// and the name and price found above.
		cNetworkClient.instance.send_ReceiptLog( parse[3], parse[5], parse[1],
			itemName, itemPrice, Convert.ToInt32(parse[0]), parse[2],
			parse[4], parse[6], parse[7], parse[8], SystemInfo.deviceModel, parse[9] );
	}
	
	/// <summary>
	/// With a window open, handles the purchase windows. Otherwise it feeds input to the six baby
	/// buttons, handles OK, back and baby taps, then updates the drag and rotation of the preview
	/// character.
	/// </summary>
	void UpdateMakeCharScene() {
		if( cWindowManager.instance.WindowOn ) {
			if( "REQ_BUY_BABY" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
					
					// Babies with a cash price go through the paid window. Otherwise a con
					// purchase either fails for lack of con or calls BuyBaby at once.
					float cashPrice = cShopItem.instance.getBabyCashPrice((int)m_CurBaby);
					if( cashPrice > 0.0f ){
						if(cClientInfo.isKoreanVersion()){
							string str = cTextManager.instance.GetString( gameString_e.buy_cash_baby );
							// The localized text has &name and &price placeholders, which are
							// replaced with the baby's name and its won price before the charge
							// notice is added.
							str = str.Replace("&name",cTextManager.instance.GetString( gameString_e.baby1+(int)m_CurBaby));
							str = str.Replace("&price",cShopItem.instance.getKoreaWonPrice(cShopItem.instance.getBabyCashPrice((int)m_CurBaby)).ToString());
							str = str + "\n\n" + cTextManager.instance.GetString( gameString_e.cash_item_need_charge );
							cWindowManager.instance.CreateYesOrNoWindow( "REQ_BUY_BABY_KOREA", new Rect( 240, 160, 100, 100 ), str );
						} else {
							string str = cTextManager.instance.GetString( gameString_e.cash_item_need_charge );
							// Outside the Korean build, an OK window under the same
							// REQ_BUY_BABY_KOREA name is shown, so its confirm goes through the
							// same branch below.
							cWindowManager.instance.CreateOKWindowWithOKTexture( "REQ_BUY_BABY_KOREA", new Rect( 240, 160, 100, 100 ), str );
						}
					} else if( cClientInfo.instance.HaveFreeBaby() && cShopItem.instance.getBabyConPrice((int)m_CurBaby) > cClientInfo.instance.Con ) {
						cWindowManager.instance.CreateOKWindow( "NOT_ENOUGH_CON", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.not_enough_con ) );
					} else {
						BuyBaby();
					}
				} else if( cWindowManager.instance.Result == 2 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "REQ_BUY_BABY_KOREA" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
					// With in-app purchase on, BuyCashBaby waits for the store result for product
					// baby index + 1. With it off, the purchase is treated as successful right
					// away.
					if(GlobalDefine.USE_IN_APP_PURCHASE){
						StoreKitManager.buyItem += BuyCashBaby;
						StoreKitManager.RequestProductInfo((int)m_CurBaby+1);
					}else{
						BuyCashBaby(true);
					}
				} else if( cWindowManager.instance.Result == 2 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "CONNECTING_BUY_CASH_BABY" == cWindowManager.instance.Name ){
				if( cNetworkClient.instance.ConnectionEnd ){
					if( cNetworkClient.instance.Connected ){
						// After the purchase connection, the request batch goes out once, and
						// CashpointProcessCheckChargeBaby receives the cash point state reply.
						if(!m_SendCashpoint){
							cNetworkClient.instance.send_ReqUserIndex();
							cNetworkClient.instance.send_ReqCheckUserNickname();
							cNetworkClient.instance.send_ReqPlayInfo();
							cNetworkClient.instance.send_ReqOlympicPlayInfo();
							cNetworkClient.instance.send_ReqOSInfo();
							cNetworkClient.instance.send_ReqLanguageInfo();
							cNetworkClient.instance.send_ReqCashPointState();
							
							cNetworkClient.instance.cashpointCheck += CashpointProcessCheckChargeBaby;
							
							m_SendCashpoint = true;
						}
					} else {
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow( "CONNECT_FAILED", new Rect( 240, 160, 240, 100 ), cTextManager.instance.GetString( gameString_e.wtf_error_msg ) );
					}
				} else {
					if( cWindowManager.instance.Result == 1 ){
						cNetworkClient.instance.CancelConnecting();
						cWindowManager.instance.DestroyCurWindow();
					}
				}
			} else if( "LOST_CONNECTION" == cWindowManager.instance.Name 
					|| "BUY_RESULT" == cWindowManager.instance.Name 
					|| "NOT_ENOUGH_CON" == cWindowManager.instance.Name 
					|| "CONNECT_FAILED" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			
			// While any window is open, the back button's click state is dropped so a tap behind
			// the window does not act after it closes.
			m_BackBtn.ResetUpDown();
		} else {
			// Flips the grid rect into screen coordinates with the bottom left as origin. With
			// m_ItemPos yMax = 300 and a 320-pixel-high screen, y becomes 20.
			Rect babyScreenPos = new Rect( m_ItemPos.x, Screen.height - m_ItemPos.yMax, m_ItemPos.width, m_ItemPos.height );
			cInputManager.InputState input = cInputManager.instance.GetInputState( babyScreenPos );
			for( int i=0; i<MAX_BABY; i++ ){
				// All six buttons get the same input state, taken for the whole grid area.
				m_BabyBtn[i].process( input.Position, input.State, input.Down, input.Up );
			}

			if( m_BabyOkBtn.ButtonDown && m_BabyOkBtn.ButtonUp ) {
					int conPrice = cShopItem.instance.getBabyConPrice((int)m_CurBaby);
					float cashPrice = cShopItem.instance.getBabyCashPrice((int)m_CurBaby);
					// When HaveFreeBaby() is false and the baby has no cash price, the con price
					// becomes notSell before the buy window opens.
					if( !cClientInfo.instance.HaveFreeBaby() && cashPrice == 0.0f ) {
						conPrice = (int)ShopItemKind.notSell;
					}
					cWindowManager.instance.CreateBuyWindow( "REQ_BUY_BABY", new Rect( 240, 160, 310, 100 ), conPrice, cashPrice );

				m_BabyOkBtn.ResetUpDown();
			} else if( m_BackBtn.ButtonDown && m_BackBtn.ButtonUp || Input.GetKeyUp( KeyCode.Escape ) ){
				cSoundManager.instance.PlayBackButtonSound();
				
				// Clears the selected button's highlight before leaving, because
				// DeactiveMakeCharScene resets m_CurBaby to max.
				if( m_CurBaby != babyWho_e.max ) {
					m_BabyBtn[ (int)m_CurBaby ].ForceDown = false;
				}
				
				m_Type = uiType_e.start_scene;
				DeactiveMakeCharScene();
				ActiveStartScene();

				m_BackBtn.ResetUpDown();
			} else {
				for( int i=0; i<MAX_BABY; i++ ){
					if( m_BabyBtn[i].ButtonUp ){
						// Tapping the selected baby again opens the buy window, with the same
						// notSell rule as the OK button.
						if( i == (int)m_CurBaby ) {	// click same baby
							int conPrice = cShopItem.instance.getBabyConPrice(i);
							float cashPrice = cShopItem.instance.getBabyCashPrice(i);
							if( !cClientInfo.instance.HaveFreeBaby() && cashPrice == 0.0f ) {
								conPrice = (int)ShopItemKind.notSell;
							}
							cWindowManager.instance.CreateBuyWindow( "REQ_BUY_BABY", new Rect( 240, 160, 310, 100 ), conPrice, cashPrice );
						}
						else {						// click another baby
							// Tapping another baby moves the highlight. The old button's ForceDown
							// is cleared and the new one's set, and BabyChange rebuilds the
							// preview.
							if( m_CurBaby != babyWho_e.max ) {
								m_BabyBtn[ (int)m_CurBaby ].ForceDown = false;
							}
							
							BabyChange( i );
							m_BabyBtn[ i ].ForceDown = true;

							cSoundManager.instance.PlayButtonSound();
						}

						m_BabyBtn[i].ResetUpDown();
					}
				}
			}
			// Rotation input and easing run only on frames with no window open.
			UpdateCharacter();
			UpdateCharacterRotation();
		}
	}
	
	/// <summary>
	/// cashpointCheck reply. On true, it copies the pending charge list and starts processing with
	/// res 0, which removes nothing and only sends. On false, it closes the waiting window.
	/// </summary>
	private void CashpointProcessCheckChargeBaby( bool res ) {
		CobDebug.Log( "CashpointProcessCheckChargeBaby res : " + res );
		if( res ) {
			// A copy, so entries can be removed from the working queue while the stored ChargeList
			// is changed on its own.
			m_TempChargeList = new List<cClientInfo.ChargeData>( cClientInfo.instance.ChargeList );
			CashpointProcessChargeBaby( 0 );
		} else {
			cWindowManager.instance.DestroyCurWindow();
		}
	}
	
	/// <summary>
	/// cashpointCharge handler that sends the pending charges one by one. Res 1 drops the first
	/// entry for good. Res -1 or -2 moves it to the end of ChargeList but still removes it from
	/// this pass. Any other value resends the same entry.
	/// </summary>
	private void CashpointProcessChargeBaby( int res ) {
		CobDebug.Log("CashpointProcessChargeBaby res : " + res);
		
		if( res == 1 ) {
			cClientInfo.ChargeData cData = m_TempChargeList[ 0 ];
			cClientInfo.instance.ChargeList.Remove( cData );
			m_TempChargeList.RemoveAt( 0 );
			cClientInfo.instance.WriteChargeFile();
		} else if( res == -1 || res == -2 ) {
			cClientInfo.ChargeData cData = m_TempChargeList[ 0 ];
			cClientInfo.instance.ChargeList.Remove( cData );
			cClientInfo.instance.ChargeList.Add( cData );
			m_TempChargeList.RemoveAt( 0 );
			cClientInfo.instance.WriteChargeFile();
		}
		
		// With two pending entries A and B: res 0 sends A, res 1 removes A and sends B, res -1
		// moves B to the end, and the empty queue then sends the new baby charge.
		if( m_TempChargeList.Count == 0 ) {
			cNetworkClient.instance.cashpointCharge -= CashpointProcessChargeBaby;
			cNetworkClient.instance.cashpointCharge += CashpointProcessChargeNewBaby;
			cNetworkClient.instance.send_ReqCashPointCharge( cShopItem.instance.getBabyCashPrice((int)m_CurBaby), (int)m_CurBaby, 0, 1 );
		} else {
			cClientInfo.ChargeData cData = m_TempChargeList[ 0 ];
			// Removing before adding keeps exactly one subscription to this handler, whether or
			// not one was already attached.
			cNetworkClient.instance.cashpointCharge -= CashpointProcessChargeBaby;
			cNetworkClient.instance.cashpointCharge += CashpointProcessChargeBaby;
			cNetworkClient.instance.send_ReqCashPointCharge( cData.Price, (int)cData.Type, cData.ChargeValue, 2 );
		}
	}
	
	/// <summary>
	/// Final charge reply. Result 1 grants the baby. Result -1 also grants it but stores a pending
	/// charge for the baby's price to retry later. Any other result only shows the failure window.
	/// </summary>
	private void CashpointProcessChargeNewBaby( int res ) {
		CobDebug.Log("CashpointProcessChargeNewBaby res : " + res);
		if( res == 1 ) {
			BuyBaby();
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		} else if( res == -1 ) {
			// BuyBaby does not change m_CurBaby, so the pending entry below still uses the
			// purchased baby's price and type.
			BuyBaby();
			cClientInfo.ChargeData cData = new cClientInfo.ChargeData();
			cData.Price = cShopItem.instance.getBabyCashPrice((int)m_CurBaby);
			cData.Type = (ChargeType)m_CurBaby;
			cData.ChargeValue = 0;
			cClientInfo.instance.ChargeList.Add( cData );
			cClientInfo.instance.WriteChargeFile();
			cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
			cWindowManager.instance.DestroyCurWindow();
			StoreKitManager.ShowCompleteWindow();
		} else {
			StoreKitManager.ShowFailedErrorWindow();
		}
		// Runs for every result: the handler removes itself and the server connection is closed.
		cNetworkClient.instance.cashpointCharge -= CashpointProcessChargeNewBaby;
		cNetworkClient.instance.DisconnectFromServer();
	}

	/// <summary>
	/// Fixed-step processing for the six baby buttons, called only in the make_char state.
	/// </summary>
	void FixedUpdateMakeCharScene() {
		for( int i=0; i<MAX_BABY; i++ ){
			m_BabyBtn[i].fixedProcess();
		}
	}

	/// <summary>
	/// Opens a store session and slides the top and right panels in. The bottom description panels
	/// stay out until BabyChange brings them in.
	/// </summary>
	void ActiveMakeCharScene() {
		StoreKitManager.StoreStart();
		m_MakeCharUpAnimation.SetIn();
		m_MakeCharRightAnimation.SetIn();
		
		m_Logo.enabled = false;
		
		m_ItemInfoUI.SetFirstBabyNoInfo();
		
		cSoundManager.instance.playSound( m_SelectBabySound );
	}

	/// <summary>
	/// Closes the store session, destroys the preview character, and clears the selection to max
	/// before sliding every selection panel out.
	/// </summary>
	void DeactiveMakeCharScene() {
		StoreKitManager.StoreEnd();
		cCreateCharacter.instance.DestroyCharacter();
		
		m_CurBaby = babyWho_e.max;
		
		// deactive animation
		m_MakeCharUpAnimation.SetOut();
		m_MakeCharRightAnimation.SetOut();
		m_MakeCharDownAnimation.SetOut();

		// deactive animation
		m_MakeCharDescriotipnAnimation.SetOut();
		
		m_Logo.enabled = true;
	}

	/// <summary>
	/// Tracks a horizontal drag that starts inside the scroll rect. Dragging left by 10 pixels adds
	/// 10 to the target angle, since the change is previous x minus current x.
	/// </summary>
	void UpdateCharacter() {
		if( cWindowManager.instance.WindowOn ) return;
		
		// Flips the rect to bottom-left coordinates the same way as the grid rect. yMax 260 on a
		// 320-pixel-high screen gives y = 60.
		Rect screenRect = new Rect( m_CharacterScrollRect.x, Screen.height - m_CharacterScrollRect.yMax, m_CharacterScrollRect.width, m_CharacterScrollRect.height );
		cInputManager.InputState input = cInputManager.instance.GetInputState( screenRect );
		cInputManager.InputState writeInput = cInputManager.instance.GetInputState( m_CharacterScrollFingerId );
		// A new touch in the rect starts the drag and records its finger. Later frames follow that
		// finger even outside the rect.
		if( input.Down ) {
			m_CharacterScrollState = true;
			m_CharacterScrollMousePrevPos = input.Position;
			m_CharacterScrollFingerId = input.FingerId;
		} else if( m_CharacterScrollState && writeInput.State ) {
			m_CharacterRotateDistAngle += m_CharacterScrollMousePrevPos.x - writeInput.Position.x;
			m_CharacterScrollMousePrevPos = writeInput.Position;
		} else if( writeInput.Up ) {
			m_CharacterScrollState = false;
		}
	}

	/// <summary>
	/// Eases the preview's yaw 20 % of the gap per frame toward the target angle. When idle and
	/// away from the initial angle for over a second, it moves the target back to the initial
	/// angle.
	/// </summary>
	void UpdateCharacterRotation() {
		if( null == m_Baby ) return;
		
		if( m_CharacterRotateDistAngle > m_CharacterRotateCurAngle ) {
			m_CharacterRotateCurAngle = Mathf.Lerp( m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f );
			
			// Snaps to the target within 0.1 degree, so the easing ends. From 0 toward 10, it goes
			// 2, 3.6, 4.88 and so on until the gap is under 0.1.
			if( m_CharacterRotateDistAngle < m_CharacterRotateCurAngle + 0.1f ) {
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			}

			m_Baby.transform.eulerAngles = new Vector3( 0.0f, m_CharacterRotateCurAngle, 0.0f );
		} else if( m_CharacterRotateDistAngle < m_CharacterRotateCurAngle ) {
			m_CharacterRotateCurAngle = Mathf.Lerp( m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f );
			
			if( m_CharacterRotateDistAngle > m_CharacterRotateCurAngle - 0.1f ) {
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			}
			
			m_Baby.transform.eulerAngles = new Vector3( 0.0f, m_CharacterRotateCurAngle, 0.0f );
		} else if( !m_CharacterScrollState && m_CharacterRotateDistAngle != m_CharacterRotateInitAngle ) {
			// This branch runs only once the current angle equals the target and no drag is
			// active. The timer resets when it fires.
			m_CharacterScrollTime += Time.deltaTime;
			if( m_CharacterScrollTime > m_CharacterScrollBackTimeLimit ) {
				m_CharacterRotateDistAngle = m_CharacterRotateInitAngle;
				m_CharacterScrollTime = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Draws the six buttons with the shop skin, then draws the preview character's render texture
	/// at a fixed position.
	/// </summary>
	void OnGUIMakeChar() {		
		GUI.skin = m_ShopSkin;
		
		for( int i=0; i<MAX_BABY; i++ ){
			m_BabyBtn[i].Draw();
		}
		
		if( cCreateCharacter.instance.Enabled ) {
			GUI.DrawTexture( new Rect( -55.0f, -24.0f, 320.0f, 320.0f ), cCreateCharacter.instance.RenderTexture );
		}
	}

	/// <summary>
	/// Selects baby i. It builds the preview from the default part IDs, sets the description text
	/// and colors, updates the item info panel, and plays the baby's name voice.
	/// </summary>
	void BabyChange( int i ){
		m_CurBaby = (babyWho_e)i;
		
		int[] defaultPart = cShopItem.instance.getDefaultBabyPartsID(i);
		GameObject[] partObjs = new GameObject[defaultPart.Length];
		cStringHolder[] partBoneHolders = new cStringHolder[defaultPart.Length];
		for( int j=0; j<defaultPart.Length; j++ ) {
			partObjs[j] = cShopItem.instance.GetPartsObject( i, defaultPart[j] );
			partBoneHolders[j] = cShopItem.instance.GetPartsBoneHolder( i, defaultPart[j] );
		}

		// The character is built from the default parts list, and its object is kept in m_Baby so
		// UpdateCharacterRotation can turn it.
		cCreateCharacter.instance.CreateCharacter( (int)m_CurBaby, new List<int>(defaultPart), false );
		m_Baby = cCreateCharacter.instance.Character;
		
		// write introduce
		m_MakeCharDownAnimation.SetIn();
		m_MakeCharDescriotipnAnimation.SetIn();

		// description
		m_BabyDescriptionUp.material.color = new Color(1.0f,0.6f,0.0f);
		m_BabyDescriptionDown.material.color = Color.black;
		
		m_BabyDescriptionUp.text = GetBabyDescriptionUp(i);
		m_BabyDescriptionDown.text = GetBabyDescriptionDown(i);
		
		m_ItemInfoUI.SetFirstBabyInfo( i );
		
		cSoundManager.instance.playSound( cResourcesManager.getBabyNameVoice( m_CurBaby ) );
	}

	public GUIText m_BabyDescriptionUp;
	public GUIText m_BabyDescriptionDown;
	/// <summary>
	/// Maps baby indices 0 to 5 to their first description string. Any other index gives an empty
	/// string.
	/// </summary>
	string GetBabyDescriptionUp(int i) {
		switch( i ) {
		case 0:		return cTextManager.instance.GetString( gameString_e.baby1_explain1 );
		case 1:		return cTextManager.instance.GetString( gameString_e.baby2_explain1 );
		case 2:		return cTextManager.instance.GetString( gameString_e.baby3_explain1 );
		case 3:		return cTextManager.instance.GetString( gameString_e.baby4_explain1 );
		case 4:		return cTextManager.instance.GetString( gameString_e.baby5_explain1 );
		case 5:		return cTextManager.instance.GetString( gameString_e.baby6_explain1 );
		default:	return string.Empty;
		}
	}
	/// <summary>
	/// Second description line for indices 0 to 5, and empty for any other index.
	/// </summary>
	string GetBabyDescriptionDown(int i) {
		switch( i ) {
		case 0:		return cTextManager.instance.GetString( gameString_e.baby1_explain2 );
		case 1:		return cTextManager.instance.GetString( gameString_e.baby2_explain2 );
		case 2:		return cTextManager.instance.GetString( gameString_e.baby3_explain2 );
		case 3:		return cTextManager.instance.GetString( gameString_e.baby4_explain2 );
		case 4:		return cTextManager.instance.GetString( gameString_e.baby5_explain2 );
		case 5:		return cTextManager.instance.GetString( gameString_e.baby6_explain2 );
		default:	return string.Empty;
		}
	}
	#endregion
	#region Ranking
	
	/// <summary>
	/// Ranking view. With a window open, it handles the lost connection and the rank info close.
	/// Otherwise it handles back or escape, a jump to missions, the three tabs, and finally lets
	/// m_RankUI process input.
	/// </summary>
	void UpdateRanking() {
		if( cWindowManager.instance.WindowOn ) {			
			if( "LOST_CONNECTION" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					// YES
					cWindowManager.instance.DestroyCurWindow();
					
					// close connection
					cNetworkClient.instance.DisconnectFromServer();
					
					// deactive windows
					DeactiveRanking();
					
					// go to start scene
					m_Type = uiType_e.start_scene;
				}
			} else if( "RANK_INFO" == cWindowManager.instance.Name ) {
				// Closing rank info destroys the character preview and turns the black overlay
				// back on.
				if( cWindowManager.instance.Result == 1 ){
					cCreateCharacter.instance.DestroyCharacter();
					cWindowManager.instance.DestroyCurWindow();
					m_Black.gameObject.active = true;
				}
			}
		} else {    // not always windw on
			// Leaving ranking closes the server connection, restores the start scene, and also
			// resets the rank button so the old press does not reopen RANK_SELECT.
			if( (m_BackBtn.ButtonDown && m_BackBtn.ButtonUp) || Input.GetKeyUp( KeyCode.Escape ) ){
				// click back button
				
				cSoundManager.instance.PlayBackButtonSound();

				// close connection
				cNetworkClient.instance.DisconnectFromServer();
				
				// deactive windows
				DeactiveRanking();
				
				// go to start scene
				m_Type = uiType_e.start_scene;
				
				m_BackBtn.ResetUpDown();
				m_RankBtn.ResetUpDown();
			} else if( m_MissionBtn.ButtonUp ) {
				// go to mission
				
				// close connection
				cNetworkClient.instance.DisconnectFromServer();
				
				// Goes straight from ranking to missions without showing the start scene, and the
				// connection is closed first.
				DeactiveRanking();
				ActiveMission();
				m_Type = uiType_e.mission;

				m_MissionBtn.ResetUpDown();
			} else if( m_MatchupBtn.ButtonDown && m_MatchupBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				// Each tab sets the list type, resets the list view, and sets ForceDown on its own
				// button only, so exactly one tab looks pressed.
				m_RankUI.Type = (int)cRankUI.UIType.matchup;
				m_RankUI.ResetRankUI();
				
				m_MatchupBtn.ForceDown = true;
				m_ArcadeBtn.ForceDown = false;
				m_TrainingBtn.ForceDown = false;
				
				m_MatchupBtn.ResetUpDown();
			} else if( m_ArcadeBtn.ButtonDown && m_ArcadeBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_RankUI.Type = (int)cRankUI.UIType.arcade;
				m_RankUI.ResetRankUI();
				
				m_ArcadeBtn.ForceDown = true;
				m_MatchupBtn.ForceDown = false;
				m_TrainingBtn.ForceDown = false;
				
				m_ArcadeBtn.ResetUpDown();
			} else if( m_TrainingBtn.ButtonDown && m_TrainingBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_RankUI.Type = (int)cRankUI.UIType.training;
				m_RankUI.ResetRankUI();
				
				m_ArcadeBtn.ForceDown = false;
				m_MatchupBtn.ForceDown = false;
				m_TrainingBtn.ForceDown = true;
				
				m_TrainingBtn.ResetUpDown();
			} else {
				// The rank list gets input only on frames when no tab or navigation button was
				// clicked.
				m_RankUI.process();
			}
		}
	}
	
	/// <summary>
	/// Opens the slapping ranking. It hides the start scene pieces, shows the back button, overlay
	/// and rank panel, selects the matchup tab, and hides the hub button and icon.
	/// </summary>
	void ActiveRanking() {
		cStatisticManager.instance.CheckRanking();
		
		// deactive start scene component
		m_StartSceneUp.SetOut();
		m_StartSceneDown.SetOut();
		m_StartSceneLeftUp.SetOut();
		m_StartBtn.gameObject.active = false;
		m_Logo.gameObject.active = false;
		m_Copyright.gameObject.active = false;
		
		// activate ranking UI
		m_BackBtnAnimation.SetIn();
		m_Black.gameObject.active = true;
		m_RankAnimation.SetIn();
		
		cSoundManager.instance.PlayWindowInSound();

		m_RankUI.Type = (int)cRankUI.UIType.matchup;
		
		m_StartSceneLeftDown.SetOut();
		m_MatchupBtn.ForceDown = true;
		m_RankUI.ResetRankUI();
		
		m_HubBtn.gameObject.active = false;
		GalraRexBinding.ShowHubIcon(false);
	}
	
	/// <summary>
	/// Undoes ActiveRanking and clears the arcade and matchup lists, so the next CONNECTING wait
	/// sees them empty until new replies arrive.
	/// </summary>
	void DeactiveRanking() {
		// deactive ranking UI
		m_StartSceneUp.SetIn();
		m_StartSceneDown.SetIn();
		m_StartSceneLeftUp.SetIn();
		m_StartBtn.gameObject.active = true;
		m_Logo.gameObject.active = true;
		m_Copyright.gameObject.active = true;
		m_BackBtnAnimation.SetOut();
		m_Black.gameObject.active = false;
		m_RankAnimation.SetOut();
		m_DetailRankAnimation.SetOut();
		
		m_StartSceneLeftDown.SetIn();
		
		cNetworkClient.instance.m_ArcadeRank.Clear();
		cNetworkClient.instance.m_MatchupRank.Clear();
		
		m_MatchupBtn.ForceDown = false;
		m_ArcadeBtn.ForceDown = false;
		m_TrainingBtn.ForceDown = false;
		
		m_HubBtn.gameObject.active = true;
		GalraRexBinding.ShowHubIcon(true);
	}

	/// <summary>
	/// Olympic version of ActiveRanking. It opens the Olympic rank panel with its matchup tab
	/// selected.
	/// </summary>
	void ActiveRankingOlympic() {
		cStatisticManager.instance.CheckRanking();
		
		// deactive start scene component
		m_StartSceneUp.SetOut();
		m_StartSceneDown.SetOut();
		m_StartSceneLeftUp.SetOut();
		m_StartBtn.gameObject.active = false;
		m_Logo.gameObject.active = false;
		m_Copyright.gameObject.active = false;
		
		// activate ranking UI
		m_BackBtnAnimation.SetIn();
		m_Black.gameObject.active = true;
		m_RankOlympicAnimation.SetIn();
		
		cSoundManager.instance.PlayWindowInSound();
		
		m_StartSceneLeftDown.SetOut();
		m_MatchupOlympicBtn.ForceDown = true;
		
		m_RankUIOlympic.Type = (int)cRankUIOlympic.UIType.matchup;
		
		m_RankUIOlympic.ResetRankUI();
		
		m_HubBtn.gameObject.active = false;
		GalraRexBinding.ShowHubIcon(false);
	}
		
	/// <summary>
	/// Undoes ActiveRankingOlympic, clearing the same arcade and matchup lists and all three
	/// Olympic tab highlights.
	/// </summary>
	void DeactiveRankingOlympic() {
		// deactive ranking UI
		m_StartSceneUp.SetIn();
		m_StartSceneDown.SetIn();
		m_StartSceneLeftUp.SetIn();
		m_StartBtn.gameObject.active = true;
		m_Logo.gameObject.active = true;
		m_Copyright.gameObject.active = true;
		m_BackBtnAnimation.SetOut();
		m_Black.gameObject.active = false;
		m_RankOlympicAnimation.SetOut();
		m_DetailRankAnimation.SetOut();
		
		m_StartSceneLeftDown.SetIn();
		
		cNetworkClient.instance.m_ArcadeRank.Clear();
		cNetworkClient.instance.m_MatchupRank.Clear();
		
		m_MatchupOlympicBtn.ForceDown = false;
		m_ArcadeOlympicBtn.ForceDown = false;
		m_ChallengeOlympicBtn.ForceDown = false;
		
		m_HubBtn.gameObject.active = true;
		GalraRexBinding.ShowHubIcon(true);
	}
	
	/// <summary>
	/// Olympic version of UpdateRanking, with matchup, arcade and challenge tabs driving
	/// m_RankUIOlympic.
	/// </summary>
	void UpdateRankingOlympic() {
		if( cWindowManager.instance.WindowOn ) {			
			if( "LOST_CONNECTION" == cWindowManager.instance.Name ){
				if( cWindowManager.instance.Result == 1 ){
					// YES
					cWindowManager.instance.DestroyCurWindow();
					
					// close connection
					cNetworkClient.instance.DisconnectFromServer();
					
					// deactive windows
					DeactiveRankingOlympic();
					
					// go to start scene
					m_Type = uiType_e.start_scene;
				}
			} else if( "RANK_INFO" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cCreateCharacter.instance.DestroyCharacter();
					cWindowManager.instance.DestroyCurWindow();
					m_Black.gameObject.active = true;
				}
			}
		} else {    // not always windw on
			if( (m_BackBtn.ButtonDown && m_BackBtn.ButtonUp) || Input.GetKeyUp( KeyCode.Escape ) ){
				// click back button
				
				cSoundManager.instance.PlayBackButtonSound();

				// close connection
				cNetworkClient.instance.DisconnectFromServer();
				
				// deactive windows
				DeactiveRankingOlympic();
				
				// go to start scene
				m_Type = uiType_e.start_scene;
				
				m_BackBtn.ResetUpDown();
				m_RankBtn.ResetUpDown();
			} else if( m_MissionBtn.ButtonUp ) {
				// go to mission
				
				// close connection
				cNetworkClient.instance.DisconnectFromServer();
				
				DeactiveRankingOlympic();
				ActiveMission();
				m_Type = uiType_e.mission;

				m_MissionBtn.ResetUpDown();
			} else if( m_MatchupOlympicBtn.ButtonDown && m_MatchupOlympicBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_RankUIOlympic.Type = (int)cRankUIOlympic.UIType.matchup;
				m_RankUIOlympic.ResetRankUI();
				
				m_MatchupOlympicBtn.ForceDown = true;
				m_ArcadeOlympicBtn.ForceDown = false;
				m_ChallengeOlympicBtn.ForceDown = false;
				
				m_MatchupOlympicBtn.ResetUpDown();
			} else if( m_ArcadeOlympicBtn.ButtonDown && m_ArcadeOlympicBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_RankUIOlympic.Type = (int)cRankUIOlympic.UIType.arcade;
				m_RankUIOlympic.ResetRankUI();
				
				m_ArcadeOlympicBtn.ForceDown = true;
				m_MatchupOlympicBtn.ForceDown = false;
				m_ChallengeOlympicBtn.ForceDown = false;
				
				m_ArcadeOlympicBtn.ResetUpDown();
			} else if( m_ChallengeOlympicBtn.ButtonDown && m_ChallengeOlympicBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_RankUIOlympic.Type = (int)cRankUIOlympic.UIType.challenge;
				m_RankUIOlympic.ResetRankUI();
				
				m_ArcadeOlympicBtn.ForceDown = false;
				m_MatchupOlympicBtn.ForceDown = false;
				m_ChallengeOlympicBtn.ForceDown = true;
				
				m_ChallengeOlympicBtn.ResetUpDown();
			} else {
				m_RankUIOlympic.process();
			}
		}
	}
	
	#endregion
	#region Mission
	
	public cMissionUI m_MissionUI = null;
	public cInputButton2 m_CommonBtn = null;
	public cInputButton2 m_SlappingBtn = null;
	public cInputButton2 m_SportsBtn = null;
	
	/// <summary>
	/// Mission view. With a window open, it only closes the info and error windows and drops
	/// pending clicks on back, mission and rank. Otherwise it handles back and the three category
	/// tabs, and then passes input to m_MissionUI.
	/// </summary>
	void UpdateMission() {
		if( cWindowManager.instance.WindowOn ) {			
			if( "REWARD_INFO" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			} else if( "CONNECT_FAILED" == cWindowManager.instance.Name ) {
				if( cWindowManager.instance.Result == 1 ){
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			
			m_BackBtn.ResetUpDown();
			m_MissionBtn.ResetUpDown();
			m_RankBtn.ResetUpDown();
		} else {    // not always windw on
			if( (m_BackBtn.ButtonDown && m_BackBtn.ButtonUp) || Input.GetKeyUp( KeyCode.Escape ) ){
				// click back button
				cSoundManager.instance.PlayBackButtonSound();
				
				// deactive windows
				DeactiveMission();
				
				// go to start scene
				m_Type = uiType_e.start_scene;
				
				m_BackBtn.ResetUpDown();
				m_MissionBtn.ResetUpDown();
			} else if( m_CommonBtn.ButtonDown && m_CommonBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				// Category indices 0, 1 and 2 follow the common, slapping and sports buttons, and
				// ActiveMission starts on 0.
				m_MissionUI.Type = 0;
				m_MissionUI.ResetMissionUI();
				
				m_CommonBtn.ForceDown = true;
				m_SlappingBtn.ForceDown = false;
				m_SportsBtn.ForceDown = false;
				
				m_CommonBtn.ResetUpDown();
			} else if( m_SlappingBtn.ButtonDown && m_SlappingBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_MissionUI.Type = 1;
				m_MissionUI.ResetMissionUI();

				m_CommonBtn.ForceDown = false;
				m_SlappingBtn.ForceDown = true;
				m_SportsBtn.ForceDown = false;

				m_SlappingBtn.ResetUpDown();
			} else if( m_SportsBtn.ButtonDown && m_SportsBtn.ButtonUp ) {
				cSoundManager.instance.PlayButtonSound();
				m_MissionUI.Type = 2;
				m_MissionUI.ResetMissionUI();

				m_CommonBtn.ForceDown = false;
				m_SlappingBtn.ForceDown = false;
				m_SportsBtn.ForceDown = true;

				m_SportsBtn.ResetUpDown();
			} else {
				m_MissionUI.process();
			}
		}
	}
	
	/// <summary>
	/// Opens missions. It refreshes the mission statistics, replaces the start scene pieces with
	/// the mission panel and overlay, selects category 0, and hides the hub button and icon.
	/// </summary>
	void ActiveMission() {
		cStatisticManager.instance.CheckMission();
		
		// deactive start scene component
		m_StartSceneUp.SetOut();
		m_StartSceneDown.SetOut();
		m_StartSceneLeftUp.SetOut();
		m_StartBtn.gameObject.active = false;
		m_Logo.gameObject.active = false;
		m_Copyright.gameObject.active = false;
		
		// activate mission UI
		m_BackBtnAnimation.SetIn();
		m_Black.gameObject.active = true;
		m_MissionAnimation.SetIn();
		
		cSoundManager.instance.PlayWindowInSound();
		
		m_MissionUI.Type = 0;
		
		m_StartSceneLeftDown.SetOut();
		m_CommonBtn.ForceDown = true;
		m_MissionUI.ResetMissionUI();
		
		m_HubBtn.gameObject.active = false;
		GalraRexBinding.ShowHubIcon(false);
	}

	/// <summary>
	/// Restores the start scene pieces, slides the mission and mission detail panels out, clears
	/// all three tab highlights, and shows the hub again.
	/// </summary>
	void DeactiveMission(){
		// deactive mission UI
		m_StartSceneUp.SetIn();
		m_StartSceneDown.SetIn();
		m_StartSceneLeftUp.SetIn();
		m_StartBtn.gameObject.active = true;
		m_Logo.gameObject.active = true;
		m_Copyright.gameObject.active = true;
		m_BackBtnAnimation.SetOut();
		m_Black.gameObject.active = false;
		m_MissionAnimation.SetOut();
		m_DetailMissionAnimation.SetOut();

		m_StartSceneLeftDown.SetIn();
		
		m_CommonBtn.ForceDown = false;
		m_SlappingBtn.ForceDown = false;
		m_SportsBtn.ForceDown = false;
		
		m_HubBtn.gameObject.active = true;
		GalraRexBinding.ShowHubIcon(true);
	}

	#endregion
	#region Credit
	public cCreditUI m_CreditUI = null;
	
	/// <summary>
	/// The credits screen only waits for the back button or escape, then returns to the start
	/// state.
	/// </summary>
	void UpdateCredit() {
		if( (m_BackBtn.ButtonDown && m_BackBtn.ButtonUp) || Input.GetKeyUp( KeyCode.Escape ) ){
			// click back button
			cSoundManager.instance.PlayBackButtonSound();
			DeactiveCredit();
			m_Type = uiType_e.start_scene;
			m_BackBtn.ResetUpDown();
		}
	}

	/// <summary>
	/// Hides the start scene pieces and the hub, and slides the back button and credit panel in
	/// over the black overlay.
	/// </summary>
	void ActiveCredit() {
		m_StartSceneUp.SetOut();
		m_StartSceneDown.SetOut();
		m_StartSceneLeftUp.SetOut();
		m_StartBtn.gameObject.active = false;
		m_Logo.gameObject.active = false;
		m_Copyright.gameObject.active = false;

		m_StartSceneLeftDown.SetOut();
		m_BackBtnAnimation.SetIn();
		m_Black.gameObject.active = true;
		m_CreditAnimation.SetIn();
		m_HubBtn.gameObject.active = false;
		GalraRexBinding.ShowHubIcon(false);
	}

	/// <summary>
	/// Reverses ActiveCredit, restoring the start scene pieces and showing the hub button and icon
	/// again.
	/// </summary>
	void DeactiveCredit() {
		m_StartSceneUp.SetIn();
		m_StartSceneDown.SetIn();
		m_StartSceneLeftUp.SetIn();
		m_StartBtn.gameObject.active = true;
		m_Logo.gameObject.active = true;
		m_Copyright.gameObject.active = true;
		m_StartSceneLeftDown.SetIn();
		m_BackBtnAnimation.SetOut();
		m_Black.gameObject.active = false;
		m_CreditAnimation.SetOut();
		m_HubBtn.gameObject.active = true;
		GalraRexBinding.ShowHubIcon(true);
	}
	#endregion
}
