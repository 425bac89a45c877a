/*
 * Runs one match of the octopus event as a scene component. Start builds the player's and the
 * opponent's power and speed from shop, mission and item data (for a networked opponent, from
 * values the peer sent), sets up the intro UI, timer and camera defaults, and picks the first main
 * state. FixedUpdate first reacts to open popup windows and then dispatches on
 * xr_GameData.instance.mainState to the intro, start, ready, play, result and end handlers. Play
 * steps run the special auto-touch item, pack and unpack the three floats exchanged with the peer,
 * choose camera modes and decide when the match ends. Update handles OK presses on the disconnect
 * and waiting windows. Shared state lives on xr_GameData.instance and the other singletons, and
 * this component's own fields hold counters, timers and flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class xr_oGameMain : MonoBehaviour {

	//===================Intro화면
	public	Camera	mainCamera;
	public	AudioClip	bgmSource; //배경음악

	public	cIntroUI	m_IntroUI;

	public	GameObject	pauseUI;
	/// <summary>
	/// Seconds counted in setResult while the end condition holds; the result state starts once
	/// this passes 1.2. It is reset to 0 on entering the ready state and after each switch, and all
	/// end branches share it.
	/// </summary>
	private	float		currTime;

	public xr_uiResultOlympic m_ResultOlympic;
	/// <summary>
	/// 0 until networkSetting has sent the one-time octopus order slot, then 1 for the rest of the
	/// scene.
	/// </summary>
	private int	networkOne;

	/// <summary>
	/// Auto-touch item buttons for both sides; Start configures slot 1 and specialItem drives it
	/// every play step.
	/// </summary>
	public	xr_uiSpecialItem	m_SPItem;

	//카메라
	private	int	frameCnt;
	/// <summary>
	/// Seconds spent in mainResult before rewards are written; reset to 0 when that happens.
	/// </summary>
	private	float	frameCnt1;
	/// <summary>
	/// FixedUpdate step counter used to throttle sends. It wraps at 3000 in networkSetting and
	/// mainEnd and is cleared when the result is processed, so the 60-step delay in mainEnd counts
	/// from that point.
	/// </summary>
	private	int	sendCnt;
	/// <summary>
	/// Camera choice 0 to 2, re-rolled every 100 play steps and mapped to cameraType in
	/// controlCamera.
	/// </summary>
	private	int	cameraT;
	/// <summary>
	/// Camera offset choice: 0 for no gap, 1 for the pulled-back offset.
	/// </summary>
	private	int	cameraG;
	/// <summary>
	/// Set only in training when this run's record beats the stored best; passed to the result UI.
	/// </summary>
	private	bool	isNewRecord;

	/// <summary>
	/// Bounds of the record range that scales training experience in mainResult.
	/// </summary>
	private	int challengeMin = 1;
	private	int challengeMax = 30;
    private	bool	breakSpeed1;
    private	bool	breakSpeed2;
	/// <summary>
	/// Draws the intro UI only while the main state is intro. Unity may call OnGUI several times
	/// per frame, so it does nothing but render.
	/// </summary>
	void OnGUI()
	{
		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO)	return;

		m_IntroUI.renderGUI();
	}
	void Start () {
		//스페셜 아이템
		bool	hasItem = cClientInfo.instance.HasItem(ItemType.skill_auto_touch);
		// ActiveUserIndex 2 is the mode the code below marks as training; there the opponent's
		// item is always disabled.
		if(cGlobalManager.instance.ActiveUserIndex != 2)
		{
			// The last flag enables the opponent's item only in multiplayer when the peer reported
			// at least one auto-touch charge.
			m_SPItem.settingItem(1, hasItem, cGlobalManager.instance.MultiPlay ? cNetworkClient.instance.m_NetworkSkillAutoTouchCnt > 0 : false);
		}
		else
		{
			m_SPItem.settingItem(1, hasItem, false);
		}

		//베이비
		List<int>	equip = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];

		// Stats are summed in tenths: base, package, each equipped part, mission bonus and flat
		// item bonus, then scaled by the item ratios and divided by 10. Example: 300 base + 50
		// package + 100 parts + 20 mission + 30 item = 500; a ratio of 1.2 gives 600 and a final
		// stPower of 60.
		int	stPower	= cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int	stSpeed	= cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
		cShopItem.pkgInfo_s	pkg = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		// An id of -1 means no package is equipped, so its stats are skipped.
		if(pkg.id != -1)
		{
			stPower	+=	pkg.power;
			stSpeed	+=	pkg.speed;
		}

		for(int i = 0 ; i<equip.Count ; i++)
		{
			cPartsInfo	parts = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho,equip[i]);

			stPower	+= parts.power;
			stSpeed	+= parts.speed;
		}

		stPower	+= cClientInfo.instance.MissionPower;
		stSpeed	+= cClientInfo.instance.MissionSpeed;

		stPower += cClientInfo.instance.ItemPowerPlus;
		stSpeed += cClientInfo.instance.ItemSpeedPlus;

		// The cast truncates, so 499.9 becomes 499 before the integer division by 10.
		stPower = (int)(stPower*cClientInfo.instance.ItemPowerRatio);
		stSpeed = (int)(stSpeed*cClientInfo.instance.ItemSpeedRatio);

		xr_GameData.instance.player.stPower = stPower/10;
		xr_GameData.instance.player.stSpeed = stSpeed/10;

		//상대방
		if(!cGlobalManager.instance.MultiPlay)
		{
			// The CPU opponent gets its base stat plus Rotation*10, capped at 1000 before the
			// division, so it never exceeds 100. Example: base 700 with Rotation 40 gives 1100,
			// capped to 1000, stored as 100.
			stPower = cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
			stSpeed = cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);
			stPower += cGlobalManager.instance.Rotation*10;
			stSpeed += cGlobalManager.instance.Rotation*10;

			if(stSpeed > 1000)	stSpeed = 1000;
			if(stPower > 1000)	stPower = 1000;
			xr_GameData.instance.npc.stPower = stPower/10;
			xr_GameData.instance.npc.stSpeed = stSpeed/10;
		}
		else
		{
			// A networked opponent uses the same formula as the local player, fed from the values
			// received into cNetworkClient, with no cap.
			List<int>	equip2 = cNetworkClient.instance.m_NetworkEquip;
			cShopItem.pkgInfo_s	pkg2 = cShopItem.instance.GetPackageInfo(cNetworkClient.instance.m_NetworkPkgEquip);

			stPower	= cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
			stSpeed	= cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);
			if(pkg2.id != -1)
			{
				stPower	+=	pkg2.power;
				stSpeed	+=	pkg2.speed;
			}

			for(int i = 0 ; i<equip2.Count ; i++)
			{
				cPartsInfo	parts = cShopItem.instance.GetPartsInfo(cNetworkClient.instance.m_NetworkBabyWho,equip2[i]);

				stPower	+= parts.power;
				stSpeed	+= parts.speed;
			}

			stPower	+= cNetworkClient.instance.m_NetworkMissionPower;
			stSpeed	+= cNetworkClient.instance.m_NetworkMissionSpeed;

			stPower += cNetworkClient.instance.m_NetworkItemPowerPlus;
			stSpeed += cNetworkClient.instance.m_NetworkItemSpeedPlus;

			stPower = (int)(stPower*cNetworkClient.instance.m_NetworkItemPowerRatio);
			stSpeed = (int)(stSpeed*cNetworkClient.instance.m_NetworkItemSpeedRatio);

			xr_GameData.instance.npc.stPower = stPower/10;
			xr_GameData.instance.npc.stSpeed = stSpeed/10;
		}

		//화면전화
		if(cGlobalManager.instance.ActiveUserIndex != 2)
		{
			if(cGlobalManager.instance.MultiPlay)
			{
				// Each peer passes user 0's id and country first, so both screens show the two
				// players in the same left and right order.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_OCTOPUS, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.Country, cNetworkClient.instance.m_NetworkCountry);
				else
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_OCTOPUS, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkCountry, cClientInfo.instance.Country);
			}
			else
			{
				// Maps the CPU character to a display name; any other value leaves the name unset.
				string	cpuName = string.Empty;
				switch(cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:	cpuName = "DOOGIE";		break;
				case babyWho_e.inHouseArcadeClimber:	cpuName = "MOMOKA";		break;
				case babyWho_e.inHouseArcadeFootFighter:	cpuName = "CAFLEO";		break;
				case babyWho_e.inHouseArcadeJumper:	cpuName = "ZAMBIE";		break;
				case babyWho_e.inHouseArcadeSkater:	cpuName = "PANPAN";		break;
				case babyWho_e.inHouseArcadeMonkey:	cpuName = "DONBURI";	break;
				}
				// Single play passes the current arcade stage instead of the event order, and -1
				// as the opponent's country.
				m_IntroUI.Init(false, cClientInfo.instance.SportsCurStage, gameID_e.eID_OCTOPUS, cClientInfo.instance.UserID, cpuName, cClientInfo.instance.Country, -1);
			}
		}

		//게임세팅
		xr_GameData.instance.cameraSpeed		= 0.03f;
		// Camera type 1 is also what controlCamera uses for roll 0 and always uses in training.
		xr_GameData.instance.cameraType			= 1;
		xr_GameData.instance.mainTimer			= 0;

		// The default limit is 45. Arcade single play drops it by 1 for every four stages past the
		// first, capped at 10: stage 1 gives 45, stage 21 gives 40, and stage 41 or later gives
		// 35. Training then forces 15.
		xr_GameData.instance.mainTimerMax		= 45;
		if(!cGlobalManager.instance.MultiPlay && cGlobalManager.instance.ActiveUserIndex != 2)
			xr_GameData.instance.mainTimerMax		= 45 - Mathf.Clamp((cClientInfo.instance.SportsCurStage-1), 0, 40)/4;
		if(cGlobalManager.instance.ActiveUserIndex == 2)	//트레이닝
			xr_GameData.instance.mainTimerMax = 15;

		//네트워크
		xr_Network.instance.setDataSize(3);

		//상태변경
		if(cGlobalManager.instance.ActiveUserIndex == 2)	//트레이닝
		{
	        // Training skips the intro: the intro UI is removed and the match goes straight to the
	        // start state.
	        m_IntroUI.Destroy();
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
	        xr_GameData.instance.resultPos = new Vector3(-3.0f,0,0);
		}
		else
	        xr_GameData.instance.mainState = MAINSTATE.sMAIN_INTRO;
        
    	//BGM
   		cSoundManager.instance.playBGM(bgmSource,true);

		// In multiplayer, an empty peer id opens DISCONNECT_P2P_OUT, which Update answers by
		// returning to stageScene. A peer type of NONE opens DISCONNECT_P2P, which reports a
		// walkover if the server connection is still up.
		if(cGlobalManager.instance.MultiPlay)
		{
			if(cNetworkClient.instance.m_NetworkId == string.Empty)
			{				
				cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P_OUT", new Rect(240,160,100,100), cTextManager.instance.GetString(gameString_e.MGR_DISCONNECT));
			}
			else if(cNetworkClient.instance.PeerType == PeerType.NONE)
			{
				cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P", new Rect(240,160,100,100), cTextManager.instance.GetString(gameString_e.MGR_DISCONNECT));
			}
		}
	}
	/// <summary>
	/// Records this event's slot (sceneOrderCurr is 1-based) as a walkover with zero points and
	/// medals. It then sends the match result computed from all slots, asks for the opponent's rank
	/// and logs the matchup. It does not change scene.
	/// </summary>
	void SendResultDisconnected()
	{
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID	= gameID_e.eID_OCTOPUS;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point	= 0;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result	= MatchResult.Walkover;
		cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon	= 0;

		cNetworkClient.instance.send_ReqOlympicGameResult(MatchResult.Walkover, cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
		cNetworkClient.instance.send_ReqOpponentRank();

		cStatisticManager.instance.OlympicMatchup();
	}

	/// <summary>
	/// Polls the open window by name and acts only once its Result is 1, the OK press. While a
	/// scene fade runs, nothing is handled.
	/// </summary>
	void Update()
	{
		if(cSceneManager.instance.Fading)		return;

		if("DISCONNECT_P2P" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();

				// If the server connection is still up, the match is reported as a walkover.
				// Otherwise the peer link is dropped and the stage scene is loaded.
				if(cNetworkClient.instance.Connected == true)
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
		else if("DISCONNECT_P2P_OUT" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
				cNetworkClient.instance.DisconnectP2P();
				cSceneManager.instance.LoadLevel("stageScene");
			}
		}

		else if("LOST_CONNECTION" == cWindowManager.instance.Name)
		{
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();

				// Network info and results are cleared and the statistics timer is closed before
				// leaving, so the next match starts without leftover peer data.
				cNetworkClient.instance.ResetNetworkInfo();		
				cNetworkClient.instance.ResetNetworkResult();	

				cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
				cSceneManager.instance.LoadLevel("stageScene");
			}
		}
		else if("WAITING_RESPONSE" == cWindowManager.instance.Name)		//접속이 끊기면 상대도 대기가 끊김
		{
			// Works like DISCONNECT_P2P, except that both branches also send a force-disconnect so
			// the peer stops waiting too.
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();

				if(cNetworkClient.instance.Connected == true)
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
		else if("WAITING_SUSPEND" == cWindowManager.instance.Name)		//접속이 끊기면 상대도 대기가 끊김
		{
			// Same handling as WAITING_RESPONSE, for the window that FixedUpdate opens while the
			// peer is suspended.
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();

				if(cNetworkClient.instance.Connected == true)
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
		else if("LEVEL_UP" == cWindowManager.instance.Name)
		{
			// The level-up window opened in mainEnd only needs closing.
			if(cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
			}
		}//else if
	}//Update

	/// <summary>
	/// Window handling runs before the state dispatch. Each early return skips the state machine
	/// for that step, which freezes play while the window is up.
	/// </summary>
	void FixedUpdate()
	{
		if(cWindowManager.instance.WindowOn)
		{
			if(!cGlobalManager.instance.MultiPlay)
			{
				// In single play an open MENU window pauses the game and halts the state machine
				// until it closes.
				if("MENU" == cWindowManager.instance.Name)
				{
					if(!xr_GameData.instance.pause)	xr_GameData.instance.pause = true;
					return;
				}
			}
			else
			{
				if("MENU" == cWindowManager.instance.Name || 
				   "WAITING_RESPONSE" == cWindowManager.instance.Name)
				{
					// If the peer suspends while MENU or WAITING_RESPONSE is open, that window is
					// replaced with WAITING_SUSPEND.
					if(xr_Network.instance.NetworkSuspend)
					{
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
						return;
					}
				}
				else if("WAITING_SUSPEND" == cWindowManager.instance.Name)
				{
					// The suspend window closes itself when suspension ends, and dispatch
					// continues in the same step.
					if(!xr_Network.instance.NetworkSuspend)
					{
						cWindowManager.instance.DestroyCurWindow();
					}
				}
				else if("WAIT_CONNECTION" == cWindowManager.instance.Name ||
						"LOST_CONNECTION" == cWindowManager.instance.Name)
				{
					// With a dummy opponent these windows halt the state machine; with a real
					// peer, play keeps running behind them.
					if(cNetworkClient.instance.m_NetworkIsDummy == true) return;
				}
				else if("WAITING_RESPONSE_DUMMY" == cWindowManager.instance.Name)				//상대방이 정상접속하면 대기창을 제거
				{
					// The dummy waiting window closes when the waiting flag clears or the count
					// drops below 2, and it always halts dispatch. Because the window only opens
					// above 2, a count of exactly 2 neither opens nor closes it.
					if(cNetworkClient.instance.WaitingCheck == false || cNetworkClient.instance.CheckConnectionTimeCnt < 2)
					{
						cWindowManager.instance.DestroyCurWindow();					
					}
					return;
				}
			}
		}
		else
		{
			// With no window open in multiplayer, a peer suspension opens WAITING_SUSPEND and
			// halts this step. A stalled dummy opens WAITING_RESPONSE_DUMMY but still lets this
			// step run.
			if(cGlobalManager.instance.MultiPlay)
			{
				if(xr_Network.instance.NetworkSuspend)
				{
					cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
					return;
				}
				else
				{
					if(cNetworkClient.instance.m_NetworkIsDummy && cNetworkClient.instance.WaitingCheck && cNetworkClient.instance.CheckConnectionTimeCnt > 2)
					{
						cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE_DUMMY");
					}
				}
			}
			else
			{
				// Single play with no window open clears the pause that MENU set.
				if(xr_GameData.instance.pause)		xr_GameData.instance.pause = false;
			}
		}
		//상태에 따른 처리
		switch(xr_GameData.instance.mainState)
		{
		// The state handlers run in FixedUpdate, so their counters and decay rates are per physics
		// step.
		case MAINSTATE.sMAIN_INTRO:		mainIntro();	break;
		case MAINSTATE.sMAIN_START:		mainStart();	break;
		case MAINSTATE.sMAIN_READY:		mainReady();	break;
		case MAINSTATE.sMAIN_PLAY:		mainPlay();		break;
		case MAINSTATE.sMAIN_RESULT:	mainResult();	break;
		case MAINSTATE.sMAIN_END:		mainEnd();		break;
		}
	}

	/// <summary>
	/// Keeps the game paused and the pause UI hidden on every step until the intro UI reports it
	/// has finished. The intro is then destroyed here, because it does not remove itself.
	/// </summary>
	void mainIntro()
	{
		xr_GameData.instance.pause = true;
		pauseUI.active = false;
		//Intro가 끝났는가?
		//끝나면 사라지는걸 우리가 관리 해줘야 한다
		if(m_IntroUI.ProcessEnd)
		{
			m_IntroUI.Destroy();
			pauseUI.active = true;
			xr_GameData.instance.pause = false;
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
			cSoundManager.instance.playPeopleWinSound();
		}
	}
	void mainStart()
	{
			// The start state waits for the player octopus to reach the PAIN state. In multiplayer
			// it sends ready on every step until both sides are ready or the opponent is a dummy;
			// single play moves on at once.
			if(xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_PAIN)
			{
				if(cGlobalManager.instance.MultiPlay)
				{
					xr_Network.instance.send_Ready();
					if(cGlobalManager.instance.AllReady || cNetworkClient.instance.m_NetworkIsDummy)
					{
						//상대도 준비완료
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
	/// <summary>
	/// No handler in this class moves the game out of READY to sMAIN_PLAY; this class does nothing
	/// for this state beyond the ready UI flag set in mainStart.
	/// </summary>
	void mainReady()
	{
	}
	/// <summary>
	/// Each play step runs, in order: the local opponent's win check, the items, the network
	/// exchange, the camera, the power decay, and the end-of-match check.
	/// </summary>
	void mainPlay()
	{
	    // With a CPU or dummy opponent, its power rate above 1.0 counts as a win: the rate resets
	    // and the octopus detaches. A real peer's wins arrive through networkSetting instead.
	    if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy)
	    {
		    if (xr_GameData.instance.npc.powerRate > 1.0f)
		    {
		    	xr_GameData.instance.npc.powerRate = 0.0f;
				xr_GameData.instance.npc.winCount++;
				xr_GameData.instance.npc.oState = OCTOSTATE.sOCTO_DETACH;
		    }
	    }
	    
		specialItem();
		networkSetting();
		controlCamera();

		//승률 자동 까짐

		if(xr_GameData.instance.player.powerRate > 0)
		{
			// Both rates decay by 0.0015 per fixed step, which is 0.075 per second at a 0.02 s
			// step. The value can end slightly below zero, for example 0.001 becomes -0.0005, and
			// then stops decaying.
			xr_GameData.instance.player.powerRate -= 0.0015f;
		}
		if(xr_GameData.instance.npc.powerRate > 0)
		{
			xr_GameData.instance.npc.powerRate -= 0.0015f;
		}
		
		// Runs last so the end check sees this step's states and counts.
		setResult();
	}
	void specialItem()
	{
		//아이템 버튼 셋팅
		if((xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_PAIN ||
		    xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ROLL ||
		    xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_SLIDE ||
		    xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_VERTICAL))
		{
			// The player's item is usable only in the four active octopus states. A hit enables
			// auto play and sets sendAutoFlag to 2 for the peer; otherwise auto play is switched
			// off each step.
			m_SPItem.setReadyP(true);
			if(m_SPItem.getHitItemP())
			{
				xr_GameData.instance.sendAutoFlag = 2;
				xr_GameData.instance.player.autoPlay = true;
			}
			else
			{
				xr_GameData.instance.player.autoPlay = false;
			}

		} else {
			m_SPItem.setReadyP(false);
			xr_GameData.instance.player.autoPlay = false;
		}

		
		//아이템 버튼 처리
		if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
		{
			// For a real peer, only the display is driven here: a received auto flag of 2 plays
			// the opponent's item.
			if(xr_GameData.instance.receiveAutoFlag == 2)
			{
				m_SPItem.useItemNPC();
			}
		}
		else
		{
			// The CPU uses its item only in the active states. With fewer than 3 wins it has a
			// 1-in-999 chance per step (Random.Range over ints excludes 999), and it keeps using
			// the item while auto play is on.
			if((xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_PAIN ||
			    xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_ROLL ||
			    xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_SLIDE ||
			    xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_VERTICAL) &&
			   (((xr_GameData.instance.npc.winCount < 3 && UnityEngine.Random.Range(0,999) == 0) || xr_GameData.instance.npc.autoPlay)))
			{
				//3승이하는 가끔씩 쓴다.
				m_SPItem.useItemNPC();
			}

			// The opponent's auto play follows whether its item hit this step.
			if(m_SPItem.getHitItemN())
			{
				xr_GameData.instance.npc.autoPlay = true;
			}
			else
			{
				xr_GameData.instance.npc.autoPlay = false;
			}
		}


	}
	void networkSetting()
	{
		//네트워크 세팅
		sendCnt++;
		// Wrapping at 3000 keeps the counter small. Since 3000 is a multiple of 5 and 2, the send
		// cadences do not shift.
		if(sendCnt%3000 == 0)	sendCnt -= 3000; 

		if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
		{
			// networkDTime grows by each fixed step until it is cleared; once it passes 2 seconds
			// with no window open, the waiting window appears.
			xr_GameData.instance.networkDTime += Time.fixedDeltaTime;
			if(xr_GameData.instance.networkDTime > 2.0f && !cWindowManager.instance.WindowOn)
			{
				cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE");	
			}


			//클릭을 빨리하면 (위에는 시간을 보내자) 클릭을 빨리하지 않느다는 가정으로 가자
			if(sendCnt%5 == 0)
			{
				// Slot 0 packs the time in hundredths as whole thousands and the clamped power
				// rate as the fraction. Example: time 12.345 gives 1234500/1000 = 1234.5, ceiled
				// to 1235, times 1000 = 1235000, plus a rate of 0.4. The receiver below divides by
				// 1000, floors and divides by 100 to get 12.35 back, and takes the remainder
				// modulo 1000 as the rate.
				xr_GameData.instance.sendFData[0] = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0.0f, 1.0f)+Mathf.CeilToInt(((xr_GameData.instance.player.time)*100000)/1000)*1000;
				// Slot 1 is the win count, plus 1000 while the mouse is pressed. The receiver
				// takes it modulo 1000, so the press flag does not change the count.
				if(xr_GameData.instance.mouseClick)		xr_GameData.instance.sendFData[1] = (xr_GameData.instance.player.winCount)+1000;
				else									xr_GameData.instance.sendFData[1] = xr_GameData.instance.player.winCount;

				
				// After 100 steps, on one send only, the host (index 0) packs octoOrder[1..4] as
				// decimal digits and randomOcto[0] in the ten-thousands place. Example: order
				// 3,1,4,2 with random 5 gives 3+10+400+2000+50000 = 52413. Index 1 leaves slot 2
				// unchanged on that send.
				if(networkOne == 0 && sendCnt > 100)
				{
					if(cGlobalManager.instance.ActiveUserIndex == 0)
					{
						if(xr_GameData.instance.randomOcto[0] != -1)
						{
							xr_GameData.instance.sendFData[2] = xr_GameData.instance.octoOrder[1]+
																xr_GameData.instance.octoOrder[2]*10+
																xr_GameData.instance.octoOrder[3]*100+
																xr_GameData.instance.octoOrder[4]*1000+
																xr_GameData.instance.randomOcto[0]*10000;
						}
						else
						{
							xr_GameData.instance.sendFData[2] = xr_GameData.instance.octoOrder[1]+
																xr_GameData.instance.octoOrder[2]*10+
																xr_GameData.instance.octoOrder[3]*100+
																xr_GameData.instance.octoOrder[4]*1000;
						}
					}
					
					// Set for either index, so no later send repeats the order slot.
					networkOne = 1;
				}
				else
				{
					// 1000000 marks "no order data". The receiver decodes only values below 99999,
					// so this is ignored.
					xr_GameData.instance.sendFData[2] = 1000000;
				}


				// Sends the slots packed above, once every 5 steps.
				xr_Network.instance.send_KeyState(true);
			}
	
			//받은 패킷으로 처리하자
			xr_GameData.instance.npc.time		= Mathf.FloorToInt(xr_GameData.instance.receiveFData[0]/1000)/100f;
			xr_GameData.instance.npc.powerRate	= xr_GameData.instance.receiveFData[0]%1000;
			// A change in the peer's win count resets its power bar and detaches its octopus,
			// mirroring the local win handling in mainPlay.
			if(xr_GameData.instance.npc.winCount != Mathf.FloorToInt(xr_GameData.instance.receiveFData[1]%1000))
			{
				xr_GameData.instance.npc.powerRate = 0;
				xr_GameData.instance.npc.winCount	= Mathf.FloorToInt(xr_GameData.instance.receiveFData[1]%1000);
				xr_GameData.instance.npc.oState = OCTOSTATE.sOCTO_DETACH;
			}

			// Only index 1 decodes the host's order, one decimal digit per octopus. Example: 52413
			// gives 3, 1, 4, 2 and a random digit of 5. Each value must be a single digit to
			// survive the round trip.
			if(xr_GameData.instance.receiveFData[2] < 99999 && cGlobalManager.instance.ActiveUserIndex == 1)
			{
				xr_GameData.instance.octoOrder[1] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%10);
				xr_GameData.instance.octoOrder[2] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%100/10);
				xr_GameData.instance.octoOrder[3] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%1000/100);
				xr_GameData.instance.octoOrder[4] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%10000/1000);
				
				
				// A zero in the ten-thousands digit is read as no random octopus, and both entries
				// get -1.
				if(Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%100000/10000) != 0)
				{
					xr_GameData.instance.randomOcto[0] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%100000/10000);
					xr_GameData.instance.randomOcto[1] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[2]%100000/10000);
				}
				else
				{
					xr_GameData.instance.randomOcto[0] = -1;
					xr_GameData.instance.randomOcto[1] = -1;
				}
			}
		}
	}

	/// <summary>
	/// Resets the camera speeds on every play step. Every 100 steps it re-rolls cameraT (0 to 2,
	/// forced to 1 while the mouse is pressed) and cameraG (0 or 1).
	/// </summary>
	void controlCamera()
	{
		xr_GameData.instance.cameraSpeed		= 0.035f;
		xr_GameData.instance.cameraMoveSpeed	= 0.035f;

		frameCnt++;
		if(frameCnt%100 == 0)
		{
			cameraT = UnityEngine.Random.Range(0,3);
			if(xr_GameData.instance.mouseClick)		cameraT = 1;	//버튼 누르면 무조건 1
		}
		if(frameCnt%100 == 0)	cameraG = UnityEngine.Random.Range(0,2);

		// While the player is attached, the roll counter is held at 0 and the close camera is
		// kept, so a new random choice comes only 100 steps after the attach ends.
		if(xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ATTACH)
		{
			frameCnt = 0;
			cameraT = 1;
			cameraG = 0;
		}

		switch(cameraT)
		{
		case 0:	xr_GameData.instance.cameraType			= 1;	break;
		// Types 2 and 3 are swapped by user index: index 0 maps rolls 1 and 2 to 2 and 3, and
		// index 1 maps them to 3 and 2, so the two peers see mirrored views.
		case 1:	xr_GameData.instance.cameraType			= 2+cGlobalManager.instance.ActiveUserIndex;	break;
		case 2:	xr_GameData.instance.cameraType			= 3-cGlobalManager.instance.ActiveUserIndex;	break;
		}
		
		switch(cameraG)
		{
		case 0:	xr_GameData.instance.cameraGap = new Vector3(0,0,0);	break;
		case 1:	xr_GameData.instance.cameraGap = new Vector3(0,-2,-12);	break;
		}

		// Training always keeps camera type 1, whatever was rolled.
		if(cGlobalManager.instance.ActiveUserIndex == 2)
		{
			xr_GameData.instance.cameraType	= 1;
		}
	}

	void setResult()
	{
		//승패 조정
		if(cGlobalManager.instance.MultiPlay)
		{
			// In multiplayer the match ends 1.2 seconds after either octopus reaches BASE. Inside
			// FixedUpdate, Time.deltaTime returns the fixed step.
			if(xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_BASE || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_BASE)
			{
				currTime += Time.deltaTime;

				if(currTime > 1.2f)
				{
					currTime = 0.0f;
					frameCnt = 0;

					xr_GameData.instance.cameraType			= 8;
					xr_GameData.instance.cameraSpeed		= 0.04f;
					xr_GameData.instance.cameraGap			= Vector3.zero;

					xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

					// The checks run in order. Times within 0.1 of each other are a draw, so both
					// zero is a draw. A zero time loses. Otherwise the lower time wins. Example:
					// 10.05 against 10.12 is a draw; 0 against 8.3 is a loss; 9.0 against 11.0 is
					// a win.
					if(Mathf.Abs(xr_GameData.instance.player.time-xr_GameData.instance.npc.time)<0.1f)//시간이 같은가
					{
						xr_GameData.instance.win				= RESULT.sRESULT_DRAW;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;

						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
					else if(xr_GameData.instance.player.time == 0)//누가 패배했는가
					{
						xr_GameData.instance.win				= RESULT.sRESULT_LOSE;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_WIN;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
					else if(xr_GameData.instance.npc.time == 0)//누가 패배했는가
					{
						xr_GameData.instance.win				= RESULT.sRESULT_WIN;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
						cSoundManager.instance.playResultSound();
					}
					else if(xr_GameData.instance.player.time > xr_GameData.instance.npc.time)//누가 이겼는가
					{
						xr_GameData.instance.win				= RESULT.sRESULT_LOSE;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_WIN;						
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
					else if(xr_GameData.instance.player.time < xr_GameData.instance.npc.time)
					{
						xr_GameData.instance.win				= RESULT.sRESULT_WIN;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;						
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
						cSoundManager.instance.playResultSound();
					}
				}
			}
		}
		else
		{
			// In single play, reaching BASE always completes the stage. The CPU is shown winning
			// only if it also holds exactly 5 wins.
			if(xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_BASE)
			{
				currTime += Time.deltaTime;

				if(currTime > 1.2f)
				{
					currTime = 0.0f;
					frameCnt = 0;

					xr_GameData.instance.cameraType			= 8;
					xr_GameData.instance.cameraSpeed		= 0.04f;
					xr_GameData.instance.cameraGap			= Vector3.zero;

					xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

					xr_GameData.instance.win				= RESULT.sRESULT_COMPLETED;
					xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
					if(xr_GameData.instance.npc.winCount != 5)
					{
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;
					}
					else
					{
						xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_WIN;
					}

					cSoundManager.instance.SetBGMOn(false);
					cSoundManager.instance.playPeopleWinSoundLoop();
					cSoundManager.instance.playResultSound();
				}
			}
		}

		// The timer limit has to be hit exactly; mainTimer is advanced elsewhere.
		if(xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer)
		{
			// Training ends 1.2 seconds after time runs out. Any nonzero record completes it, and
			// a record of 0 fails it.
			if(cGlobalManager.instance.ActiveUserIndex == 2)
			{
				currTime += Time.deltaTime;
				
				if(currTime > 1.2f)
				{
					currTime = 0.0f;
					frameCnt = 0;
					
					xr_GameData.instance.cameraType			= 8;
					xr_GameData.instance.cameraSpeed		= 0.04f;
					xr_GameData.instance.cameraGap			= Vector3.zero;
					
					xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
					
					if(xr_GameData.instance.record != 0)
					{
						xr_GameData.instance.win				= RESULT.sRESULT_COMPLETED;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
						cSoundManager.instance.playResultSound();
					}
					else
					{
						xr_GameData.instance.win				= RESULT.sRESULT_FAILED;
						xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
						
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
				}
			}
			else
			{
				// Other modes raise the time-over UI, moving it from WAIT to PROCESS, and settle
				// the result only once that UI reports DONE.
				if(xr_GameData.instance.timeOver == UISTATE.sUI_WAIT)
				{
					xr_GameData.instance.timeOver = UISTATE.sUI_PROCESS;
				}
				if(xr_GameData.instance.timeOver == UISTATE.sUI_DONE)
				{
					xr_GameData.instance.cameraType			= 8;
					xr_GameData.instance.cameraSpeed		= 0.04f;
					xr_GameData.instance.cameraGap			= Vector3.zero;

					xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

					if(cGlobalManager.instance.MultiPlay)
					{
						// In multiplayer, time-out results are decided by win counts: more wins is
						// a win, and equal counts are a draw.
						if(xr_GameData.instance.player.winCount < xr_GameData.instance.npc.winCount)
						{
							xr_GameData.instance.win				= RESULT.sRESULT_LOSE;
							xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
							xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_WIN;						
							
							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
						}
						else if(xr_GameData.instance.player.winCount > xr_GameData.instance.npc.winCount)
						{
							xr_GameData.instance.win				= RESULT.sRESULT_WIN;
							xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
							xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;						
							
							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleWinSoundLoop();
							cSoundManager.instance.playResultSound();
						}
						else if(xr_GameData.instance.player.winCount == xr_GameData.instance.npc.winCount)
						{
							xr_GameData.instance.win				= RESULT.sRESULT_DRAW;
							xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
							xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;

							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
						}
					}
					else
					{
						// In single play on time-out, the player completes only with exactly 5
						// wins, and the CPU is shown winning only with exactly 5.
						if(xr_GameData.instance.player.winCount != 5)
						{
							xr_GameData.instance.win				= RESULT.sRESULT_FAILED;
							xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_LOSE;
							
							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleLoseSoundLoop();
						}
						else
						{
							xr_GameData.instance.win				= RESULT.sRESULT_COMPLETED;
							xr_GameData.instance.player.oState		= OCTOSTATE.sOCTO_WIN;
							
							cSoundManager.instance.SetBGMOn(false);
							cSoundManager.instance.playPeopleWinSoundLoop();
							cSoundManager.instance.playResultSound();
						}

						if(xr_GameData.instance.npc.winCount != 5)
						{
							xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_LOSE;
						}
						else
						{
							xr_GameData.instance.npc.oState			= OCTOSTATE.sOCTO_WIN;
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Runs every step in RESULT: the bars are zeroed and the matching result UI flag is raised.
    /// After 2.5 seconds, or 3.5 on completion, rewards and saves are done once and the state moves
    /// to END.
    /// </summary>
    void mainResult()
    {
	    xr_GameData.instance.player.powerRate = 0;
	    xr_GameData.instance.npc.powerRate = 0;

    	switch(xr_GameData.instance.win)
    	{
		case RESULT.sRESULT_COMPLETED:		xr_GameData.instance.completed	= UISTATE.sUI_PROCESS;	break;
		case RESULT.sRESULT_FAILED:			xr_GameData.instance.failed		= UISTATE.sUI_PROCESS;	break;
		case RESULT.sRESULT_WIN:
		case RESULT.sRESULT_LOSE:
		case RESULT.sRESULT_DRAW:			xr_GameData.instance.result		= UISTATE.sUI_PROCESS;	break;
    	}
		
		xr_GameData.instance.cameraType = 9;

		//결과 보여주기
		frameCnt1 += Time.deltaTime;
		float maxTimeR = 2.5f;
		if(xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
		{
			maxTimeR = 3.5f;
		}
		if(frameCnt1 > maxTimeR)
		{
			frameCnt1 = 0.0f;

			//UserData
			//1게임 > 최고기록  
			if(cGlobalManager.instance.ActiveUserIndex == 2)	//트레이닝 모드
			{
				// The training best count is replaced only by a strictly higher record.
				if(cClientInfo.instance.OctoBestCount < xr_GameData.instance.record)
				{
					isNewRecord = true;
					cClientInfo.instance.OctoBestCount = xr_GameData.instance.record;
				}
			}
			//1게임 > 횟수  
			cClientInfo.instance.OctoTotalCount = cClientInfo.instance.OctoTotalCount+xr_GameData.instance.record;

			// Before this save, every mode has added the record to the total count.
			cClientInfo.instance.WriteOlympicDataFile();


			//UI 넘김
			pauseUI.SetActiveRecursively(false);	//올림픽 UI를 없애
			// Hides the in-game UI tree and shows the result panel that the Set calls below fill
			// in.
			m_ResultOlympic.ShowUI = true;

			int	addExp = 0;
			int	addMedal = 0;
			MatchResult	matchResult = MatchResult.Win;
			if(!cGlobalManager.instance.MultiPlay)
			{
				if(cGlobalManager.instance.ActiveUserIndex == 2)	//트레이닝 모드
				{
					if(xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
					{
						// Training experience is the record minus 1, clamped to 1 to 29, divided
						// by 29/20 = 1.45 and ceiled; medals are a third of that, ceiled. Example:
						// record 30 gives 29/1.45 = 20 exp and 7 medals. Record 10 gives 9/1.45 =
						// 6.2, so 7 exp and 3 medals. Records of 0 or 1 still give 1 exp.
						addExp = Mathf.CeilToInt(Mathf.Clamp(xr_GameData.instance.record - challengeMin, 1, challengeMax - challengeMin) / ((challengeMax - challengeMin) / 20.0f));
						addMedal = Mathf.CeilToInt(addExp / 3.0f);
					}
					else
					{
						addExp = 0;
						addMedal = 0;
					}
					// Each ratio truncates toward zero, and the medal count is also scaled by the
					// challenge percentage.
					addExp = (int)(addExp*cClientInfo.instance.ItemExpRatio);
					addMedal = (int)(addMedal*cClientInfo.instance.ItemMedlaRaio);
					addMedal = (int)(addMedal*cClientInfo.instance.ChallengeMedalPercent);

					cClientInfo.instance.Exp += addExp;
					cClientInfo.instance.Con += addMedal;
					cClientInfo.instance.WriteDataFile();
					m_ResultOlympic.SetChallenge(cClientInfo.instance.Exp, addExp, addMedal, cClientInfo.instance.OctoRank, cClientInfo.instance.OctoBestCount, xr_GameData.instance.record, isNewRecord);

					cStatisticManager.instance.OlympicChallenge(gameID_e.eID_OCTOPUS);
				}
				else
				{
					if(xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
					{
						// Arcade experience is floor((stage-1)*0.2631)+1, clamped to 1 to 30, plus
						// 65, times 0.6666, floored. Example: stage 1 gives 66*0.6666 = 43.99, so
						// 43 exp; stage 39 gives 9+1 = 10, 75*0.6666 = 49.99, so 49 exp.
						addExp = Mathf.FloorToInt((Mathf.Clamp(Mathf.FloorToInt((cClientInfo.instance.SportsCurStage-1)*0.2631f)+1,1,30)+65)*0.6666f);

						// The medal table is indexed by the stage clamped to 1 to 71, so every
						// stage past 71 reuses the last entry.
						addMedal = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage,1,71)-1];
						addExp = (int)(addExp*cClientInfo.instance.ItemExpRatio);
						addMedal = (int)(addMedal*cClientInfo.instance.ItemMedlaRaio);
						addMedal = (int)(addMedal*cClientInfo.instance.ArcadeMedalPercent);
						cClientInfo.instance.Exp += addExp;
						cClientInfo.instance.Con += addMedal;
						cClientInfo.instance.WriteDataFile();
						m_ResultOlympic.SetWin(cClientInfo.instance.Exp, addExp, addMedal, false);

						// Only a completed stage raises the best round and advances the current
						// stage; a loss keeps the stage.
						if(cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)	cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
						cClientInfo.instance.SportsCurStage++;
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
				// Matchup rewards are a draw 25 exp and 7 medals, a loss 10 and 5, and a win 85
				// and 20. Medals are then scaled by the matchup percentage, and the slot's Point
				// holds the experience.
				if(xr_GameData.instance.win == RESULT.sRESULT_DRAW)		{matchResult = MatchResult.Draw;	addExp = 25;		addMedal = 7;}
				else if(xr_GameData.instance.win == RESULT.sRESULT_LOSE)	{matchResult = MatchResult.Lose;	addExp = 10;		addMedal = 5;}
				else if(xr_GameData.instance.win == RESULT.sRESULT_WIN) 	{matchResult = MatchResult.Win;		addExp = 25+60;		addMedal = 20;} 
				  
				addMedal = (int)(addMedal*cClientInfo.instance.MatchupMedalPercent);

				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GameID	= gameID_e.eID_OCTOPUS;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Point	= addExp;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].Result	= matchResult;
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr-1].GotCon	= addMedal;

				if(cNetworkClient.instance.m_NetworkIsDummy)
				{
					// For a dummy opponent, the dummy's own medals and points for this event are
					// also recorded, chosen from this player's result.
					if(xr_GameData.instance.win == RESULT.sRESULT_DRAW)		{cDummyManager.instance.GotCon += 7;	cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 25;}
					else if(xr_GameData.instance.win == RESULT.sRESULT_LOSE){cDummyManager.instance.GotCon += 20;	cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 25+60;}
					else if(xr_GameData.instance.win == RESULT.sRESULT_WIN) {cDummyManager.instance.GotCon += 5;		cDummyManager.instance.GotPoint[xr_OlympicOrder.instance.sceneOrderCurr-1] = 10;}

					// After the third event, the dummy's combined result is reported using the
					// code mapping below.
					if(xr_OlympicOrder.instance.sceneOrderCurr == 3)
					{
						int	tmpResult = 0;
						switch(cGlobalManager.instance.getSportsMatchResult())
						{
						// For the final tally, walkover and perfect results count as wins for the dummy
						// report, sent as code 0.
						case MatchResult.Win:	case MatchResult.Walkover:	case MatchResult.Perfect:	tmpResult = 0;break;
						case MatchResult.Lose:	tmpResult = 1;	break;
						case MatchResult.Draw:	tmpResult = 2;	break;
						}
						cNetworkClient.instance.send_ReqDummyResut(tmpResult, cDummyManager.instance.getSportsMatchPoint());
					}
				}

				// After the third event, the combined result goes to the server if it is
				// connected; otherwise the rank and experience differences are zeroed and the
				// result goes straight to the peer.
				if(xr_OlympicOrder.instance.sceneOrderCurr == 3)
				{
					if(cNetworkClient.instance.Connected == true)
					{
						cNetworkClient.instance.send_ReqOlympicGameResult(cGlobalManager.instance.getSportsMatchResult(), cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
					}
					else
					{
						cNetworkClient.instance.m_RankDiff = 0;
						cNetworkClient.instance.m_ExpDiff  = 0;
						cNetworkClient.instance.send_MyResultP2P();
					}
				}
				else
				{
					// Before the next event, ready flags are cleared so mainStart waits for both
					// sides again. Receive slot 0 is zeroed so a stale value cannot satisfy the
					// 99999 handshake in mainEnd.
					cGlobalManager.instance.AllReady = false;
					cGlobalManager.instance.setReady(0, false);
					cGlobalManager.instance.setReady(1, false);
					
					sendCnt = 0;
					xr_GameData.instance.receiveFData[0] = 0;
				}
			}
			
			if(!cGlobalManager.instance.MultiPlay &&
			   cGlobalManager.instance.ActiveUserIndex != 2 &&
			   xr_GameData.instance.win == RESULT.sRESULT_FAILED)
			{
				// Only a failed arcade stage plays the game-over voice.
				cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
			}

			// Cleared so mainEnd's 60-step delay starts from here; the state change means this
			// block runs once.
			sendCnt = 0;
			xr_GameData.instance.mainState = MAINSTATE.sMAIN_END;
		}
    }

    /// <summary>
    /// Runs every step after the result. It waits out a scene fade, advances sendCnt with the same
    /// 3000 wrap, and then either hands off to the next event or the matchup result, or shows
    /// level-up handling in single play.
    /// </summary>
    void mainEnd()
    {
    	if(cSceneManager.instance.Fading)		return;

    	sendCnt++;
		if(sendCnt%3000 == 0)	sendCnt -= 3000; 
		
		//끝을 못 냈을 경우 다시 셋팅
		if(cGlobalManager.instance.MultiPlay)
		{
			// For events before the third, after 60 steps it sends 99999 in slot 0 on every other
			// step as a finished marker. It moves to the next event once the peer's slot 0 reaches
			// 99999 or the opponent is a dummy.
			if(sendCnt > 60 && xr_OlympicOrder.instance.sceneOrderCurr != 3 && sendCnt%2 == 0)
			{
				xr_GameData.instance.sendFData[0] = 99999;
				xr_Network.instance.send_KeyState(true);

				if(xr_GameData.instance.receiveFData[0] >= 99999 || cNetworkClient.instance.m_NetworkIsDummy)
				{
					xr_OlympicOrder.instance.changeOlympicNetwork();
				}
			}
		}
    	else
		{
			// In single play, a level change opens the level-up window once and then syncs
			// PrevLevel. At level 3 or higher, if no review status is stored, a review request
			// flag is also stored.
			if(!cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
			{
				cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
				cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP", new Rect(240, 160, 220, 110), cClientInfo.instance.Level);
				cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;
				
				if(PlayerPrefs.GetInt("review_status",0) == 0 && cClientInfo.instance.Level >= 3)
				{
					PlayerPrefs.SetInt("review_request",1);
				}
			}

			cMissionManager.instance.processMissionComplete();
		}

		// In multiplayer after 60 steps, the result scene loads once results are in. With a server
		// connection, both the peer's and the server's results are needed; without one, only the
		// peer's.
		if(sendCnt > 60 && cGlobalManager.instance.MultiPlay)
		{
			if(cNetworkClient.instance.Connected == true)
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult == true && cNetworkClient.instance.m_ReceiveServerResult == true)
				{
					cStatisticManager.instance.OlympicMatchup();
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
			else
			{
				if(cNetworkClient.instance.m_ReceivedNetworkResult == true)
				{
					cStatisticManager.instance.OlympicMatchup();
					cSceneManager.instance.LoadLevel("matchupResult");
				}
			}
		}
    }

	/// <summary>
	/// In multiplayer, going to the background tells the peer to suspend and coming back tells it
	/// to resume. The peer's FixedUpdate reacts to this through NetworkSuspend.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(pause){
			if(cGlobalManager.instance.MultiPlay){
				xr_Network.instance.send_Suspend();			
			}
		}else{
			if(cGlobalManager.instance.MultiPlay){
				xr_Network.instance.send_Resume();
			}
		}
	}
}
