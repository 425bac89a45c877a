/*
 * Drives one round of a two-competitor balance event as a per-step state machine: intro, start
 * cutscene, ready, play, result and end. Start computes both sides' power and speed, sets up the
 * intro UI, camera and timer, and puts the shared xr_GameData singleton into the intro state.
 * FixedUpdate handles message windows, then dispatches on mainState, and each main* method writes
 * the next state into that singleton. In multiplayer, play state is packed into float slots sent
 * each fourth step, and at the end both peers exchange a sentinel before the next scene loads.
 * Update only reacts to OK presses on the network-related windows.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_bGameMain : MonoBehaviour
{
	/// <summary>
	/// Seconds accumulated for the one-second and 1.5-second result delays in setResult; mainStart
	/// zeroes it whenever it moves to the ready state.
	/// </summary>
	float currTime = 0;
	public Camera mainCamera;
    public AudioClip bgmOpeningSource;
	public AudioClip bgmSource;
    public Animation opening;
    public Transform cloud;
    public cIntroUI m_IntroUI;

    public GameObject pauseUI;

	public xr_uiResultOlympic m_ResultOlympic;
    public xr_uiSpecialItem m_SPItem;

	/// <summary>
	/// Time range, in seconds, that the index-2 reward formula in mainResult maps onto 1 to 20
	/// experience points.
	/// </summary>
	float challengeMin = 5.0f;
	float challengeMax = 150.0f;
    // =======================================
    void OnGUI()
    {
        // The intro UI is drawn only while the round is in the intro state; in every other state
        // this handler draws nothing.
        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO)
            return;

        m_IntroUI.renderGUI();
        return;
    }

    void Start()
    {
        #region 초기 데이터 셋팅
        // The third argument to settingItem is true only in multiplayer with a positive network
        // count, because nCount stays 0 in single play and the index-2 path passes false outright.
        bool bSPItem = cClientInfo.instance.HasItem(ItemType.skill_energy_up);
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            int nCount = 0;
            if (cGlobalManager.instance.MultiPlay)
                nCount = cNetworkClient.instance.m_NetworkSkillEnergyUpCnt;

            
            // 초기 인덱스 설정
            m_SPItem.settingItem(0, bSPItem, nCount > 0);
        }
        else
        {
            m_SPItem.settingItem(0, bSPItem, false);
        }


        #region PLAYER STATUS SETTING
        // PLAYER STATUS SETTING================================
        List<int> equips = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
        // Raw stats are summed in tenths and divided by 10 at the end, e.g. base 300, package 50,
        // parts 20 and 30, mission 10, item bonus 0 and ratio 1.2 give (410 × 1.2) = 492, then 49.
        int power = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
        int speed = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

        // Package power&speed calculate ( Package is on 0 position )
        cShopItem.pkgInfo_s tmpPkg = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
        // A package id of -1 marks no package equipped, so its bonus is skipped.
        if (tmpPkg.id != -1)
        {
            power += tmpPkg.power;
            speed += tmpPkg.speed;
        }

        // Car power&speed calculate
        for (int i = 0; i < equips.Count; i++)
        {
            cPartsInfo info = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, equips[i]);
            
            power += info.power;
            speed += info.speed;
        }
        power += cClientInfo.instance.MissionPower;
        speed += cClientInfo.instance.MissionSpeed;

        power += cClientInfo.instance.ItemPowerPlus;
        speed += cClientInfo.instance.ItemSpeedPlus;
        // Flat item bonuses are added before the ratios are applied, so the ratio also scales the
        // flat bonus; the int cast truncates toward zero.
        power = (int)(power * cClientInfo.instance.ItemPowerRatio);
        speed = (int)(speed * cClientInfo.instance.ItemSpeedRatio);

        xr_GameData.instance.player.stPower = power / 10;
        xr_GameData.instance.player.stSpeed = speed / 10;
        // =====================================================

        #endregion
        #region COMPUTER STATUS SETTING
        // COMPUTER STATUS SETTING==============================
        if (cGlobalManager.instance.MultiPlay == false)
        {
            // Without a network peer, the opponent's stats come from the AI base values for the
            // arcade CPU character plus the rotation bonus, not from equipment.
            int _power = cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
            int _speed = cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);

            // Rotation calculate
            _power += cGlobalManager.instance.Rotation * 10;
            _speed += cGlobalManager.instance.Rotation * 10;
            // Capping the raw values at 1000 keeps the stored opponent stats at most 100; e.g.
            // base 800 with Rotation 30 gives 1100, which is capped to 1000 and stored as 100.
            if (_speed > 1000) _speed = 1000;
            if (_power > 1000) _power = 1000;

            xr_GameData.instance.npc.stPower = _power / 10;
            xr_GameData.instance.npc.stSpeed = _speed / 10;
        }
        else
        {
            // In multiplayer, the opponent's stats repeat the player's formula step for step,
            // using the equipment, mission and item values received from the peer.
            List<int> _equips = cNetworkClient.instance.m_NetworkEquip;
            int _power = cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
            int _speed = cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);

            // Package power&speed calculate ( Package is on 0 position )
            cShopItem.pkgInfo_s _tmpPkg = cShopItem.instance.GetPackageInfo(cNetworkClient.instance.m_NetworkPkgEquip);
            if (_tmpPkg.id != -1)
            {
                _power += _tmpPkg.power;
                _speed += _tmpPkg.speed;
            }

            // Car power&speed calculate
            for (int i = 0; i < _equips.Count; i++)
            {
                cPartsInfo info = cShopItem.instance.GetPartsInfo(cNetworkClient.instance.m_NetworkBabyWho, _equips[i]);
                
                _power += info.power;
                _speed += info.speed;
            }
            _power += cNetworkClient.instance.m_NetworkMissionPower;
            _speed += cNetworkClient.instance.m_NetworkMissionSpeed;

            _power += cNetworkClient.instance.m_NetworkItemPowerPlus;
            _speed += cNetworkClient.instance.m_NetworkItemSpeedPlus;
            _power = (int)(_power * cNetworkClient.instance.m_NetworkItemPowerRatio);
            _speed = (int)(_speed * cNetworkClient.instance.m_NetworkItemSpeedRatio);

            xr_GameData.instance.npc.stPower = _power / 10;
            xr_GameData.instance.npc.stSpeed = _speed / 10;
        }
        // =====================================================

        #endregion

        #region INTRO SETTING
		// INTRO SETTING ========================================
		if(cGlobalManager.instance.ActiveUserIndex != 2)
			if (cGlobalManager.instance.MultiPlay == false)
			{
				// If the CPU character matches no case, the name stays empty and is passed to the
				// intro as is.
				string cpuName = string.Empty;
				switch (cArcadeManager.instance.CpuBabyWho)
				{
					case babyWho_e.inHouseArcadeBigDigger:    cpuName = "DOOGIE";  break;
					case babyWho_e.inHouseArcadeClimber:    cpuName = "MOMOKA";  break;
					case babyWho_e.inHouseArcadeFootFighter:    cpuName = "CAFLEO";   break;
					case babyWho_e.inHouseArcadeJumper:    cpuName = "ZAMBIE"; break;
					case babyWho_e.inHouseArcadeSkater:    cpuName = "PANPAN";  break;
					case babyWho_e.inHouseArcadeMonkey:   cpuName = "DONBURI"; break;
				}

				// Single play shows the current arcade stage and passes -1 where the multiplayer
				// calls pass the opponent's country.
				m_IntroUI.Init(false, cClientInfo.instance.SportsCurStage, gameID_e.eID_PARASAIL, cClientInfo.instance.UserID, cpuName, cClientInfo.instance.Country, -1);
			}
			else
			{
				// Index 0 lists the local user first and the peer second; any other index swaps
				// both names and countries, so the intro order is the same on both devices.
				if (cGlobalManager.instance.ActiveUserIndex == 0)
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_PARASAIL, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.Country, cNetworkClient.instance.m_NetworkCountry);
				else
					m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_PARASAIL, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkCountry, cClientInfo.instance.Country);
			}
		// =====================================================
		
		#endregion
		#region GAME DATA SETTING
		// GAME DATA SETTING ===================================
        xr_GameData.instance.cameraSpeed = 0.03f;
        // These camera values hold through the intro; mainStart overwrites type and speed on every
        // step once the round leaves the intro.
        xr_GameData.instance.cameraType = 1;
        xr_GameData.instance.cameraGap = new Vector3(0.0f, 195.0f, -390.0f);
        xr_GameData.instance.cameraMove = false;

        xr_GameData.instance.mainTimer = 0.0f;
        xr_GameData.instance.mainTimerMax = 40.0f;
        if (cGlobalManager.instance.MultiPlay == false && cGlobalManager.instance.ActiveUserIndex != 2)
        {
            // Single-play arcade stages lengthen the time limit by integer division: stage 1 gives
            // 40, stage 10 gives 40 + 9/4 = 42, and any stage from 41 up gives 40 + 40/4 = 50.
            xr_GameData.instance.mainTimerMax = 40 + Mathf.Clamp(cClientInfo.instance.SportsCurStage - 1, 0, 40) / 4;
        }
		// ======================================================
		
		#endregion
		#region NETWORK SETTING
		// NETWORK SETTING ======================================
		xr_Network.instance.setDataSize(3);
		// ======================================================
		
		#endregion
		
		#endregion

        xr_GameData.instance.mainState = MAINSTATE.sMAIN_INTRO;

        // Index 2 skips the intro entirely and starts at the cutscene. Its limit of float.MaxValue
        // keeps setResult's time-out branches from firing at any realistic mainTimer.
        if (cGlobalManager.instance.ActiveUserIndex == 2)
        {
            m_IntroUI.Destroy();
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;

            xr_GameData.instance.mainTimerMax = float.MaxValue;
            xr_GameData.instance.resultPos = new Vector3(-3.0f, 0.0f, 0.0f);
        }
        cSoundManager.instance.playBGM(bgmOpeningSource, true);

        #region MESSAGE WINDOW SETTING
        if (cGlobalManager.instance.MultiPlay)
        {
            // An empty opponent id means there is no peer, so the player can only leave. A P2P link
            // already down (NONE) gets a window that goes through the disconnected-result path instead.
            if (string.Empty == cNetworkClient.instance.m_NetworkId)
            {
                // The window name is what Update later matches to decide which exit path an OK
                // press takes.
                cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P_OUT",
                        new Rect(240.0f, 160.0f, 100.0f, 100.0f),
                        cTextManager.instance.GetString(gameString_e.eGAME_STR_SEE_RESULT));
            }
            else if (cNetworkClient.instance.PeerType == PeerType.NONE)
            {
                cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",
                        new Rect(240.0f, 160.0f, 100.0f, 100.0f),
                        cTextManager.instance.GetString(gameString_e.eGAME_STR_SEE_RESULT));
            }
        }
        #endregion
    }

    void SendResultDisconnected()
    {
        // SportsResult is indexed by sceneOrderCurr - 1, so the scene order is 1-based; the slot
        // for this scene is filled as a walkover worth 0 points and 0 medals.
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_PARASAIL;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = 0;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = MatchResult.Walkover;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = 0;

        // The totals sent to the server are taken after the slot above is written, so they include
        // this walkover.
        cNetworkClient.instance.send_ReqOlympicGameResult(MatchResult.Walkover,
            cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
        cNetworkClient.instance.send_ReqOpponentRank();

        cStatisticManager.instance.OlympicMatchup();
    }

    void Update()
    {
        // While a scene fade is running, window results are left untouched until the fade
        // finishes.
        if (cSceneManager.instance.Fading)
            return;

        // 네트워크 연결 끊김
        if ("DISCONNECT_P2P" == cWindowManager.instance.Name)
        {
            // A Result of 1 is treated as the OK press. When the server link is still up, a
            // walkover is reported instead of leaving the scene here.
            if (1 == cWindowManager.instance.Result)
            {
                cWindowManager.instance.DestroyCurWindow();

                if (cNetworkClient.instance.Connected)
                {
                    SendResultDisconnected();
                }
                else
                {
                    // With no server connection, the P2P link is closed and the game returns to
                    // the stage scene without reporting a result.
                    cNetworkClient.instance.DisconnectP2P();
                    cSceneManager.instance.LoadLevel("stageScene");
                }
            }
        }
        // 네트워크 연결 끊김 (OUT)
        else if ("DISCONNECT_P2P_OUT" == cWindowManager.instance.Name)
        {
            if (1 == cWindowManager.instance.Result)
            {
                cWindowManager.instance.DestroyCurWindow();

                cNetworkClient.instance.DisconnectP2P();
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("LOST_CONNECTION" == cWindowManager.instance.Name)
        {
            if (1 == cWindowManager.instance.Result)
            {
                cWindowManager.instance.DestroyCurWindow();

                // Both the network info and the pending result are cleared before leaving, so the
                // next scene does not start with this match's data.
                cNetworkClient.instance.ResetNetworkInfo();
                cNetworkClient.instance.ResetNetworkResult();
                cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("WAITING_RESPONSE" == cWindowManager.instance.Name)
        {
            if (1 == cWindowManager.instance.Result)
            {
                cWindowManager.instance.DestroyCurWindow();

                // As with DISCONNECT_P2P, a live server connection reports a walkover, otherwise
                // the game goes back to the stage scene; in both cases a forced disconnect is sent
                // afterwards.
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
        // 서버로 Suspend 신호 체크하고, 서버 응답 지연 왔을 경우
        else if ("WAITING_SUSPEND" == cWindowManager.instance.Name)
        {
            if (1 == cWindowManager.instance.Result)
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
            // The level-up window has no follow-up action; OK only closes it so that mainEnd can
            // check for another window.
            if (1 == cWindowManager.instance.Result)
            {
                cWindowManager.instance.DestroyCurWindow();
            }
        }
    }

    void FixedUpdate()
    {
        // Each window-handling branch that returns also skips the state machine below for this
        // step, which is how a window freezes the round.
        if (cWindowManager.instance.WindowOn)
        {
			if(cGlobalManager.instance.MultiPlay == false)
			{
				if ("MENU" == cWindowManager.instance.Name)
				{
					// An open menu in single play pauses the game and stops the round from
					// advancing.
					if (true == xr_GameData.instance.pause) { } else { xr_GameData.instance.pause = true; }
					return;
				}
			}
			else
			{
				if ("MENU" == cWindowManager.instance.Name || "WAITING_RESPONSE" == cWindowManager.instance.Name)
				{
					// In multiplayer the menu does not pause the game, but if the peer suspends
					// while it or the response wait is open, that window is swapped for the
					// suspend-wait window.
					if( xr_Network.instance.NetworkSuspend )
					{
						cWindowManager.instance.DestroyCurWindow();
						cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
						return;
					}
				}
				else if( "WAITING_SUSPEND" == cWindowManager.instance.Name )
				{
					// The suspend window closes once the suspend flag clears; there is no return,
					// so the round keeps running on the same step.
					if( !xr_Network.instance.NetworkSuspend )
					{
						cWindowManager.instance.DestroyCurWindow();
					}
				}
				else if ("WAIT_CONNECTION" == cWindowManager.instance.Name || "LOST_CONNECTION" == cWindowManager.instance.Name)
				{
					// With a dummy opponent, the connection windows stop the round from advancing.
					if (cNetworkClient.instance.m_NetworkIsDummy)
						return;
				}
				else if( "WAITING_RESPONSE_DUMMY" == cWindowManager.instance.Name)
				{
					// The dummy wait window closes when the check finishes or its timer falls back
					// under 2 seconds; in every case the round does not advance on that step.
					if( cNetworkClient.instance.WaitingCheck == false || cNetworkClient.instance.CheckConnectionTimeCnt < 2.0f)
						cWindowManager.instance.DestroyCurWindow();
					return;
				}
			}
        }
        else
        {
			if(cGlobalManager.instance.MultiPlay)
			{
				if( xr_Network.instance.NetworkSuspend )
				{
					// A new suspend with no window open creates the wait window and skips this
					// step's state update.
					cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
					return;
				}
				
				// Check Dummy Connection
				if(cNetworkClient.instance.m_NetworkIsDummy && cNetworkClient.instance.WaitingCheck && cNetworkClient.instance.CheckConnectionTimeCnt > 2.0f)
				{
					// A dummy check running longer than 2 seconds opens a wait window; since there
					// is no return, this step's state update still runs.
					cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE_DUMMY");
				}
			}
			else
			{
				// With no window open in single play, any pause left over from the menu is
				// cleared.
				if (true == xr_GameData.instance.pause) { xr_GameData.instance.pause = false; }
			}
		}

        switch (xr_GameData.instance.mainState)
        {
            case MAINSTATE.sMAIN_INTRO: mainIntro(); break;
            case MAINSTATE.sMAIN_START: mainStart(); break;
            case MAINSTATE.sMAIN_READY: mainReady(); break;
            case MAINSTATE.sMAIN_PLAY: mainPlay(); break;
            case MAINSTATE.sMAIN_RESULT: mainResult(); break;
            case MAINSTATE.sMAIN_END: mainEnd(); break;
        }
        
    }

	/// <summary>
	/// Step counter for network sends and the end-of-round handshake. It wraps at 3000, which is
	/// divisible by both 4 and 2, so the send cadence is unchanged across the wrap.
	/// </summary>
	int sendCnt = 0;
    /// <summary>
    /// Shared step counter: mainStart uses it as the cutscene timeline, controlCamera uses it for
    /// the camera cycle, and setResult resets it.
    /// </summary>
    int frameCnt = 0;
    int cameraT = 0;
    int cameraG = 0;
	/// <summary>
	/// Seconds spent in the result state before rewards are granted.
	/// </summary>
	float frameCnt1 = 0;
    
    /// <summary>
    /// Set only by the index-2 best-time check in mainResult and passed to the result UI.
    /// </summary>
    bool isNewRecord = false;

    bool breakSpeed1 = false;
    bool breakSpeed2 = false;

    #region MAIN FUNCTION

    void mainIntro()
    {
        // The opening animation is held at its first frame for the whole intro.
        opening["idle"].time = 0;

        xr_GameData.instance.pause = true;
        pauseUI.active = false;

        // Once the intro UI reports it has finished, the round moves to the start cutscene and
        // unpauses.
        if (m_IntroUI.ProcessEnd)
        {
            m_IntroUI.Destroy();
            opening["idle"].time = 0;
            pauseUI.active = true;
            xr_GameData.instance.pause = false;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
            cSoundManager.instance.playPeopleWinSound();
        }
    }

    void mainStart()
    {
        frameCnt++;

        // In single play, a click skips the rest of the cutscene and goes straight to the ready
        // state. The animation is jumped to its end, and the same resets are done as for the timed
        // path below.
        if (!cGlobalManager.instance.MultiPlay && Input.GetMouseButtonDown(0))
        {
            opening["idle"].time = opening["idle"].length;
            cSoundManager.instance.playBGM(bgmSource, true);
            xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
            currTime = 0;
            frameCnt = 0;
            cloud.gameObject.SetActiveRecursively(true);
        }

        // The branches run from the latest threshold down, so each step of the cutscene picks one
        // camera stage: up to 228 steps type 1, up to 372 type 2, up to 384 type 3, up to 420 type
        // 4, and then the exit.
        if (frameCnt > 420)
        {
            cSoundManager.instance.SetBGMOn(false);
            if (cGlobalManager.instance.MultiPlay)
            {
                // Past step 420 in multiplayer, Ready is sent on every step until both sides are
                // ready or the opponent is a dummy; only then does the round advance.
                xr_Network.instance.send_Ready();

                if (cGlobalManager.instance.AllReady || cNetworkClient.instance.m_NetworkIsDummy)
                {
                    opening["idle"].time = opening["idle"].length;
                    cSoundManager.instance.playBGM(bgmSource, true);
                    xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
                    xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
                    currTime = 0;
                    frameCnt = 0;
                }
            }
            else
            {
                opening["idle"].time = opening["idle"].length;
                cSoundManager.instance.playBGM(bgmSource, true);
                xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
                xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
                currTime = 0;
                frameCnt = 0;
            }
        }
        else if (frameCnt > 384.0f)
        {
            xr_GameData.instance.cameraType = 4;
        }
        else if (frameCnt > 372.0f)
        {
            // From step 373 the camera gap is zeroed and the camera starts moving, so the view
            // switches to tracking.
            cloud.gameObject.SetActiveRecursively(true);
            
            xr_GameData.instance.cameraGap = Vector3.zero;
            xr_GameData.instance.cameraMove = true;
            xr_GameData.instance.cameraType = 3;
            xr_GameData.instance.cameraSpeed = 0.1f;
        }
        else if (frameCnt > 228.0f)
        {
            xr_GameData.instance.cameraType = 2;
            xr_GameData.instance.cameraSpeed = 0.05f;
        }
        else
        {
            xr_GameData.instance.cameraType = 1;
            xr_GameData.instance.cameraSpeed = 0.0125f;
        }

        // Both power rates are held at full throughout the cutscene.
        xr_GameData.instance.player.powerRate = 1.0f;
        xr_GameData.instance.npc.powerRate = 1.0f;
    }

    void mainReady()
    {
        // These values are set again on every step while the round waits in the ready state;
        // nothing in this method moves the round on.
        xr_GameData.instance.cameraGap = Vector3.zero;
        xr_GameData.instance.cameraSpeed = 0.1f;
        xr_GameData.instance.cameraMove = true;
        xr_GameData.instance.cameraType = 4;
    }

    void mainPlay()
    {
        // The order matters: item effects are applied first, then the network state is swapped,
        // then the camera follows, and setResult decides last whether the round has ended.
        specialItem();
        networkSetting();
        controlCamera();
        setResult();
    }

    #region MainPlay Sub Function

    void specialItem()
    {
        // The item is only offered while the player's power rate is below full. A hit adds 0.3,
        // capped at 1, e.g. 0.85 becomes 1.0, and sets sendAutoFlag to 2.
        if (xr_GameData.instance.player.powerRate < 1f)
        {
            m_SPItem.setReadyP(true);
            if (m_SPItem.getHitItemP())
            {
                xr_GameData.instance.sendAutoFlag = 2;
                xr_GameData.instance.player.powerRate += 0.3f;
                xr_GameData.instance.player.powerRate = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0.0f, 1.0f);
            }
        }
        else
        {
            m_SPItem.setReadyP(false);
        }

		if( cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy )
        {
            // Against a real peer, the opponent's item use is only shown when the peer reports
            // flag 2; the power change itself is not applied here.
            if (xr_GameData.instance.receiveAutoFlag == 2)
            {
                m_SPItem.useItemNPC();
            }
        }
        else
        {
            if (xr_GameData.instance.npc.powerRate < 0.5f)
            {
                // For the AI, the chance per step of using the item is round((1 - rate) × 10) in
                // 10000, e.g. a rate of 0.4 gives 6 in 10000. Only a hit adds 0.3 to its rate.
                if (Random.Range(0, 10000) < Mathf.RoundToInt((1f - xr_GameData.instance.npc.powerRate) * 10f))
                    m_SPItem.useItemNPC();
                if (m_SPItem.getHitItemN())
                {
                    xr_GameData.instance.npc.powerRate += 0.3f;
                    xr_GameData.instance.npc.powerRate = Mathf.Clamp(xr_GameData.instance.npc.powerRate, 0.0f, 1.0f);
                }
            }
        }
    }

    void networkSetting()
    {
        // NETWORK SETTING
        sendCnt++;
        if (sendCnt % 3000 == 0) { sendCnt -= 3000; }

        if( cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy )
        {

            // The time since the last received data grows by one fixed step per call. After 2
            // seconds a wait window is opened, but only if no other window is already open.
            xr_GameData.instance.networkDTime += Time.fixedDeltaTime;
            if (xr_GameData.instance.networkDTime > 2f && !cWindowManager.instance.WindowOn)
            {
                cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE");
            }
            
            // Data is sent on every fourth step, when sendCnt modulo 4 is 1.
            if (sendCnt % 4 == 1)
            {
                // Slot 0 packs the player's state times 1000 plus accel offset by 10. The receiver
                // recovers the state as floor(value / 1000), which only holds while accel + 10
                // stays in 0 to 999.
                xr_GameData.instance.sendFData[0] = xr_GameData.instance.accel + 10 + (int)(xr_GameData.instance.player.bState) * 1000f;
                // Slot 1 packs time in hundredths above the thousands and x + 100 below them. Time
                // 12.345 with x = -20 gives ceil(1234.5) × 1000 + 80 = 1235080, which decodes to
                // 12.35 and -20. The x value must stay within -100 to 899.
                xr_GameData.instance.sendFData[1] = xr_GameData.instance.player.position.x + 100 + Mathf.CeilToInt(xr_GameData.instance.player.time * 100000 / 1000) * 1000;

                if (cGlobalManager.instance.ActiveUserIndex == 0)
                {
                    // Only user index 0 sends the gorilla's position and state, using the same
                    // thousands packing; index 1 decodes them from slot 2.
                    xr_GameData.instance.sendFData[2] = xr_GameData.instance.gorillaPos + 100f + (int)xr_GameData.instance.gorillaState * 1000f;
                }
                
                xr_Network.instance.send_KeyState(true);
            }

            xr_GameData.instance.npc.bState = (BALASTATE)Mathf.FloorToInt(xr_GameData.instance.receiveFData[0] / 1000);
            // A zero slot 1 means nothing has arrived yet, so the opponent's last time and
            // position are kept.
            if (xr_GameData.instance.receiveFData[1] != 0)
            {
                xr_GameData.instance.npc.time = Mathf.FloorToInt(xr_GameData.instance.receiveFData[1] / 1000) / 100f;
                xr_GameData.instance.npc.position.x = xr_GameData.instance.receiveFData[1] % 1000 - 100;
            }

            
            if (cGlobalManager.instance.ActiveUserIndex == 1)
            {
                xr_GameData.instance.gorillaState = (GORIL_STATE)Mathf.FloorToInt(xr_GameData.instance.receiveFData[2] / 1000);
                xr_GameData.instance.gorillaPos = xr_GameData.instance.receiveFData[2] % 1000 - 100;
            }
        }
    }

    void controlCamera()
    {
        // CONTROL CAMERA
        frameCnt++;
        // Every 120 steps the play camera switches at random to type 4, 5 or 6, since the int
        // Random.Range excludes its maximum.
        if (frameCnt % 120 == 0)
            xr_GameData.instance.cameraType = Random.Range(4, 7); // ANIMATION

        xr_GameData.instance.cameraMoveSpeed = 0.25f;
        // The camera pulls back along z by 0.47 times the player's distance from x = 0, whichever
        // side the player is on.
        xr_GameData.instance.cameraGap = new Vector3(0, 0, Mathf.Abs(xr_GameData.instance.player.position.x) * 0.47f);
    }

    void setResult()
    {
        if (cGlobalManager.instance.MultiPlay)
        {
            // In multiplayer, the round ends when either side falls or finishes, after one more
            // second; currTime adds Time.deltaTime, which inside FixedUpdate is the fixed step.
            if (xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.player.bState == BALASTATE.sBALA_END
                || xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.npc.bState == BALASTATE.sBALA_END)
            {
                currTime += Time.deltaTime;
                if (currTime > 1f)
                {
                    currTime = 0;
                    frameCnt = 0;
                    xr_GameData.instance.cameraType = 8; // SEE RESULT
                    xr_GameData.instance.cameraSpeed = 0.04f;
                    xr_GameData.instance.cameraGap = Vector3.zero;
                    xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
                    // The checks run in order: times within 0.1 seconds count as a draw before any
                    // zero-time check, so two zero times give a draw. After that, an opponent time
                    // of 0 counts as a loss before a player time of 0 counts as a win.
                    if (Mathf.Abs(xr_GameData.instance.player.time - xr_GameData.instance.npc.time) < 0.1f)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_DRAW;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleLoseSoundLoop();
                    }
                    else if (xr_GameData.instance.npc.time == 0)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_LOSE;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_WIN;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleLoseSoundLoop();
                    }
                    else if (xr_GameData.instance.player.time == 0)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_WIN;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_WIN;
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleWinSoundLoop();
                        cSoundManager.instance.playResultSound();
                    }
                    else if (xr_GameData.instance.player.time < xr_GameData.instance.npc.time)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_LOSE;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_WIN;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleLoseSoundLoop();
                    }
                    else if (xr_GameData.instance.player.time > xr_GameData.instance.npc.time)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_WIN;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_WIN;
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleWinSoundLoop();
                        cSoundManager.instance.playResultSound();
                    }
                }
            }
        }
        else if (xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.player.bState == BALASTATE.sBALA_END)
        {
            currTime += Time.deltaTime;
            if (currTime > 1f)
            {
                currTime = 0;
                frameCnt = 0;
                xr_GameData.instance.cameraType = 8; // SEE RESULT
                xr_GameData.instance.cameraSpeed = 0.04f;
                xr_GameData.instance.cameraGap = Vector3.zero;
                xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;

                if (cGlobalManager.instance.ActiveUserIndex == 2)
                {
                    if (xr_GameData.instance.mainTimer > 5.0f)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_WIN;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleWinSoundLoop();
                        cSoundManager.instance.playResultSound();
                    }
                    else
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_FAILED;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleLoseSoundLoop();
                    }
                }
                else
                {
                    xr_GameData.instance.win = RESULT.sRESULT_FAILED;
                    xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                    
                    if (xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.npc.bState == BALASTATE.sBALA_END)
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
                    else
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_WIN;

                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleLoseSoundLoop();
                }
            }
        }

        // In the last half second before the limit, the camera turns to the timer.
        if (xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer < 0.5f)
        {
            xr_GameData.instance.cameraType = 7; // SEE TIMER
            xr_GameData.instance.cameraSpeed = 0.08f;
        }
        
        // The time-out branch runs only when mainTimer equals mainTimerMax exactly, and waits 1.5
        // seconds of accumulated currTime before deciding. It shares currTime with the fall branch
        // above.
        if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer)
        {
            currTime += Time.deltaTime;
            if (currTime > 1.5f)
            {
                
                xr_GameData.instance.cameraType = 8; // SEE RESULT
                xr_GameData.instance.cameraSpeed = 0.04f;
                xr_GameData.instance.cameraGap = Vector3.zero;
                xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
                if(cGlobalManager.instance.MultiPlay)
                {
					// At time-out in multiplayer, times are compared exactly, with no 0.1-second
					// margin.
					if (xr_GameData.instance.player.time == xr_GameData.instance.npc.time)
					{
						xr_GameData.instance.win = RESULT.sRESULT_DRAW;
						xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
						xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
					else if (xr_GameData.instance.player.time < xr_GameData.instance.npc.time)
					{
						xr_GameData.instance.win = RESULT.sRESULT_LOSE;
						xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
						xr_GameData.instance.npc.bState = BALASTATE.sBALA_WIN;
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleLoseSoundLoop();
					}
					else if (xr_GameData.instance.player.time > xr_GameData.instance.npc.time)
					{
						xr_GameData.instance.win = RESULT.sRESULT_WIN;
						xr_GameData.instance.player.bState = BALASTATE.sBALA_WIN;
						xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
						cSoundManager.instance.SetBGMOn(false);
						cSoundManager.instance.playPeopleWinSoundLoop();
						cSoundManager.instance.playResultSound();
					}
                }
                else
                {
                    // At time-out in single play, the player completes unless they have already
                    // fallen or finished; the AI's outcome is set on its own from its state.
                    if (xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.player.bState == BALASTATE.sBALA_END)
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_FAILED;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_LOSE;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleLoseSoundLoop();
                    }
                    else
                    {
                        xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
                        xr_GameData.instance.player.bState = BALASTATE.sBALA_WIN;
                        cSoundManager.instance.SetBGMOn(false);
                        cSoundManager.instance.playPeopleWinSoundLoop();
                        cSoundManager.instance.playResultSound();
                    }
                    
                    if (xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.npc.bState == BALASTATE.sBALA_END)
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_LOSE;
                    else
                        xr_GameData.instance.npc.bState = BALASTATE.sBALA_WIN;
                }
            }
        }
    }
    #endregion

    void mainResult()
    {
        // Power rates are zeroed on every step in the result state, so neither side keeps any
        // power.
        xr_GameData.instance.player.powerRate = 0.0f;
        xr_GameData.instance.npc.powerRate = 0.0f;

        // The matching UI flag is set again on every step while the result delay runs.
        switch (xr_GameData.instance.win)
        {
            case RESULT.sRESULT_COMPLETED: xr_GameData.instance.completed = UISTATE.sUI_PROCESS; break;
            case RESULT.sRESULT_FAILED: xr_GameData.instance.failed = UISTATE.sUI_PROCESS; break;
            case RESULT.sRESULT_WIN:
            case RESULT.sRESULT_LOSE:
            case RESULT.sRESULT_DRAW: xr_GameData.instance.result = UISTATE.sUI_PROCESS; break;
        }

        xr_GameData.instance.cameraType = 9; // HAND CLAP

        frameCnt1 += Time.deltaTime;

        // The result is held for 2.5 seconds, or 3.5 seconds when completed, before rewards are
        // granted and the round moves to the end state; this block runs once.
        float resultDelay = 2.5f;
        if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
            resultDelay += 1.0f;

        if (frameCnt1 > resultDelay)
        {
            frameCnt1 = 0;

            if (cGlobalManager.instance.ActiveUserIndex == 2)
            {
                // For index 2 the best time is updated only when it is strictly beaten, so
                // equalling it is not a new record.
                if (cClientInfo.instance.BalanceBestTime < xr_GameData.instance.player.time)
                {
                    isNewRecord = true;
                    cClientInfo.instance.BalanceBestTime = xr_GameData.instance.player.time;
                }
            }
            else
            {
                // A round that runs to the exact time limit with jumpFlag unset counts as perfect.
                if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer && !xr_GameData.instance.jumpFlag)
                {
                    cClientInfo.instance.BalancePerfectCount++;
                }
            }

            // Win counts and the data file are updated for every mode before the mode-specific
            // rewards.
            if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED || xr_GameData.instance.win == RESULT.sRESULT_WIN)
                cClientInfo.instance.BalanceWinCount++;

            cClientInfo.instance.WriteOlympicDataFile();

            pauseUI.SetActiveRecursively(false);
            m_ResultOlympic.ShowUI = true;

			int expPoint = 0;
			int conPoint = 0;
			MatchResult matchResult = MatchResult.Win;
            if (!cGlobalManager.instance.MultiPlay)
            {
                // QUICK PLAY RESULT...
                if (cGlobalManager.instance.ActiveUserIndex == 2)
                {
                    if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
                    {
                        // Index-2 experience divides the survival time beyond 5 seconds, clamped
                        // to 1 to 145, by 7.25 and rounds up. For example, 50 seconds gives
                        // ceil(45 / 7.25) = 7 experience and ceil(7 / 3) = 3 medals; the range
                        // runs from 1 up to 20 experience.
                        expPoint = Mathf.CeilToInt(Mathf.Clamp(xr_GameData.instance.player.time - challengeMin, 1, (challengeMax - challengeMin)) / ((challengeMax - challengeMin) / 20.0f));
                        conPoint = Mathf.CeilToInt(expPoint / 3.0f);
                    }
                    else
                    {
                        expPoint = 0;
                        conPoint = 0;
                    }

					// The item ratios are applied before the mode's medal percent, with each
					// product truncated, so small values can round down to 0.
					expPoint = (int)(expPoint * cClientInfo.instance.ItemExpRatio);
					conPoint = (int)(conPoint * cClientInfo.instance.ItemMedlaRaio);

					conPoint = (int)(conPoint * cClientInfo.instance.ChallengeMedalPercent);
                    cClientInfo.instance.Exp += expPoint;
                    cClientInfo.instance.Con += conPoint;
                    cClientInfo.instance.WriteDataFile();
                    m_ResultOlympic.SetChallenge(cClientInfo.instance.Exp, expPoint, conPoint, cClientInfo.instance.BalanceRank,
                        cClientInfo.instance.BalanceBestTime, xr_GameData.instance.player.time, isNewRecord);
					cStatisticManager.instance.OlympicChallenge(gameID_e.eID_PARASAIL);
                }
                else
                {
                    if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
                    {
                        // Arcade experience grows by one step about every 3.8 stages, capped at 30
                        // steps. Stage 1 gives floor(66 × 0.6666) = 43 and stage 20 gives floor(70
                        // × 0.6666) = 46.
                        expPoint = Mathf.FloorToInt((Mathf.Clamp(Mathf.FloorToInt((cClientInfo.instance.SportsCurStage - 1) * 0.2631f) + 1, 1, 30) + 65) * 0.6666f);
						// Medals come from the ArcadeMedal table, indexed by the stage clamped to
						// 1..71, so stages past 71 reuse the last entry.
						conPoint = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage, 1, 71) - 1];
						
						expPoint = (int)(expPoint * cClientInfo.instance.ItemExpRatio);
						conPoint = (int)(conPoint * cClientInfo.instance.ItemMedlaRaio);

						conPoint = (int)(conPoint * cClientInfo.instance.ArcadeMedalPercent);
                        cClientInfo.instance.Exp += expPoint;
                        cClientInfo.instance.Con += conPoint;
                        cClientInfo.instance.WriteDataFile();
                        m_ResultOlympic.SetWin(cClientInfo.instance.Exp, expPoint, conPoint, false);

                        // The best round reached is recorded before the stage counter moves on,
                        // and the olympic data file is written again so that it holds the new
                        // stage.
                        if (cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)
                            cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;

                        cClientInfo.instance.SportsCurStage++;

                        // qucik play -> olympic    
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
				// Multiplayer rewards are fixed: draw gives 25 points and 7 medals, loss 10 and 5,
				// win 85 and 20. Only the medals are scaled by MatchupMedalPercent. A result that
				// is none of these keeps MatchResult.Win with 0 points.
				if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
				{
					matchResult = MatchResult.Draw;
					expPoint = 25;
					conPoint = 7;
				}
				else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE)
				{
					matchResult = MatchResult.Lose;
					expPoint = 10;
					conPoint = 5;
				}
				else if (xr_GameData.instance.win == RESULT.sRESULT_WIN)
				{
					matchResult = MatchResult.Win;
					expPoint = 85;
					conPoint = 20;
				}
				conPoint = (int)(conPoint * cClientInfo.instance.MatchupMedalPercent);
				cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_PARASAIL;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = expPoint;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = matchResult;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = conPoint;

                // The dummy opponent's tally mirrors the local result: a local loss gives it the
                // win values of 85 and 20, and a local win gives it 10 and 5.
                if (cNetworkClient.instance.m_NetworkIsDummy)
                {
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

                    // Scene order 3 is treated as the last scene: the overall match result is
                    // mapped to 0 for Win, Perfect or Walkover, 1 for Lose and 2 for Draw, and
                    // sent with the dummy's points.
                    if (xr_OlympicOrder.instance.sceneOrderCurr == 3)
                    {
                        int _result = 0;
                        switch (cGlobalManager.instance.getSportsMatchResult())
                        {
                            case MatchResult.Win:
                            case MatchResult.Perfect:
                            case MatchResult.Walkover:
                                _result = 0;
                                break;
                            case MatchResult.Lose:
                                _result = 1;
                                break;
                            case MatchResult.Draw:
                                _result = 2;
                                break;
                        }

                        cNetworkClient.instance.send_ReqDummyResut(_result, cDummyManager.instance.getSportsMatchPoint());
                    }
                }

                // On the last scene the full result goes to the server if connected, otherwise
                // only over P2P with rank and experience changes set to 0. Earlier scenes instead
                // reset the ready flags for the next scene.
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
                    cGlobalManager.instance.setReady(0, false);
                    cGlobalManager.instance.setReady(1, false);
                    sendCnt = 0;
                    // Clearing the received slot keeps a stale sentinel from the peer from passing
                    // mainEnd's handshake check at once.
                    xr_GameData.instance.receiveFData[0] = 0;
                }
            }

            if (!cGlobalManager.instance.MultiPlay)
            {
                if (cGlobalManager.instance.ActiveUserIndex != 2)
                {
                    // The game-over voice plays only for a failed single-play arcade round.
                    if (xr_GameData.instance.win == RESULT.sRESULT_FAILED)
                        cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
                }
            }
            // sendCnt restarts here so that mainEnd's 60-step delays are measured from the moment
            // the round enters the end state.
            sendCnt = 0;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_END;
        }
    }

    void mainEnd()
    {
        if (cSceneManager.instance.Fading)
            return;

        sendCnt++;
        if (sendCnt % 3000 == 0) { sendCnt -= 3000; }
        if (cGlobalManager.instance.MultiPlay)
        {
            // SPORTS -> RESULT
            if (sendCnt > 60 && xr_OlympicOrder.instance.sceneOrderCurr != 3 && sendCnt % 2 == 0)
            {
                xr_GameData.instance.sendFData[0] = 99999.0f;
                xr_Network.instance.send_KeyState(true);
                if (xr_GameData.instance.receiveFData[0] >= 99999.0f || cNetworkClient.instance.m_NetworkIsDummy )
                {
                    xr_OlympicOrder.instance.changeOlympicNetwork();
                }
            }
        }
        else
        {
            // A level change opens the level-up window once, because PrevLevel is updated right
            // away. It also sets review_request when review_status is still 0 and the level is at
            // least 3.
            if (!cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
            {
                cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP",
                        new Rect(240.0f, 160.0f, 220.0f, 110.0f), cClientInfo.instance.Level);
                cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;

                if (PlayerPrefs.GetInt("review_status", 0) == 0 && cClientInfo.instance.Level >= 3)
                    PlayerPrefs.SetInt("review_request", 1);
            }

            cMissionManager.instance.processMissionComplete();
        }

        // After more than 60 steps, the last scene waits for both the peer's and the server's
        // results when connected, or only the peer's otherwise, before loading the matchup result.
        if (1f < sendCnt / 60f && cGlobalManager.instance.MultiPlay)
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

    #endregion
    #region Suspend / Resume SETTING
    void OnApplicationPause(bool pause)
    {
        // Suspend and resume are only sent to the peer in multiplayer; single play ignores app
        // pauses here.
        if (pause)
        {
            // Pause state, 어떤 상황이라도 우리는 Suspend를 체크하여야 한다...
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

    #endregion
}
