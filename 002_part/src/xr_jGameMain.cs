/*
 * Runs one jump-rope event as a state machine stepped from FixedUpdate. Start works out player and
 * opponent power and speed from the client, shop and network singletons, sets up the intro UI and
 * timer, and picks the first state. FixedUpdate first handles pause and network-wait windows, then
 * dispatches on mainState to the intro, the rope-opening animation, play (items, network sync,
 * camera, end checks), result (records and rewards) and end (hand-off to the next scene). Update
 * only reacts to OK or Cancel on modal windows. The states talk through xr_GameData.instance and
 * share the private frameCnt and currTime counters, which the state transitions reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_jGameMain : MonoBehaviour
{
	
	/// <summary>
	/// The unit of this counter depends on the state: seconds of fixed time in mainStart, counted
	/// steps in controlCamera, and seconds of frame time in mainResult. It is zeroed when mainStart
	/// hands off to ready and when a result is decided.
	/// </summary>
	private float 	frameCnt;
	/// <summary>
	/// Holds Time.realtimeSinceStartup from Start so mainStart can raise the camera speed as real
	/// time passes. After the hand-off it is zeroed and reused to add up Time.deltaTime for the
	/// end-of-play delays in setResult.
	/// </summary>
	private float	currTime;
	public Transform ropeBase1;
	public Transform ropeBase2;
	public MeshRenderer rope;
	/// <summary>
	/// Alpha written to the rope material's _TintColor. It rises to about 0.3 during the opening
	/// and drops by 0.005 per step after time is up; the result is decided once it reaches 0.
	/// </summary>
	private float	ropeAlpha;
	/// <summary>
	/// Distance the two rope bases move apart per step. It ramps by 1/120 per step up to 0.45,
	/// while openingCnt sums the distance moved so far until it reaches 36.
	/// </summary>
	private float	openingSpeed = 0;
	private float	openingCnt = 0;
	public AudioClip bgmSource;	
	public cIntroUI m_IntroUI;		// Intro UI
	public GameObject pauseUI;
	public xr_uiResultOlympic m_ResultOlympic;
	public GameObject Stage;
	public GameObject Stage_ss;
	public xr_uiSpecialItem m_SPItem;
	//statistic
	private bool isNewRecord = false;
	/// <summary>
	/// Fixed-step counter wrapped at 3000. mainPlay sends on every fourth value, and mainResult
	/// zeroes it so that mainEnd can wait more than 60 steps before exchanging the end marker.
	/// </summary>
	private int sendCnt = 0;
	/// <summary>
	/// Last jump state treated as sent. Together with changeCnt it repeats a new state on four
	/// consecutive sends before accepting it.
	/// </summary>
	private JUMPSTATE			oldState;
	private int					changeCnt;
	/// <summary>
	/// Cleared when the player uses the special item. A perfect is counted only if this stays true
	/// and powerRate ends at exactly 1.
	/// </summary>
	private bool perfectFlag = true;
	/// <summary>
	/// The intro UI is drawn with immediate-mode GUI only while mainState is the intro; no other
	/// state draws anything here.
	/// </summary>
	void OnGUI() 
	{
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO)		
		{
			return;
		}
		
		m_IntroUI.renderGUI();
	}
	
	/// <summary>
	/// 0 until the first mainPlay step, which switches the camera to type 2 once and then sets this
	/// to 1.
	/// </summary>
	private int firstTime = 0;
	
	// Use this for initialization
	private void Start () 
	{
		//special item
        bool hasItem = cClientInfo.instance.HasItem(ItemType.skill_energy_up);
        // Outside training, the skill item is marked as used only in multiplayer, and only when
        // the network reports at least one energy-up use. In training and in single play the used
        // flag is false.
        if (cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING)
        {
            bool itemUse = false;
            if (cGlobalManager.instance.MultiPlay)
            {
                if (cNetworkClient.instance.m_NetworkSkillEnergyUpCnt > 0)
                {
                    itemUse = true;
                }
            }
            m_SPItem.settingItem(0, hasItem, itemUse);
        }
        else
        {
			m_SPItem.settingItem(0, hasItem, false);
        }
		
		//basic power
		int myBasePower;
		int myBaseSpeed;

		// Power and speed are summed from the baby's base stats, its equipped package, each
		// equipped part, mission bonuses and flat item bonuses. The sums are then scaled by the
		// item ratios and divided by 10 with integer division. For example, base 300, package 50,
		// parts 30 and 20, no bonuses and a ratio of 1.0 give 400, so stPower is 40.
		List<int> myEquip = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		myBasePower = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		myBaseSpeed = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
		
		cShopItem.pkgInfo_s mypkg = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		// An id of -1 means no package, so no package stats are added.
		if(mypkg.id != -1)
		{
			myBasePower += mypkg.power;
			myBaseSpeed += mypkg.speed;
		}
		
		for(int i = 0; i < myEquip.Count; i++)
		{
			cPartsInfo myParts = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, myEquip[i]);
			myBasePower += myParts.power;
			myBaseSpeed += myParts.speed;
		}
		myBasePower += cClientInfo.instance.MissionPower;
		myBaseSpeed += cClientInfo.instance.MissionSpeed;
		
		myBasePower += cClientInfo.instance.ItemPowerPlus;
		myBaseSpeed += cClientInfo.instance.ItemSpeedPlus;
		
		// The casts truncate toward zero, so a ratio of 1.15 on 401 gives 461.
		myBasePower = (int)(myBasePower * cClientInfo.instance.ItemPowerRatio);
		myBaseSpeed = (int)(myBaseSpeed * cClientInfo.instance.ItemSpeedRatio);
		
		xr_GameData.instance.player.stPower = myBasePower/10;
		xr_GameData.instance.player.stSpeed = myBaseSpeed/10;
		
		if(!cGlobalManager.instance.MultiPlay)
		{
			int cpuBasePower;
			int cpuBaseSpeed;
			// In single play the CPU stats grow by 10 per Rotation and are capped at 1000 before
			// the divide, so npc stats never go above 100. For example, base 700 with Rotation 5
			// gives 750, so npc stPower is 75.
			cpuBasePower = cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
			cpuBaseSpeed = cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);
			cpuBasePower += cGlobalManager.instance.Rotation * 10;
			cpuBaseSpeed += cGlobalManager.instance.Rotation * 10;
			
			if(cpuBaseSpeed > 1000) cpuBaseSpeed = 1000;
			if(cpuBasePower > 1000) cpuBasePower = 1000;
			
			xr_GameData.instance.npc.stPower = cpuBasePower/10;
			xr_GameData.instance.npc.stSpeed = cpuBaseSpeed/10;
		}
		else
		{	
			// In multiplayer the opponent's stats go through the same package, parts, mission,
			// item and ratio steps as the local player's, using values received in cNetworkClient,
			// and are stored in npc.
			List<int> enemyEquip = cNetworkClient.instance.m_NetworkEquip;
			int enemyBasePower;
			int enemyBaseSpeed;
			enemyBasePower = cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
			enemyBaseSpeed = cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);
			
			cShopItem.pkgInfo_s enemypkg = cShopItem.instance.GetPackageInfo(cNetworkClient.instance.m_NetworkPkgEquip);
			if (enemypkg.id != -1)
			{
				enemyBasePower += enemypkg.power;
				enemyBaseSpeed += enemypkg.speed;
			}
			
			for(int i = 0; i < enemyEquip.Count; i++)
			{
				cPartsInfo enemyParts = cShopItem.instance.GetPartsInfo(cNetworkClient.instance.m_NetworkBabyWho, enemyEquip[i]);
				enemyBasePower += enemyParts.power;
				enemyBaseSpeed += enemyParts.speed;
			}
			enemyBasePower += cNetworkClient.instance.m_NetworkMissionPower;
			enemyBaseSpeed += cNetworkClient.instance.m_NetworkMissionSpeed;
			
			enemyBasePower += cNetworkClient.instance.m_NetworkItemPowerPlus;
			enemyBaseSpeed += cNetworkClient.instance.m_NetworkItemSpeedPlus;
			
			enemyBasePower = (int)(enemyBasePower * cNetworkClient.instance.m_NetworkItemPowerRatio);
			enemyBaseSpeed = (int)(enemyBaseSpeed * cNetworkClient.instance.m_NetworkItemSpeedRatio);
			
			xr_GameData.instance.npc.stPower = enemyBasePower/10;
			xr_GameData.instance.npc.stSpeed = enemyBaseSpeed/10;
		}
		// Deactivating both stage roots and then reactivating only Stage leaves Stage_ss off,
		// whatever state the scene was saved in.
		Stage.SetActiveRecursively(false);
		Stage_ss.SetActiveRecursively(false);
		Stage.SetActiveRecursively(true);
		
		// Training has no intro, so Init is skipped here and the intro UI is destroyed further
		// down.
		if( cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING)
		{
			if(cGlobalManager.instance.MultiPlay)
			{
				// Both sides pass the player-1 user's id and country first, so both devices list
				// the two players in the same order.
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER1)
				{
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_JUMPROPE, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkId,
						cClientInfo.instance.Country, cNetworkClient.instance.m_NetworkCountry); 
				}
				else 
				{
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_JUMPROPE, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.UserID,
						cNetworkClient.instance.m_NetworkCountry, cClientInfo.instance.Country);
				}	
			}
			else 
			{
				// Maps the arcade CPU character to its display name; any other value leaves the
				// name empty.
				string cpuBabyName = string.Empty;
				switch(cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:
					cpuBabyName = "DOOGIE";
					break;
				case babyWho_e.inHouseArcadeFootFighter:
					cpuBabyName = "CAFLEO";
					break;
				case babyWho_e.inHouseArcadeJumper:
					cpuBabyName = "ZAMBIE";
					break;
				case babyWho_e.inHouseArcadeMonkey:
					cpuBabyName = "DONBURI";
					break;
				case babyWho_e.inHouseArcadeClimber:
					cpuBabyName = "MOMOKA";
					break;
				case babyWho_e.inHouseArcadeSkater:
					cpuBabyName = "PANPAN";
					break;
				}
				// Single play passes the current arcade stage instead of the Olympic scene order,
				// and -1 as the CPU's country.
				m_IntroUI.Init(false, cClientInfo.instance.SportsCurStage, gameID_e.eID_JUMPROPE, cClientInfo.instance.UserID, cpuBabyName,
					cClientInfo.instance.Country, -1);
			}
		}		
		
		xr_GameData.instance.mainTimer = 0;
		xr_GameData.instance.mainTimerMax = 40;
		// Non-training single play adds a quarter of the stage index, clamped to 0..40, using
		// integer division. Stage 10 gives 40 + 9/4 = 42, and stage 41 or later gives the maximum
		// of 50.
		if(!cGlobalManager.instance.MultiPlay && cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING)
		{
			xr_GameData.instance.mainTimerMax = 40 + Mathf.Clamp(cClientInfo.instance.SportsCurStage - 1, 0, 40)/4;
		}
		// Starting point for the real-time camera ramp in mainStart.
		currTime = Time.realtimeSinceStartup;
		
		// Training jumps straight to mainStart with an unbounded timer, so it can only end through
		// the power check in setResult.
		if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
		{
			m_IntroUI.Destroy();
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
			xr_GameData.instance.mainTimerMax = float.MaxValue;
			xr_GameData.instance.resultPos = new Vector3(-5.0f, 0, 0);
		}
		else
		{
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_INTRO;
		}
		
		// Two floats are exchanged per send, matching the sendFData[0] and sendFData[1] slots
		// filled in networkSetting and mainEnd.
		xr_Network.instance.setDataSize(2);
		// BGM 재생 시작
		cSoundManager.instance.playBGM(bgmSource, true);
		
		// 네트워크 연결되어 있다면 네트워크 관련 데이터 초기화.
		if( cGlobalManager.instance.MultiPlay)
		{
			// When the opponent id is empty, the window opened here only disconnects and leaves on
			// OK. When there is no peer type, the window's OK may also report a walkover to the
			// server.
			if( "" == cNetworkClient.instance.m_NetworkId)
				cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P_OUT", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.eGS_Occur_Error));
			else if( cNetworkClient.instance.PeerType == PeerType.NONE)
				cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.eGS_Occur_Error));
		}
	}
	
	/// <summary>
	/// Window handling runs before the state machine, and returning early from it freezes the game
	/// for that step. In single play an open MENU window forces pause on and skips the state; with
	/// no window open, pause is cleared again.
	/// </summary>
	void FixedUpdate () 
	{
		if( cWindowManager.instance.WindowOn)
		{
			if( !cGlobalManager.instance.MultiPlay)
			{
				if( cWindowManager.instance.Name == "MENU")
				{
					if( !xr_GameData.instance.pause)
						xr_GameData.instance.pause = !xr_GameData.instance.pause;
					
					return;
				}
			}
			else
			{
				// In multiplayer, a suspend reported by the network replaces the menu or waiting
				// window with the suspend window.
				if( cWindowManager.instance.Name == "MENU" ||  cWindowManager.instance.Name == "WAITING_RESPONSE")
				{
					if( xr_Network.instance.NetworkSuspend)
					{
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
						return;
					}
				}
				else if( cWindowManager.instance.Name == "WAITING_SUSPEND")
				{
					// The suspend window closes itself once the network resumes, and the state
					// machine still runs on this step.
					if( !xr_Network.instance.NetworkSuspend)
						cWindowManager.instance.DestroyCurWindow();
				}
	            else if( cWindowManager.instance.Name == "WAIT_CONNECTION" || cWindowManager.instance.Name == "LOST_CONNECTION")
	            {
					// Against a dummy opponent, the connection windows freeze the game.
					if( cNetworkClient.instance.m_NetworkIsDummy)
						return;
	            }
				else if (cWindowManager.instance.Name == "WAITING_RESPONSE_DUMMY")
				{
					// The dummy wait window closes when the check is over or the timer has dropped
					// under 2 seconds. The state machine is skipped on this step either way.
					if (!cNetworkClient.instance.WaitingCheck || cNetworkClient.instance.CheckConnectionTimeCnt < 2.0f)
					{
						cWindowManager.instance.DestroyCurWindow();
					}
					return;
				}
			}
		}
		else
		{
			if( cGlobalManager.instance.MultiPlay)
			{
				// With no window open, a multiplayer suspend opens the suspend window and skips
				// this step. A dummy-opponent check running longer than 2 seconds opens the dummy
				// wait window but lets this step go on.
				if( xr_Network.instance.NetworkSuspend)
				{
					cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
					return;
				}
				if(cNetworkClient.instance.m_NetworkIsDummy && cNetworkClient.instance.WaitingCheck)
				{
					if (cNetworkClient.instance.CheckConnectionTimeCnt > 2.0f)
					{
						cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE_DUMMY");
					}
				}
			}
			else
			{
				if (xr_GameData.instance.pause)
					xr_GameData.instance.pause = false;
			}
		}
        // Each fixed step runs exactly one state handler; mainReady has an empty body.
        switch (xr_GameData.instance.mainState)
        {
            case MAINSTATE.sMAIN_INTRO:
                mainIntro();
                break;

            case MAINSTATE.sMAIN_START:
                mainStart();
                break;

            case MAINSTATE.sMAIN_READY:
                mainReady();
                break;

            case MAINSTATE.sMAIN_PLAY:
                mainPlay();
                break;

            case MAINSTATE.sMAIN_RESULT:
                mainResult();
                break;

            case MAINSTATE.sMAIN_END:
                mainEnd();
                break;
        }
    }
	
	/// <summary>
	/// Records this event as a walkover with 0 points and 0 con in the SportsResult slot for the
	/// current scene order. The order is 1-based, hence the -1. It then reports the match totals
	/// and asks for the opponent's rank.
	/// </summary>
	void SendResultDisconnected()
	{
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_JUMPROPE;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = 0;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = MatchResult.Walkover;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = 0;
		cNetworkClient.instance.send_ReqOlympicGameResult(MatchResult.Walkover,
			cGlobalManager.instance.getSportsMatchPoint(),
			cGlobalManager.instance.getSportsMatchGotCon());
		cNetworkClient.instance.send_ReqOpponentRank();
		
		cStatisticManager.instance.OlympicMatchup();
	}
	
	/// <summary>
	/// Acts on the OK or Cancel result (Result == 1) of whichever modal window is open; nothing
	/// runs while a scene fade is in progress.
	/// </summary>
	void Update () 
	{
		if( cSceneManager.instance.Fading)			// 로딩 중일때는 처리하지 않는다.
			return;
		
		if(cWindowManager.instance.Name == "DISCONNECT_P2P")
		{
			if( cWindowManager.instance.Result == 1)		// OK
			{
				cWindowManager.instance.DestroyCurWindow();
				
				// While still connected to the server, the event is reported as a walkover;
				// otherwise the peer link is dropped and the stage scene loads.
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
		else if( cWindowManager.instance.Name == "DISCONNECT_P2P_OUT")
		{
			if( cWindowManager.instance.Result == 1)		// OK
			{
				cWindowManager.instance.DestroyCurWindow();
				cNetworkClient.instance.DisconnectP2P();
				cSceneManager.instance.LoadLevel("stageScene");
			}
		}
	    else if (cWindowManager.instance.Name == "LOST_CONNECTION")
	    {
			if (cWindowManager.instance.Result == 1)
			{
	            cWindowManager.instance.DestroyCurWindow();
				// On a lost connection, network info and results are cleared and the statistics
				// timer is closed before returning to the stage scene.
				cNetworkClient.instance.ResetNetworkInfo();
				cNetworkClient.instance.ResetNetworkResult();
				cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
	            cSceneManager.instance.LoadLevel("stageScene");
			}
	    }
		else if(cWindowManager.instance.Name == "WAITING_RESPONSE")
		{
			if( cWindowManager.instance.Result == 1)		// Cancel
			{
				// 진행중이던 게임을 취소한다.
				cWindowManager.instance.DestroyCurWindow();
				
				// If connected, a walkover is reported; otherwise the game goes straight back to
				// the stage scene. In both cases the server is then told about the forced exit.
				if(cNetworkClient.instance.Connected)
				{
					SendResultDisconnected();		
				}
				else
				{
					cSceneManager.instance.LoadLevel("stageScene");
				}
				
				// 서버에 강제종료하러 왔다고 보낸다.
				cNetworkClient.instance.send_ForceDisconnect();
			}
		}
		else if( cWindowManager.instance.Name == "WAITING_SUSPEND")
		{
			if( cWindowManager.instance.Result == 1)		// Cancel
			{
				// 진행중이던 게임을 취소한다.
				cWindowManager.instance.DestroyCurWindow();
				
				if(cNetworkClient.instance.Connected)
				{
					SendResultDisconnected();	
				}
				else
				{
					cSceneManager.instance.LoadLevel("stageScene");
				}

				cNetworkClient.instance.send_ForceDisconnect();
			}
		}
		else if(cWindowManager.instance.Name == "LEVEL_UP")
		{
			if( cWindowManager.instance.Result == 1)		// OK
			{
	            cWindowManager.instance.DestroyCurWindow();
			}
		}
	}
	
	private void mainIntro()
	{
		// Keeps the game paused and the pause button hidden on every step until the intro UI
		// reports it has finished, then restores both and moves to mainStart.
		xr_GameData.instance.pause = true;
		pauseUI.active = false;
		if( m_IntroUI.ProcessEnd == true)
		{
			m_IntroUI.Destroy();
			pauseUI.active = true;
			xr_GameData.instance.pause = false;
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
		}
	}
	
	/// <summary>
	/// 게임 시작 처리
	/// </summary>
	private void mainStart()
	{
		xr_GameData.instance.cameraGap = new Vector3(0, 1.5f, 0);
		xr_GameData.instance.cameraType = 1;
		// The camera speed grows in line with real time since Start: 4.8 seconds after Start it is
		// 4.8 / 80 / 1.2 = 0.05.
		xr_GameData.instance.cameraSpeed = (Time.realtimeSinceStartup - currTime) / 80 / 1.2f;
		// Both powerRates are reset to 1 on every opening step, so play begins at full power; in
		// training the npc is set to 0 instead.
		xr_GameData.instance.player.powerRate = 1;
		xr_GameData.instance.npc.powerRate = 1;
		if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
			xr_GameData.instance.npc.powerRate = 0;
		
		if(openingSpeed < 0.45f)
		{	
			openingSpeed += 1.0f/120f;
		}
		
		// The bases stop moving once the summed distance reaches 36; until then both move the same
		// amount in opposite directions each step.
		if(openingCnt < 36f)
		{	
			openingCnt += openingSpeed;
			
			ropeBase1.localPosition += new Vector3(openingSpeed, 0, 0);
			ropeBase2.localPosition -= new Vector3(openingSpeed, 0, 0);
		}
		else
		{
			// After the bases stop, one second of fixed time fades the rope in to about 0.3 alpha,
			// and then the game moves to ready. In multiplayer this happens only once both sides
			// are ready or the opponent is a dummy, and send_Ready is repeated on every step until
			// then.
			if(frameCnt < 1.0f)
			{
				frameCnt += Time.fixedDeltaTime;
				
				if(ropeAlpha <= 0.3f)
				{
					ropeAlpha += 1.0f/120f;
				}   
				
				rope.material.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, ropeAlpha));
			}
			else
			{
				if( cGlobalManager.instance.MultiPlay)
				{
					xr_Network.instance.send_Ready();
					if( cGlobalManager.instance.AllReady || cNetworkClient.instance.m_NetworkIsDummy)
					{
						xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
						xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
						xr_GameData.instance.cameraSpeed = 0.1f;
						currTime = 0;
						frameCnt = 0;
					}
				}
				else
				{
					xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
					xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
					xr_GameData.instance.cameraSpeed = 0.1f;
					currTime = 0;
					frameCnt = 0;
				}
			}
		}
		
		if (!cGlobalManager.instance.MultiPlay)
		{
			// In single play a click skips the opening: the bases snap to their end positions at x
			// = ±30 and the rope jumps to 0.3 alpha.
			if (Input.GetMouseButtonDown(0))
			{

				ropeAlpha = 0.3f;
				rope.material.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, ropeAlpha));

				ropeBase1.localPosition = new Vector3(30.0f, -3.7f, 0);
				ropeBase2.localPosition = new Vector3(-30.0f, -3.7f, 0);

				xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
				xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
				xr_GameData.instance.cameraSpeed = 0.1f;
				currTime = 0;
				frameCnt = 0;
			}
		}
    }

    /// <summary>
    /// 게임 준비 처리
    /// </summary>
    private void mainReady()
    {
    }

    /// <summary>
    /// 게임 처리 처리
    /// </summary>
	private void mainPlay()
	{
		if( firstTime == 0)
		{
			xr_GameData.instance.cameraType = 2;
			firstTime = 1;
		}
		
		// Items run before the network send, so a powerRate raised by an item this step goes out
		// in sendFData[1]. The end checks run last, on the updated rates.
		specialItem();
		
		networkSetting();
		
		controlCamera();
        setResult();
    }
	
	private void specialItem()
	{
		//item player
		if(xr_GameData.instance.player.powerRate < 1f && xr_GameData.instance.player.powerRate != 0)
		{
			m_SPItem.setReadyP(true);
			if(m_SPItem.getHitItemP())
			{
				xr_GameData.instance.sendAutoFlag = 2;
				perfectFlag = false;
				xr_GameData.instance.player.powerRate += 0.2f;
				xr_GameData.instance.player.powerRate = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0, 1);
			}
		}
		else
		{
			m_SPItem.setReadyP(false);
		}
		
		
		//item npc
		if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
		{
			// A live opponent's item use arrives as receiveAutoFlag 2 and only plays the npc item
			// effect; the npc's powerRate is not changed here.
			if(xr_GameData.instance.receiveAutoFlag == 2)
			{
				m_SPItem.useItemNPC();
			}
		}
		else
		{
			// Otherwise the npc may use its item at random once its rate is below 0.5. The chance
			// per step is round((1 - powerRate) * 10) in 10000, for example 7 in 10000 at 0.3 and
			// 10 in 10000 at 0. A hit adds 0.2, clamped to 1.
			if(xr_GameData.instance.npc.powerRate < 0.5f)
			{
				if(UnityEngine.Random.Range(0, 10000) < Mathf.RoundToInt((1-xr_GameData.instance.npc.powerRate)*10))
				{
					m_SPItem.useItemNPC();
				}
				if(m_SPItem.getHitItemN())
				{
					xr_GameData.instance.npc.powerRate += 0.2f;
					xr_GameData.instance.npc.powerRate = Mathf.Clamp(xr_GameData.instance.npc.powerRate, 0, 1);
				}
			}
		}
	}
	
	private void networkSetting()
	{
		// sendCnt advances on every play step. With a live opponent, the waiting window opens once
		// networkDTime passes 2 seconds with no window up, and the local state is sent on every
		// fourth step.
		sendCnt = (sendCnt+1)%3000;
		if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
        {
            xr_GameData.instance.networkDTime += Time.fixedDeltaTime;
            if (xr_GameData.instance.networkDTime > 2.0f && !cWindowManager.instance.WindowOn)
            {
                cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE");
            }
            if (sendCnt % 4 == 0)
            {
				int state = 0;
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER1)
				{
					// A changed jump state is added as jState * 10000 on this send and the next
					// three (changeCnt 0 to 3) before oldState accepts it. Player 1 adds it to the
					// rope angle; player 2 sends the state value alone.
					if(oldState != xr_GameData.instance.player.jState)
					{
						state = (int)xr_GameData.instance.player.jState*10000;
						if(changeCnt < 3)
							changeCnt++;
						else
						{
							changeCnt = 0;
							oldState = xr_GameData.instance.player.jState;
						}
					}
					xr_GameData.instance.sendFData[0] = xr_GameData.instance.ropeAngle + state;
				}
				else
				{
					if(oldState != xr_GameData.instance.player.jState)
					{
						state = (int)xr_GameData.instance.player.jState*10000;
						if(changeCnt < 3)
							changeCnt++;
						else
						{
							changeCnt = 0;
							oldState = xr_GameData.instance.player.jState;
						}
					}
					xr_GameData.instance.sendFData[0] = state;
				}
				
                // During play, sendFData[1] carries powerRate; mainEnd reuses the slot for the
                // 99999 end marker.
                xr_GameData.instance.sendFData[1] = xr_GameData.instance.player.powerRate;
				
                xr_Network.instance.send_KeyState(true);
            }
        }
	}
	
	private void controlCamera()
	{
		xr_GameData.instance.cameraMoveSpeed = 0.2f;
		xr_GameData.instance.cameraGap = new Vector3(0, 0, 0);
		// This runs only while the player's powerRate is above the threshold 1 / (5 + (stPower -
		// 20) / 15). For example, the threshold is 0.2 at stPower 20 and 1/7 ≈ 0.143 at stPower
		// 50. frameCnt counts only these steps.
		if(xr_GameData.instance.player.powerRate > 1.0f/(5+(xr_GameData.instance.player.stPower - 20)/15f))
		{
			frameCnt += 1;
			// Every 180 counted steps the base camera is picked: 2 or 4, each with probability
			// 2/5, or 6 with probability 1/5.
			if(frameCnt%(180) == 0)// 3초
			{
				switch (UnityEngine.Random.Range(0, 5))
				{
				    case 0:
				    case 1:
				        xr_GameData.instance.cameraType = 2;
				        break;
				    case 2:
				    case 3:
				        xr_GameData.instance.cameraType = 4;
				        break;
				    case 4:
				        xr_GameData.instance.cameraType = 6;
				        break;
				}   
			}
			// Every 100 steps, an even camera type drops to the odd type below it with a 1/4
			// chance, and an odd type goes back up. At 900, a multiple of both, the pick above
			// runs first and this toggle follows it.
			if(frameCnt % (100) == 0)// 1.67초
			{
				if(xr_GameData.instance.cameraType % 2 == 0)
				{
					if(UnityEngine.Random.Range(0, 4) == 0)
					{
						xr_GameData.instance.cameraType -= 1;
					}  
				}
				else
					xr_GameData.instance.cameraType += 1;
			}
		}
	}
	
	private void setResult()
	{
		// On time-up the camera pulls back and currTime adds up frame time. After 1.25 seconds the
		// rope fades by 0.005 per step, and the winner is decided only when alpha reaches 0.
		if( xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer)
		{
			// 기록을 보여주마~
			xr_GameData.instance.cameraType = 2;
			xr_GameData.instance.cameraGap = new Vector3(0, 5.0f, 10.0f);
			xr_GameData.instance.cameraSpeed = 0.05f;
			xr_GameData.instance.cameraMoveSpeed = 0.05f;
			currTime += Time.deltaTime;
			if(currTime > 1.25f)
			{
				ropeAlpha -= 0.005f;
				rope.material.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, ropeAlpha));
			}
			
			if (ropeAlpha <= 0)
			{
			    // 줄넘기 종료
			    currTime = 0;
			    frameCnt = 0;
			    xr_GameData.instance.cameraGap = new Vector3(0, 0, 0);
			    xr_GameData.instance.cameraType = (int)CAMERATYPE.eCam_Record;

			    // In multiplayer the higher powerRate wins; equal rates give a draw, with both
			    // sides shown losing.
			    if (cGlobalManager.instance.MultiPlay)
			    {
			    	if( xr_GameData.instance.player.powerRate == xr_GameData.instance.npc.powerRate)
			        {
			            xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			            xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			            xr_GameData.instance.win = RESULT.sRESULT_DRAW;
			            cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
			        }
			        else if (xr_GameData.instance.player.powerRate < xr_GameData.instance.npc.powerRate)
			        {
			            xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			            xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_WIN;
			            xr_GameData.instance.win = RESULT.sRESULT_LOSE;
			            cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
			        }
			        else if (xr_GameData.instance.player.powerRate > xr_GameData.instance.npc.powerRate)
			        {
			            xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_WIN;
			            xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			            xr_GameData.instance.win = RESULT.sRESULT_WIN;
			            cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
			            cSoundManager.instance.playResultSound();
			        }
			    }
			    else
			    {
			    	// Single play judges each side against its own threshold. The player's
			    	// threshold decides completed or failed, and the npc's decides only its win or
			    	// lose pose.
			    	if(xr_GameData.instance.player.powerRate > 1.0f/(5+(xr_GameData.instance.player.stPower - 20)/15f))
			        {
			            xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_WIN;
			            xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
			        }
			        else
			        {
			            xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			            xr_GameData.instance.win = RESULT.sRESULT_FAILED;
			        }
			    	cSoundManager.instance.SetBGMOn(false);
					cSoundManager.instance.playPeopleWinSoundLoop();
			        cSoundManager.instance.playResultSound();
			        if(xr_GameData.instance.npc.powerRate < 1.0f/(5+(xr_GameData.instance.npc.stPower - 20)/15f))
			        {
			            xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			        }
			        else
			        {
			            xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_WIN;
			        }
			    }
			    xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
			}
        }
        else
        {
	        // 결과 처리.. 한쪽이 못 하겠다~@!
	    	if(cGlobalManager.instance.MultiPlay)
	    	{
	    		// Before time is up, multiplayer ends early once either side has been under its
	    		// threshold for more than 2 seconds of added-up frame time. It then compares
	    		// powerRate as on time-up and sets mainTimer to mainTimerMax.
	    		if(xr_GameData.instance.player.powerRate < 1.0f/(5+(xr_GameData.instance.player.stPower - 20)/15f) ||
	    			xr_GameData.instance.npc.powerRate < 1.0f/(5+(xr_GameData.instance.npc.stPower - 20)/15f))
	    		{
	    			currTime += Time.deltaTime;
			        if (currTime > 2)
			        {
			            currTime = 0;
			            frameCnt = 0;
			            xr_GameData.instance.cameraType = (int)CAMERATYPE.eCam_Record;
			            if (xr_GameData.instance.player.powerRate == xr_GameData.instance.npc.powerRate)
			            {
			                xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			                xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			                xr_GameData.instance.win = RESULT.sRESULT_DRAW;
			                cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
			            }
			            else if (xr_GameData.instance.player.powerRate < xr_GameData.instance.npc.powerRate)
			            {
			                xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			                xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_WIN;
			                xr_GameData.instance.win = RESULT.sRESULT_LOSE;
			                cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
			            }
			            else if (xr_GameData.instance.player.powerRate > xr_GameData.instance.npc.powerRate)
			            {
			                xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_WIN;
			                xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			                xr_GameData.instance.win = RESULT.sRESULT_WIN;
			                cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleWinSoundLoop();
			                cSoundManager.instance.playResultSound();
			            }

			            xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
			            xr_GameData.instance.mainTimer = xr_GameData.instance.mainTimerMax;
			        }
	    		}
	    	}
	    	else
	    	{
	    		// Single play ends early only on the player's threshold. In training the run
	    		// counts as completed if any jumps were recorded; otherwise the player fails, and
	    		// the npc's own threshold decides its pose.
	    		if(xr_GameData.instance.player.powerRate < 1.0f/(5+(xr_GameData.instance.player.stPower - 20)/15f))
	    		{
	    			currTime += Time.deltaTime;
			        if (currTime > 2)
			        {
			            currTime = 0;
			            frameCnt = 0;
			            xr_GameData.instance.cameraType = (int)CAMERATYPE.eCam_Record;
			            if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
			            {
							if(xr_GameData.instance.record > 0)
							{
								xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_WIN;
								xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
								xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
								xr_GameData.instance.mainTimer = xr_GameData.instance.mainTimerMax;
								cSoundManager.instance.SetBGMOn(false);
								cSoundManager.instance.playPeopleWinSoundLoop();
			        			cSoundManager.instance.playResultSound();
							}
							else
							{
								xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
								xr_GameData.instance.win = RESULT.sRESULT_FAILED;
								xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
								xr_GameData.instance.mainTimer = xr_GameData.instance.mainTimerMax;
								cSoundManager.instance.SetBGMOn(false);
								cSoundManager.instance.playPeopleLoseSoundLoop();
							}
			            }
			            else
			            {
			                xr_GameData.instance.player.jState = JUMPSTATE.sJUMP_LOSE;
			                xr_GameData.instance.win = RESULT.sRESULT_FAILED;
			                xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
			                xr_GameData.instance.mainTimer = xr_GameData.instance.mainTimerMax;
			                if(xr_GameData.instance.npc.powerRate < 1.0f/(5+(xr_GameData.instance.npc.stPower - 20)/15f))
			                {
			                    xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_LOSE;
			                }
			                else
			                {
			                    xr_GameData.instance.npc.jState = JUMPSTATE.sJUMP_WIN;
			                }
			                cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
			            }
			        }
	    		}
	    	}
		}
    }

    private void mainResult()
    {
        // Raises the matching result UI state on every frame, then waits 2.5 seconds of frame time
        // (3.5 for a completed run) before applying statistics and rewards once and moving to
        // mainEnd.
        switch (xr_GameData.instance.win)
        {
            case RESULT.sRESULT_COMPLETED:
                xr_GameData.instance.completed = UISTATE.sUI_PROCESS;
                break;

            case RESULT.sRESULT_FAILED:
                xr_GameData.instance.failed = UISTATE.sUI_PROCESS;
                break;

            case RESULT.sRESULT_WIN:
            case RESULT.sRESULT_LOSE:
            case RESULT.sRESULT_DRAW:
                xr_GameData.instance.result = UISTATE.sUI_PROCESS;
                break;
        }
        xr_GameData.instance.cameraType = (int)CAMERATYPE.eCam_Result;
        frameCnt += Time.deltaTime;

        float endTime = 2.5f;
        if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
        {
            endTime = 3.5f;
        }
        if (frameCnt > endTime)
        {
            frameCnt = 0;
			// statistic 쪽 코드 Start
            if (cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING &&
				cClientInfo.instance.JumpRopeBestCount < xr_GameData.instance.record)
			{
				isNewRecord = true;
				cClientInfo.instance.JumpRopeBestCount = xr_GameData.instance.record;
			}
			if (perfectFlag && xr_GameData.instance.player.powerRate == 1.0f)
			{
				cClientInfo.instance.JumpRopePerfectCount++;
			}
			cClientInfo.instance.JumpRopeJumpTotalCount += xr_GameData.instance.record;
			cClientInfo.instance.WriteOlympicDataFile();
			// 결과창 띄우기
			pauseUI.SetActiveRecursively(false);
            m_ResultOlympic.ShowUI = true;
			int exp = 0;
			int con = 0;
			MatchResult winResult = MatchResult.Win;
			if (!cGlobalManager.instance.MultiPlay)
			{
				if (cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
				{
					if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
					{
						// Training reward: exp = ceil(clamp(record - 10, 1, 90) / 4.5) and con =
						// ceil(exp / 3). A record of 55 gives exp 10 and con 4, and any record up
						// to 14 gives 1 and 1, before the item and challenge ratios truncate them.
						exp = Mathf.CeilToInt(Mathf.Clamp(xr_GameData.instance.record - 10, 1, 90) / 4.5f);
						con = Mathf.CeilToInt(exp / 3.0f);
					}
					else
					{
						exp = 0;
						con = 0;
					}
					
					// item
					exp = (int)(exp*cClientInfo.instance.ItemExpRatio);
					con = (int)(con*cClientInfo.instance.ItemMedlaRaio);
					
					con = (int)(con*cClientInfo.instance.ChallengeMedalPercent);
					
					cClientInfo.instance.Exp += exp;
					cClientInfo.instance.Con += con;
					cClientInfo.instance.WriteDataFile();
					m_ResultOlympic.SetChallenge(cClientInfo.instance.Exp, exp, con, cClientInfo.instance.JumpRopeRank, cClientInfo.instance.JumpRopeBestCount, xr_GameData.instance.record, isNewRecord);
					// 챌린지 기록 보내고 클리어
					cStatisticManager.instance.OlympicChallenge(gameID_e.eID_JUMPROPE);
				}
				else
				{
					if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
					{
						// Arcade win: exp = floor((clamp(floor((stage - 1) * 0.2631) + 1, 1, 30) +
						// 65) * 0.6666). Stage 20 gives floor(19 * 0.2631) = 4, so exp = floor(70
						// * 0.6666) = 46. Medals come from ArcadeMedal with the stage clamped to
						// 1..71.
						exp = Mathf.FloorToInt((Mathf.Clamp(Mathf.FloorToInt((cClientInfo.instance.SportsCurStage - 1) * 0.2631f) + 1, 1, 30) + 65) * 0.6666f);
						con = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage, 1, 71)-1];
						
						//item
						exp = (int)(exp*cClientInfo.instance.ItemExpRatio);
						con = (int)(con*cClientInfo.instance.ItemMedlaRaio);
						
						con = (int)(con*cClientInfo.instance.ArcadeMedalPercent);
						
						cClientInfo.instance.Exp += exp;
						cClientInfo.instance.Con += con;
						cClientInfo.instance.WriteDataFile();
						m_ResultOlympic.SetWin(cClientInfo.instance.Exp, exp, con, false);
						// A win records the stage as the highest reached and moves on to the next
						// stage; a loss leaves SportsCurStage unchanged.
						if (cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)
						{
							cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
						}
						++cClientInfo.instance.SportsCurStage;
						cClientInfo.instance.WriteOlympicDataFile();
					}
					else
					{
						m_ResultOlympic.SetLose(cClientInfo.instance.Exp, cClientInfo.instance.SportsCurStage);
					}
					cStatisticManager.instance.OlympicArcade();
				}
				cMissionManager.instance.CheckMissionComplete();
			}
			else
			{
				// Multiplayer awards are fixed per outcome (exp and con: win 85 and 20, draw 25
				// and 7, lose 10 and 5), and con is then scaled by MatchupMedalPercent.
				if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
				{
					winResult = MatchResult.Draw;
					exp = 25;
					con = 7;
				}
				else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE)
				{
					winResult = MatchResult.Lose;
					exp = 10;
					con = 5;
				}
				else if (xr_GameData.instance.win == RESULT.sRESULT_WIN)
				{
					winResult = MatchResult.Win;
					exp = 85;
					con = 20;
				}
				con = (int)(con*cClientInfo.instance.MatchupMedalPercent);
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_JUMPROPE;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = exp;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = winResult;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = con;

				if (cNetworkClient.instance.m_NetworkIsDummy)
				{
					// Against a dummy, the dummy's tally gets the values this table gives the
					// opposite outcome, so a local loss credits it with 85 points and 20 con.
					if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
					{
						cDummyManager.instance.GotCon += 7;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr - 1] = 25;
					}
					else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE)
					{
						cDummyManager.instance.GotCon += 20;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr - 1] = 85;
					}
					else if (xr_GameData.instance.win == RESULT.sRESULT_WIN)
					{
						cDummyManager.instance.GotCon += 5;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr - 1] = 10;
					}

					// After the third event, the overall match result is mapped to 0 for win,
					// perfect or walkover, 1 for lose and 2 for draw, and sent for the dummy.
					if (xr_OlympicOrder.instance.sceneOrderCurr == 3)
					{
						int result = 0;
						switch (cGlobalManager.instance.getSportsMatchResult())
						{
							case MatchResult.Win:
							case MatchResult.Perfect:
							case MatchResult.Walkover:
								result = 0;
								break;
							case MatchResult.Lose:
								result = 1;
								break;
							case MatchResult.Draw:
								result = 2;
								break;
						}

						cNetworkClient.instance.send_ReqDummyResut(result, cDummyManager.instance.getSportsMatchPoint());
					}
				}
				// The third event ends the match, which is reported to the server when connected
				// and to the peer otherwise. Earlier events clear both ready flags and the
				// received end marker, so the next event's start and mainEnd's hand-off wait
				// afresh.
				if (xr_OlympicOrder.instance.sceneOrderCurr == 3)
                {
                    if (cNetworkClient.instance.Connected)
                    {
                        cNetworkClient.instance.send_ReqOlympicGameResult(cGlobalManager.instance.getSportsMatchResult(), cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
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
                    cGlobalManager.instance.AllReady = false;
                    cGlobalManager.instance.setReady((int)ePacketUserIndex.ePU_PLAYER1, false);
                    cGlobalManager.instance.setReady((int)ePacketUserIndex.ePU_PLAYER2, false);
                    sendCnt = 0;
                    xr_GameData.instance.receiveFData[1] = 0;
                }
			}
            if (!cGlobalManager.instance.MultiPlay && cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING &&
                xr_GameData.instance.win == RESULT.sRESULT_FAILED)
            {
                cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
            }
            // Zeroing sendCnt here starts mainEnd's 60-step delay.
            sendCnt = 0;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_END;
        }
    }

    private void mainEnd()
    {
        if (cSceneManager.instance.Fading)
            return;		    // 로딩 중일때는 처리하지 않는다.

        // In multiplayer before the last event, each even step after the first 60 sends 99999 in
        // sendFData[1]. It moves to the next event once the peer's marker of at least 99999 has
        // arrived, or at once against a dummy.
        sendCnt = (sendCnt + 1) % 3000;
        if (cGlobalManager.instance.MultiPlay)
        {
            if (sendCnt > 60 && xr_OlympicOrder.instance.sceneOrderCurr != 3 && sendCnt % 2 == 0)
            {
                xr_GameData.instance.sendFData[1] = 99999;
                xr_Network.instance.send_KeyState(true);
                if (xr_GameData.instance.receiveFData[1] >= 99999 || cNetworkClient.instance.m_NetworkIsDummy)
                {
                    xr_OlympicOrder.instance.changeOlympicNetwork();
                }
            }
        }
        else
        {
            // Single play shows the level-up window once per level change, because PrevLevel is
            // synced right after. It also sets review_request when review_status reads 0 and the
            // level is at least 3.
            if (!cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
            {
                cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                // 레벨 업 화면
                cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP", new Rect(240, 160, 220, 110), cClientInfo.instance.Level);
                cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;
                if (PlayerPrefs.GetInt("review_status", 0) == 0 && cClientInfo.instance.Level >= 3)
                {
                    PlayerPrefs.SetInt("review_request", 1);
                }
            }
            cMissionManager.instance.processMissionComplete();
        }

        // After 60 steps, a multiplayer game loads the matchup result scene once the peer result
        // has arrived, and, while connected to the server, once the server result has arrived too.
        if (sendCnt > 60 && cGlobalManager.instance.MultiPlay)
        {
			if (cNetworkClient.instance.Connected)
			{
				if (cNetworkClient.instance.m_ReceivedNetworkResult && cNetworkClient.instance.m_ReceiveServerResult)
                {
                    cStatisticManager.instance.OlympicMatchup();
                    cSceneManager.instance.LoadLevel("matchupResult");
                }
			}
			else
			{
				if (cNetworkClient.instance.m_ReceivedNetworkResult)
                {
                    cStatisticManager.instance.OlympicMatchup();
                    cSceneManager.instance.LoadLevel("matchupResult");
                }
			}
        }
    }

	/// <summary>
	/// In multiplayer, tells the peer when the app goes to the background or comes back; single
	/// play does nothing here.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		// statistic 쪽 코드
		if (pause)
		{
			if (cGlobalManager.instance.MultiPlay)
			{
				xr_Network.instance.send_Suspend();
			}
		}
		else
		{
			if (cGlobalManager.instance.MultiPlay)
			{
				xr_Network.instance.send_Resume();
			}
		}
	}
}
