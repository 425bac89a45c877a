/*
 * Runs one two-fighter cheek match as a Unity component: it wires up both players, steps a state
 * machine from waiting and entrance through rounds (first side to two round wins) to results, and
 * drives a smoothed game camera. FixedUpdate does the work: it gates each step on fading, modal
 * windows and, during play, network frame sync, then runs the CPU and human controllers, the
 * current state handler, animations, players, UI and camera, in that order. Update only answers
 * modal windows and, in multiplayer, restores a zero time scale once frames resync. Round outcomes
 * accumulate into shared cGlobalManager scores, mirrored into cDummyManager when m_NetworkIsDummy
 * is set. The result states turn those totals into medals, experience or network reports and then
 * load another scene.
 */
using System;
using UnityEngine;

public class cCheekLoop : MonoBehaviour
{
	/// <summary>
	/// Per-round medal amounts added to GotCon in semiEndSetting: a loss, a draw (both sides share
	/// it), a win on time over, a knock-out win, and an extra amount for a perfect round.
	/// Multiplayer results later scale GotCon by MatchupMedalPercent, and a single-play arcade win
	/// replaces GotCon with a stage-based value.
	/// </summary>
	public const int			MEDAL_LOSE							= 5;
	public const int			MEDAL_DRAW							= 6;
	public const int			MEDAL_WIN_TIMEOVER					= 12;
	public const int			MEDAL_WIN_KO						= 22;
	public const int			MEDAL_PERFECT						= 5;

	// connection
	public cCheekPlayer			m_LeftPlayer						= null;
	public cCheekPlayer			m_RightPlayer						= null;
	/// <summary>
	/// Found in Start on each player object. Each side carries both a human and a CPU controller;
	/// FixedUpdate runs whichever ones are enabled, so the match mode is set purely by toggling
	/// these enabled flags.
	/// </summary>
	private cCheekPlayerController m_LeftController					= null;
	private cCheekPlayerController m_RightController				= null;
	private cCheekCpuController m_LeftCpuController					= null;
	private cCheekCpuController m_RightCpuController				= null;
	private cCheekPlayerAnimation m_LeftAnimation					= null;
	private cCheekPlayerAnimation m_RightAnimation					= null;
	private cCommonAnimationEvents m_LeftCommonEvents				= null;
	private cCommonAnimationEvents m_RightCommonEvents				= null;
	
	// location reference
	public Transform			m_EnterLocationLeft					= null;
	/// <summary>
	/// Players are snapped to these transforms at entrance, at each round start and at match end.
	/// m_xPosition is always set alongside the transform position, so both must be moved together.
	/// </summary>
	public Transform			m_EnterLocationRight				= null;
	public Transform			m_StartLocationLeft					= null;
	public Transform			m_StartLocationRight				= null;
	public Transform			m_EndLocationLeft					= null;
	public Transform			m_EndLocationRight					= null;

	// camera
	public Transform			m_GameCamera						= null;
	/// <summary>
	/// Camera targets. The live camera glides towards whichever one is copied into m_CamMovePos and
	/// m_CamMoveAngle, and setCameraImmediate snaps to one.
	/// </summary>
	public Transform			m_FirstCam							= null;
	public Transform			m_StartCam							= null;
	public Transform			m_OpeningCamLeft					= null;
	public Transform			m_OpeningCamRight					= null;
	public Transform			m_OpeningCamBoss					= null;
	public Transform			m_EndCam							= null;
	public Transform			m_Light								= null;
	/// <summary>
	/// m_CamMovePos and m_CamMoveAngle are the targets, and m_CamPos is the smoothed position
	/// before shake is added. m_CamMoveSpeed is the fraction of the remaining gap closed per fixed
	/// step; it starts at 1.0, which would jump straight to the target, and every state sets it to
	/// 0.06.
	/// </summary>
	private Vector3				m_CamMovePos						= Vector3.zero;
	private Vector3				m_CamMoveAngle						= Vector3.zero;
	private float				m_CamMoveSpeed						= 1.0f;
	private	Vector3				m_CamPos							= Vector3.zero;
	/// <summary>
	/// Euler angles applied to m_Light: one per entrance shot, and m_GameLight once the match
	/// starts.
	/// </summary>
	public Vector3				m_OpeningLeftLight					= Vector3.zero;
	public Vector3				m_OpeningRightLight					= Vector3.zero;
	public Vector3				m_GameLight							= Vector3.zero;

	// game state
	private cheekGameState_e	m_GameState							= cheekGameState_e.cgs_wait;

	// data members
	private int					m_FrameCnt							= 0;
	/// <summary>
	/// m_FrameCnt and m_TimeCnt are per-state counters that every transition resets. m_GameFrameCnt
	/// counts only game and semiEnd steps since the round started and is the frame number handed to
	/// processFrameSync.
	/// </summary>
	private int					m_GameFrameCnt						= 0;
	private float				m_TimeCnt							= 0.0f;
	/// <summary>
	/// Cleared once the player gives up on a waiting window, so FixedUpdate stops opening a new
	/// WAITING_RESPONSE window.
	/// </summary>
	private bool				m_CheckNetworkDelay					= true;
	/// <summary>
	/// Round wins per side. A draw round increments both, and the match ends in processSemiEnd when
	/// either reaches 2.
	/// </summary>
	private	int					m_LeftWinCount						= 0;
	private	int					m_RightWinCount						= 0;
	/// <summary>
	/// 0 means the local user drives the left fighter and anything else the right one, as Start
	/// binds the control UI and controller by this test.
	/// </summary>
	private long				m_ActiveUserIndex;
	private	bool				m_isMultiPlay						= false;
	
	// ui
	public cCheekUIManager		m_GameUIManager						= null;
	public GameObject			m_DoorPrefab						= null;
	private GameObject			m_Door								= null;
	private Material			m_DoorMat							= null;

	// waiting response
	private float				m_WaitingTimeCnt					= 0.0f;
	private int					m_PacketLossFrameCnt				= 0;
	
	// stage -> matchup 
	private bool				m_HurryUp							= false;

	// olympic mode
	private bool				m_OlympicMode						= false;

	// item
	public xr_uiSpecialItem		m_SPItem							= null;

	// procesing
	public	bool				m_isProcessing						= false;
	/// <summary>
	/// m_isProcessing is public and true only on steps that got past every gate and ran the game
	/// logic. m_PrevProcess records whether the previous gated step synced, so the first stalled
	/// step resends keys at once.
	/// </summary>
	private bool				m_PrevProcess						= false;
	
	// before intro done
	private bool				m_IntroDone							= false;

	// camera shake
	private	bool				m_ShakeSign							= false;
	/// <summary>
	/// Shake state consumed by processCameraShake: amplitude multiplier, step index into the wave
	/// table, and a fixed scale to world units.
	/// </summary>
	private float				m_ShakePower						= 1.0f;
	private int					m_CurShakeFrame						= 0;
	private	float				m_ShakeRatio						= 0.005f;

	// game camera
	public	float				m_CamY								= 0.33f;
	/// <summary>
	/// Game-camera layout: height, base distance, distance added per unit of fighter separation,
	/// and the side views' x offset, distance factors and yaw swing.
	/// </summary>
	public	float				m_CamZ								= 1.0f;
	public	float				m_CamZRatio							= 0.6f;
	public	float				m_SideCamOffsetX					= 0.5f;
	public	float				m_SideCamZRatio						= 1.0f;
	public	float				m_SideCamOffsetZ 					= 0.5f;
	public	float				m_SideCamAngle 						= 40.0f;
	public	int					m_GameCameraType					= 0;
	/// <summary>
	/// Steps spent on the current game-camera type, and the step count at which a new type is
	/// rolled. The switch fires only when the counter equals the limit exactly.
	/// </summary>
	private	int					m_CameraFrameCnt					= 0;
	private	int					m_CameraFrameLimit					= 0;
	
	// camera type ratio
	private	int					draw_center							= 80;
	private	int					draw_center_min						= 210;
	private	int					draw_center_max						= 270;
	private	int					draw_winner							= 10;
	private	int					draw_winner_min						= 120;
	private	int					draw_winner_max						= 120;
	private	int					draw_loser_min						= 120;
	private	int					draw_loser_max						= 120;

	/// <summary>
	/// Odds when the local user's fighter has more health: 75 centred, 20 on the local winner's
	/// side, the remaining 5 on the other side.
	/// </summary>
	private	int					win_center							= 75;
	private	int					win_center_min						= 210;
	private	int					win_center_max						= 270;
	private	int					win_winner							= 20;
	private	int					win_winner_min						= 120;
	private	int					win_winner_max						= 180;
	private	int					win_loser_min						= 120;
	private	int					win_loser_max						= 120;

	/// <summary>
	/// Odds when the local user's fighter has less health: 90 centred, 5 on the winning opponent's
	/// side, 5 on the local side.
	/// </summary>
	private	int					lose_center							= 90;
	private	int					lose_center_min						= 210;
	private	int					lose_center_max						= 270;
	private	int					lose_winner							= 05;
	private	int					lose_winner_min						= 120;
	private	int					lose_winner_max						= 120;
	private	int					lose_loser_min						= 120;
	private	int					lose_loser_max						= 120;

	public	cheekGameState_e	GameState
	{
		get {return m_GameState;}
	}
	
	public int					GameFrameCnt
	{
		get {return m_GameFrameCnt;}
	}
	
	public float				TimeCnt
	{
		get {return m_TimeCnt;}
	}

	void Awake()
	{
		// Linked in Awake so that the item UI can reach this loop before any Start runs.
		m_SPItem.m_CheekLoop = this;
	}
	
	/// <summary>
	/// One-time setup. Every component lookup and flag set here is relied on by FixedUpdate from
	/// its first step, so a missing component on either player object fails here.
	/// </summary>
	void Start()
	{
		// item
		bool _hasSpecialItem = cClientInfo.instance.HasItem(ItemType.skill_energy_up);
		// The item icon effect can light up only when ActiveUserIndex is not 2, the game is
		// multiplayer, and the network reports a positive skill-energy-up count.
		if(cGlobalManager.instance.ActiveUserIndex != 2)
		{
			bool _iconEffect = false;
			if(cGlobalManager.instance.MultiPlay)
			{
				_iconEffect = (cNetworkClient.instance.m_NetworkSkillEnergyUpCnt > 0);
			}
			m_SPItem.settingItem(0, _hasSpecialItem, _iconEffect);
		}
		else
		{
			m_SPItem.settingItem(0, _hasSpecialItem, false);
		}
		
		// Snaps rather than glides, so the first frame already shows m_FirstCam.
		setCameraImmediate(m_FirstCam.position, m_FirstCam.rotation.eulerAngles);
		
		m_LeftController  = m_LeftPlayer.GetComponent<cCheekPlayerController>();
		m_RightController = m_RightPlayer.GetComponent<cCheekPlayerController>();
		
		m_LeftCpuController  = m_LeftPlayer.GetComponent<cCheekCpuController>();
		m_RightCpuController = m_RightPlayer.GetComponent<cCheekCpuController>();
		
		m_LeftAnimation  = m_LeftPlayer.GetComponentInChildren<cCheekPlayerAnimation>();
		m_RightAnimation = m_RightPlayer.GetComponentInChildren<cCheekPlayerAnimation>();
		
		m_LeftCommonEvents  = m_LeftPlayer.GetComponentInChildren<cCommonAnimationEvents>();
		m_RightCommonEvents = m_RightPlayer.GetComponentInChildren<cCommonAnimationEvents>();
		
		// Input stays off on all four controllers until processReady enables it for the first
		// round.
		m_LeftController.CatchKey = false;
		m_RightController.CatchKey = false;
		
		m_LeftCpuController.CatchKey = false;
		m_RightCpuController.CatchKey = false;
		
		// Both fighters start at the entrance marks; processEnter holds them there on every step
		// until the match starts.
		m_LeftPlayer.transform.position = m_EnterLocationLeft.position;
		m_RightPlayer.transform.position = m_EnterLocationRight.position;
		
		m_LeftPlayer.m_xPosition = m_EnterLocationLeft.position.x;
		m_RightPlayer.m_xPosition = m_EnterLocationRight.position.x;
		
		m_GameState = cheekGameState_e.cgs_wait;

		m_ActiveUserIndex = cGlobalManager.instance.ActiveUserIndex;
		m_isMultiPlay = cGlobalManager.instance.MultiPlay;
		
		// PlayerPrefs key set elsewhere; only a stored 1 enables olympic mode. Outside it the
		// intro UI is destroyed at once, so processWait never waits on it.
		m_OlympicMode = (PlayerPrefs.GetInt("OlympicMode", 0) == 1);
		if(!m_OlympicMode)
		{
			m_GameUIManager.m_IntroUI.Destroy();
		}
		else
		{
			m_GameUIManager.m_PauseUI.gameObject.active = false;
			if(m_isMultiPlay)
			{
				// The intro UI's argument slots are filled left fighter first, so the local and
				// network IDs and countries swap places depending on which side the local user
				// plays.
				if(m_ActiveUserIndex == 0)
				{
					m_GameUIManager.m_IntroUI.Init(true, 
					                               xr_OlympicOrder.instance.sceneOrderCurr , 
					                               gameID_e.cheek, 
					                               cClientInfo.instance.UserID, 
					                               cNetworkClient.instance.m_NetworkId, 
					                               cClientInfo.instance.Country, 
					                               cNetworkClient.instance.m_NetworkCountry
					                               );
				}
				else
				{
					m_GameUIManager.m_IntroUI.Init(true, 
					                               xr_OlympicOrder.instance.sceneOrderCurr , 
					                               gameID_e.cheek, 
					                               cNetworkClient.instance.m_NetworkId, 
					                               cClientInfo.instance.UserID, 
					                               cNetworkClient.instance.m_NetworkCountry,
					                               cClientInfo.instance.Country
					                               );
				}
			}
			else
			{
				// For a single olympic match the opponent label comes from which arcade CPU
				// character is set, and it stays empty for any character not listed.
				string opponentID = string.Empty;
				switch(cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:	opponentID = "DOOGIE";	break;
				case babyWho_e.inHouseArcadeClimber:	opponentID = "MOMOKA";	break;
				case babyWho_e.inHouseArcadeFootFighter:	opponentID = "CAFLEO";	break;
				case babyWho_e.inHouseArcadeJumper:	opponentID = "ZAMBIE";	break;
				case babyWho_e.inHouseArcadeSkater:	opponentID = "PANPAN";	break;
				case babyWho_e.inHouseArcadeMonkey:	opponentID = "DONBURI";	break;
				}
				
				// A single match passes -1 for the opponent's country, as there is no network
				// peer.
				m_GameUIManager.m_IntroUI.Init(false, 
				                               cClientInfo.instance.SportsCurStage , 
				                               gameID_e.cheek, 
				                               cClientInfo.instance.UserID, 
				                               opponentID, 
				                               cClientInfo.instance.Country, 
				                               -1
				                               );
			}
		}
		
		// The control UI and the human controller are bound to the side chosen by
		// m_ActiveUserIndex.
		if(m_ActiveUserIndex == 0)
		{
			m_GameUIManager.m_ControlUI.setPlayer(m_LeftController);
			m_LeftController.enabled = true;
		}
		else
		{
			m_GameUIManager.m_ControlUI.setPlayer(m_RightController);
			m_RightController.enabled = true;
		}
		
		// if not multi match -> set cpu
		if(!m_isMultiPlay)
		{
			// Without multiplayer the right side is always CPU-driven; processReady later also
			// enables the CPU on the left when the local user plays the right side.
			m_RightController.enabled = false;
			m_RightCpuController.enabled = true;
		}
		// if dummy before battle -> set cpu instead of real player
		else if(cNetworkClient.instance.m_NetworkIsDummy)
		{
			// With m_NetworkIsDummy set, whichever side the local user is not playing is handed to
			// its CPU controller.
			if(m_ActiveUserIndex == 0)
			{
				m_RightController.enabled = false;
				m_RightCpuController.enabled = true;
			}
			else
			{
				m_LeftController.enabled = false;
				m_LeftCpuController.enabled = true;
			}
		}
		
		// The door exists only on stage 0; processEnter checks m_Door for null before animating
		// its texture.
		if(cGlobalManager.instance.StageID == 0)
		{
			m_Door = (GameObject)GameObject.Instantiate(m_DoorPrefab);
			m_DoorMat = m_Door.GetComponent<Renderer>().material;
		}
		
		if(cGlobalManager.instance.BossStage)
		{
			cSoundManager.instance.playBGM(cResourcesManager.getBossStageBGM(), true);
		}
		else
		{
			cSoundManager.instance.playBGM(cResourcesManager.getStageBGM(cGlobalManager.instance.StageID), true);
		}
		
		// Match score totals start from zero; semiEndSetting adds to them after each round and the
		// result states read them.
		cGlobalManager.instance.AttackScore		= 0;
		cGlobalManager.instance.AvoidScore		= 0;
		cGlobalManager.instance.HealthScore		= 0;
		cGlobalManager.instance.TimeScore		= 0;
		cGlobalManager.instance.WinBonus		= 0;
		cGlobalManager.instance.GotCon			= 0;
		
		// Network client pacing for in-game traffic is set before any state sends packets.
		cNetworkClient.instance.PING_BYTE_NUM		= 1;
		cNetworkClient.instance.m_PingDelay 		= cNetworkClient.PING_DELAY_AFTER_CONNECT_INGAME;
		
		// Debug switches that can hide the whole UI or both fighters' meshes.
		if(!cGlobalManager.instance.GAMEUI_ENABLE)
		{
			m_GameUIManager.ShowUI = false;
			m_GameCamera.GetComponent<GUILayer>().enabled = false;
		}
		
		if(!cGlobalManager.instance.CHAR_ENABLE)
		{
			SkinnedMeshRenderer _smr = m_LeftAnimation.GetComponent<SkinnedMeshRenderer>();
			_smr.enabled = false;
			
			_smr = m_RightAnimation.GetComponent<SkinnedMeshRenderer>();
			_smr.enabled = false;
		}
		
		if(m_isMultiPlay)
		{
			// An empty opponent network id means the peer was never reached, and the window that
			// opens leaves the match at once. A P2P link already down (NONE) opens the normal
			// disconnect window.
			if(string.Empty == cNetworkClient.instance.m_NetworkId)
			{
				cWindowManager.instance.CreateOKWindow(
					"DISCONNECT_P2P_OUT", 
					new Rect(240.0f, 160.0f, 100.0f, 100.0f),
					cTextManager.instance.GetString(gameString_e.outofrange_desc)
				);
			}
			else if(cNetworkClient.instance.PeerType == PeerType.NONE)
			{
				cWindowManager.instance.CreateOKWindow(
					"DISCONNECT_P2P", 
					new Rect(240.0f, 160.0f, 100.0f, 100.0f),
					cTextManager.instance.GetString(gameString_e.outofrange_desc)
				);
			}
		}
	}
	
	/// <summary>
	/// Runs on every rendered frame, separate from the fixed-step game logic, to act on modal
	/// window answers and restore a paused time scale.
	/// </summary>
	void Update()
	{
		// Nothing is handled while a scene fade is running.
		if(cSceneManager.instance.Fading)
		{
			return;
		}
		
		// P2P Disconnect Window
		if("DISCONNECT_P2P" == cWindowManager.instance.Name)
		{
			// A Result of 1 is the confirmation button. With a server connection the match is
			// settled as a walkover through SendResultDisconnected; otherwise the peer link is
			// closed and the stage scene loads.
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				
				if(cNetworkClient.instance.Connected)
				{
					SendResultDisconnected();
				}
				else
				{
					cNetworkClient.instance.DisconnectP2P();
					cSceneManager.instance.LoadLevel("stageScene");
				}
			}
		}
		// P2P Disconnect Window out of range
		else if("DISCONNECT_P2P_OUT" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				
				cNetworkClient.instance.DisconnectP2P();
				cSceneManager.instance.LoadLevel("stageScene");
			}
		}
		// Lost connect Window
		else if("LOST_CONNECTION" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
				cSceneManager.instance.LoadLevel("stageScene");
			}
		}
		else if("WAITING_RESPONSE" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				
				if(cNetworkClient.instance.Connected)
				{
					SendResultDisconnected();
				}
				else
				{
					cSceneManager.instance.LoadLevel("stageScene");
				}
				
				// After giving up, the wait check is disabled so FixedUpdate does not reopen the
				// waiting window, and the network client is told to disconnect.
				m_CheckNetworkDelay = false;
				cNetworkClient.instance.send_ForceDisconnect();
			}
		}
		else if("WAITING_SUSPEND" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				
				if(cNetworkClient.instance.Connected)
				{
					SendResultDisconnected();
				}
				else
				{
					cSceneManager.instance.LoadLevel("stageScene");
				}
				
				m_CheckNetworkDelay = false;
				cNetworkClient.instance.send_ForceDisconnect();
			}
		}
		else if("LEVEL_UP" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
			}
		}
		
		// Everything below concerns network time sync and only runs in multiplayer.
		if(!cGlobalManager.instance.MultiPlay)
		{
			return;
		}

		// When time is stopped inside the stage_info to pre-result range (this relies on the
		// enum's declared order), time resumes only once processFrameSync accepts m_FrameCnt; in
		// any other state it resumes at once.
		if(Time.timeScale == 0.0f)
		{
			if(m_GameState >= cheekGameState_e.cgs_stage_info 
			   && m_GameState < cheekGameState_e.cgs_result)
			{
				if(cCheekNetworkManager.instance.processFrameSync(m_FrameCnt))
				{
					Time.timeScale = 1.0f;
				}
			}
			else
			{
				Time.timeScale = 1.0f;
			}
		}
	}
	
	/// <summary>
	/// The fixed-step heartbeat. Each early return leaves m_isProcessing false and the animations
	/// paused, so a blocked step freezes the fighters instead of advancing them.
	/// </summary>
	void FixedUpdate()
	{
		m_isProcessing = false;
		
		if(cSceneManager.instance.Fading)
		{
			return;
		}
		
		// Animations are paused first and resumed only after the controllers have run, so a step
		// that stops early leaves them paused.
		m_LeftAnimation.pauseAnimation();
		m_RightAnimation.pauseAnimation();

		// Open windows can block the step. In single play only the pause menu blocks; in
		// multiplayer a suspend from the peer replaces the menu or waiting window with
		// WAITING_SUSPEND, which closes again when the suspend ends.
		if(cWindowManager.instance.WindowOn)
		{
			if(!cGlobalManager.instance.MultiPlay)
			{
				if("MENU" == cWindowManager.instance.Name)
				{
					return;
				}
			}
			else if("MENU" == cWindowManager.instance.Name || "WAITING_RESPONSE" == cWindowManager.instance.Name)
			{
				if(cCheekNetworkManager.instance.NetworkSuspend)
				{
					m_GameUIManager.m_PauseUI.m_OptionAnimation.SetOut();
					AudioListener.volume = 1.0f;
					cWindowManager.instance.DestroyCurWindow();
					cWindowManager.instance.CreateGameSuspendWaitingWindow(
						"WAITING_SUSPEND"
					);
					return;
				}
			}
			else if("WAITING_SUSPEND" == cWindowManager.instance.Name)
			{
				if(!cCheekNetworkManager.instance.NetworkSuspend)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if("WAIT_CONNECTION" == cWindowManager.instance.Name || "LOST_CONNECTION" == cWindowManager.instance.Name)
			{
				if(cNetworkClient.instance.m_NetworkIsDummy)
				{
					return;
				}
			}
			else if("WAITING_RESPONSE_DUMMY" == cWindowManager.instance.Name)
			{
				// The dummy waiting window closes once the connection check ends or its timer
				// drops under 2 seconds, and the step is skipped either way.
				if(!cNetworkClient.instance.WaitingCheck || cNetworkClient.instance.CheckConnectionTimeCnt < 2.0f)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
				return;
			}
		}
		else if(cGlobalManager.instance.MultiPlay)
		{
			// With no window open in multiplayer, a peer suspend opens the suspend window and
			// skips this step, and a long connection check while m_NetworkIsDummy is set opens the
			// dummy waiting window.
			if(cCheekNetworkManager.instance.NetworkSuspend)
			{
				cWindowManager.instance.CreateGameSuspendWaitingWindow(
					"WAITING_SUSPEND"
				);
				return;
			}
			else if(cNetworkClient.instance.m_NetworkIsDummy 
			        && cNetworkClient.instance.WaitingCheck 
			        && cNetworkClient.instance.CheckConnectionTimeCnt > 2.0f
			        )
			{
				cWindowManager.instance.CreateGameWaitingWindow(
					"WAITING_RESPONSE_DUMMY"
				);
			}
		}
		
		// Counts every step that gets this far, stalled or not, so the modulo-60 resend below is
		// paced by steps rather than seconds.
		m_PacketLossFrameCnt++;
		
		// During play the step runs only when processFrameSync accepts m_GameFrameCnt. This gate
		// is not limited to multiplayer, so its answer decides whether a game step proceeds in
		// every mode.
		if(m_GameState == cheekGameState_e.cgs_game 
		   || m_GameState == cheekGameState_e.cgs_semiEnd
		   )
		{
			// if not receive packet, don't proccess
			if(cCheekNetworkManager.instance.processFrameSync(m_GameFrameCnt))
			{
				m_WaitingTimeCnt = 0.0f;
				
				if(cWindowManager.instance.WindowOn && "WAITING_RESPONSE" == cWindowManager.instance.Name)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
				
				m_PrevProcess = true;
			}
			else
			{
				// send key for packet loss
				if(m_PrevProcess)
				{
					// The first stalled step after a synced one resends the local key state
					// straight away.
					m_GameUIManager.m_ControlUI.SendKeyState();
				}
				
				if(!cWindowManager.instance.WindowOn)
				{
					// Time.deltaTime inside FixedUpdate is the fixed step length, so this sums
					// stalled game time. The waiting window opens once it passes WINDOW_WAIT_TIME,
					// unless the player has already given up.
					m_WaitingTimeCnt += Time.deltaTime;
					
					if(m_WaitingTimeCnt > cGlobalManager.instance.WINDOW_WAIT_TIME 
					   && m_CheckNetworkDelay
					   )
					{
						cWindowManager.instance.CreateGameWaitingWindow(
							"WAITING_RESPONSE"
						);
					}
				}
					
				// While stalled, the key state is resent once every 60 counted steps, for example
				// on counts 60, 120 and 180.
				if(m_PacketLossFrameCnt % 60 == 0)
				{
					m_GameUIManager.m_ControlUI.SendKeyState();
				}
				
				m_PrevProcess = false;
				
				return;
			}
		}
		
		// From here on the step is a real game step, and external code can read m_isProcessing to
		// know it.
		m_isProcessing = true;
		
		// CPU controllers run before human controllers, and both run before the state handler, so
		// input produced in this step is seen by the same step's state logic.
		if(m_LeftCpuController.enabled)
		{
			m_LeftCpuController.process();
		}
		
		if(m_RightCpuController.enabled)
		{
			m_RightCpuController.process();
		}
		
		if(m_LeftController.enabled)
		{
			m_LeftController.process();
		}
		
		if(m_RightController.enabled)
		{
			m_RightController.process();
		}
		
		m_LeftAnimation.resumeAnimation();
		m_RightAnimation.resumeAnimation();
		
		// Each state handler may change m_GameState; the new state's handler runs on the next
		// step. The four in-match states also reframe the game camera.
		switch(m_GameState)
		{
		case cheekGameState_e.cgs_enter:			processEnter();			break;
		case cheekGameState_e.cgs_wait:				processWait();			break;
		
		case cheekGameState_e.cgs_stage_info:		processStageInfo();
													processGameCamera();	break;
		case cheekGameState_e.cgs_ready:			processReady(); 
													processGameCamera();	break;
		case cheekGameState_e.cgs_game:				processGame(); 
													processGameCamera();	break;
		case cheekGameState_e.cgs_semiEnd:			processSemiEnd(); 	
													processGameCamera();	break;
		
		case cheekGameState_e.cgs_end:				processEnd();			break;
		case cheekGameState_e.cgs_result:			processResult();		break;
		}
		
		// Animation, players and UI advance after the state handler, and the camera moves last so
		// that it follows this step's final fighter positions.
		m_LeftAnimation.process();
		m_RightAnimation.process();
		
		m_LeftPlayer.process();
		m_RightPlayer.process();
		
		m_GameUIManager.process();
		
		processCamera();
	}
	
	/// <summary>
	/// Waits for the intro and, in multiplayer, for both peers. In multiplayer the camera target is
	/// set on the first step and the ready message is sent on step 60.
	/// </summary>
	private void processWait()
	{
		++m_FrameCnt;
		
		if(m_isMultiPlay)
		{
			if(m_FrameCnt == 1)
			{
				m_CamMovePos = m_StartCam.position;
				m_CamMoveAngle = m_StartCam.eulerAngles;
				m_CamMoveSpeed = 0.06f;
			}

			if(m_FrameCnt == 60)
			{
				cCheekNetworkManager.instance.send_Ready();
			}
		}
		
		if(!m_isMultiPlay)
		{
			// In single play, olympic mode waits for the intro UI to finish, while story play
			// moves to the entrance on the first call.
			if(m_OlympicMode)
			{
				// olympic -> last round -> go to processEnter
				if(m_GameUIManager.m_IntroUI.ProcessEnd)
				{
					m_GameUIManager.m_IntroUI.Destroy();
					m_GameUIManager.m_SkipBtn.gameObject.active = true;
					m_GameUIManager.m_PauseUI.gameObject.active = true;
					m_GameState = cheekGameState_e.cgs_enter;
					
					cSoundManager.instance.playPeopleWinSound();
				}
			}
			else
			{
				// story -> go to processEnter
				m_GameUIManager.m_SkipBtn.gameObject.active = true;
				m_GameState = cheekGameState_e.cgs_enter;

				cSoundManager.instance.playPeopleWinSound();
			}
		}
		else
		{
			// both ready or dummy -> go to processEnter
			if(cGlobalManager.instance.AllReady 
			   || cNetworkClient.instance.m_NetworkIsDummy)
			{
				// before intro done
				if(m_IntroDone)
				{
					// The multiplayer path needs both the ready flag (or m_NetworkIsDummy) and
					// m_IntroDone; counters are reset because processEnter times itself from zero.
					m_FrameCnt = 0;
					m_TimeCnt = 0.0f;
					
					m_GameState = cheekGameState_e.cgs_enter;

					cSoundManager.instance.playPeopleWinSound();
					
					return;
				}
			}
			
			// In olympic multiplayer, finishing the intro only sets m_IntroDone; the next call
			// then moves on once the ready condition holds.
			if(m_OlympicMode)
			{
				// olympic -> last round -> go to processEnter
				if(m_GameUIManager.m_IntroUI.ProcessEnd)
				{
					m_GameUIManager.m_IntroUI.Destroy();
					m_GameUIManager.m_PauseUI.gameObject.active = true;
					m_IntroDone = true;
				}
			}
			else
			{
				// Outside olympic mode, multiplayer moves to the entrance on this call regardless
				// of the ready flags and marks the intro done.
				m_FrameCnt = 0;
				m_TimeCnt = 0.0f;
				
				m_GameState = cheekGameState_e.cgs_enter;

				cSoundManager.instance.playPeopleWinSound();
				m_IntroDone = true;
			}
		}
	}
	
	/// <summary>
	/// Timed entrance sequence. The players are pinned at their entrance marks on every step, and
	/// the light and camera target change as m_TimeCnt crosses 1.0, 2.6 and 4.3 seconds, at which
	/// point the match starts.
	/// </summary>
	private void processEnter()
	{
		m_LeftPlayer.transform.position = m_EnterLocationLeft.position;
		m_RightPlayer.transform.position = m_EnterLocationRight.position;
		
		m_LeftPlayer.m_xPosition = m_EnterLocationLeft.position.x;
		m_RightPlayer.m_xPosition = m_EnterLocationRight.position.x;
		
		// Time stops advancing while the boss talk UI is showing and not skipped, so the entrance
		// waits for the talk to end.
		if(!m_GameUIManager.m_BossTalkUI.Show || m_GameUIManager.m_BossTalkUI.Skip)
		{
			m_FrameCnt++;
			m_TimeCnt += Time.deltaTime;
		}
		
		// The skip button starts the match at once. startMatchSetting resets m_TimeCnt, so the
		// checks below then fall into the earliest branch, which aims at the start camera as
		// startMatchSetting also does.
		if(m_GameUIManager.m_SkipBtn.ButtonUp)
		{
			m_Light.eulerAngles = m_GameLight;
			
			startMatchSetting();
			m_GameUIManager.m_SkipBtn.gameObject.active = false;
			m_GameUIManager.m_SkipBtn.ResetUpDown();
		}
		
		// On a boss stage the talk UI appears after 4 seconds, before the 4.3 second start, and
		// from then on freezes the timer above until skipped.
		if(cGlobalManager.instance.BossStage && !m_GameUIManager.m_BossTalkUI.Skip && m_TimeCnt > 4.0f)
		{
			m_GameUIManager.m_BossTalkUI.Show = true;
		}
		
		// Checked from latest to earliest so that only one shot applies per step: for example at
		// 3.0 seconds the right fighter's entrance shot is chosen.
		if(m_TimeCnt > 4.3f)
		{
			m_Light.eulerAngles = m_GameLight;
			
			m_GameUIManager.m_SkipBtn.gameObject.active = false;
			
			startMatchSetting();
		}
		else if(m_TimeCnt > 2.6f)
		{
			m_Light.eulerAngles = m_OpeningRightLight;
			
			m_RightPlayer.PlayerState = CheekPlayerState_e.ps_enter;
			
			if(cGlobalManager.instance.BossStage)
			{
				m_CamMovePos = m_OpeningCamBoss.position;
				m_CamMoveAngle = m_OpeningCamBoss.eulerAngles;
				m_CamMoveSpeed = 0.06f;
			}
			else
			{
				m_CamMovePos = m_OpeningCamRight.position;
				m_CamMoveAngle = m_OpeningCamRight.eulerAngles;
				m_CamMoveSpeed = 0.06f;
			}
		}
		else if(m_TimeCnt > 1.0f)
		{
			m_Light.eulerAngles = m_OpeningLeftLight;
			
			m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_enter;
			
			m_CamMovePos = m_OpeningCamLeft.position;
			m_CamMoveAngle = m_OpeningCamLeft.eulerAngles;
			m_CamMoveSpeed = 0.06f;
		}
		else
		{
			m_CamMovePos = m_StartCam.position;
			m_CamMoveAngle = m_StartCam.eulerAngles;
			m_CamMoveSpeed = 0.06f;
		}

		// After 1 second the door texture scrolls by -0.005 per step until clamped at -0.28, which
		// takes 56 steps; on step 180 the offset returns to zero.
		if(null != m_Door)
		{
			if(m_TimeCnt > 1.0f)
			{
				Vector2 _offset = m_DoorMat.mainTextureOffset;
				
				_offset += new Vector2(-0.005f, 0.0f);
				if(_offset.x < -0.28f)
				{
					_offset = new Vector2(-0.28f, 0.0f);
				}
				
				m_DoorMat.mainTextureOffset = _offset;
			}
			
			if(m_FrameCnt == 180)
			{
				m_DoorMat.mainTextureOffset = Vector2.zero;
			}
		}
	}
	
	/// <summary>
	/// Eases the camera towards its targets. Normalising and multiplying by the magnitude cancels
	/// out, so each step moves m_CamMoveSpeed of the remaining gap: with 0.06 and a 1.0 gap the
	/// camera moves 0.06, leaving 0.94. Gaps under 0.0001 snap exactly.
	/// </summary>
	private void processCamera()
	{
		Vector3 _v = m_CamMovePos - m_CamPos;
		float _m = _v.magnitude;
		
		if(_m > 0.0001f)
		{
			_v.Normalize();
			m_CamPos += _v * m_CamMoveSpeed * _m;
		}
		else
		{
			m_CamPos = m_CamMovePos;
		}
		
		// Angles are eased the same way, component by component on the raw Euler values read back
		// from the transform.
		_v = m_CamMoveAngle - m_GameCamera.eulerAngles;
		_m = _v.magnitude;
		
		if(_m > 0.0001f)
		{
			_v.Normalize();
			m_GameCamera.eulerAngles += _v * m_CamMoveSpeed * _m;
		}
		else
		{
			m_GameCamera.eulerAngles = m_CamMoveAngle;
		}
		
		// The position is applied from the unshaken m_CamPos before shake is added, so shake
		// offsets never build up across steps.
		m_GameCamera.position = m_CamPos;
		
		processCameraShake();
	}
	
	/// <summary>
	/// Plays a vertical shake from a 32-entry wave table. The index is incremented before use, so
	/// entries 1 to 31 play and then entry 0 on step 32, after which the shake ends. The offset is
	/// entry × power × 0.005, so an entry of 1.0 at power 2 lifts the camera by 0.01.
	/// </summary>
	private void processCameraShake()
	{
		if(m_ShakeSign)
		{
			float[] _buf = {	
				0.000f, 0.500f, 0.866f, 1.000f, 0.866f, 0.500f, 0.000f, -0.500f, -0.866f, -1.000f, -0.866f, -0.500f,
				0.000f, 0.350f, 0.600f, 1.000f, 0.600f, 0.350f, 0.000f, -0.350f, -0.600f, -1.000f, -0.600f, -0.350f,
				0.000f, 0.240f, 0.420f, 0.240f, 0.000f, -0.240f, -0.420f, -0.240f
			};
			
			int _size = _buf.Length;
			m_CurShakeFrame++;
			
			float _offset = _buf[m_CurShakeFrame % _size];
			_offset *= m_ShakePower;
			_offset *= m_ShakeRatio;
			
			m_GameCamera.position = m_CamPos + Vector3.up * _offset;
			
			if(m_CurShakeFrame >= _size)
			{
				m_ShakeSign = false;
			}
		}
	}
	
	/// <summary>
	/// Starts or restarts a shake from the first step at the given strength.
	/// </summary>
	public void ShakeCamera(float pow)
	{
		m_ShakePower = pow;
		m_ShakeSign = true;
		m_CurShakeFrame = 0;
	}
	
	/// <summary>
	/// Picks and frames the in-match camera. During play it counts steps and, when the count equals
	/// m_CameraFrameLimit, rolls a new type and a new limit from the odds table matching the health
	/// standing; type 0 frames both fighters and types 1 and 2 swing to one side.
	/// </summary>
	private void processGameCamera()
	{
		if(m_GameState == cheekGameState_e.cgs_game)
		{
			m_CameraFrameCnt++;
			
			if(m_CameraFrameCnt == m_CameraFrameLimit)
			{
				m_CameraFrameCnt = 0;
				
				int roll = UnityEngine.Random.Range(0, 100);
				
				// draw
				if(m_LeftPlayer.getHealthRate() == m_RightPlayer.getHealthRate())
				{
					// Equal health uses the draw odds. For example a roll of 85 is not below 80
					// but is below 90, so type 1 is chosen with a 120-step limit.
					if(roll < draw_center)
					{
						m_GameCameraType = 0;
						m_CameraFrameLimit = UnityEngine.Random.Range(draw_center_min, draw_center_max);
					}
					else if(roll < draw_center + draw_winner)
					{
						m_GameCameraType = 1;
						m_CameraFrameLimit = UnityEngine.Random.Range(draw_winner_min, draw_winner_max);
					}
					else
					{
						m_GameCameraType = 2;
						m_CameraFrameLimit = UnityEngine.Random.Range(draw_loser_min, draw_loser_max);
					}
				}
				// win
				else if((m_LeftPlayer.getHealthRate() > m_RightPlayer.getHealthRate() && m_ActiveUserIndex == 0)
				        || (m_RightPlayer.getHealthRate() > m_LeftPlayer.getHealthRate() && m_ActiveUserIndex == 1)
				        )
				{
					if(roll < win_center)
					{
						m_GameCameraType = 0;
						m_CameraFrameLimit = UnityEngine.Random.Range(win_center_min, win_center_max);
					}
					else if(roll < win_center + win_winner)
					{
						if(m_ActiveUserIndex == 0)
						{
							m_GameCameraType = 1;
						}
						else
						{
							m_GameCameraType = 2;
						}
						m_CameraFrameLimit = UnityEngine.Random.Range(win_winner_min, win_winner_max);
					}
					else
					{
						if(m_ActiveUserIndex == 0)
						{
							m_GameCameraType = 2;
						}
						else
						{
							m_GameCameraType = 1;
						}
						m_CameraFrameLimit = UnityEngine.Random.Range(win_loser_min, win_loser_max);
					}
				}
				// lose
				else
				{
					if(roll < lose_center)
					{
						m_GameCameraType = 0;
						m_CameraFrameLimit = UnityEngine.Random.Range(lose_center_min, lose_center_max);
					}
					// winner is player
					else if(roll < lose_center + lose_winner)
					{
						if(m_ActiveUserIndex == 0)
						{
							m_GameCameraType = 2;
						}
						else
						{
							m_GameCameraType = 1;
						}
						m_CameraFrameLimit = UnityEngine.Random.Range(lose_winner_min, lose_winner_max);
					}
					// winner is enemy
					else
					{
						if(m_ActiveUserIndex == 0)
						{
							m_GameCameraType = 1;
						}
						else
						{
							m_GameCameraType = 2;
						}
						m_CameraFrameLimit = UnityEngine.Random.Range(lose_loser_min, lose_loser_max);
					}
				}
				
				// The final type comes from this step, reusing the same roll: below 77 the centred
				// view, otherwise the side view of the fighter with more health, the left one on
				// ties. The limit picked above still sets how long it lasts.
				if(roll < 77)
				{
					m_GameCameraType = 0;
				}
				else if(m_LeftPlayer.getHealthRate() >= m_RightPlayer.getHealthRate())
				{
					m_GameCameraType = 1;
				}
				else
				{
					m_GameCameraType = 2;
				}
			}
		}
		
		// Framing follows the fighters' midpoint and separation, so the camera pulls back as they
		// move apart.
		float _xMiddle = ((m_LeftPlayer.transform.position.x + m_RightPlayer.transform.position.x) * 0.5f);
		float _mag = Mathf.Abs(m_LeftPlayer.transform.position.x - m_RightPlayer.transform.position.x);
		
		// zoom out
		if(m_GameCameraType == 0)
		{
			m_CamMovePos.x = _xMiddle;
			m_CamMovePos.y = m_CamY;
			// For example with m_CamZ 1.0, ratio 0.6 and fighters 2 units apart, the target depth
			// is 1.0 + 2 × 0.6 = 2.2.
			m_CamMovePos.z = m_CamZ + _mag * m_CamZRatio;
			m_CamMoveAngle.y = 180.0f;
		}
		// left wide
		else if(m_GameCameraType == 1)
		{
			m_CamMovePos.x = m_LeftPlayer.transform.position.x + m_SideCamOffsetX;
			m_CamMovePos.y = m_CamY;
			m_CamMovePos.z = m_CamZ + _mag * m_SideCamOffsetZ * m_SideCamZRatio;
			
			m_CamMoveAngle.y = 180.0f + m_SideCamAngle;
		}
		// right wide
		else if(m_GameCameraType == 2)
		{
			m_CamMovePos.x = m_RightPlayer.transform.position.x - m_SideCamOffsetX;
			m_CamMovePos.y = m_CamY;
			m_CamMovePos.z = m_CamZ + _mag * m_SideCamOffsetZ * m_SideCamZRatio;
			
			m_CamMoveAngle.y = 180.0f - m_SideCamAngle;
		}
	}
	
	/// <summary>
	/// Sets the live camera, the smoothed position and both targets together, so processCamera has
	/// no gap left to ease across.
	/// </summary>
	private void setCameraImmediate(Vector3 pos, Vector3 angle)
	{
		m_GameCamera.position = m_CamPos = m_CamMovePos = pos;
		m_GameCamera.eulerAngles = m_CamMoveAngle = angle;
	}
	
	/// <summary>
	/// Resets everything for a new round and moves to stage_info or ready. It is reached from
	/// processEnter for the first round and from processSemiEnd for each later one.
	/// </summary>
	private void startMatchSetting()
	{
		m_GameUIManager.m_PauseUI.gameObject.active = true;
		
		// The first round starts from the wide first camera and glides in; later rounds snap
		// straight to the start camera and stop the win-count blink.
		if(m_LeftWinCount == 0 && m_RightWinCount == 0)
		{
			setCameraImmediate(m_FirstCam.position, m_FirstCam.eulerAngles);
		}
		else
		{
			setCameraImmediate(m_StartCam.position, m_StartCam.eulerAngles);

			m_GameUIManager.StopWinCountBlink();
		}
		m_CamMovePos = m_StartCam.position;
		m_CamMoveAngle = m_StartCam.eulerAngles;
		m_CamMoveSpeed = 0.06f;
		
		m_LeftPlayer.transform.position = m_StartLocationLeft.position;
		m_RightPlayer.transform.position = m_StartLocationRight.position;
		
		m_LeftPlayer.m_xPosition = m_StartLocationLeft.position.x;
		m_RightPlayer.m_xPosition = m_StartLocationRight.position.x;

		m_LeftPlayer.resetHealthRate();
		m_RightPlayer.resetHealthRate();
		
		m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_idle;
		m_RightPlayer.PlayerState = CheekPlayerState_e.ps_idle;
		
		m_HurryUp = false;
		
		// m_GameFrameCnt restarts at 0 each round, so network frame sync counts frames per round.
		m_FrameCnt = 0;
		m_TimeCnt = 0.0f;
		m_GameFrameCnt = 0;
		
		m_GameUIManager.m_ControlUI.ResetKeyArray();
		m_GameUIManager.UpdateControlUI = false;

		// Queued keys are cleared so that no input from the previous round or the entrance carries
		// over.
		cCheekNetworkManager.instance.clearNonZeroKey();
		
		// The stage banner shows only before the first round of a single-play match; multiplayer
		// and later rounds go straight to ready.
		if(m_LeftWinCount == 0 && m_RightWinCount == 0 && !m_isMultiPlay)
		{
			m_GameState = cheekGameState_e.cgs_stage_info;
		}
		else
		{
			m_GameState = cheekGameState_e.cgs_ready;
		}
		
		// game camera setting
		m_GameCameraType = 0;
		// Each round starts on the centred view and keeps it for draw_center_max steps before the
		// first reroll.
		m_CameraFrameLimit = draw_center_max;
	}
	
	/// <summary>
	/// Shows the stage banner on the first step and removes it after one second, then moves to
	/// ready.
	/// </summary>
	private void processStageInfo()
	{
		m_TimeCnt += Time.deltaTime;
		
		++m_FrameCnt;
		
		if(m_FrameCnt == 1)
		{
			m_GameUIManager.ShowControlUI = true;
			m_GameUIManager.FadeInControlUI();
			
			if(m_OlympicMode)
			{
				m_GameUIManager.createStageUI(cClientInfo.instance.SportsCurStage, false);
			}
			else
			{
				m_GameUIManager.createStageUI(cGlobalManager.instance.Stage, cGlobalManager.instance.BossStage);
			}
		}
		
		if(m_TimeCnt > 1.0f)
		{
			m_FrameCnt = 0;
			m_TimeCnt = 0.0f;
			
			m_GameUIManager.destroyStageUI();
			
			m_GameState = cheekGameState_e.cgs_ready;
		}
	}
	
	/// <summary>
	/// Ready countdown. The first step resets the timer and locks all input; after one second input
	/// opens, keys are cleared again and play starts.
	/// </summary>
	private void processReady()
	{
		m_TimeCnt += Time.deltaTime;
		
		++m_FrameCnt;
		
		if(m_FrameCnt == 1)
		{
			m_GameUIManager.ResetTimer();
			m_GameUIManager.createReadyUI();
			m_GameUIManager.UpdateControlUI = false;
			m_GameUIManager.ShowControlUI = true;
			
			// The control UI fades in here except on the first single-play round, where
			// processStageInfo has already faded it in.
			if(m_LeftWinCount != 0 || m_RightWinCount != 0 || m_isMultiPlay)
			{
				m_GameUIManager.FadeInControlUI();
			}
			
			m_LeftController.CatchKey = false;
			m_RightController.CatchKey = false;
			
			m_LeftCpuController.CatchKey = false;
			m_RightCpuController.CatchKey = false;
			
			// In single play the CPU controller on the side the local user does not play is
			// enabled each round.
			if(!m_isMultiPlay)
			{
				if(m_ActiveUserIndex == 1)
				{
					m_LeftCpuController.enabled = true;
				}
				else
				{
					m_RightCpuController.enabled = true;
				}
			}
			
			cCheekNetworkManager.instance.clearNonZeroKey();
		}
		
		// Keys are cleared again just as input opens, so presses made during the countdown do not
		// count.
		if(m_TimeCnt > 1.0f)
		{
			m_GameUIManager.getReadyUI().setSplit();
			
			m_LeftController.CatchKey = true;
			m_RightController.CatchKey = true;
			
			m_LeftCpuController.CatchKey = true;
			m_RightCpuController.CatchKey = true;
			
			m_FrameCnt = 0;
			m_TimeCnt = 0.0f;
			
			cCheekNetworkManager.instance.clearNonZeroKey();
			
			m_GameUIManager.UpdateControlUI = true;
			
			m_GameState = cheekGameState_e.cgs_game;
			
			// Ping averaging restarts with each round.
			cNetworkClient.instance.ResetPingAvg();
		}
	}
	
	/// <summary>
	/// One step of play. It starts the timer on the first step, raises the hurry-up warning once
	/// per round at 10 seconds left, and settles the round on time over or when either fighter's
	/// health reaches zero.
	/// </summary>
	private void processGame()
	{
		++m_FrameCnt;
		++m_GameFrameCnt;
		
		if(m_FrameCnt == 1)
		{
			m_GameUIManager.PlayTimer = true;
		}
		
		// m_HurryUp is reset in startMatchSetting, so the warning appears once per round.
		if(!m_HurryUp && m_GameUIManager.CurTime <= 10.0f)
		{
			m_GameUIManager.createHurryUpUI();
			m_HurryUp = true;
		}
		
		// time over
		if(m_GameUIManager.CurTime <= 0.0f)
		{
			// Time over locks all input before the round is settled.
			m_GameUIManager.createTimeOverUI();
			
			m_LeftController.CatchKey = false;
			m_RightController.CatchKey = false;
			
			m_LeftCpuController.CatchKey = false;
			m_RightCpuController.CatchKey = false;
			
			semiEndSetting();
			// The round is settled; a knock-out on this same frame must not settle it again below.
			return;
		}
		
		if(cGlobalManager.instance.ActiveUserIndex == 0)
		{
			// The local user's item is ready only while its fighter is alive and below full
			// health.
			m_SPItem.setReadyP(m_LeftPlayer.getHealthRate() > 0.0f && m_LeftPlayer.getHealthRate() != m_LeftPlayer.getMaxHealth());

			// In single play the CPU may use its item while its health is under 50, with a 1 in
			// 100 chance on each step.
			if(!cGlobalManager.instance.MultiPlay && m_RightPlayer.getHealthRate() < 50.0f && UnityEngine.Random.Range(0, 100) == 0)
			{
				m_SPItem.useItemNPC();
			}
		}
		else
		{
			m_SPItem.setReadyP(m_RightPlayer.getHealthRate() > 0.0f && m_RightPlayer.getHealthRate() != m_RightPlayer.getMaxHealth());

			if(!cGlobalManager.instance.MultiPlay && m_LeftPlayer.getHealthRate() < 50.0f && UnityEngine.Random.Range(0, 100) == 0)
			{
				m_SPItem.useItemNPC();
			}
		}
		
		// A knock-out on either side settles the round; a double knock-out is scored in
		// semiEndSetting by comparing health ratios.
		if(m_LeftPlayer.getHealthRate() <= 0.0f || m_RightPlayer.getHealthRate() <= 0.0f)
		{
			semiEndSetting();
		}
	}
	
	/// <summary>
	/// Settles a finished round. It stops the timer, picks the winner by health ratio, updates win
	/// counts, adds medals and score parts for the local user and the dummy, folds per-round attack
	/// and avoid counts into totals, then enters semiEnd.
	/// </summary>
	private void semiEndSetting()
	{
		m_GameUIManager.PlayTimer = false;
		
		// The control UI fades out only on time over; after a knock-out it stays visible.
		if(m_GameUIManager.CurTime <= 0.0f)
		{
			m_GameUIManager.FadeOutControlUI();
			m_GameUIManager.UpdateControlUI = false;
		}
		
		// In multiplayer an open pause menu is closed and the pause button hidden, since the game
		// keeps running.
		if(m_isMultiPlay)
		{
			if(cWindowManager.instance.WindowOn && "MENU" == cWindowManager.instance.Name)
			{
				m_GameUIManager.m_PauseUI.m_OptionAnimation.SetOut();
				AudioListener.volume = 1.0f;
				cWindowManager.instance.DestroyCurWindow();
			}
			
			m_GameUIManager.m_PauseUI.gameObject.active = false;
		}
		
		int _result = -1;
		
		// Health is compared as a fraction of maximum health: 40 of 80 (0.5) beats 45 of 100
		// (0.45). Exactly equal fractions count as a draw.
		if(m_LeftPlayer.getHealthRate() / m_LeftPlayer.getMaxHealth() > m_RightPlayer.getHealthRate() / m_RightPlayer.getMaxHealth())
		{
			++m_LeftWinCount;
			++cGlobalManager.instance.m_LeftWin;
			m_GameUIManager.setWinCount(true, m_LeftWinCount);
			_result = 0;
		}
		else if(m_LeftPlayer.getHealthRate() / m_LeftPlayer.getMaxHealth() < m_RightPlayer.getHealthRate() / m_RightPlayer.getMaxHealth())
		{
			++m_RightWinCount;
			++cGlobalManager.instance.m_RightWin;
			m_GameUIManager.setWinCount(false, m_RightWinCount);
			_result = 1;
		}
		// draw
		else
		{
			// A draw gives a win to both sides and a draw medal; if both reach 2 this way the
			// match ends as a draw.
			++m_LeftWinCount;
			++m_RightWinCount;
			m_GameUIManager.setWinCount(true, m_LeftWinCount);
			m_GameUIManager.setWinCount(false, m_RightWinCount);
			
			cGlobalManager.instance.GotCon += MEDAL_DRAW;
		}
		
		// prefect
		if(m_LeftPlayer.getMaxHealth() == m_LeftPlayer.getHealthRate() || m_RightPlayer.getMaxHealth() == m_RightPlayer.getHealthRate())
		{
			// The perfect banner shows when either fighter is at full health, but only on a
			// knock-out, not on time over.
			if(0.0f < m_GameUIManager.CurTime)
			{
				m_GameUIManager.createPerfectUI();
			}
		}
		
		// Scores are credited only for the local user's side; a round the local user loses adds
		// only the losing medal.
		if(cGlobalManager.instance.ActiveUserIndex == 0)
		{
			if(_result == 0)
			{
				if(0.0f < m_LeftPlayer.getHealthRate())
				{
					// Health score is 15 × the health fraction, truncated: 60 of 100 gives 9.
					cGlobalManager.instance.HealthScore += (int)(15.0f * m_LeftPlayer.getHealthRate() / m_LeftPlayer.getMaxHealth());
				}
				
				if(m_GameUIManager.CurTime <= 0.0f)
				{
					cGlobalManager.instance.GotCon += MEDAL_WIN_TIMEOVER;
					cGlobalManager.instance.WinBonus += 30;
				}
				else
				{
					cGlobalManager.instance.GotCon += MEDAL_WIN_KO;
					
					// Time score is 15 × the remaining time over 25 seconds, clamped to 0..1: 10
					// seconds left gives 15 × 0.4 = 6, and 30 seconds left gives 15.
					float _tmpRatio = Mathf.Clamp(m_GameUIManager.CurTime/25.0f, 0.0f, 1.0f);
					cGlobalManager.instance.TimeScore += (int)(15.0f * _tmpRatio);
					
					cGlobalManager.instance.WinBonus += 50;
				}
				
				if(m_LeftPlayer.getMaxHealth() == m_LeftPlayer.getHealthRate() 
				   && 0.0f < m_GameUIManager.CurTime)
				{
					cClientInfo.instance.PerfectCount++;
					cGlobalManager.instance.GotCon += MEDAL_PERFECT;
				}
				
				// BestTime of -1 means none is stored. The round time is 35 minus the whole
				// seconds left, for example 12.7 left gives 23, and only a smaller value replaces
				// the stored one.
				if(cClientInfo.instance.BestTime == -1)
				{
					cClientInfo.instance.BestTime = 35 - (int)m_GameUIManager.CurTime;
				}
				else if(cClientInfo.instance.BestTime > 35 - (int)m_GameUIManager.CurTime)
				{
					cClientInfo.instance.BestTime = 35 - (int)m_GameUIManager.CurTime;
				}
			}
			else if(_result == 1)
			{
				cGlobalManager.instance.GotCon += MEDAL_LOSE;
			}
			
			// When the opponent is a dummy outside olympic mode, the same scoring is mirrored into
			// cDummyManager from the opponent's side: the local user's win is the dummy's loss.
			if(m_isMultiPlay && cNetworkClient.instance.m_NetworkIsDummy && !m_OlympicMode)
			{
				if(_result == 0)
				{
					cDummyManager.instance.GotCon += MEDAL_LOSE;
				}
				else if(_result == 1)
				{
					if(0.0f < m_RightPlayer.getHealthRate())
					{
						cDummyManager.instance.HealthScore += (int)(15.0f * m_RightPlayer.getHealthRate() / m_RightPlayer.getMaxHealth());
					}
					
					if(m_GameUIManager.CurTime <= 0.0f)
					{
						cDummyManager.instance.GotCon += MEDAL_WIN_TIMEOVER;
						cDummyManager.instance.WinBonus += 30;
					}
					else
					{
						cDummyManager.instance.GotCon += MEDAL_WIN_KO;
						
						float _tmpRatio = Mathf.Clamp(m_GameUIManager.CurTime/25.0f, 0.0f, 1.0f);
						cDummyManager.instance.TimeScore += (int)(15.0f * _tmpRatio);
						
						cDummyManager.instance.WinBonus += 50;
					}
					
					if(m_RightPlayer.getMaxHealth() == m_RightPlayer.getHealthRate()
					   && 0.0f < m_GameUIManager.CurTime)
					{
						cDummyManager.instance.GotCon += MEDAL_PERFECT;
					}
				}
			}
		}
		else
		{
			// The same scoring with sides swapped for a local user on the right.
			if(_result == 1)
			{
				if(0.0f < m_RightPlayer.getHealthRate())
				{
					cGlobalManager.instance.HealthScore += (int)(15.0f * m_RightPlayer.getHealthRate() / m_RightPlayer.getMaxHealth());
				}
				
				if(m_GameUIManager.CurTime <= 0.0f)
				{
					cGlobalManager.instance.GotCon += MEDAL_WIN_TIMEOVER;
					cGlobalManager.instance.WinBonus += 30;
				}
				else
				{
					cGlobalManager.instance.GotCon += MEDAL_WIN_KO;
					
					float _tmpRatio = Mathf.Clamp(m_GameUIManager.CurTime/25.0f, 0.0f, 1.0f);
					cGlobalManager.instance.TimeScore += (int)(15.0f * _tmpRatio);
					
					cGlobalManager.instance.WinBonus += 50;
				}
				
				if(m_RightPlayer.getMaxHealth() == m_RightPlayer.getHealthRate() 
				   && 0.0f < m_GameUIManager.CurTime)
				{
					cClientInfo.instance.PerfectCount++;
					cGlobalManager.instance.GotCon += MEDAL_PERFECT;
				}
				
				if(cClientInfo.instance.BestTime == -1)
				{
					cClientInfo.instance.BestTime = 35 - (int)m_GameUIManager.CurTime;
				}
				else if(cClientInfo.instance.BestTime > 35 - (int)m_GameUIManager.CurTime)
				{
					cClientInfo.instance.BestTime = 35 - (int)m_GameUIManager.CurTime;
				}
			}
			else if(_result == 0)
			{
				cGlobalManager.instance.GotCon += MEDAL_LOSE;
			}
			
			if(m_isMultiPlay && cNetworkClient.instance.m_NetworkIsDummy && !m_OlympicMode)
			{
				if(_result == 1)
				{
					cDummyManager.instance.GotCon += MEDAL_LOSE;
				}
				else if(_result == 0)
				{
					if(0.0f < m_LeftPlayer.getHealthRate())
					{
						cDummyManager.instance.HealthScore += (int)(15.0f * m_LeftPlayer.getHealthRate() / m_LeftPlayer.getMaxHealth());
					}
					
					if(m_GameUIManager.CurTime <= 0.0f)
					{
						cDummyManager.instance.GotCon += MEDAL_WIN_TIMEOVER;
						cDummyManager.instance.WinBonus += 30;
					}
					else
					{
						cDummyManager.instance.GotCon += MEDAL_WIN_KO;
						
						float _tmpRatio = Mathf.Clamp(m_GameUIManager.CurTime/25.0f, 0.0f, 1.0f);
						cDummyManager.instance.TimeScore += (int)(15.0f * _tmpRatio);
						
						cDummyManager.instance.WinBonus += 50;
					}
					
					if(m_LeftPlayer.getMaxHealth() == m_LeftPlayer.getHealthRate()
					   && 0.0f < m_GameUIManager.CurTime)
					{
						cDummyManager.instance.GotCon += MEDAL_PERFECT;
					}
				}
			}
		}
		
		// Accuracy parts for this round: attack adds 10 × hits over attempts and avoid adds 4 ×
		// avoids over attempts, truncated. 7 of 10 attacks gives 7, and 3 of 4 avoids gives 3. A
		// total of 0 gives 0.
		float _ratio = 0.0f;
		if(cGlobalManager.instance.AttackTotal != 0)
		{
			_ratio = ((float)cGlobalManager.instance.AttackCnt)/((float)cGlobalManager.instance.AttackTotal);
		}
		
		float _ratio1 = 0.0f;
		if(cGlobalManager.instance.AvoidTotal != 0)
		{
			_ratio1 = ((float)cGlobalManager.instance.AvoidCnt)/((float)cGlobalManager.instance.AvoidTotal);
		}
		
		cGlobalManager.instance.AttackScore += (int)(10.0f*_ratio);
		cGlobalManager.instance.AvoidScore += (int)(4.0f*_ratio1);
		
		// Round counts are added to match sums and then zeroed, so each round's ratio uses only
		// that round's attempts.
		cGlobalManager.instance.AttackCntSum += cGlobalManager.instance.AttackCnt;
		cGlobalManager.instance.AvoidCntSum += cGlobalManager.instance.AvoidCnt;
		
		cGlobalManager.instance.AttackCnt = 0;
		cGlobalManager.instance.AvoidCnt = 0;
		cGlobalManager.instance.AttackTotal = 0;
		cGlobalManager.instance.AvoidTotal = 0;
		
		// The dummy's accuracy is scored the same way from cDummyManager's counters.
		if(m_isMultiPlay && cNetworkClient.instance.m_NetworkIsDummy)
		{
			if(cDummyManager.instance.AttackTotal != 0)
			{
				_ratio = ((float)cDummyManager.instance.AttackCnt)/((float)cDummyManager.instance.AttackTotal);
			}
			
			if(cDummyManager.instance.AvoidTotal != 0)
			{
				_ratio1 = ((float)cDummyManager.instance.AvoidCnt)/((float)cDummyManager.instance.AvoidTotal);
			}
			
			cDummyManager.instance.AttackScore += (int)(10.0f*_ratio);
			cDummyManager.instance.AvoidScore += (int)(4.0f*_ratio1);
			
			cDummyManager.instance.AttackCntSum += cDummyManager.instance.AttackCnt;
			cDummyManager.instance.AvoidCntSum += cDummyManager.instance.AvoidCnt;
			
			cDummyManager.instance.AttackCnt = 0;
			cDummyManager.instance.AvoidCnt = 0;
			cDummyManager.instance.AttackTotal = 0;
			cDummyManager.instance.AvoidTotal = 0;
		}
		
		// semiEnd times itself from zero.
		m_FrameCnt = 0;
		m_TimeCnt = 0.0f;
		
		m_GameState = cheekGameState_e.cgs_semiEnd;
	}
	
	/// <summary>
	/// Holds the finished round for 2.4 seconds, then ends the match if either side has two wins or
	/// starts the next round.
	/// </summary>
	private void processSemiEnd()
	{
		++m_FrameCnt;
		++m_GameFrameCnt;

		// m_GameFrameCnt keeps counting here because semiEnd is still frame-synced in FixedUpdate;
		// in multiplayer the key state is resent every 10 steps.
		if((m_FrameCnt % 10) == 0 && m_isMultiPlay)
		{
			m_GameUIManager.m_ControlUI.SendKeyState();
		}

		m_TimeCnt += Time.deltaTime;
		
		
		// semiEnd
		if(m_TimeCnt > 2.4f)
		{
			m_GameUIManager.destroyTimeOverUI();
			
			// if two win -> game end
			if(m_LeftWinCount == 2 || m_RightWinCount == 2)
			{
				// A draw round raises both counts, so 2–2 also ends here and processEnd shows it
				// as a draw.
				endMatchSetting();
			}
			// else semi end
			else
			{
				startMatchSetting();
			}
		}
	}
	
	/// <summary>
	/// Sets up the post-match scene: camera snaps to the first camera and glides to the end camera,
	/// fighters stand at the end marks facing forward, and every controller is disabled so no more
	/// input is processed.
	/// </summary>
	private void endMatchSetting()
	{
		setCameraImmediate(m_FirstCam.position, m_FirstCam.eulerAngles);
		
		m_CamMovePos = m_EndCam.position;
		m_CamMoveAngle = m_EndCam.eulerAngles;
		
		m_LeftPlayer.transform.position = m_EndLocationLeft.position;
		m_RightPlayer.transform.position = m_EndLocationRight.position;
		
		m_LeftPlayer.m_xPosition = m_EndLocationLeft.position.x;
		m_RightPlayer.m_xPosition = m_EndLocationRight.position.x;
		
		m_LeftPlayer.transform.eulerAngles = Vector3.zero;
		m_RightPlayer.transform.eulerAngles = Vector3.zero;
		
		m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_idle;
		m_RightPlayer.PlayerState = CheekPlayerState_e.ps_idle;
		
		m_LeftController.CatchKey = false;
		m_LeftController.enabled = false;
		m_RightController.CatchKey = false;
		m_RightController.enabled = false;
		
		m_LeftCpuController.CatchKey = false;
		m_RightCpuController.CatchKey = false;
		m_LeftCpuController.enabled = false;
		m_RightCpuController.enabled = false;
		
		m_FrameCnt = 0;
		m_TimeCnt = 0.0f;
		m_GameFrameCnt = 0;
		
		// Unlike the per-round clearNonZeroKey calls, the match end uses clearKey.
		cCheekNetworkManager.instance.clearKey();
		
		m_GameState = cheekGameState_e.cgs_end;
	}

	/// <summary>
	/// Keeps the camera aimed at the end shot, shows the outcome on the first step, and moves to
	/// results after a tap or 3 seconds in single play, or after 2 seconds in multiplayer.
	/// </summary>
	private void processEnd()
	{
		m_CamMovePos = m_EndCam.position;
		m_CamMoveAngle = m_EndCam.eulerAngles;
		
		m_TimeCnt += Time.deltaTime;
		
		++m_FrameCnt;
		
		if(m_FrameCnt == 1)
		{
			m_GameUIManager.UpdateControlUI = false;
			m_GameUIManager.ShowControlUI = false;

			// Both counts at 2 is the draw outcome, result UI 2. The right fighter shows a lose
			// pose in multiplayer but a win pose in single play.
			if(m_LeftWinCount == 2 && m_RightWinCount == 2)
			{
				m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_lose;
				if(cGlobalManager.instance.MultiPlay)
				{
					m_RightPlayer.PlayerState = CheekPlayerState_e.ps_lose;
				}
				else
				{
					m_RightPlayer.PlayerState = CheekPlayerState_e.ps_win;
				}
				
				cSoundManager.instance.playPeopleLoseSoundLoop();
				
				m_GameUIManager.createResultUI(2);
			}
			else if(m_LeftWinCount == 2)
			{
				m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_win;
				m_RightPlayer.PlayerState = CheekPlayerState_e.ps_lose;
				
				// Win or lose sounds follow the local user's side, not the winning side.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					cSoundManager.instance.playResultSound();
					cSoundManager.instance.playPeopleWinSoundLoop();
					cSoundManager.instance.playWinVoiceSound();
				}
				else
				{
					cSoundManager.instance.playPeopleLoseSoundLoop();
					cSoundManager.instance.playLoseVoiceSound();
				}
				
				m_GameUIManager.createResultUI(0);
			}
			else if(m_RightWinCount == 2)
			{
				m_LeftPlayer.PlayerState = CheekPlayerState_e.ps_lose;
				m_RightPlayer.PlayerState = CheekPlayerState_e.ps_win;
				
				if(cGlobalManager.instance.ActiveUserIndex == 1)
				{
					cSoundManager.instance.playResultSound();
					cSoundManager.instance.playPeopleWinSoundLoop();
					cSoundManager.instance.playWinVoiceSound();
				}
				else
				{
					cSoundManager.instance.playPeopleLoseSoundLoop();
					cSoundManager.instance.playLoseVoiceSound();
				}

				m_GameUIManager.createResultUI(1);
			}
			
			// lower enemy voice
			if(cGlobalManager.instance.ActiveUserIndex == 0)
			{
				// The opponent's voice volume is halved for the closing scene.
				m_RightCommonEvents.setVolumeRatio(0.5f);
			}
			else
			{
				m_LeftCommonEvents.setVolumeRatio(0.5f);
			}
			
			cSoundManager.instance.SetBGMOn(false);
		}
		
		if(!m_isMultiPlay)
		{
			if(Input.GetMouseButtonDown(0) || m_TimeCnt > 3.0f)
			{
				m_FrameCnt = 0;
				m_TimeCnt = 0.0f;
				
				m_GameState = cheekGameState_e.cgs_result;
			}
		}
		else
		{
			if(m_TimeCnt > 2.0f)
			{
				m_FrameCnt = 0;
				m_TimeCnt = 0.0f;
				
				m_GameState = cheekGameState_e.cgs_result;
			}
		}
	}
	
	/// <summary>
	/// Routes to multiplayer or single-play result handling by the global MultiPlay flag.
	/// </summary>
	private void processResult()
	{
		if(cGlobalManager.instance.MultiPlay)
		{
			processMultiResult();
		}
		else
		{
			processSingleResult();
		}
	}
	
	/// <summary>
	/// On its first step computes the local result and sends it, then on every step waits for the
	/// peer's result (and the server's when connected) before loading the result scene.
	/// </summary>
	private void processMultiResult()
	{
		++m_FrameCnt;
		
		m_TimeCnt += Time.deltaTime;
		
		if(m_OlympicMode)
		{
			if(m_FrameCnt == 1)
			{
				/***** set values *****/

				// calc win
				int _tmpWinBounus = 0;
				// The accumulated win bonus counts only when the local user's side reached two
				// wins and the other side did not; any other ending leaves it 0.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftWinCount == 2 && m_RightWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
				}
				else
				{
					if(m_RightWinCount == 2 && m_LeftWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
				}
				
				cClientInfo.instance.AttackCount += cGlobalManager.instance.AttackCntSum;
				cClientInfo.instance.AvoidCount += cGlobalManager.instance.AvoidCntSum;
				
				// result value
				MatchResult _result = MatchResult.Lose;
				
				// A nonzero bonus means a win, reported as Perfect only when HealthScore is
				// exactly 200; otherwise 2–2 is a draw and anything else a loss.
				if(_tmpWinBounus != 0)
				{
					if(cGlobalManager.instance.HealthScore == 200)
					{
						_result = MatchResult.Perfect;
					}
					else
					{
						_result = MatchResult.Win;
					}
				}
				else if(m_LeftWinCount == 2 && m_RightWinCount == 2)
				{
					_result = MatchResult.Draw;
				}
				else
				{
					_result = MatchResult.Lose;
				}
				
				// med, point value
				int _tmpGotPoint = 0;
				int _tmpGotCon = 0;
				
				// Olympic matches use fixed point and medal values per outcome instead of the
				// round scores: win 85/20, draw 25/7, loss 10/5.
				if(_result == MatchResult.Win || _result == MatchResult.Perfect)
				{
					_tmpGotPoint = 85;
					_tmpGotCon = 20;
				}
				else if(_result == MatchResult.Lose)
				{
					_tmpGotPoint = 10;
					_tmpGotCon = 5;
				}
				else if(_result == MatchResult.Draw)
				{
					_tmpGotPoint = 25;
					_tmpGotCon = 7;
				}

				// Medals are scaled and truncated: 20 at 1.5 gives 30, and 7 at 0.5 gives 3.
				_tmpGotCon = (int)(_tmpGotCon*cClientInfo.instance.MatchupMedalPercent);
				
				cClientInfo.instance.WriteDataFile();
				
				// save result
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID = gameID_e.cheek;
				// The result is stored at sceneOrderCurr - 1, so sceneOrderCurr counts from 1.
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point = _tmpGotPoint;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result = _result;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon = _tmpGotCon;

				////////////////////
				////// dummy ///////
				////////////////////
				if(cNetworkClient.instance.m_NetworkIsDummy)
				{
					// With a dummy opponent its olympic values mirror the local result: the local
					// loss earns it the win values.
					if(_result == MatchResult.Draw)
					{
						cDummyManager.instance.GotCon += 7;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 25;
					}
					else if(_result == MatchResult.Lose)
					{
						cDummyManager.instance.GotCon += 20;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 85;
					}
					else if(_result == MatchResult.Win || _result == MatchResult.Perfect)
					{
						cDummyManager.instance.GotCon += 5;	
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 10;
					}
					
					// On the third game the dummy's overall result is derived from the local
					// overall match result and reported.
					if(xr_OlympicOrder.instance.sceneOrderCurr == 3)
					{
						int _dummyWin = 0;
						switch(cGlobalManager.instance.getSportsMatchResult())
						{
						case MatchResult.Win:
						case MatchResult.Perfect:
						case MatchResult.Walkover:
							_dummyWin = 0;
							break;
						case MatchResult.Lose:
							_dummyWin = 1;
							break;
						case MatchResult.Draw:
							_dummyWin = 2;
							break;
						}
						
						cNetworkClient.instance.send_ReqDummyResut(_dummyWin, cDummyManager.instance.getSportsMatchPoint());
					}
				}
				
				// After the third game the overall olympic result is sent to the server, or
				// exchanged with the peer when not connected; earlier games move on to the next
				// olympic game.
				if(xr_OlympicOrder.instance.sceneOrderCurr == 3)
				{
					if(cNetworkClient.instance.Connected)
					{
						cNetworkClient.instance.send_ReqOlympicGameResult(
							cGlobalManager.instance.getSportsMatchResult(), 
							cGlobalManager.instance.getSportsMatchPoint(),
							cGlobalManager.instance.getSportsMatchGotCon());
					}
					else
					{
						cNetworkClient.instance.m_RankDiff = 0;
						cNetworkClient.instance.m_ExpDiff = 0;
						cNetworkClient.instance.send_MyResultP2P();
					}
				}
				else
				{
					xr_OlympicOrder.instance.changeOlympicNetwork();
				}
			}
			
			// Runs every step after the first: the scene changes only when the peer's result has
			// arrived, plus the server's when connected.
			if(cNetworkClient.instance.Connected)
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult && cNetworkClient.instance.m_ReceiveServerResult)
				{
					if(m_OlympicMode)
					{
						cStatisticManager.instance.OlympicMatchup();
					}
					else
					{
						cStatisticManager.instance.SetMatchEnd();
					}
					
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
			else
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult)
				{
					if(m_OlympicMode)
					{
						cStatisticManager.instance.OlympicMatchup();
					}
					else
					{
						cStatisticManager.instance.SetMatchEnd();
					}
					
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
		}
		else
		{
			// send network and load scene
			if(m_FrameCnt == 1)
			{
				/***** set values *****/
				
				// calc win
				int _tmpWinBounus = 0;
				// Non-olympic multiplayer uses the same win-bonus test, then updates local win,
				// draw or loss counts and GameResult (0 left won, 1 right won, 2 draw).
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftWinCount == 2 && m_RightWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
				}
				else
				{
					if(m_RightWinCount == 2 && m_LeftWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
				}
				
				cClientInfo.instance.AttackCount += cGlobalManager.instance.AttackCntSum;
				cClientInfo.instance.AvoidCount += cGlobalManager.instance.AvoidCntSum;
				
				// result value
				MatchResult _result = MatchResult.Lose;
				
				if(_tmpWinBounus != 0)
				{
					++cClientInfo.instance.WinCount;
					
					if(cGlobalManager.instance.HealthScore == 200)
					{
						_result = MatchResult.Perfect;
					}
					else
					{
						_result = MatchResult.Win;
					}

					cGlobalManager.instance.GameResult = cGlobalManager.instance.ActiveUserIndex;
				}
				else if(m_LeftWinCount == 2 && m_RightWinCount == 2)
				{
					cClientInfo.instance.DrawCount++;
					_result = MatchResult.Draw;
					cGlobalManager.instance.GameResult = 2;
				}
				else
				{
					cClientInfo.instance.LoseCount++;
					_result = MatchResult.Lose;
					if(cGlobalManager.instance.ActiveUserIndex == 0)
					{
						cGlobalManager.instance.GameResult = 1;
					}
					else
					{
						cGlobalManager.instance.GameResult = 0;
					}
				}
				
				// The m_Network counters are bumped in the opposite sense of the local result: a
				// local loss adds to m_NetworkWinCount.
				if(_result == MatchResult.Lose)
				{
					cNetworkClient.instance.m_NetworkWinCount++;
				}
				else if(_result == MatchResult.Draw)
				{
					cNetworkClient.instance.m_NetworkDrawCount++;
				}
				else
				{
					cNetworkClient.instance.m_NetworkLoseCount++;
				}
				
				cGlobalManager.instance.WinBonus = _tmpWinBounus;
				// Total score is the win bonus plus the accumulated attack, avoid, health and time
				// parts.
				cGlobalManager.instance.TotalScore = _tmpWinBounus + cGlobalManager.instance.AttackScore + cGlobalManager.instance.AvoidScore +
					cGlobalManager.instance.HealthScore + cGlobalManager.instance.TimeScore;
				
				cGlobalManager.instance.ClientResult = _result;
				
				// Medals are scaled by MatchupMedalPercent, truncated, then credited and saved.
				cGlobalManager.instance.GotCon = (int)(cGlobalManager.instance.GotCon*cClientInfo.instance.MatchupMedalPercent);
				
				cClientInfo.instance.GotCon(cGlobalManager.instance.GotCon);
				
				cClientInfo.instance.WriteDataFile();
				
				////////////////////
				////// dummy ///////
				////////////////////
				if(cNetworkClient.instance.m_NetworkIsDummy)
				{
					// The dummy's bonus and total are built the same way from its own counters,
					// with the win test mirrored.
					_tmpWinBounus = 0;
					if(cGlobalManager.instance.ActiveUserIndex == 0)
					{
						if(m_RightWinCount == 2 && m_LeftWinCount != 2)
						{
							_tmpWinBounus = cDummyManager.instance.WinBonus;
						}
					}
					else
					{
						if(m_LeftWinCount == 2 && m_RightWinCount != 2)
						{
							_tmpWinBounus = cDummyManager.instance.WinBonus;
						}
					}
					
					cDummyManager.instance.WinBonus = _tmpWinBounus;
					cDummyManager.instance.TotalScore = _tmpWinBounus + cDummyManager.instance.AttackScore + cDummyManager.instance.AvoidScore +
						cDummyManager.instance.HealthScore + cDummyManager.instance.TimeScore;
					
					int _dummyWin = 0;
					
					switch(_result)
					{
					case MatchResult.Win:
					case MatchResult.Perfect:
					case MatchResult.Walkover:
						_dummyWin = 0;
						break;
					case MatchResult.Lose:
						_dummyWin = 1;
						break;
					case MatchResult.Draw:
						_dummyWin = 2;
						break;
					}
					
					cNetworkClient.instance.send_ReqDummyResut(_dummyWin, cDummyManager.instance.TotalScore);
				}
				
				// Connected clients report to the server; otherwise rank and experience
				// differences are zeroed and the result goes to the peer.
				if(cNetworkClient.instance.Connected)
				{
					cNetworkClient.instance.send_GameResult(_result, cGlobalManager.instance.TotalScore, cGlobalManager.instance.GotCon,
					                                        cGlobalManager.instance.AttackCnt, cGlobalManager.instance.AvoidCnt,
					                                        cGlobalManager.instance.CounterAttackCnt
					                                        );
				}
				else
				{
					cNetworkClient.instance.m_RankDiff = 0;
					cNetworkClient.instance.m_ExpDiff = 0;
					cNetworkClient.instance.send_MyResultP2P();
				}
			}
			
			if(cNetworkClient.instance.Connected)
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult && cNetworkClient.instance.m_ReceiveServerResult)
				{
					if(m_OlympicMode)
					{
						cStatisticManager.instance.OlympicMatchup();
					}
					else
					{
						cStatisticManager.instance.SetMatchEnd();
					}
					
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
			else
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult)
				{
					if(m_OlympicMode)
					{
						cStatisticManager.instance.OlympicMatchup();
					}
					else
					{
						cStatisticManager.instance.SetMatchEnd();
					}
					
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
		}
	}

	/// <summary>
	/// Settles a match that ended because the peer was lost, as a walkover for the local user, then
	/// sends the result and requests the opponent's rank.
	/// </summary>
	private void SendResultDisconnected()
	{
		// In olympic mode the current game is stored with zero points and medals before the
		// overall result is sent.
		if(m_OlympicMode)
		{
			// save result
			cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID = gameID_e.cheek;
			cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point = 0;
			cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result = MatchResult.Walkover;
			cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon = 0;
			
			cNetworkClient.instance.send_ReqOlympicGameResult(
				MatchResult.Walkover, 
				cGlobalManager.instance.getSportsMatchPoint(),
				cGlobalManager.instance.getSportsMatchGotCon());
			
			cNetworkClient.instance.send_ReqOpponentRank();
			cStatisticManager.instance.OlympicMatchup();
		}
		else
		{
			// Outside olympic mode the walkover counts as a win with no win bonus; the total is
			// built from the parts already earned, and the medals are credited unscaled.
			int _matchWinBonus = 0;
			
			cClientInfo.instance.AttackCount += cGlobalManager.instance.AttackCntSum;
			cClientInfo.instance.AvoidCount += cGlobalManager.instance.AvoidCntSum;
			
			cGlobalManager.instance.WinBonus = 0;
			
			cClientInfo.instance.WinCount++;
			
			cGlobalManager.instance.TotalScore = _matchWinBonus + cGlobalManager.instance.AttackScore + cGlobalManager.instance.AvoidScore +
				cGlobalManager.instance.HealthScore + cGlobalManager.instance.TimeScore;
			
			cGlobalManager.instance.ClientResult = MatchResult.Walkover;
			
			cClientInfo.instance.GotCon(cGlobalManager.instance.GotCon);
			
			cClientInfo.instance.WriteDataFile();
			
			cGlobalManager.instance.GameResult = cGlobalManager.instance.ActiveUserIndex;
			
			// send result to server
			cNetworkClient.instance.send_GameResult(
				cGlobalManager.instance.ClientResult, cGlobalManager.instance.TotalScore, cGlobalManager.instance.GotCon,
				cGlobalManager.instance.AttackCnt, cGlobalManager.instance.AvoidCnt, cGlobalManager.instance.CounterAttackCnt
			);

			cNetworkClient.instance.send_ReqOpponentRank();
			cStatisticManager.instance.SetMatchEnd();
		}
	}
	
	/// <summary>
	/// Single-play result. On its first step it computes and saves the rewards and shows the result
	/// UI; on every step it checks for a level-up window and runs mission completion.
	/// </summary>
	private void processSingleResult()
	{
		++m_FrameCnt;
		
		if(m_OlympicMode)
		{
			if(m_FrameCnt == 1)
			{
				m_GameUIManager.ShowUI = false;
				m_GameUIManager.m_OlympicResultUI.ShowUI = true;
				
				// calc win
				/*** set values ***/
				
				int _tmpWinBounus = 0;
				// The same win-bonus test decides win or not; without a bonus the result is a
				// loss, or a draw when the win counts are equal.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftWinCount == 2 && m_RightWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
				}
				else
				{
					
					if(m_RightWinCount == 2 && m_LeftWinCount != 2)
					{
						_tmpWinBounus = cGlobalManager.instance.WinBonus;
					}
					
				}
				
				cClientInfo.instance.AttackCount += cGlobalManager.instance.AttackCntSum;
				cClientInfo.instance.AvoidCount += cGlobalManager.instance.AvoidCntSum;
				
				if(_tmpWinBounus == 0)
				{
					cClientInfo.instance.WriteDataFile();
					
					cGlobalManager.instance.ClientResult = MatchResult.Lose;
					if(m_LeftWinCount == m_RightWinCount)
					{
						cGlobalManager.instance.ClientResult = MatchResult.Draw;
					}
					
					cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
					
					m_GameUIManager.m_OlympicResultUI.SetLose(cClientInfo.instance.Exp, cClientInfo.instance.SportsCurStage);
				}
				else
				{
					// Difficulty grows with the olympic stage and is capped at 30: stage 20 gives
					// floor(19 × 0.2631) + 1 = 5, and experience is floor((5 + 65) × 0.6666) = 46.
					int _difficulty = Mathf.FloorToInt((cClientInfo.instance.SportsCurStage-1)*0.2631f)+1;
					_difficulty = Mathf.Min(_difficulty, 30);

					int _sportsExp = Mathf.FloorToInt((_difficulty+65)*0.6666f);
					
					// get medal
					int _tmpMedal = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage, 1, 71)-1];
					// The medal table lookup clamps the stage to 1..71, so stage 80 reads the last
					// entry. Experience and medals are then scaled by item and arcade ratios and
					// truncated.
					_sportsExp = (int)(_sportsExp * cClientInfo.instance.ItemExpRatio);
					_tmpMedal = (int)(_tmpMedal * cClientInfo.instance.ItemMedlaRaio);
					_tmpMedal = (int)(_tmpMedal * cClientInfo.instance.ArcadeMedalPercent);
					
					cClientInfo.instance.Exp += _sportsExp;
					cClientInfo.instance.GotCon(_tmpMedal);
					cClientInfo.instance.WriteDataFile();
					
					// The best round is kept before the current stage advances by one and is
					// saved.
					if(cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)
					{
						cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
					}
					
					cClientInfo.instance.SportsCurStage++;
					cClientInfo.instance.WriteOlympicDataFile();
					
					m_GameUIManager.m_OlympicResultUI.SetWin(cClientInfo.instance.Exp, _sportsExp, _tmpMedal, false);
					
					cClientInfo.instance.WriteOlympicDataFile();
				}

				cMissionManager.instance.CheckMissionComplete();
				cStatisticManager.instance.OlympicArcade();
			}
		}
		else
		{
			if(m_FrameCnt == 1)
			{
				m_GameUIManager.ShowUI = false;
				m_GameUIManager.m_OlympicResultUI.ShowUI = true;

				// calc win
				int _matchWinBonus = 0;
				// Story arcade uses the same win test; on a loss the UI is given Stage - 1.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftWinCount == 2 && m_RightWinCount != 2)
					{
						_matchWinBonus = cGlobalManager.instance.WinBonus;
					}
				}
				else
				{
					if(m_RightWinCount == 2 && m_LeftWinCount != 2)
					{
						_matchWinBonus = cGlobalManager.instance.WinBonus;
					}
				}
				
				cClientInfo.instance.AttackCount += cGlobalManager.instance.AttackCntSum;
				cClientInfo.instance.AvoidCount += cGlobalManager.instance.AvoidCntSum;
				
				if(_matchWinBonus == 0)
				{
					cClientInfo.instance.WriteDataFile();
					
					cGlobalManager.instance.ClientResult = MatchResult.Lose;
					
					if(m_LeftWinCount == m_RightWinCount)
					{
						cGlobalManager.instance.ClientResult = MatchResult.Draw;
					}
					
					cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
					
					m_GameUIManager.m_OlympicResultUI.SetLose(cClientInfo.instance.Exp, 
					                                          cGlobalManager.instance.Stage-1
					                                          );
				}
				else
				{
					// Arcade difficulty uses the same formula on the story stage and is added to
					// the total score.
					int _difficulty = Mathf.FloorToInt((cGlobalManager.instance.Stage-1)*0.2631f)+1;
					_difficulty = Mathf.Min(_difficulty, 30);

					// The win bonus and every score part are halved with integer division before
					// summing, and boss stages double the total. For example two knock-out wins
					// give a bonus of 100, halved to 50.
					cGlobalManager.instance.WinBonus = _matchWinBonus;
					cGlobalManager.instance.WinBonus /= 2;
					cGlobalManager.instance.AttackScore /= 2;
					cGlobalManager.instance.AvoidScore /= 2;
					cGlobalManager.instance.HealthScore /= 2;
					cGlobalManager.instance.TimeScore /= 2;
					cGlobalManager.instance.TotalScore = cGlobalManager.instance.WinBonus + cGlobalManager.instance.AttackScore +
						cGlobalManager.instance.AvoidScore + cGlobalManager.instance.HealthScore + cGlobalManager.instance.TimeScore;
					cGlobalManager.instance.TotalScore += _difficulty;

					if(cGlobalManager.instance.BossStage)
					{
						cGlobalManager.instance.TotalScore *= 2;
					}
					
					// Base medals depend on the stage: a fixed table below 10, 74 + stage from 10
					// (stage 10 gives 84), and 150 from stage 76; boss stages double it.
					if(cGlobalManager.instance.Stage >= 76)
					{
						cGlobalManager.instance.GotCon = 150;
					}
					else if(cGlobalManager.instance.Stage >= 10)
					{
						cGlobalManager.instance.GotCon = 74 + cGlobalManager.instance.Stage;
					}
					else
					{
						switch(cGlobalManager.instance.Stage)
						{
						case 1:		cGlobalManager.instance.GotCon = 30;	break;
						case 2:		cGlobalManager.instance.GotCon = 40;	break;
						case 3:		cGlobalManager.instance.GotCon = 49;	break;
						case 4:		cGlobalManager.instance.GotCon = 57;	break;
						case 5:		cGlobalManager.instance.GotCon = 64;	break;
						case 6:		cGlobalManager.instance.GotCon = 70;	break;
						case 7:		cGlobalManager.instance.GotCon = 75;	break;
						case 8:		cGlobalManager.instance.GotCon = 79;	break;
						case 9:		cGlobalManager.instance.GotCon = 82;	break;
						default:	cGlobalManager.instance.GotCon = 0;		break;
						}
					}
					
					if(cGlobalManager.instance.BossStage)
					{
						cGlobalManager.instance.GotCon *= 2;
					}
					
					// Medals are scaled to 30% and rounded: 64 gives floor(19.7) = 19, and a
					// boss's 128 gives 38.
					cGlobalManager.instance.GotCon = Mathf.FloorToInt(
						cGlobalManager.instance.GotCon*0.3f+0.5f
					);

					// Medals are halved unless the halved bonus is exactly 50. Two knock-out wins
					// (100, halved to 50) keep them; a knock-out plus a time-over win (80, halved
					// to 40) halve them.
					if(cGlobalManager.instance.WinBonus != 50)
					{
						cGlobalManager.instance.GotCon /= 2;
					}
					
					// Item and arcade multipliers apply after the base values, each truncated.
					cGlobalManager.instance.TotalScore = (int)(cGlobalManager.instance.TotalScore*cClientInfo.instance.ItemExpRatio);
					cGlobalManager.instance.GotCon = (int)(cGlobalManager.instance.GotCon*cClientInfo.instance.ItemMedlaRaio);
					cGlobalManager.instance.GotCon = (int)(cGlobalManager.instance.GotCon*cClientInfo.instance.ArcadeMedalPercent);
					
					cGlobalManager.instance.ClientResult = MatchResult.Win;
					
					// The running score and the high score, best stage and next stage are saved,
					// and the total score is also added as experience.
					cGlobalManager.instance.CurScore += cGlobalManager.instance.TotalScore;
					
					if(cClientInfo.instance.HighScore < cGlobalManager.instance.CurScore)
					{
						cClientInfo.instance.HighScore = cGlobalManager.instance.CurScore;
					}
					
					if(cClientInfo.instance.MaxStage < cGlobalManager.instance.Stage)
					{
						cClientInfo.instance.MaxStage = cGlobalManager.instance.Stage;
					}
					
					cClientInfo.instance.CurScore = cGlobalManager.instance.CurScore;
					cClientInfo.instance.CurStage = cGlobalManager.instance.Stage+1;
					cClientInfo.instance.Exp += cGlobalManager.instance.TotalScore;
					cClientInfo.instance.GotCon(cGlobalManager.instance.GotCon);
					
					cClientInfo.instance.WriteDataFile();
					
					m_GameUIManager.m_OlympicResultUI.SetWin(
						cClientInfo.instance.Exp, cGlobalManager.instance.TotalScore, cGlobalManager.instance.GotCon, cGlobalManager.instance.BossStage
					);
				
					// Called only after a win, and only after every value above has been saved.
					cGlobalManager.instance.StartGameSetting(true);
				}

				cMissionManager.instance.CheckMissionComplete();
				cStatisticManager.instance.SetArcadeEnd();
			}
		}
		
		// Checked on every step so that a level change is answered once no window is open;
		// PrevLevel is updated at once so the window opens only once.
		if(!cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
		{
			cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
			
			cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP", new Rect(240.0f, 160.0f, 220.0f, 110.0f), cClientInfo.instance.Level);
			
			cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;

            if(PlayerPrefs.GetInt("review_status", 0) == 0 && cClientInfo.instance.Level >= 3)
            {
                PlayerPrefs.SetInt("review_request", 1);
            }
		}
		
        // mission complete
        cMissionManager.instance.processMissionComplete();
	}
	
	/// <summary>
	/// When the app is paused or resumed in multiplayer, the peer is told through suspend and
	/// resume messages, which FixedUpdate on the other side turns into the WAITING_SUSPEND window.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			if(m_isMultiPlay)
			{
				cCheekNetworkManager.instance.send_Suspend();
			}
		}
		else
		{
			if(m_isMultiPlay)
			{
				cCheekNetworkManager.instance.send_Resume();
			}
		}
	}
}
