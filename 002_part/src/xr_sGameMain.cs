/*
 * Drives one 100 m race scene. Start builds both runners' power and speed stats, sets the race
 * time limit and prepares the intro; FixedUpdate then steps a state machine held in
 * xr_GameData.instance.mainState, moving from intro through start, play, result and end. Race
 * state such as runner positions, power rates, times, camera type and UI flags lives on the shared
 * xr_GameData singleton, which this class reads and writes on each fixed step. In multiplayer the
 * opponent's power rate, finish time and position arrive through receiveFData; offline or against
 * a dummy, this class drives the opponent itself. Update only handles the OK button of named popup
 * windows, while FixedUpdate opens and closes the suspend and waiting windows before it runs the
 * current state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Xml.Serialization;

public class xr_sGameMain : MonoBehaviour {

	/// <summary>
	/// Seconds spent in the start state. mainStart adds fixedDeltaTime on each step and resets it
	/// to zero when it enters the ready state.
	/// </summary>
	private float currTime;
	public Camera mainCamera;
	
	public AudioClip bgmSource;

	public cIntroUI m_IntroUI;

	public GameObject pauseUI;

	public xr_uiResultOlympic m_ResultOlympic;

	public xr_uiSpecialItem m_SPItem;

	/// <summary>
	/// Count of play steps. controlCamera picks a new random camera every 120 of them.
	/// </summary>
	private int frameCnt;
	/// <summary>
	/// Despite its name, this is a time in seconds. setResult uses it for the one-second wait after
	/// both runners finish, and mainResult uses it for the result delay. Each resets it to zero
	/// when its wait ends, so the second wait starts from zero.
	/// </summary>
	private float frameCnt1;
	/// <summary>
	/// breakSpeed1 is set when the player first crosses the finish at z below -265, and breakSpeed2
	/// when the opponent does. This makes the slowdown and cheer run once per runner, and the
	/// timeout check in setResult uses both flags to tell whether anyone is still running.
	/// </summary>
	private bool breakSpeed1;
	private bool breakSpeed2;

	/// <summary>
	/// Fixed-step counter that paces network sends. It drops back by 3000 whenever it reaches a
	/// multiple of 3000, so it cycles through 1..2999 and then 0.
	/// </summary>
	private int sendCnt;

	/// <summary>
	/// Experience bounds for the challenge run. The gap challengeMin minus the finish time is
	/// clamped to 1..(challengeMin - challengeMax); see the worked example in mainResult.
	/// </summary>
	private float challengeMin = 13.0f;
	private float challengeMax = 8.0f;

	/// <summary>
	/// Raised in mainResult when a challenge run beats RunBestTime or sets it for the first time,
	/// and then passed to the result UI.
	/// </summary>
	private bool isNewRecord = false;

	/// <summary>
	/// Draws the intro UI only during the intro state; in every other state OnGUI draws nothing.
	/// </summary>
	private void OnGUI()
	{
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO)
			return ;

		m_IntroUI.renderGUI ();
	}

	// Use this for initialization
	private void Start () {
		// Configures the auto-touch special item. useAutoPlay says whether the local client owns
		// the skill item. useWithoutCon can only be true in multiplayer outside the challenge run
		// (ActiveUserIndex 2), where it says whether the peer reported a nonzero auto-touch count.
		bool useAutoPlay = cClientInfo.instance.HasItem(ItemType.skill_auto_touch);
		if (cGlobalManager.instance.ActiveUserIndex != 2) {
			bool useWithoutCon = false;
			if (cGlobalManager.instance.MultiPlay)
				useWithoutCon = cNetworkClient.instance.m_NetworkSkillAutoTouchCnt > 0;
			m_SPItem.settingItem(1, useAutoPlay, useWithoutCon);
		} else {
			m_SPItem.settingItem(1, useAutoPlay, false);
		}

#region [InitState]
		// Player stats start from the chosen character's base power and speed. The code adds the
		// package bonus, each equipped part, mission bonuses and item pluses, multiplies by the
		// item ratios, and finally divides by 10 with integer division. For example, a total of
		// 455 power with ratio 1.0 gives stPower 45.
		List<int> plEquip = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		int myBasePower = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int myBaseSpeed = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

		cShopItem.pkgInfo_s plPackage = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		// A package id of -1 means no package is equipped, so no bonus is added.
		if (plPackage.id != -1) {
			myBasePower += plPackage.power;
			myBaseSpeed += plPackage.speed;
		}

		for (int i = 0; i < plEquip.Count; i++) {
			cPartsInfo tempParts = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, plEquip[i]);
			myBasePower += tempParts.power;
			myBaseSpeed += tempParts.speed;
		}

		myBasePower += cClientInfo.instance.MissionPower;
		myBaseSpeed += cClientInfo.instance.MissionSpeed;

		myBasePower += cClientInfo.instance.ItemPowerPlus;
		myBaseSpeed += cClientInfo.instance.ItemSpeedPlus;

		// The ratios apply after all flat bonuses, and the cast truncates toward zero: 455 * 1.1 =
		// 500.5 becomes 500.
		myBasePower = (int)(myBasePower * cClientInfo.instance.ItemPowerRatio);
		myBaseSpeed = (int)(myBaseSpeed * cClientInfo.instance.ItemSpeedRatio);

		xr_GameData.instance.player.stPower = myBasePower / 10;
		xr_GameData.instance.player.stSpeed = myBaseSpeed / 10;

		// Offline, the CPU opponent's stats are its AI base values raised by 10 per Rotation. Each
		// is capped at 1000 before the division by 10, so the CPU's stPower and stSpeed never
		// exceed 100.
		if (cGlobalManager.instance.MultiPlay == false) {
			int nextBasePower = cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
			int nextBaseSpeed = cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);

			nextBasePower += cGlobalManager.instance.Rotation * 10;
			nextBaseSpeed += cGlobalManager.instance.Rotation * 10;

			if (nextBaseSpeed > 1000)
				nextBaseSpeed = 1000;
			
			if (nextBasePower > 1000)
				nextBasePower = 1000;

			xr_GameData.instance.npc.stPower = nextBasePower / 10;
			xr_GameData.instance.npc.stSpeed = nextBaseSpeed / 10;
		} else {
			// In multiplayer the opponent's stats are built by the same steps as the player's,
			// using the equipment, package, mission and item values the peer sent through
			// cNetworkClient.
			List<int> nextEquip = cNetworkClient.instance.m_NetworkEquip;
			int nextBasePower = cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
			int nextBaseSpeed = cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);

			cShopItem.pkgInfo_s nextPackage = cShopItem.instance.GetPackageInfo(cNetworkClient.instance.m_NetworkPkgEquip);
			if (nextPackage.id != -1) {
				nextBasePower += nextPackage.power;
				nextBaseSpeed += nextPackage.speed;
			}

			for (int i = 0; i < nextEquip.Count; i++) {
				cPartsInfo tempParts = cShopItem.instance.GetPartsInfo(cNetworkClient.instance.m_NetworkBabyWho, nextEquip[i]);
				nextBasePower += tempParts.power;
				nextBaseSpeed += tempParts.speed;
			}

			nextBasePower += cNetworkClient.instance.m_NetworkMissionPower;
			nextBaseSpeed += cNetworkClient.instance.m_NetworkMissionSpeed;

			nextBasePower += cNetworkClient.instance.m_NetworkItemPowerPlus;
			nextBaseSpeed += cNetworkClient.instance.m_NetworkItemSpeedPlus;

			nextBasePower = (int)(nextBasePower * cNetworkClient.instance.m_NetworkItemPowerRatio);
			nextBaseSpeed = (int)(nextBaseSpeed * cNetworkClient.instance.m_NetworkItemSpeedRatio);

			xr_GameData.instance.npc.stPower = nextBasePower / 10;
			xr_GameData.instance.npc.stSpeed = nextBaseSpeed / 10;
		}
#endregion

		// The challenge run skips the intro entirely. Every other mode initialises the intro here
		// with the event order or stage, both names and both countries.
		if (cGlobalManager.instance.ActiveUserIndex != 2) {
			// Intro Setting
			if (cGlobalManager.instance.MultiPlay) {
				// The argument order follows the local slot: slot 0 passes its own id and country
				// first, and any other slot passes the peer's first.
				if (cGlobalManager.instance.ActiveUserIndex == 0) {
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_100M, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkId
						, cClientInfo.instance.Country, cNetworkClient.instance.m_NetworkCountry);
				} else {
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_100M, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.UserID
						, cNetworkClient.instance.m_NetworkCountry, cClientInfo.instance.Country);
				}

			} else {
				// Offline, the opponent's name comes from the CPU character. A CPU character
				// outside these six cases leaves the name empty.
				string nextId = String.Empty;
				switch (cArcadeManager.instance.CpuBabyWho) {
				case babyWho_e.inHouseArcadeBigDigger : 
					nextId = "DOOGIE"; 
					break;
				case babyWho_e.inHouseArcadeClimber : 
					nextId = "MOMOKA"; 
					break;
				case babyWho_e.inHouseArcadeFootFighter : 
					nextId = "CAFLEO"; 
					break;
				case babyWho_e.inHouseArcadeJumper : 
					nextId = "ZAMBIE"; 
					break;
				case babyWho_e.inHouseArcadeSkater : 
					nextId = "PANPAN"; 
					break;
				case babyWho_e.inHouseArcadeMonkey : 
					nextId = "DONBURI"; 
					break;
				}

				// Offline, the stage number takes the place of the event order that multiplayer
				// passes, and -1 is passed as the CPU's country.
				m_IntroUI.Init(false, cClientInfo.instance.SportsCurStage, gameID_e.eID_100M, cClientInfo.instance.UserID, nextId
					, cClientInfo.instance.Country, -1);
			}
		}

		xr_GameData.instance.cameraSpeed = 0.03f;
		xr_GameData.instance.mainTimer = 0.0f;
		xr_GameData.instance.mainTimerMax = 30.0f;

		// Multiplayer and the challenge run keep the 30 second limit; arcade play takes its limit
		// from mRunTime by stage.
		if (cGlobalManager.instance.MultiPlay || cGlobalManager.instance.ActiveUserIndex == 2) {
		} else {
			// The stage minus one is clamped to 0..40 and shifted right by 2 (divided by 4), which
			// gives an index from 0 to 10 that fits the eleven entries. Stage 9 gives 8 >> 2 = 2
			// and a 13 second limit. Any stage from 41 up gives index 10 and 9 seconds, and stage
			// 1 or below gives 15 seconds.
			int[] mRunTime = new int[]{15,14,13,13,12,12,11,11,10,10,9};
			xr_GameData.instance.mainTimerMax = mRunTime[Mathf.Clamp(cClientInfo.instance.SportsCurStage - 1, 0, 40) >> 2];
		}

		// Tutorial mode overrides any stage limit with 30 seconds.
		if (cTutorialManager.instance.TutorialMode) {
			xr_GameData.instance.mainTimerMax	= 30.0f;
		}

		xr_Network.instance.setDataSize (2);
		// The challenge run starts directly in the start state, with the intro UI destroyed and a
		// fixed resultPos. Other modes wait in the intro state until the intro UI reports that it
		// has finished.
		if (cGlobalManager.instance.ActiveUserIndex == 2) {
			m_IntroUI.Destroy ();

			xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
			xr_GameData.instance.resultPos = new Vector3 (-3.0f, 0.0f, 0.0f);

			cSoundManager.instance.playPeopleWinSound();
		} else {
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_INTRO;
		}

		cSoundManager.instance.playBGM (bgmSource, true);

		if (cGlobalManager.instance.MultiPlay) {
			// An empty opponent id means the peer was already gone on load, so the only choice is
			// to leave. A P2P link already down (NONE) shows the second notice.
			if (cNetworkClient.instance.m_NetworkId == string.Empty) {
				cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P_OUT", new Rect(240,160,100,100), cTextManager.instance.GetString(gameString_e.LOST_CONNECTION_MSG));
			} else {
				if (cNetworkClient.instance.PeerType == PeerType.NONE)
					cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P", new Rect(240,160,100,100), cTextManager.instance.GetString(gameString_e.LOST_CONNECTION_MSG));
			}
		}
	}

	/// <summary>
	/// Records the current event as a walkover with no points and no medals, in slot
	/// sceneOrderCurr-1 because sceneOrderCurr counts from 1. It then sends the match result with
	/// the accumulated point and medal totals and asks for the opponent's rank. Update calls it
	/// when a disconnect or waiting window is confirmed while the server connection is still up.
	/// </summary>
	private void SendResultDisconnected()
	{
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID = gameID_e.eID_100M;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point = 0;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result = MatchResult.Walkover;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon = 0;

		cNetworkClient.instance.send_ReqOlympicGameResult(MatchResult.Walkover, cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
		cNetworkClient.instance.send_ReqOpponentRank();

		cStatisticManager.instance.OlympicMatchup();
	}
	
	// Update is called once per frame
	private void Update () {
		// No window result is handled while a scene fade is running.
		if (cSceneManager.instance.Fading)
		   return ;

        // Each branch acts only when its named window returns OK, and destroys the window before
        // acting. Here, if the server connection is still up, the lost peer is reported as a
        // walkover; otherwise the P2P link is dropped and the stage scene is loaded.
        if ("DISCONNECT_P2P" == cWindowManager.instance.Name)
        {
            if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
            {
                cWindowManager.instance.DestroyCurWindow();
                if (cNetworkClient.instance.Connected) {
					SendResultDisconnected();
				} else {
					cNetworkClient.instance.DisconnectP2P(); 
	                cSceneManager.instance.LoadLevel("stageScene");
				}
            }
        }
        else if ("DISCONNECT_P2P_OUT" == cWindowManager.instance.Name)
        {
            // DISCONNECT_P2P_OUT is opened by Start when the peer was gone before the race began.
            // Confirming it always leaves for the stage scene without sending any result.
            if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
            {
                cWindowManager.instance.DestroyCurWindow();
				cNetworkClient.instance.DisconnectP2P(); 
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("LOST_CONNECTION" == cWindowManager.instance.Name)
        {
            // After the server connection is lost, the network info and results are reset and the
            // statistics timer is ended before the stage scene loads.
            if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
            {
                cWindowManager.instance.DestroyCurWindow();
                cNetworkClient.instance.ResetNetworkInfo();
                cNetworkClient.instance.ResetNetworkResult();
                cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("WAITING_RESPONSE" == cWindowManager.instance.Name)
        {
            // Confirming the waiting window gives up on the peer. A walkover is sent if the server
            // connection is up; otherwise the stage scene loads. In both cases a forced disconnect
            // is sent afterwards.
            if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
            {
                cWindowManager.instance.DestroyCurWindow();
                if (cNetworkClient.instance.Connected) {
					SendResultDisconnected();
				} else {
					cSceneManager.instance.LoadLevel("stageScene");
				}
                cNetworkClient.instance.send_ForceDisconnect();
            }
            
        }
		else if ("WAITING_SUSPEND" == cWindowManager.instance.Name)
		{
			// Handled the same way as WAITING_RESPONSE.
			if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
			{
				cWindowManager.instance.DestroyCurWindow();
				if (cNetworkClient.instance.Connected) 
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
        else if ("LEVEL_UP" == cWindowManager.instance.Name)
        {
            if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
            {
                cWindowManager.instance.DestroyCurWindow();
            }
        }


	}

	/// <summary>
	/// Window checks run first on each fixed step and may return before the state machine runs.
	/// Offline, an open MENU window pauses the game and skips the step; with no window open, the
	/// pause is lifted again.
	/// </summary>
	private void FixedUpdate () {
		if (cWindowManager.instance.WindowOn)
		{
			if (cGlobalManager.instance.MultiPlay== false)
			{
				if ("MENU" == cWindowManager.instance.Name)
				{
					if(xr_GameData.instance.pause == false)
					{
						xr_GameData.instance.pause = true;
					}                 
					return;
				}
			}
			else
			{
				// In multiplayer the game is never paused here. Instead, a network suspend
				// replaces the menu or waiting window with WAITING_SUSPEND, and that window closes
				// once the suspend ends.
				if ("MENU" == cWindowManager.instance.Name || "WAITING_RESPONSE" == cWindowManager.instance.Name)
				{
					if (xr_Network.instance.NetworkSuspend == true)
					{
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
						return;
					}
				}
				else if ("WAITING_SUSPEND" == cWindowManager.instance.Name)
				{
					if (xr_Network.instance.NetworkSuspend == false)
					{
						cWindowManager.instance.DestroyCurWindow();						
					}
				}
				else if ("WAIT_CONNECTION" == cWindowManager.instance.Name || "LOST_CONNECTION" == cWindowManager.instance.Name)
				{
					// While a connection window is open against a dummy opponent, the step is
					// skipped. Against a real peer the race keeps running underneath the window.
					if(cNetworkClient.instance.m_NetworkIsDummy == true)
						return ;
				}
				else if ("WAITING_RESPONSE_DUMMY" == cWindowManager.instance.Name)
				{
					// The dummy waiting window closes once the connection check stops waiting or
					// its counter falls back under 2 seconds. The step is skipped on every step
					// while this window is open.
					if(cNetworkClient.instance.WaitingCheck == false || cNetworkClient.instance.CheckConnectionTimeCnt < 2.0f)
					{
						cWindowManager.instance.DestroyCurWindow();
						
					}
					return ;
									
				}
			}
			
		}
		else
		{
			if (cGlobalManager.instance.MultiPlay==true)
			{
				// With no window open, a multiplayer suspend opens WAITING_SUSPEND and skips the
				// step. Against a dummy, a connection check running for over 2 seconds opens
				// WAITING_RESPONSE_DUMMY, which the branch above later closes.
				if (xr_Network.instance.NetworkSuspend == true)
				{
					cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
					return ;
				}
				else
				{
					if(cNetworkClient.instance.m_NetworkIsDummy == true)
					{
						if(cNetworkClient.instance.WaitingCheck == true && cNetworkClient.instance.CheckConnectionTimeCnt > 2.0f)
						{
							cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE_DUMMY");
						}
					}
				}				
			}
			else
			{
			 	if(xr_GameData.instance.pause == true)
				{
					xr_GameData.instance.pause = false;
				}
			}
		}

		// sMAIN_READY does nothing in this class. mainStart sets the ready UI to PROCESS when it
		// enters that state, and nothing in this class moves the state from ready to play.
		switch (xr_GameData.instance.mainState) {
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
	/// Keeps the game paused and the pause button hidden while the intro runs. Once the intro UI
	/// reports ProcessEnd, the intro is destroyed, the pause button returns, the crowd sound plays
	/// and the race moves to the start state.
	/// </summary>
	private void mainIntro()
	{
		xr_GameData.instance.pause = true;
		pauseUI.active = false;

		if (m_IntroUI.ProcessEnd) {
			m_IntroUI.Destroy();
		   pauseUI.active = true;
		   xr_GameData.instance.pause = false;

		   xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;

			cSoundManager.instance.playPeopleWinSound();
		}
	}


	/// <summary>
	/// Plays the opening camera: camera type 2 for the first 1.8 seconds, then type 1. A click
	/// before 1.5 seconds jumps the clock to 1.5 and speeds the camera up, which shortens the
	/// flyover.
	/// </summary>
	private void mainStart()
	{
		currTime += Time.fixedDeltaTime;

		if (currTime < 1.8f) {
			xr_GameData.instance.cameraType = 2;

			if (currTime < 1.5f) {
				if (Input.GetMouseButtonDown(0)) {
					currTime = 1.5f;
					xr_GameData.instance.cameraSpeed = 0.3f;
				}
			}
		} else {
			xr_GameData.instance.cameraType = 1;
			xr_GameData.instance.cameraSpeed = 0.06f;
		}

		// After 3 seconds, offline play enters the ready state at once. Multiplayer sends a ready
		// message on every fixed step until both sides are ready or the opponent is a dummy, and
		// only then changes state and resets the clock.
		if (currTime > 3.0f) {
			if (cGlobalManager.instance.MultiPlay) {
				xr_Network.instance.send_Ready();
				if (cGlobalManager.instance.AllReady || cNetworkClient.instance.m_NetworkIsDummy) {
					xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
					xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
					currTime = 0.0f;
				}
			} else {
				xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
				xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
				currTime = 0.0f;
			}
		}
	}

	private void mainReady()
	{
	}

	/// <summary>
	/// Runs each play step in this order: items, network exchange (which may overwrite the
	/// opponent's state with the peer's), camera, the runners' animation states from their power
	/// rates, and finally setResult. The finish states set in setResult override the states set
	/// earlier in the step.
	/// </summary>
	private void mainPlay()
	{
		specialItem ();
		networkSetting ();
		controlCamera ();

		// 조작방식 변경
		if (xr_GameData.instance.readyRun) {
			if (xr_GameData.instance.player.powerRate < 0.7f) {
				xr_GameData.instance.player.state = SPRISTATE.sSPRI_WALK;
				xr_GameData.instance.readyRun = false;
			}
		} else {
			if (xr_GameData.instance.player.powerRate < 0.1f) {
				xr_GameData.instance.player.state = SPRISTATE.sSPRI_IDLE;
			} else if (xr_GameData.instance.player.powerRate < 0.8f) {
				xr_GameData.instance.player.state = SPRISTATE.sSPRI_WALK;
			} else {
				xr_GameData.instance.readyRun = true;
			}
		}

		// NPC 조작 방식
		if (xr_GameData.instance.npc.powerRate < 0.1f) {
			xr_GameData.instance.npc.state = SPRISTATE.sSPRI_IDLE;
		} else if (xr_GameData.instance.npc.powerRate < 0.8f) {
			xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WALK;
		} else if (cGlobalManager.instance.MultiPlay == false || cNetworkClient.instance.m_NetworkIsDummy) {
			xr_GameData.instance.npc.state = SPRISTATE.sSPRI_RUN;
		}
			
		setResult ();
	}

	/// <summary>
	/// The auto-touch item can only be used before the player passes the finish at z -265. A hit
	/// item turns on the player's autoPlay and sets sendAutoFlag to 2.
	/// </summary>
	private void specialItem()
	{
		if (xr_GameData.instance.player.position.z > -265) {
			m_SPItem.setReadyP(true);
			
			if (m_SPItem.getHitItemP()) {
				xr_GameData.instance.sendAutoFlag = 2;
				xr_GameData.instance.player.autoPlay = true;
			} else {
				xr_GameData.instance.player.autoPlay = false;
			}
		} else {
			m_SPItem.setReadyP(false);
			xr_GameData.instance.player.autoPlay = false;
		}

		// A real peer's item use arrives as receiveAutoFlag 2. Offline or against a dummy, the
		// opponent uses its item by chance: Random.Range(0, 100) on ints returns 0..99, so each
		// fixed step with the opponent beyond z 270 has a 1 in 100 chance.
		if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy) {
			if (xr_GameData.instance.receiveAutoFlag == 2) {
				m_SPItem.useItemNPC();
			}
		} else {
			if (xr_GameData.instance.npc.position.z > 270) {
				if(UnityEngine.Random.Range(0,100) == 0)
					m_SPItem.useItemNPC();
			}

			if (xr_GameData.instance.npc.position.z < -265) {
				xr_GameData.instance.npc.autoPlay = false;
			}
		
			if (m_SPItem.getHitItemN()) {
				xr_GameData.instance.npc.autoPlay = true;
			} else {
				xr_GameData.instance.npc.autoPlay = false;
			}
		}
	}

	/// <summary>
	/// Exchanges race state with a real peer on every fourth fixed step. sendFData[0] carries one
	/// of three things: the power rate while walking, the rate plus 3 while running, or the finish
	/// time once the player has one. The receiver decodes by range: above 5 is a finish time, above
	/// 3 is running with 3 taken off, and anything else is walking. For example, 0.85 while running
	/// travels as 3.85, and a finish time of 11.2 reads as a time. This decoding holds only while
	/// power rates stay below 2 and finish times stay above 5.
	/// </summary>
	private void networkSetting()
	{
		sendCnt++;
		if (sendCnt % 3000 == 0)
			sendCnt -= 3000;

		if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy) {
			// 상대편 기다리는 Timer... 시작
			
			xr_GameData.instance.networkDTime += Time.fixedDeltaTime;
	
			// networkDTime grows on every step here. Once it passes 2 seconds with no window open,
			// the waiting window opens.
			if(xr_GameData.instance.networkDTime > 2.0f && !cWindowManager.instance.WindowOn) {
				cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE");
			}
			
			if (sendCnt % 4 == 0) {
				xr_GameData.instance.sendFData[0] = xr_GameData.instance.player.powerRate;
			
				if (xr_GameData.instance.player.state == SPRISTATE.sSPRI_RUN)
					xr_GameData.instance.sendFData[0] += 3.0f;
			
				if (xr_GameData.instance.player.time != 0.0f)
					xr_GameData.instance.sendFData[0] = xr_GameData.instance.player.time;
			
				xr_GameData.instance.sendFData[1] = xr_GameData.instance.player.position.z;
				xr_Network.instance.send_KeyState(true);
			}

			if (xr_GameData.instance.receiveFData[0] > 5.0f) {
				xr_GameData.instance.npc.time = xr_GameData.instance.receiveFData[0];
			} else if (xr_GameData.instance.receiveFData[0] > 3.0f) {
				xr_GameData.instance.npc.state = SPRISTATE.sSPRI_RUN;
				xr_GameData.instance.npc.powerRate = xr_GameData.instance.receiveFData[0] - 3.0f;
			} else {
				xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WALK;
				xr_GameData.instance.npc.powerRate = xr_GameData.instance.receiveFData[0];
			}

			// The peer's last received position overwrites the opponent's z on every step, not
			// only on the steps that send.
			xr_GameData.instance.npc.position.z = xr_GameData.instance.receiveFData[1];
		}
	}

	/// <summary>
	/// Sets the camera speed to 0.1 on every play step. Every 120 steps it draws a new camera type
	/// from 1 to 5, because integer Random.Range excludes its maximum. Types 4 and 5 push the near
	/// clip plane out to 10 and 8; all other types use 0.3.
	/// </summary>
	private void controlCamera()
	{
		xr_GameData.instance.cameraSpeed = 0.1f;

		frameCnt++;
		if (frameCnt % 120 == 0) {
			xr_GameData.instance.cameraType = (int)Mathf.Floor(UnityEngine.Random.Range(1,6));
		}

		if (xr_GameData.instance.cameraType == 4) {
			mainCamera.near = 10.0f;
		} else if (xr_GameData.instance.cameraType == 5) {
			mainCamera.near = 8.0f;
		} else {
			mainCamera.near = 0.3f;
		}
	}

	/// <summary>
	/// A runner finishes by crossing z -265. On the first step past it, the runner's power rate is
	/// clamped to at most 0.9 and scaled by 0.8, so a runner at full power drops to 0.72; the
	/// player's crossing also plays the crowd sound. A runner whose time was already set to
	/// mainTimerMax by the timeout is not treated as finishing.
	/// </summary>
	private void setResult()
	{
		if (xr_GameData.instance.player.time != xr_GameData.instance.mainTimerMax &&
		    xr_GameData.instance.player.position.z < -265) {
			if (!breakSpeed1) {
				breakSpeed1 = true;
				xr_GameData.instance.player.powerRate = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0.0f, 0.9f);
				xr_GameData.instance.player.powerRate *= 0.8f;
				cSoundManager.instance.playPeopleWinSound ();
			}

			// Set on every step past the line: mainPlay's power thresholds turn it back into a walk
			// before the result below has waited its second.
			xr_GameData.instance.player.state = SPRISTATE.sSPRI_BREATH;
		}
		
		if (xr_GameData.instance.npc.time != xr_GameData.instance.mainTimerMax &&
		   xr_GameData.instance.npc.position.z < -265) {
			if (!breakSpeed2) {
				breakSpeed2 = true;
				xr_GameData.instance.npc.powerRate = Mathf.Clamp(xr_GameData.instance.npc.powerRate, 0.0f, 0.9f);
				xr_GameData.instance.npc.powerRate *= 0.8f;
			}

			xr_GameData.instance.npc.state = SPRISTATE.sSPRI_BREATH;
		}		
		
		// Timeout branch, taken only when mainTimer equals mainTimerMax exactly and at least one
		// runner has not crossed. Any runner not yet breathing gets mainTimerMax as their time,
		// and timeOver moves from WAIT to PROCESS. The result is decided on a later step once
		// timeOver reads DONE, a value this class never sets.
		if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer && (!breakSpeed1 || !breakSpeed2)) {
			if (xr_GameData.instance.player.state != SPRISTATE.sSPRI_BREATH) {
				xr_GameData.instance.player.time = xr_GameData.instance.mainTimerMax;
			}

			if (xr_GameData.instance.npc.state != SPRISTATE.sSPRI_BREATH) {
				xr_GameData.instance.npc.time = xr_GameData.instance.mainTimerMax;
			}

			if (xr_GameData.instance.timeOver == UISTATE.sUI_WAIT) {
				xr_GameData.instance.timeOver = UISTATE.sUI_PROCESS;
			}

			if (xr_GameData.instance.timeOver == UISTATE.sUI_DONE) {
				xr_GameData.instance.cameraType = 8;
				xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

				if (cGlobalManager.instance.MultiPlay) {
					// Times are compared exactly here, so in multiplayer a timed-out runner ties
					// only with another timed-out runner; otherwise the lower time wins.
					if (xr_GameData.instance.player.time == xr_GameData.instance.npc.time) {
						xr_GameData.instance.win = RESULT.sRESULT_DRAW;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_LOSE;
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_LOSE;

						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					} else if (xr_GameData.instance.player.time > xr_GameData.instance.npc.time) {
						xr_GameData.instance.win = RESULT.sRESULT_LOSE;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_LOSE;
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WIN;

						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					} else if (xr_GameData.instance.player.time < xr_GameData.instance.npc.time) {
						xr_GameData.instance.win = RESULT.sRESULT_WIN;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_WIN;
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_LOSE;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();

						cSoundManager.instance.playResultSound();
					}
				} else {
					// Offline, the player fails exactly when their time is mainTimerMax, meaning
					// they were timed out. The opponent's pose follows the same test on its own
					// time, independent of whether the player won.
					if (xr_GameData.instance.player.time == xr_GameData.instance.mainTimerMax) {
						xr_GameData.instance.win = RESULT.sRESULT_FAILED;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_LOSE;

						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					} else {
						xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_WIN;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();

						cSoundManager.instance.playResultSound();
					}

					if (xr_GameData.instance.npc.time == xr_GameData.instance.mainTimerMax) {
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_LOSE;
					} else {
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WIN;
					}	
				}
			}
		} else {
			// Normal finish: once the player is breathing and either the opponent is too or this
			// is the challenge run, the result waits one second. Time.deltaTime read inside
			// FixedUpdate returns the fixed step, so the wait advances once per fixed step.
			if (xr_GameData.instance.player.state == SPRISTATE.sSPRI_BREATH && 
				(cGlobalManager.instance.ActiveUserIndex == 2 || xr_GameData.instance.npc.state == SPRISTATE.sSPRI_BREATH)) {
				frameCnt1 += Time.deltaTime;

				if (frameCnt1 > 1.0f) {
					frameCnt1 = 0.0f;
					xr_GameData.instance.cameraType = 8;
					xr_GameData.instance.cameraSpeed = 0.04f;
					xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

					if (cGlobalManager.instance.MultiPlay) {
						// Draws are judged in hundredths, rounded up. Times of 10.231 and 10.239
						// both give 1024 and draw, while 10.231 and 10.241 give 1024 and 1025 and
						// the player wins.
						if (Mathf.CeilToInt(xr_GameData.instance.player.time * 100) == Mathf.CeilToInt(xr_GameData.instance.npc.time * 100)) {
							xr_GameData.instance.win = RESULT.sRESULT_DRAW;
							xr_GameData.instance.player.state = SPRISTATE.sSPRI_LOSE;
							xr_GameData.instance.npc.state = SPRISTATE.sSPRI_LOSE;

							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
						} else if (xr_GameData.instance.player.time > xr_GameData.instance.npc.time) {
							xr_GameData.instance.win = RESULT.sRESULT_LOSE;
							xr_GameData.instance.player.state = SPRISTATE.sSPRI_LOSE;
							xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WIN;

							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
						} else if (xr_GameData.instance.player.time < xr_GameData.instance.npc.time) {
							xr_GameData.instance.win = RESULT.sRESULT_WIN;
							xr_GameData.instance.player.state = SPRISTATE.sSPRI_WIN;
							xr_GameData.instance.npc.state = SPRISTATE.sSPRI_LOSE;
							
							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleWinSoundLoop();
							cSoundManager.instance.playResultSound();
						}
					} else {
						// Offline and challenge runs that finish normally count as completed for
						// both runners; only the timeout branch can produce a failure.
						xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
						xr_GameData.instance.player.state = SPRISTATE.sSPRI_WIN;
						xr_GameData.instance.npc.state = SPRISTATE.sSPRI_WIN;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
						cSoundManager.instance.playResultSound();
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs on each step of the result state. On every step it zeroes both power rates and sets the
	/// matching result UI flag to PROCESS. After 2.5 seconds, or 3.5 for a completed run, it
	/// settles the rewards once and moves to the end state.
	/// </summary>
	private void mainResult()
	{
		xr_GameData.instance.player.powerRate = 0.0f;
		xr_GameData.instance.npc.powerRate = 0.0f;

		// UI state change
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

		xr_GameData.instance.cameraType = 9;

		frameCnt1 += Time.deltaTime;

		float resultDelay = 2.5f;

		if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
			resultDelay = 3.5f;
		if (frameCnt1 > resultDelay) {
			frameCnt1 = 0.0f;

			// The best time is updated only for the challenge run. A negative stored value means
			// no record yet, so the first challenge run always sets it and counts as a new record.
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				if (cClientInfo.instance.RunBestTime > xr_GameData.instance.player.time) {
					isNewRecord = true;
					cClientInfo.instance.RunBestTime = xr_GameData.instance.player.time;
				}

				if (cClientInfo.instance.RunBestTime < 0.0f) {
					isNewRecord = true;
					cClientInfo.instance.RunBestTime = xr_GameData.instance.player.time;
				}
			}

			// The mission time tracks the fastest time in every mode, with the same rule that a
			// negative value means unset. A timed-out run's mainTimerMax is compared like any
			// other time.
			if (cClientInfo.instance.RunMissionTime > xr_GameData.instance.player.time)
				cClientInfo.instance.RunMissionTime = xr_GameData.instance.player.time;

			if (cClientInfo.instance.RunMissionTime < 0.0f)
				cClientInfo.instance.RunMissionTime = xr_GameData.instance.player.time;

			// A finished run adds one goal and a full 100 to the distance total; a timed-out run
			// adds only xr_GameData.record.
			if(xr_GameData.instance.player.time != xr_GameData.instance.mainTimerMax)
			{
				cClientInfo.instance.RunGoalCount++;
				cClientInfo.instance.RunDistanceTotal += 100;
			}
			else
			{
				//어디까지 도달했는지 확인
				cClientInfo.instance.RunDistanceTotal += xr_GameData.instance.record;
			}
			cClientInfo.instance.WriteOlympicDataFile();

			pauseUI.SetActiveRecursively(false);
			m_ResultOlympic.ShowUI = true;

			int getExp = 0;
			int getCon = 0;
		
			MatchResult mr = MatchResult.Win;
			if (cGlobalManager.instance.MultiPlay == false) {
				if (cGlobalManager.instance.ActiveUserIndex == 2) {
					if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED) {
						// Challenge experience is (challengeMin - time) clamped to 1..5,
						// multiplied by 20/5 = 4 and rounded up, and medals are that experience
						// divided by 3, rounded up. A 10.0 second run gives 3 × 4 = 12 experience
						// and ceil(12/3) = 4 medals. A 12.5 second run clamps to 1 and gives 4
						// experience and 2 medals; a 7 second run clamps to 5 and gives 20 and 7.
						getExp = Mathf.CeilToInt(Mathf.Clamp(challengeMin - xr_GameData.instance.player.time, 1.0f, challengeMin - challengeMax) * (20.0f / (challengeMin - challengeMax)));
						getCon = Mathf.CeilToInt(getExp / 3.0f);
					}else{
						getExp = 0;
						getCon = 0;
					}

					// Item ratios and the challenge medal percent then scale the rewards, each
					// cast truncating, and the totals are saved before the result UI is filled.
					getExp = (int)(getExp * cClientInfo.instance.ItemExpRatio);
					getCon = (int)(getCon * cClientInfo.instance.ItemMedlaRaio);
					getCon = (int)(getCon * cClientInfo.instance.ChallengeMedalPercent);

					cClientInfo.instance.Exp += getExp;
					cClientInfo.instance.Con += getCon;
					cClientInfo.instance.WriteDataFile();
					
					m_ResultOlympic.SetChallenge(cClientInfo.instance.Exp, getExp, getCon, 
					                             cClientInfo.instance.RunRank, cClientInfo.instance.RunBestTime, xr_GameData.instance.player.time, isNewRecord);

					cStatisticManager.instance.OlympicChallenge(gameID_e.eID_100M);
				} else {
					if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED) {
						// Arcade experience rises by one step for roughly every 3.8 stages, capped
						// at 30 steps. Stage 20 gives floor(19 × 0.2631) + 1 = 5, then floor((5 +
						// 65) × 0.6666) = 46. Medals come from the ArcadeMedal table, indexed by
						// the stage clamped to 1..71.
						getExp = Mathf.FloorToInt((Mathf.Clamp(Mathf.FloorToInt((cClientInfo.instance.SportsCurStage - 1) * 0.2631f) + 1, 1, 30) + 65) * 0.6666f);
						getCon = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage, 1, 71) - 1];
					
						
						getExp = (int)(getExp * cClientInfo.instance.ItemExpRatio);
						getCon = (int)(getCon * cClientInfo.instance.ItemMedlaRaio);
						getCon = (int)(getCon * cClientInfo.instance.ArcadeMedalPercent);

						cClientInfo.instance.Exp += getExp;
						cClientInfo.instance.Con += getCon;
						
						cClientInfo.instance.WriteDataFile();
						
						m_ResultOlympic.SetWin(cClientInfo.instance.Exp, getExp, getCon, false);
						
						// A win raises SportsMaxRound to the current stage if it was lower, then
						// advances SportsCurStage before saving. The next race therefore uses the
						// next stage's time limit and rewards.
						if (cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage) {
							cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
						}
						
						cClientInfo.instance.SportsCurStage++;

						cClientInfo.instance.WriteOlympicDataFile();
					} else {
						m_ResultOlympic.SetLose(cClientInfo.instance.Exp, cClientInfo.instance.SportsCurStage);
					}	

					cStatisticManager.instance.OlympicArcade();
				}
				cMissionManager.instance.CheckMissionComplete();
			} else {
				// Multiplayer rewards are fixed per outcome: a draw gives 7 medals and 25 points,
				// a loss 5 and 10, and a win 20 and 85. Only the medals are scaled by
				// MatchupMedalPercent, and both values are stored in this event's SportsResult
				// slot.
				if (xr_GameData.instance.win == RESULT.sRESULT_DRAW) {
					mr = MatchResult.Draw;
					getCon = 7;
					getExp = 25;
				} else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE) {
					mr = MatchResult.Lose;
					getCon = 5;
					getExp = 10;
				} else if (xr_GameData.instance.win == RESULT.sRESULT_WIN) {
					mr = MatchResult.Win;
					getCon = 20;
					getExp = 85;
				}
				
				getCon = (int)(getCon * cClientInfo.instance.MatchupMedalPercent);
				
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID = gameID_e.eID_100M;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point = getExp;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result = mr;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon = getCon;

				// Against a dummy, the dummy's own tally is kept in cDummyManager. After the third
				// event, its outcome is sent together with the dummy's point total.
				if (cNetworkClient.instance.m_NetworkIsDummy) {
					if (xr_GameData.instance.win == RESULT.sRESULT_DRAW) {
						cDummyManager.instance.GotCon += 7;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 25;
					} else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE) {
						cDummyManager.instance.GotCon += 20;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 85;
					} else if (xr_GameData.instance.win == RESULT.sRESULT_WIN) {
						cDummyManager.instance.GotCon += 5;
						cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 10;
					}
					
					if (xr_OlympicOrder.instance.sceneOrderCurr == 3) {
						int dummyResult = 0;
						switch(cGlobalManager.instance.getSportsMatchResult()) {
						case MatchResult.Win:
						case MatchResult.Walkover:
						case MatchResult.Perfect:
							dummyResult = 0; //IWin
							break;
						case MatchResult.Lose:
							dummyResult = 1; //IDummyWin
							break;
						case MatchResult.Draw:
							dummyResult = 2; //Draw
							break;
						}
						cNetworkClient.instance.send_ReqDummyResut(dummyResult, cDummyManager.instance.getSportsMatchPoint());
					}
				}
				
				// The third event ends the match. The combined result goes to the server when
				// connected; otherwise the P2P result is sent with the rank and experience
				// differences set to zero. Earlier events clear both ready flags and reset the
				// received value, so the next event's start waits for a fresh ready from both
				// sides.
				if (xr_OlympicOrder.instance.sceneOrderCurr == 3) {
					if (cNetworkClient.instance.Connected) {
						cNetworkClient.instance.send_ReqOlympicGameResult(cGlobalManager.instance.getSportsMatchResult(), cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
					} else {
						cNetworkClient.instance.m_RankDiff = 0;
						cNetworkClient.instance.m_ExpDiff = 0;
						cNetworkClient.instance.send_MyResultP2P();
					}
				} else {
					cGlobalManager.instance.AllReady = false;
					cGlobalManager.instance.setReady(0, false);
					cGlobalManager.instance.setReady(1, false);
					sendCnt = 0;
					xr_GameData.instance.receiveFData[0] = 0.0f;
				}
			}
			
			// The game-over voice plays only for a failed arcade run.
			if (cGlobalManager.instance.MultiPlay == false && cGlobalManager.instance.ActiveUserIndex != 2 && 
				xr_GameData.instance.win == RESULT.sRESULT_FAILED) {
				cSoundManager.instance.playSound (cResourcesManager.getVoiceGameOver ());
			}
			
			sendCnt = 0;
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_END;
		}
	}

	/// <summary>
	/// Waits out any fade, then keeps counting steps in sendCnt. In multiplayer, after 60 steps and
	/// before the third event, every second step sends 99999 as an end marker. It moves to the next
	/// event once the peer's marker arrives (a received value of at least 99999), or immediately
	/// against a dummy.
	/// </summary>
	private void mainEnd()
	{
		if (cSceneManager.instance.Fading)
		   return ;

		sendCnt++;
		if (sendCnt % 3000 == 0)
			sendCnt -= 3000;

		if (cGlobalManager.instance.MultiPlay)
		{
			if (sendCnt > 60) {
				if (xr_OlympicOrder.instance.sceneOrderCurr != 3 && sendCnt % 2 == 0) {
					xr_GameData.instance.sendFData[0] = 99999f;
					xr_Network.instance.send_KeyState(true);

					if (xr_GameData.instance.receiveFData[0] >= 99999f || cNetworkClient.instance.m_NetworkIsDummy)
						xr_OlympicOrder.instance.changeOlympicNetwork ();
				}
			}
		}
		else
		{
			// Offline, a level change since the last check opens the level-up window once and
			// updates PrevLevel so it is not shown again. It also sets the review_request
			// preference when review_status is still 0 and the level is at least 3.
			if (!cWindowManager.instance.WindowOn) 
			{
				if (cClientInfo.instance.PrevLevel != cClientInfo.instance.Level) 
				{
					cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                    cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP",new Rect(240,160,220,110), cClientInfo.instance.Level);
                    cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;

                    if ((PlayerPrefs.GetInt("review_status", 0) == 0) && (cClientInfo.instance.Level >= 3))
                    {
                        PlayerPrefs.SetInt("review_request", 1);
                    }
				}
			}

            cMissionManager.instance.processMissionComplete();
		}

		// After 60 steps in multiplayer, the matchup result scene loads once the peer's result has
		// arrived; when connected, it also waits for the server's result.
		if (sendCnt > 60 && cGlobalManager.instance.MultiPlay) {
			if (cNetworkClient.instance.Connected) {
				if (cNetworkClient.instance.m_ReceivedNetworkResult && cNetworkClient.instance.m_ReceiveServerResult) {
					cStatisticManager.instance.OlympicMatchup();
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			} else {
				if (cNetworkClient.instance.m_ReceivedNetworkResult) {
					cStatisticManager.instance.OlympicMatchup();
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
		}

	}

    /// <summary>
    /// Tells the peer through xr_Network when the app is paused or resumed during multiplayer;
    /// offline, nothing is sent.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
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
