/*
 * Builds the screen shown after a two-player match, then runs its rematch, share and exit buttons
 * and the dialogs they open. Start spawns both characters from prefabs plus equipped parts and
 * places them on the left or right anchor according to ActiveUserIndex. It then fills the two
 * result panels and picks backgrounds and win or lose animations from the side-based GameResult.
 * Update sends a result-ready message on the first frame that is not fading, holds a rematch
 * request until the peer is ready, and reacts to the window manager's named dialogs by their
 * Result value. Against a dummy opponent, DummyRematch, DummyCheckUserRematch and DummyQuit are
 * chained through Invoke with random delays to act out the remote player's answers.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMatchUpResult : MonoBehaviour {
	/// <summary>
	/// The four background panels; each side's L and R pair gets the same texture, chosen in Start
	/// from m_WinBg, m_LoseBg or m_DrawBg by GameResult.
	/// </summary>
	public GUITexture	m_LeftL;
	public GUITexture	m_LeftR;
	public GUITexture	m_RightL;
	public GUITexture	m_RightR;
	public Texture2D	m_WinBg;
	public Texture2D	m_LoseBg;
	public Texture2D	m_DrawBg;
	/// <summary>
	/// Anchors whose world position, rotation and local scale are copied onto the spawned
	/// characters; left and right mean screen sides, not local and remote player.
	/// </summary>
	public Transform	m_LeftPosition;
	public Transform	m_RightPosition;
	/// <summary>
	/// Overwritten in Start by cCharacterGenerator; which of the two holds the local player depends
	/// on ActiveUserIndex.
	/// </summary>
	public GameObject	m_LeftChar;
	public GameObject	m_RightChar;
	/// <summary>
	/// Indexed directly by a BabyWho value for both the local and the network player, so it needs
	/// an entry for every value either side can send.
	/// </summary>
	public GameObject[]	m_CharPrefab;
	
	/// <summary>
	/// Left and right result panels; Start decides which one shows the local player, mirroring the
	/// character placement.
	/// </summary>
	public cUserResultInfo m_ResultInfoLeft;
	public cUserResultInfo m_ResultInfoRight;
	
	public cInputButton m_FacebookBtn;
	public cInputButton m_RetryBtn;
	public cInputButton m_ExitBtn;
	
	/// <summary>
	/// Slid out once a rematch is no longer possible: after declining a request, after a rejection
	/// notice, or after the opponent leaves.
	/// </summary>
	public cGUIAnimation m_RetryAnimation;
	
	/// <summary>
	/// Read once in Start; it switches how GameResult is set, which panel layout is filled and
	/// which share texts are used.
	/// </summary>
	private bool m_OlympicMode;
	
	public cGUIAnimation m_LeftChatAnimation;
	public cGUIAnimation m_RightChatAnimation;
	
	public cChatMessageUI m_ChatMessageLeft;
	public cChatMessageUI m_ChatMessageRight;
	
	float m_TimeCnt = 0;
	/// <summary>
	/// Counts Update frames that are not fading, so the result-ready message goes out on the first
	/// such frame only.
	/// </summary>
	int m_FrameCnt = 0;
	
	/// <summary>
	/// Set by the retry button. The rematch request stays pending until the peer's
	/// m_NetworkResultReady is true, then it is sent once and this flag is cleared.
	/// </summary>
	bool m_RematchPressed = false;
	
	void Awake()
	{
		// With no peer left (NONE) there is no retry button, since no rematch can be asked.
		if( cNetworkClient.instance.PeerType == PeerType.NONE )
		{
			m_RetryBtn.gameObject.active = false;	
		}
		
		// Fixed panel offsets set before Start fills the panels; the left panel begins 250 pixels
		// to the left of the right one (-220 against 30).
		m_ResultInfoLeft.SetPosition( new Vector2(-220,65) );
		m_ResultInfoRight.SetPosition( new Vector2(30,65) );
	}
	
	void Start () {
		
		// A missing key or any stored value other than 1 means normal mode.
		m_OlympicMode = PlayerPrefs.GetInt("OlympicMode",0) == 1;
		
		// local player
		List<int> localEquipItem = cClientInfo.instance.Equip[ cClientInfo.instance.BabyWho ];
		GameObject [] localAttObj = new GameObject[localEquipItem.Count];
		cStringHolder [] localAttBoneHolder = new cStringHolder[localEquipItem.Count];
		for( int i = 0 ; i < localEquipItem.Count; i++ )
		{
			localAttObj[i] = cShopItem.instance.GetPartsObject( (cClientInfo.instance.BabyWho), localEquipItem[i]);
			localAttBoneHolder[i] = cShopItem.instance.GetPartsBoneHolder((cClientInfo.instance.BabyWho),localEquipItem[i]);
		}
		
		// network player
		List<int> networkEquipItem = cNetworkClient.instance.m_NetworkEquip;
		GameObject [] networkAttObj = new GameObject[networkEquipItem.Count];
		cStringHolder [] networkAttBoneHolder = new cStringHolder[networkEquipItem.Count];
		for( int i = 0 ; i < networkEquipItem.Count; i++ )
		{
			networkAttObj[i] = cShopItem.instance.GetPartsObject( (cNetworkClient.instance.m_NetworkBabyWho), networkEquipItem[i]);
			networkAttBoneHolder[i] = cShopItem.instance.GetPartsBoneHolder((cNetworkClient.instance.m_NetworkBabyWho),networkEquipItem[i]);
		}
		
		
		// ActiveUserIndex 0 puts the local player on the left and any other value puts it on the
		// right; the panel filling and share-text checks below use the same split.
		if( cGlobalManager.instance.ActiveUserIndex == 0 )
		{
			m_LeftChar = cCharacterGenerator.CreateCharacter( m_CharPrefab[cClientInfo.instance.BabyWho] , localAttObj , localAttBoneHolder );
			m_RightChar = cCharacterGenerator.CreateCharacter( m_CharPrefab[cNetworkClient.instance.m_NetworkBabyWho] , networkAttObj , networkAttBoneHolder );
			
			// The head scale is set after creation. The local player is checked through its own
			// equipment, while the opponent's big head arrives as a received flag.
			if( cClientInfo.instance.isEquippedItem( ItemType.big_head ) )
			{
				m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			if( cNetworkClient.instance.m_NetworkHasBigHead )
			{
				m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			// The chat panel slides in on the local player's side only while a peer is linked.
			if( cNetworkClient.instance.PeerType != PeerType.NONE )
			{
				m_LeftChatAnimation.SetIn();
			}
		}
		else
		{
			m_RightChar = cCharacterGenerator.CreateCharacter( m_CharPrefab[cClientInfo.instance.BabyWho] , localAttObj , localAttBoneHolder );		
			m_LeftChar = cCharacterGenerator.CreateCharacter( m_CharPrefab[cNetworkClient.instance.m_NetworkBabyWho] , networkAttObj , networkAttBoneHolder );
			
			if( cClientInfo.instance.isEquippedItem( ItemType.big_head ) )
			{
				m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			if( cNetworkClient.instance.m_NetworkHasBigHead )
			{
				m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			if( cNetworkClient.instance.PeerType != PeerType.NONE )
			{
				m_RightChatAnimation.SetIn();
			}
		}
		
		
		
		// Copying the anchor's transform after creation makes the on-screen pose independent of
		// the prefab's own transform.
		m_LeftChar.transform.position = m_LeftPosition.position;
		m_LeftChar.transform.rotation = m_LeftPosition.rotation;
		m_LeftChar.transform.localScale = m_LeftPosition.localScale;
		
		
		
		m_RightChar.transform.position = m_RightPosition.position;
		m_RightChar.transform.rotation = m_RightPosition.rotation;
		m_RightChar.transform.localScale = m_RightPosition.localScale;
		
		
		//----------------------------------------------------------------------
		if( m_OlympicMode )
		{
			
			// In this mode GameResult is rebuilt from the sports result. GameResult is side-based:
			// 0 means the left side won, 1 the right side, 2 a draw. A local loss with the local
			// player at index 1 (right side) therefore gives 0.
			switch( cGlobalManager.instance.getSportsMatchResult() )
			{
			case MatchResult.Draw:
				cGlobalManager.instance.GameResult = 2;
				break;
			case MatchResult.Lose:
				if( cGlobalManager.instance.ActiveUserIndex == 0 )
				{
					cGlobalManager.instance.GameResult = 1;
				}
				else
				{
					cGlobalManager.instance.GameResult = 0;
				}
				break;
			// Any result other than Draw or Lose counts as a local win. With ActiveUserIndex 0
			// that is the left side (0), otherwise the right side (1).
			default:
				if( cGlobalManager.instance.ActiveUserIndex == 0 )
				{
					cGlobalManager.instance.GameResult = 0;
				}
				else
				{
					cGlobalManager.instance.GameResult = 1;
				}
				break;
			}
		}
		
		//-----------------------------------------------------------------------
		if( m_OlympicMode )
		{
			// Credits the local player with the sports-match reward. The local panel below is
			// passed the same getSportsMatchGotCon value.
			cClientInfo.instance.GotCon( cGlobalManager.instance.getSportsMatchGotCon() );
			
			if( cGlobalManager.instance.ActiveUserIndex == 0 )
			{
				// The local panel reads three game rows from SportsResult[0] to SportsResult[2],
				// so SportsResult must hold at least three entries here.
				m_ResultInfoLeft.SetUserInfoOlympic( cClientInfo.instance.UserID , 
										   cClientInfo.instance.Country , 
										   cClientInfo.instance.Exp ,
										   cClientInfo.instance.SportsMatchupRanking,
										   cNetworkClient.instance.m_ExpDiff,
										   cNetworkClient.instance.m_RankDiff,
										   cGlobalManager.instance.getSportsMatchGotCon(),
										   cGlobalManager.instance.SportsResult[0].GameID, 
										   cGlobalManager.instance.SportsResult[0].Point,
										   cGlobalManager.instance.SportsResult[0].Result , 
										   cGlobalManager.instance.SportsResult[1].GameID , 
										   cGlobalManager.instance.SportsResult[1].Point,
										   cGlobalManager.instance.SportsResult[1].Result , 
										   cGlobalManager.instance.SportsResult[2].GameID , 
										   cGlobalManager.instance.SportsResult[2].Point ,
										   cGlobalManager.instance.SportsResult[2].Result );
				
				// The opponent's rows reuse the local GameIDs and take points from
				// m_NetworkGotPoint. Each result is derived from the local one with
				// getOppositeResult instead of being received.
				m_ResultInfoRight.SetUserInfoOlympic( cNetworkClient.instance.m_NetworkId , 
											cNetworkClient.instance.m_NetworkCountry , 
											cNetworkClient.instance.m_NetworkExp ,
											cNetworkClient.instance.m_NetworkRank,
											cNetworkClient.instance.m_NetworkExpDiff,
											cNetworkClient.instance.m_NetworkRankDiff,
											cNetworkClient.instance.m_NetworkGotCon,
											cGlobalManager.instance.SportsResult[0].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[0],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[0].Result) , 
											cGlobalManager.instance.SportsResult[1].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[1],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[1].Result) , 
											cGlobalManager.instance.SportsResult[2].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[2],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[2].Result) );
				
				
			}
			else
			{
				// Same data as the branch above, with the local player on the right panel and the
				// opponent on the left.
				m_ResultInfoRight.SetUserInfoOlympic( cClientInfo.instance.UserID , 
										   cClientInfo.instance.Country , 
										   cClientInfo.instance.Exp ,
										   cClientInfo.instance.SportsMatchupRanking,
										   cNetworkClient.instance.m_ExpDiff,
										   cNetworkClient.instance.m_RankDiff,
										   cGlobalManager.instance.getSportsMatchGotCon(),
										   cGlobalManager.instance.SportsResult[0].GameID, 
										   cGlobalManager.instance.SportsResult[0].Point,
										   cGlobalManager.instance.SportsResult[0].Result , 
										   cGlobalManager.instance.SportsResult[1].GameID , 
										   cGlobalManager.instance.SportsResult[1].Point,
										   cGlobalManager.instance.SportsResult[1].Result , 
										   cGlobalManager.instance.SportsResult[2].GameID , 
										   cGlobalManager.instance.SportsResult[2].Point ,
										   cGlobalManager.instance.SportsResult[2].Result );
				
				m_ResultInfoLeft.SetUserInfoOlympic( cNetworkClient.instance.m_NetworkId , 
											cNetworkClient.instance.m_NetworkCountry , 
											cNetworkClient.instance.m_NetworkExp ,
											cNetworkClient.instance.m_NetworkRank,
											cNetworkClient.instance.m_NetworkExpDiff,
											cNetworkClient.instance.m_NetworkRankDiff,
											cNetworkClient.instance.m_NetworkGotCon,
											cGlobalManager.instance.SportsResult[0].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[0],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[0].Result) , 
											cGlobalManager.instance.SportsResult[1].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[1],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[1].Result) , 
											cGlobalManager.instance.SportsResult[2].GameID , 
											cNetworkClient.instance.m_NetworkGotPoint[2],
											cGlobalManager.getOppositeResult(cGlobalManager.instance.SportsResult[2].Result) );
			
			}
			
		}
		else
		{
			if( cGlobalManager.instance.ActiveUserIndex == 0 )
			{
				
				
				// Normal mode shows the online ranking and a score breakdown (win bonus, attack,
				// avoid, time, health) instead of the three sports rows.
				m_ResultInfoLeft.SetUserInfo( cClientInfo.instance.UserID , 
										   cClientInfo.instance.Country , 
										   cClientInfo.instance.Exp ,
										   cClientInfo.instance.OnlineRanking,
										   cNetworkClient.instance.m_ExpDiff,
										   cNetworkClient.instance.m_RankDiff,
										   cGlobalManager.instance.GotCon,
										   cGlobalManager.instance.WinBonus , 
										   cGlobalManager.instance.AttackScore , 
										   cGlobalManager.instance.AvoidScore , 
										   cGlobalManager.instance.TimeScore , 
										   cGlobalManager.instance.HealthScore
										   );
				
				// Every opponent value, scores included, comes from fields cNetworkClient received
				// from the peer.
				m_ResultInfoRight.SetUserInfo( cNetworkClient.instance.m_NetworkId , 
											cNetworkClient.instance.m_NetworkCountry , 
											cNetworkClient.instance.m_NetworkExp ,
											cNetworkClient.instance.m_NetworkRank,
											cNetworkClient.instance.m_NetworkExpDiff,
											cNetworkClient.instance.m_NetworkRankDiff,
											cNetworkClient.instance.m_NetworkGotCon,
											cNetworkClient.instance.m_NetworkWinBonus , 
											cNetworkClient.instance.m_NetworkAttack , 
											cNetworkClient.instance.m_NetworkDodge , 
											cNetworkClient.instance.m_NetworkTime , 
											cNetworkClient.instance.m_NetworkHealth
										   );
			}
			else
			{
				m_ResultInfoRight.SetUserInfo( cClientInfo.instance.UserID , 
										   cClientInfo.instance.Country , 
										   cClientInfo.instance.Exp ,
										   cClientInfo.instance.OnlineRanking,
										   cNetworkClient.instance.m_ExpDiff,
										   cNetworkClient.instance.m_RankDiff,
										   cGlobalManager.instance.GotCon,
										   cGlobalManager.instance.WinBonus , 
										   cGlobalManager.instance.AttackScore , 
										   cGlobalManager.instance.AvoidScore , 
										   cGlobalManager.instance.TimeScore , 
										   cGlobalManager.instance.HealthScore
										   );
				
				m_ResultInfoLeft.SetUserInfo( cNetworkClient.instance.m_NetworkId , 
											cNetworkClient.instance.m_NetworkCountry , 
											cNetworkClient.instance.m_NetworkExp ,
											cNetworkClient.instance.m_NetworkRank,
											cNetworkClient.instance.m_NetworkExpDiff,
											cNetworkClient.instance.m_NetworkRankDiff,
											cNetworkClient.instance.m_NetworkGotCon,
											cNetworkClient.instance.m_NetworkWinBonus , 
											cNetworkClient.instance.m_NetworkAttack , 
											cNetworkClient.instance.m_NetworkDodge , 
											cNetworkClient.instance.m_NetworkTime , 
											cNetworkClient.instance.m_NetworkHealth
										   );
			}
		}
		//-----------------------------------------------------------------------
		
		if( cGlobalManager.instance.GameResult == 0 )
		{
			m_LeftL.texture = m_WinBg;
			m_LeftR.texture = m_WinBg;
			m_RightL.texture = m_LoseBg;
			m_RightR.texture = m_LoseBg;
			
			// The wrap mode is set before Play so the clip keeps looping for as long as the screen
			// is shown.
			m_LeftChar.animation[ "win" ].wrapMode = WrapMode.Loop;
			m_RightChar.animation[ "lose" ].wrapMode = WrapMode.Loop;
			
			m_LeftChar.animation.Play( "win" );
			m_RightChar.animation.Play( "lose" );
			
			
		}
		else if( cGlobalManager.instance.GameResult == 1 )
		{
			m_LeftL.texture = m_LoseBg;
			m_LeftR.texture = m_LoseBg;
			m_RightL.texture = m_WinBg;
			m_RightR.texture = m_WinBg;
			
			m_LeftChar.animation[ "lose" ].wrapMode = WrapMode.Loop;
			m_RightChar.animation[ "win" ].wrapMode = WrapMode.Loop;
			
			m_LeftChar.animation.Play( "lose" );
			m_RightChar.animation.Play( "win" );
		}
		else if( cGlobalManager.instance.GameResult == 2 )
		{
			m_LeftL.texture = m_DrawBg;
			m_LeftR.texture = m_DrawBg;
			m_RightL.texture = m_DrawBg;
			m_RightR.texture = m_DrawBg;
			
			// A draw plays the win clip on both characters, with the draw background on all four
			// panels.
			m_LeftChar.animation[ "win" ].wrapMode = WrapMode.Loop;
			m_RightChar.animation[ "win" ].wrapMode = WrapMode.Loop;
			
			m_LeftChar.animation.Play( "win" );
			m_RightChar.animation.Play( "win" );
		}
		
		
		if( cNetworkClient.instance.m_NetworkIsDummy )
		{
			// The dummy's reply fires once, 3 to 5 seconds after Start, and may chain further
			// Invoke calls.
			Invoke("DummyRematch",Random.Range(3.0f,5.0f));
		}
		
		
		if( cNetworkClient.instance.Connected == false )
		{
			// Without a server connection the share button is hidden.
			m_FacebookBtn.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Acts out a dummy opponent's rematch decision from m_NetworkDummyRematch. If it is set, the
	/// dummy accepts a pending local request (CHECKING open) or, with no window open, sends its own
	/// request and checks 5 to 8 seconds later. If it is not set, the dummy accepts or rejects a
	/// pending request at random, or leaves when no window is open. With any other window open it
	/// does nothing.
	/// </summary>
	void DummyRematch()
	{
		if( cNetworkClient.instance.m_NetworkDummyRematch == true )
		{
			if( cWindowManager.instance.WindowOn )
			{
				if( "CHECKING" == cWindowManager.instance.Name )
				{
					// Both ready flags are cleared and RequestRematch is set before the stage
					// scene reloads; the random-accept branch below takes the same steps.
					cGlobalManager.instance.RequestRematch = true;
					cNetworkClient.instance.ClientReady = false;
					cNetworkClient.instance.NetworkReady = false;
					cSceneManager.instance.LoadLevel("stageScene");
				}
			}
			else
			{
				cWindowManager.instance.CreateYesOrNoWindow("REC_REMATCH",
													new Rect(240,160,310,150),
													cTextManager.instance.GetString(gameString_e.REQ_REMATCH));
				
				Invoke("DummyCheckUserRematch",Random.Range(5.0f,8.0f));
			}
		}
		else
		{
			if( cWindowManager.instance.WindowOn )
			{
				if( "CHECKING" == cWindowManager.instance.Name )
				{
					// Random.Range(0,100) gives 0 to 99, so values 71 to 99 reject: 29 chances in
					// 100. The rest accept.
					int tmpRandom = Random.Range(0,100);
					if( tmpRandom > 70 )
					{
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateOKWindow("REJ_REMATCH", 
														   new Rect(240,160,310,150),
														   cTextManager.instance.GetString(gameString_e.NAME_REJECT_REQUEST));
						Invoke("DummyQuit",Random.Range(1.0f,2.0f));
					}
					else
					{
						cGlobalManager.instance.RequestRematch = true;
						cNetworkClient.instance.ClientReady = false;
						cNetworkClient.instance.NetworkReady = false;
						cSceneManager.instance.LoadLevel("stageScene");
					}
					
				}
			}
			else
			{
				DummyQuit();
			}
		}
	}
	
	
	/// <summary>
	/// Replaces any open window with the opponent-left OK dialog. Confirming it is handled in
	/// Update under DISCONNECT_P2P.
	/// </summary>
	void DummyQuit()
	{
		cWindowManager.instance.DestroyCurWindow();
		cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",
											new Rect( 240,160,310,140 ),
											cTextManager.instance.GetString(gameString_e.NAME_OPPONENT_LEAVED));
	}
	
	/// <summary>
	/// Timeout for the dummy's own request. If REC_REMATCH is still the open window, it is replaced
	/// by a cancellation notice and the dummy leaves 1 to 2 seconds later. Otherwise nothing
	/// happens.
	/// </summary>
	void DummyCheckUserRematch()
	{
		if( cWindowManager.instance.WindowOn && "REC_REMATCH" == cWindowManager.instance.Name )
		{
			cWindowManager.instance.DestroyCurWindow();
			cWindowManager.instance.CreateOKWindow("CANCEL_REMATCH",
												 new Rect(240,160,310,150),
												 cTextManager.instance.GetString(gameString_e.NAME_CANCEL_REQUEST));
			
			Invoke("DummyQuit",Random.Range(1.0f,2.0f));
		}
	}
	
	/// <summary>
	/// Does nothing while the scene fades. While a window is open, only that window's Result is
	/// handled. The three buttons are checked only when no window is open, and the else-if chain
	/// handles at most one button per frame.
	/// </summary>
	void Update () {
		
		if( cSceneManager.instance.Fading )
			return;
		
		m_TimeCnt += Time.deltaTime;
		m_FrameCnt++;
		
		// Only the first counted frame matches; later frames skip the send.
		if( m_FrameCnt == 1 ) {
			cNetworkClient.instance.send_ResultReady();
		}
		
		// A rematch pressed before the peer reports its result screen ready is sent on the first
		// frame after that report.
		if( m_RematchPressed && cNetworkClient.instance.m_NetworkResultReady == true ) {
			cNetworkClient.instance.send_ReqRematch();
			m_RematchPressed = false;
		}
		
		if( cWindowManager.instance.WindowOn )
		{
			if( "CHECKING" == cWindowManager.instance.Name  )
			{
				// Result 1 on the CHECKING cancel window closes it and withdraws the local rematch
				// request.
				if( cWindowManager.instance.Result == 1 )
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_CancelRematch();
				}
			}
			else if( "REC_REMATCH" == cWindowManager.instance.Name )
			{
				// On the opponent's request, Result 1 accepts and 2 declines. Declining also hides
				// the retry button and, against a dummy, schedules the dummy's departure 1 to 2
				// seconds later.
				if( cWindowManager.instance.Result == 1 )
				{
					cGlobalManager.instance.resetEachGame();
					cNetworkClient.instance.send_ResRematch();
				}
				else if( cWindowManager.instance.Result == 2 )
				{
					cWindowManager.instance.DestroyCurWindow();
					m_RetryAnimation.SetOut();
					cNetworkClient.instance.send_RejRematch();
					
					if( cNetworkClient.instance.m_NetworkIsDummy )
					{
						Invoke("DummyQuit",Random.Range(1.0f,2.0f));
					}
				}
			}
			else if( "DISCONNECT_P2P" == cWindowManager.instance.Name )
			{
				// Confirming that the opponent left slides out the retry and both chat panels and
				// resets the received network results before the window closes.
				if( cWindowManager.instance.Result == 1 )
				{
					m_RetryAnimation.SetOut();
					m_LeftChatAnimation.SetOut();
					m_RightChatAnimation.SetOut();
					
					cNetworkClient.instance.ResetNetworkResult();
					
					cWindowManager.instance.DestroyCurWindow();	
				}
			}
			else if( "CANCEL_REMATCH" == cWindowManager.instance.Name )
			{
				if( cWindowManager.instance.Result == 1 )
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if( "REJ_REMATCH" == cWindowManager.instance.Name )
			{
				if( cWindowManager.instance.Result == 1 )
				{
					cWindowManager.instance.DestroyCurWindow();
					m_RetryAnimation.SetOut();
				}
			}
			else if( "LOST_CONNECTION" == cWindowManager.instance.Name )
			{
				// Confirming a lost connection resets the network results and returns to the stage
				// scene.
				if( cWindowManager.instance.Result == 1 )
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.ResetNetworkResult();
					cSceneManager.instance.LoadLevel("stageScene");
				}
			}
			
		}
		else
		{
			// When logged in, this posts a win, lose or draw message built from localized
			// templates. Otherwise it starts the login, and posting needs a later press.
			if( m_FacebookBtn.ButtonUp ) {
				
				cSoundManager.instance.PlayButtonSound();
				
				if( GalraRexBinding.isLoginFacebook() )
				{
					string tmpTitle = cTextManager.instance.GetString(gameString_e.FB_WIN_TITLE);
					string tmpMsg = cTextManager.instance.GetString(gameString_e.FB_WIN_MSG);
					
					if( m_OlympicMode )
					{
						// The local player won if GameResult names its side. For example,
						// GameResult 1 with ActiveUserIndex 1 is a win, GameResult 1 with
						// ActiveUserIndex 0 is a loss, and GameResult 2 falls through to the draw
						// text.
						if( (cGlobalManager.instance.GameResult == 0 && cGlobalManager.instance.ActiveUserIndex == 0 ) ||
							(cGlobalManager.instance.GameResult == 1 && cGlobalManager.instance.ActiveUserIndex == 1 ) )
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_SPORT_WIN_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_SPORT_WIN_MSG);
						}
						else if( (cGlobalManager.instance.GameResult == 0 && cGlobalManager.instance.ActiveUserIndex == 1 ) ||
								 (cGlobalManager.instance.GameResult == 1 && cGlobalManager.instance.ActiveUserIndex == 0 ) )
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_SPORT_LOSE_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_SPORT_LOSE_MSG);
						}
						else
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_SPORT_DRAW_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_SPORT_DRAW_MSG);
						}
						
						// &myRank is replaced with the ranking that matches the mode:
						// SportsMatchupRanking here, OnlineRanking in normal mode.
						tmpMsg = tmpMsg.Replace( "&myRank" , cClientInfo.instance.SportsMatchupRanking.ToString() );
					}
					else
					{
						
						if( (cGlobalManager.instance.GameResult == 0 && cGlobalManager.instance.ActiveUserIndex == 0 ) ||
							(cGlobalManager.instance.GameResult == 1 && cGlobalManager.instance.ActiveUserIndex == 1 ) )
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_WIN_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_WIN_MSG);
						}
						else if( (cGlobalManager.instance.GameResult == 0 && cGlobalManager.instance.ActiveUserIndex == 1 ) ||
								 (cGlobalManager.instance.GameResult == 1 && cGlobalManager.instance.ActiveUserIndex == 0 ) )
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_LOSE_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_LOSE_MSG);
						}
						else
						{
							tmpTitle = cTextManager.instance.GetString(gameString_e.FB_DRAW_TITLE);
							tmpMsg = cTextManager.instance.GetString(gameString_e.FB_DRAW_MSG);
						}
						
						tmpMsg = tmpMsg.Replace( "&myRank" , cClientInfo.instance.OnlineRanking.ToString() );
					}
					
					
					
					// The shared placeholders are filled after the mode-specific ones. Each is a
					// plain substring replacement, so a template that lacks a token stays as it
					// is.
					tmpTitle = tmpTitle.Replace("&name" , GalraRexBinding.GetFacebookUserName() );
					tmpMsg = tmpMsg.Replace("&name" , GalraRexBinding.GetFacebookUserName() );
					tmpMsg = tmpMsg.Replace("&networkId" , cNetworkClient.instance.m_NetworkId );
					tmpMsg = tmpMsg.Replace("&networkRank" , cNetworkClient.instance.m_NetworkRank.ToString() );
					tmpMsg = tmpMsg.Replace("&myId" , cClientInfo.instance.UserID );
					
					GalraRexBinding.PostMessageFacebook(tmpTitle,tmpMsg);	
					cStatisticManager.instance.FacebookMatchPost();
				}
				else
				{
					GalraRexBinding.LoginFacebook();
					cStatisticManager.instance.FacebookLogin();
				}
				
				m_FacebookBtn.ResetUpDown();
				
			}
			else if( m_RetryBtn.ButtonUp ) {
				
				// The request is only flagged here; the pending-request check above sends it once
				// the peer is ready. The CHECKING window opened here is the one that DummyRematch
				// and the CHECKING handler look for.
				m_RematchPressed = true;
				
				cWindowManager.instance.DestroyCurWindow();
				cGlobalManager.instance.resetEachGame();
				cWindowManager.instance.CreateCancelWindow( "CHECKING", 
														  new Rect(240,160,310,150),
														  cTextManager.instance.GetString(gameString_e.REQ_REMATCH_WAIT));
				
				m_RetryBtn.ResetUpDown();
			}
			else if( m_ExitBtn.ButtonUp ) {
				
				// Network info and results are reset before either exit branch, so both leave to
				// the stage scene with cleared network state.
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				
				// Both branches end the game and return to the stage. Only while a peer is
				// linked is the peer-to-peer disconnect also sent.
				if( cNetworkClient.instance.PeerType == PeerType.NONE )
				{
					cWindowManager.instance.DestroyCurWindow();
					
					cNetworkClient.instance.send_ReqGameOver();
					cGlobalManager.instance.resetEachGame();
					cSceneManager.instance.LoadLevel("stageScene");
				}
				else
				{
					cWindowManager.instance.DestroyCurWindow();
					cNetworkClient.instance.send_DisconnectP2P();
					cNetworkClient.instance.send_ReqGameOver();
					cGlobalManager.instance.resetEachGame();
					cSceneManager.instance.LoadLevel("stageScene");
				}
				
				m_ExitBtn.ResetUpDown();
			}
		}
	}
}
