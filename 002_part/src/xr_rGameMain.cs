/*
 * Runs one rhino match as a state machine over xr_GameData.instance.mainState, moving through
 * intro, start, ready, play, restart and result to end. Start works out power and speed for both
 * sides, prepares the intro UI and picks the side that acts first. After that, FixedUpdate deals
 * with any modal window and then calls one main* step per tick. The two sides take turns:
 * playerOrder picks the active side, mainPlay writes that side's state back to player or npc, and
 * mainRestart swaps sides after each round until both have finished two turns (or only the player
 * has, when ActiveUserIndex is 2). In multiplayer, networkSetting packs the active side's values
 * into sendFData by numeric bands and unpacks the peer's values from receiveFData, while Update
 * reacts to the OK button on disconnect and waiting windows; mainResult scores the records and
 * grants rewards, and mainEnd waits for the peer or the server before leaving the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several fields act as timers for more than one state (frameCnt, currTime, sendCnt), so each
/// state that hands control to another resets the ones the next state reads.
/// </summary>
public class xr_rGameMain : MonoBehaviour
{
    /// <summary>
    /// Draws only the intro UI, and only while the match is in the intro state; once mainIntro
    /// moves on it destroys that UI, so nothing is drawn here afterwards.
    /// </summary>
    private void OnGUI()
    {
        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO)
        {
            return;
        }
        this.m_IntroUI.renderGUI();
    }

    private void Start()
    {
        // Configures the special-item UI with the local auto-touch item and, only in multiplayer
        // outside mode index 2, with whether the peer reported at least one such item; mode index
        // 2 always passes false for the rival.
        bool hasAutoTouch = cClientInfo.instance.HasItem(ItemType.skill_auto_touch);
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            bool rivalHasAutoTouch = false;
            if (cGlobalManager.instance.MultiPlay)
            {
                rivalHasAutoTouch = (cNetworkClient.instance.m_NetworkSkillAutoTouchCnt > 0);
            }
            this.m_SPItem.settingItem(1, hasAutoTouch, rivalHasAutoTouch);
        }
        else
        {
            this.m_SPItem.settingItem(1, hasAutoTouch, false);
        }
        // Local stats are the baby's base value plus the equipped package (skipped when its id is
        // -1), every equipped part, the mission bonus and the flat item bonus, then scaled by the
        // item ratio and divided by 10. Example: base 300, package 50, parts 20 and 30, mission
        // 10, no flat bonus and ratio 1.2 give 410 × 1.2 = 492, stored as 49.
        List<int> list = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
        int power = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
        int speed = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
        cShopItem.pkgInfo_s packageInfo = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
        if (packageInfo.id != -1)
        {
            power += packageInfo.power;
            speed += packageInfo.speed;
        }
        for (int i = 0; i < list.Count; i++)
        {
            cPartsInfo partsInfo = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, list[i]);
            power += partsInfo.power;
            speed += partsInfo.speed;
        }
        power += cClientInfo.instance.MissionPower;
        speed += cClientInfo.instance.MissionSpeed;
        power += cClientInfo.instance.ItemPowerPlus;
        speed += cClientInfo.instance.ItemSpeedPlus;
        // The float product is cast back to int, which truncates toward zero before the division
        // by 10 truncates again.
        power = (int)((float)power * cClientInfo.instance.ItemPowerRatio);
        speed = (int)((float)speed * cClientInfo.instance.ItemSpeedRatio);
        xr_GameData.instance.player.stPower = power / 10;
        xr_GameData.instance.player.stSpeed = speed / 10;
        // Against the CPU, base power and speed each grow by 10 per Rotation and are capped at
        // 1000 before the division by 10, so npc stats never exceed 100 here.
        if (!cGlobalManager.instance.MultiPlay)
        {
            int cpuPower = cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
            int cpuSpeed = cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);
            cpuPower += cGlobalManager.instance.Rotation * 10;
            cpuSpeed += cGlobalManager.instance.Rotation * 10;
            if (cpuSpeed > 1000)
            {
                cpuSpeed = 1000;
            }
            if (cpuPower > 1000)
            {
                cpuPower = 1000;
            }
            xr_GameData.instance.npc.stPower = cpuPower / 10;
            xr_GameData.instance.npc.stSpeed = cpuSpeed / 10;
        }
        else
        {
            // In multiplayer the npc side stands for the peer and is built with the same formula
            // as the local side, using only the values the network client received for the peer.
            List<int> networkEquip = cNetworkClient.instance.m_NetworkEquip;
            int rivalPower = cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
            int rivalSpeed = cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);
            cShopItem.pkgInfo_s rivalPackage = cShopItem.instance.GetPackageInfo(cNetworkClient.instance.m_NetworkPkgEquip);
            if (rivalPackage.id != -1)
            {
                rivalPower += rivalPackage.power;
                rivalSpeed += rivalPackage.speed;
            }
            for (int j = 0; j < networkEquip.Count; j++)
            {
                cPartsInfo rivalParts = cShopItem.instance.GetPartsInfo(cNetworkClient.instance.m_NetworkBabyWho, networkEquip[j]);
                rivalPower += rivalParts.power;
                rivalSpeed += rivalParts.speed;
            }
            rivalPower += cNetworkClient.instance.m_NetworkMissionPower;
            rivalSpeed += cNetworkClient.instance.m_NetworkMissionSpeed;
            rivalPower += cNetworkClient.instance.m_NetworkItemPowerPlus;
            rivalSpeed += cNetworkClient.instance.m_NetworkItemSpeedPlus;
            rivalPower = (int)((float)rivalPower * cNetworkClient.instance.m_NetworkItemPowerRatio);
            rivalSpeed = (int)((float)rivalSpeed * cNetworkClient.instance.m_NetworkItemSpeedRatio);
            xr_GameData.instance.npc.stPower = rivalPower / 10;
            xr_GameData.instance.npc.stSpeed = rivalSpeed / 10;
        }
        // In multiplayer the intro lists both names and countries in user-index order: index 0
        // puts the local id and country first, index 1 puts the peer's first. Mode index 2 gets no
        // Init call because its intro UI is destroyed further down.
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            if (cGlobalManager.instance.MultiPlay)
            {
                if (cGlobalManager.instance.ActiveUserIndex == 0)
                {
                    this.m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_RHINO, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.Country, cNetworkClient.instance.m_NetworkCountry);
                }
                else
                {
                    this.m_IntroUI.Init(true, xr_OlympicOrder.instance.sceneOrderCurr, gameID_e.eID_RHINO, cNetworkClient.instance.m_NetworkId, cClientInfo.instance.UserID, cNetworkClient.instance.m_NetworkCountry, cClientInfo.instance.Country);
                }
            }
            else
            {
                // The CPU opponent's display name depends on the arcade character; any other
                // CpuBabyWho leaves it empty. The CPU side is given -1 as its country, and the
                // stage shown is SportsCurStage instead of the olympic scene order.
                string cpuName = string.Empty;

				switch (cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:
					cpuName = "DOOGIE";
					break;
				case babyWho_e.inHouseArcadeMonkey:
					cpuName = "DONBURI";
					break;
				case babyWho_e.inHouseArcadeClimber:
					cpuName = "MOMOKA";
					break;
				case babyWho_e.inHouseArcadeFootFighter:
					cpuName = "CAFLEO";
					break;
				case babyWho_e.inHouseArcadeJumper:
					cpuName = "ZAMBIE";
					break;
				case babyWho_e.inHouseArcadeSkater:
					cpuName = "PANPAN";
					break;
				}

                this.m_IntroUI.Init(false, cClientInfo.instance.SportsCurStage, gameID_e.eID_RHINO, cClientInfo.instance.UserID, cpuName, cClientInfo.instance.Country, -1);
            }
        }
        // The match timer restarts at zero. Its limit is 300 by default and, in single play
        // outside mode index 2, grows with the stage.
        xr_GameData.instance.mainTimer = 0f;
        xr_GameData.instance.mainTimerMax = 300f;
        if (!cGlobalManager.instance.MultiPlay && cGlobalManager.instance.ActiveUserIndex != 2)
        {
            // Integer arithmetic: stage 1 gives 330 + 0 = 330; stage 10 gives (9 / 4) × 5 = 10, so
            // 340; any stage from 41 up is clamped to 40, giving 10 × 5 = 50, so 380.
            xr_GameData.instance.mainTimerMax = 330 + Mathf.Clamp(cClientInfo.instance.SportsCurStage - 1, 0, 40) / 4 * 5;
        }
        // winCount goes up at the end of every turn of its side, whatever the outcome, so both
        // start at zero and mainPlay ends the match when they reach 2.
        xr_GameData.instance.player.winCount = 0;
        xr_GameData.instance.npc.winCount = 0;
        // Real time is stamped here so mainStart holds for one second before lifting the prop.
        this.currTime = Time.realtimeSinceStartup;
        // The rhino's current parent is saved so mainRestart can reattach the rhino and reset its
        // local pose at the start of each round.
        this.parentRhino = this.rhino.transform.parent;
        // playerOrder is set only for user indexes 0 and 1; for index 2 it keeps whatever value
        // xr_GameData already holds.
        if (cGlobalManager.instance.ActiveUserIndex == 0)
        {
            xr_GameData.instance.playerOrder = 0;
        }
        if (cGlobalManager.instance.ActiveUserIndex == 1)
        {
            xr_GameData.instance.playerOrder = 1;
        }
        // Only the active side's model is enabled. Index 0 starts with player1 and index 1 with
        // player2, and mainRestart toggles them each round.
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            if (xr_GameData.instance.playerOrder == 0)
            {
                this.player1.gameObject.SetActiveRecursively(true);
                this.player2.gameObject.SetActiveRecursively(false);
            }
            else
            {
                this.player1.gameObject.SetActiveRecursively(false);
                this.player2.gameObject.SetActiveRecursively(true);
            }
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_INTRO;
        }
        else
        {
            // Mode index 2 skips the intro completely and starts at sMAIN_START, with its own
            // result position.
            this.m_IntroUI.Destroy();
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
            xr_GameData.instance.resultPos = new Vector3(3f, 0f, 0f);
        }
        cSoundManager.instance.playBGM(this.bgmSource, true);
        // The rest of this class only ever reads or writes slots 0 and 1 of sendFData and
        // receiveFData.
        xr_Network.instance.setDataSize(2);
        if (cGlobalManager.instance.MultiPlay)
        {
            // An empty opponent id means the opponent was already gone before the match started.
            // A P2P link already down (NONE) gets the plain disconnect notice.
            if (string.Empty == cNetworkClient.instance.m_NetworkId)
            {
                cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P_OUT", new Rect(240f, 160f, 100f, 100f), cTextManager.instance.GetString(gameString_e.GAME_P2P_STRING0));
            }
            else if (cNetworkClient.instance.PeerType == PeerType.NONE)
            {
                cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P", new Rect(240f, 160f, 100f, 100f), cTextManager.instance.GetString(gameString_e.GAME_P2P_STRING0));
            }
        }
    }

    /// <summary>
    /// Runs the state machine on the physics tick, so every per-tick step below (prop lerp, floor
    /// rotation, send counters) advances at the fixed timestep rather than the frame rate. The
    /// window checks come first because several of them return before any state step runs.
    /// </summary>
    private void FixedUpdate()
    {
        if (cWindowManager.instance.WindowOn)
        {
            // In single play an open MENU window pauses the game and stops the state machine for
            // that tick. In multiplayer the match keeps running under MENU, because the peer's
            // side cannot be paused.
            if (!cGlobalManager.instance.MultiPlay)
            {
                if ("MENU" == cWindowManager.instance.Name)
                {
                    if (!xr_GameData.instance.pause)
                    {
                        xr_GameData.instance.pause = true;
                    }
                    return;
                }
            }
            else if ("MENU" == cWindowManager.instance.Name || "WAITING_RESPONSE" == cWindowManager.instance.Name)
            {
                // If the peer suspends while MENU or WAITING_RESPONSE is open, that window is
                // replaced by the suspend window and this tick is skipped.
                if (xr_Network.instance.NetworkSuspend)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
                    return;
                }
            }
            else if ("WAITING_SUSPEND" == cWindowManager.instance.Name)
            {
                // The suspend window closes on its own once the peer resumes, and play continues
                // in the same tick.
                if (!xr_Network.instance.NetworkSuspend)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("WAIT_CONNECTION" == cWindowManager.instance.Name || "LOST_CONNECTION" == cWindowManager.instance.Name)
            {
                // While a connection window is open against a dummy peer, the state machine is
                // frozen.
                if (cNetworkClient.instance.m_NetworkIsDummy)
                {
                    return;
                }
            }
            else if ("WAITING_RESPONSE_DUMMY" == cWindowManager.instance.Name)
            {
                // The dummy waiting window closes when the connection check has ended or its
                // counter has dropped below 2 seconds. Either way, the state machine does not run
                // on a tick when this window was open.
                if (!cNetworkClient.instance.WaitingCheck || cNetworkClient.instance.CheckConnectionTimeCnt < 2f)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
                return;
            }
        }
        else if (cGlobalManager.instance.MultiPlay)
        {
            // With no window open in multiplayer, a peer suspend opens the suspend window and
            // skips the tick. A dummy connection check running longer than 2 seconds opens a
            // waiting window but still lets this tick run.
            if (xr_Network.instance.NetworkSuspend)
            {
                cWindowManager.instance.CreateGameSuspendWaitingWindow("WAITING_SUSPEND");
                return;
            }
            if (cNetworkClient.instance.m_NetworkIsDummy && cNetworkClient.instance.WaitingCheck && cNetworkClient.instance.CheckConnectionTimeCnt > 2f)
            {
                cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE_DUMMY");
            }
        }
        else if (xr_GameData.instance.pause)
        {
            // In single play the pause set under MENU is cleared on the first tick after the
            // window closes.
            xr_GameData.instance.pause = false;
        }
        switch (xr_GameData.instance.mainState)
        {
            case MAINSTATE.sMAIN_INTRO:
                this.mainIntro();
                return;
            case MAINSTATE.sMAIN_START:
                this.mainStart();
                return;
            case MAINSTATE.sMAIN_READY:
                this.mainReady();
                return;
            case MAINSTATE.sMAIN_PLAY:
                this.mainPlay();
                return;
            case MAINSTATE.sMAIN_RESULT:
                this.mainResult();
                return;
            case MAINSTATE.sMAIN_RESTART:
                this.mainRestart();
                return;
            case MAINSTATE.sMAIN_END:
                this.mainEnd();
				return;
            default:
                return;
        }
    }

    /// <summary>
    /// Records this scene as a walkover worth zero points and zero medals in slot sceneOrderCurr -
    /// 1, so sceneOrderCurr is treated as 1-based. It then sends the whole match result to the
    /// server using the totals that include this slot, and asks for the opponent's rank.
    /// </summary>
    private void SendResultDisconnected()
    {
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_RHINO;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = 0;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = MatchResult.Walkover;
        cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = 0;
        cNetworkClient.instance.send_ReqOlympicGameResult(MatchResult.Walkover, cGlobalManager.instance.getSportsMatchPoint(), cGlobalManager.instance.getSportsMatchGotCon());
        cNetworkClient.instance.send_ReqOpponentRank();
        cStatisticManager.instance.OlympicMatchup();
    }

    /// <summary>
    /// Handles the OK button (Result 1) of windows that other parts of this class open. Each branch
    /// closes its window before acting on it, so the action runs once.
    /// </summary>
    private void Update()
    {
        // Input is ignored while a scene fade is running, so a press during the fade is handled
        // after it ends.
        if (cSceneManager.instance.Fading)
        {
            return;
        }
        if ("DISCONNECT_P2P" == cWindowManager.instance.Name)
        {
            if (cWindowManager.instance.Result == 1)
            {
                cWindowManager.instance.DestroyCurWindow();
                // When the server is still reachable, the match is reported as a walkover.
                // Otherwise only the P2P link is closed and the player returns to stageScene.
                if (cNetworkClient.instance.Connected)
                {
                    this.SendResultDisconnected();
                }
                else
                {
                    cNetworkClient.instance.DisconnectP2P();
                    cSceneManager.instance.LoadLevel("stageScene");
                }
            }
        }
        else if ("DISCONNECT_P2P_OUT" == cWindowManager.instance.Name)
        {
            // This window is opened in Start when the opponent id is empty, so the match is
            // dropped without reporting any result.
            if (cWindowManager.instance.Result == 1)
            {
                cWindowManager.instance.DestroyCurWindow();
                cNetworkClient.instance.DisconnectP2P();
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("LOST_CONNECTION" == cWindowManager.instance.Name)
        {
            if (cWindowManager.instance.Result == 1)
            {
                // Clears the stored network info and results before leaving, so the next match
                // does not reuse this opponent's data.
                cWindowManager.instance.DestroyCurWindow();
                cNetworkClient.instance.ResetNetworkInfo();
                cNetworkClient.instance.ResetNetworkResult();
                cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                cSceneManager.instance.LoadLevel("stageScene");
            }
        }
        else if ("WAITING_RESPONSE" == cWindowManager.instance.Name)
        {
            // Gives up on a peer that stopped answering: reports a walkover if the server is
            // reachable, otherwise returns to stageScene. In both cases it then tells the network
            // client to force the disconnect.
            if (cWindowManager.instance.Result == 1)
            {
                cWindowManager.instance.DestroyCurWindow();
                if (cNetworkClient.instance.Connected)
                {
                    this.SendResultDisconnected();
                }
                else
                {
                    cSceneManager.instance.LoadLevel("stageScene");
                }
                cNetworkClient.instance.send_ForceDisconnect();
            }
        }
        else if ("WAITING_SUSPEND" == cWindowManager.instance.Name)
        {
            // Same handling as WAITING_RESPONSE, for a peer that suspended and has not come back.
            if (cWindowManager.instance.Result == 1)
            {
                cWindowManager.instance.DestroyCurWindow();
                if (cNetworkClient.instance.Connected)
                {
                    this.SendResultDisconnected();
                }
                else
                {
                    cSceneManager.instance.LoadLevel("stageScene");
                }
                cNetworkClient.instance.send_ForceDisconnect();
            }
        }
        else if ("LEVEL_UP" == cWindowManager.instance.Name && cWindowManager.instance.Result == 1)
        {
            cWindowManager.instance.DestroyCurWindow();
        }
    }

    /// <summary>
    /// Keeps the game paused and the pause button hidden for as long as the intro runs. Once the
    /// intro reports ProcessEnd, it destroys the intro, restores both and hands control to
    /// sMAIN_START.
    /// </summary>
    private void mainIntro()
    {
        xr_GameData.instance.pause = true;
        this.pauseUI.active = false;
        if (this.m_IntroUI.ProcessEnd)
        {
            this.m_IntroUI.Destroy();
            this.pauseUI.active = true;
            xr_GameData.instance.pause = false;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
        }
    }

    private void mainStart()
    {
        // Each tick, points the camera at the active side: camera type 1 before that side's first
        // turn ends and type 2 after it. It also clears that side's powerRate so the new turn
        // starts from zero.
        if (xr_GameData.instance.playerOrder == 0)
        {
            xr_GameData.instance.cameraSpeed = 0.125f;
            if (xr_GameData.instance.player.winCount == 0)
            {
                xr_GameData.instance.cameraType = 1;
            }
            else
            {
                xr_GameData.instance.cameraType = 2;
            }
            xr_GameData.instance.player.powerRate = 0f;
        }
        else
        {
            xr_GameData.instance.cameraSpeed = 0.125f;
            if (xr_GameData.instance.npc.winCount == 0)
            {
                xr_GameData.instance.cameraType = 1;
            }
            else
            {
                xr_GameData.instance.cameraType = 2;
            }
            xr_GameData.instance.npc.powerRate = 0f;
        }
        // currTime was stamped with real time by Start or mainRestart, so nothing below runs until
        // one second has passed.
        if (Time.realtimeSinceStartup - this.currTime <= 1f)
        {
            return;
        }
        // The x and z values are copied from the prop, so this distance is only |12 - y|. Each
        // tick moves y a tenth of the way to 12 until it is within 0.5. Example: from -24 the
        // first step gives -20.4.
        if (Mathf.Abs((new Vector3(this.prop.localPosition.x, 12f, this.prop.localPosition.z) - this.prop.localPosition).magnitude) > 0.5f)
        {
            this.prop.localPosition = Vector3.Lerp(this.prop.localPosition, new Vector3(this.prop.localPosition.x, 12f, this.prop.localPosition.z), 0.1f);
        }
        else if (cGlobalManager.instance.MultiPlay)
        {
            // In multiplayer the ready signal is sent every tick until both sides are ready, or at
            // once against a dummy. Only then does the round move on.
            xr_Network.instance.send_Ready();
            if (cGlobalManager.instance.AllReady || cNetworkClient.instance.m_NetworkIsDummy)
            {
                xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
                xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
                // currTime is zeroed because mainPlay reuses it as an accumulating timer for the
                // shot camera. The prop is also snapped exactly to 12.
                this.currTime = 0f;
                this.prop.localPosition = new Vector3(this.prop.localPosition.x, 12f, this.prop.localPosition.z);
            }
        }
        else
        {
            xr_GameData.instance.ready = UISTATE.sUI_PROCESS;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_READY;
            this.currTime = 0f;
            this.prop.localPosition = new Vector3(this.prop.localPosition.x, 12f, this.prop.localPosition.z);
        }
        xr_GameData.instance.cameraMoveSpeed = 0.2f;
        // While the prop is still below 7, the camera gap moves down by 0.075 per tick. Once the
        // prop is higher, the gap moves back up toward 0 by the same step.
        if (this.prop.localPosition.y < 7f)
        {
            xr_GameData.instance.cameraGap -= new Vector3(0f, 0.075f, 0f);
            return;
        }
        if (xr_GameData.instance.cameraGap.y < 0f)
        {
            xr_GameData.instance.cameraGap += new Vector3(0f, 0.075f, 0f);
        }
    }

    private void mainReady()
    {
        // In multiplayer, every tick in this state clears both sides' shot values and both
        // exchange slots, so stale values from the previous round cannot be decoded by
        // networkSetting. Play starts once ready reaches sUI_DONE.
        xr_GameData.instance.cameraGap = Vector3.zero;
        if (cGlobalManager.instance.MultiPlay)
        {
            xr_GameData.instance.player.shootAngle = 0f;
            xr_GameData.instance.player.shootPower = 0f;
            xr_GameData.instance.npc.shootAngle = 0f;
            xr_GameData.instance.npc.shootPower = 0f;
            xr_GameData.instance.sendFData[0] = 0f;
            xr_GameData.instance.sendFData[1] = 0f;
            xr_GameData.instance.receiveFData[0] = 0f;
            xr_GameData.instance.receiveFData[1] = 0f;
            xr_GameData.instance.rhinoBtn2 = 0;
        }
        if (xr_GameData.instance.ready == UISTATE.sUI_DONE)
        {
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_PLAY;
        }
    }

    /// <summary>
    /// Works on a local copy of the active side's winCount and rState. The floor and camera steps
    /// below may change the copy, and it is written back to player or npc before the end-of-turn
    /// check.
    /// </summary>
    private void mainPlay()
    {
        // specialItem runs before networkSetting, so slideChar and the received values used in
        // this tick come from the current network decode, while the item state is from the
        // previous one.
        this.specialItem();
        this.networkSetting();
        this.frameCnt += 1f;
        if (xr_GameData.instance.playerOrder == 0)
        {
            this.winCount = xr_GameData.instance.player.winCount;
            this.state = xr_GameData.instance.player.rState;
        }
        else
        {
            this.winCount = xr_GameData.instance.npc.winCount;
            this.state = xr_GameData.instance.npc.rState;
        }
        if (this.floorRot)
        {
            // floorAngle is published as 360 minus the floor's y rotation. Unity reports
            // localEulerAngles in 0–360, so the value runs from 360 at rest down to small values
            // as the floor tilts back past 360.
            xr_GameData.instance.floorAngle = 360f - this.floor.localEulerAngles.y;
            if (this.state < RHINSTATE.sRHIN_SHOOT)
            {
                // Before the shot, the floor turns by -0.08334 per tick from 0 (wrapping to about
                // 359.92) until y drops below 335, roughly 25 / 0.08334 ≈ 300 ticks. On the type 2
                // camera it also tilts and lowers the view.
                if (this.floor.localEulerAngles.y >= 335f || this.floor.localEulerAngles.y <= 0f)
                {
                    this.floor.localEulerAngles += new Vector3(0f, -0.08334f, 0f);
                    if (xr_GameData.instance.cameraType == 2)
                    {
                        xr_GameData.instance.cameraRot = new Vector3(0.06f, 0f, 0f);
                        xr_GameData.instance.cameraGap = new Vector3(0f, -0.05f, xr_GameData.instance.cameraGap.z);
                    }
                }
                else if (this.slideChar)
                {
                    xr_GameData.instance.cameraRot = Vector3.zero;
                    xr_GameData.instance.cameraGap = Vector3.zero;
                    xr_GameData.instance.cameraSpeed = 0.15f;
                    xr_GameData.instance.cameraType = 1;
                    cDeviceManager.Vibrate();
                    this.state = RHINSTATE.sRHIN_SLIDE;
                }
            }
            else if (this.floor.localEulerAngles.y >= 335f || this.floor.localEulerAngles.y <= 0f)
            {
                // After the shot the floor turns back at +0.5 per tick. It stops when the angle
                // wraps past 360 to a small positive value, which is outside both tested ranges.
                this.floor.localEulerAngles += new Vector3(0f, 0.5f, 0f);
            }
        }
        if (this.state == RHINSTATE.sRHIN_SHOOT || this.state == RHINSTATE.sRHIN_SHOOTEND)
        {
            // Shot camera: on the first turn type 3 is shown for one second and then type 4; on
            // the second turn the order is reversed.
            this.currTime += Time.fixedDeltaTime;
            xr_GameData.instance.cameraSpeed = 0.1f;
            if (this.winCount == 0)
            {
                if (this.currTime < 1f)
                {
                    xr_GameData.instance.cameraType = 3;
                }
                else
                {
                    xr_GameData.instance.cameraType = 4;
                }
            }
            else if (this.currTime < 1f)
            {
                xr_GameData.instance.cameraType = 4;
            }
            else
            {
                xr_GameData.instance.cameraType = 3;
            }
        }
        if (this.state == RHINSTATE.sRHIN_WINSTAND_GOOD || this.state == RHINSTATE.sRHIN_WINSTAND_GOOD_END)
        {
            // On a good win stand during the first turn, camera type 5 orbits by 4.2 degrees per
            // tick until its y rotation reaches 145. The second turn uses type 6 and does not
            // orbit.
            xr_GameData.instance.cameraSpeed = 0.06f;
            if (this.winCount == 0)
            {
                xr_GameData.instance.cameraType = 5;
                if (xr_GameData.instance.cameraRot.y < 145f)
                {
                    xr_GameData.instance.cameraRot += new Vector3(0f, 4.2f, 0f);
                }
            }
            else
            {
                xr_GameData.instance.cameraType = 6;
            }
        }
        if (xr_GameData.instance.playerOrder == 0)
        {
            xr_GameData.instance.player.winCount = this.winCount;
            xr_GameData.instance.player.rState = this.state;
        }
        else
        {
            xr_GameData.instance.npc.winCount = this.winCount;
            xr_GameData.instance.npc.rState = this.state;
        }
        // When the active side ends its turn, its winCount goes up and the timers restart for
        // mainRestart. If the completed or failed UI has already left sUI_WAIT, frameCnt starts at
        // 2 so the two-second wait in mainRestart is skipped.
        if (this.state == RHINSTATE.sRHIN_END)
        {
            if (xr_GameData.instance.playerOrder == 0)
            {
                xr_GameData.instance.player.winCount++;
            }
            else
            {
                xr_GameData.instance.npc.winCount++;
            }
            this.currTime = 0f;
            this.frameCnt = 0f;
            if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
            {
                if (xr_GameData.instance.completed != UISTATE.sUI_WAIT)
                {
                    this.frameCnt = 2f;
                }
            }
            else if (xr_GameData.instance.failed != UISTATE.sUI_WAIT)
            {
                this.frameCnt = 2f;
            }
            // The match goes to the result only when player.winCount is 2 and either npc.winCount
            // is also 2 or the mode is index 2. Example: after the player's second turn in a
            // two-sided match with npc at 1, it restarts instead.
            if (xr_GameData.instance.player.winCount != 2 || (xr_GameData.instance.npc.winCount != 2 && cGlobalManager.instance.ActiveUserIndex != 2))
            {
                xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESTART;
                return;
            }
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_RESULT;
        }
    }

    /// <summary>
    /// Handles the auto-play item for whichever side is active. On the local side's turn the item
    /// can only be used before the shot; a hit item turns on autoPlay and sets sendAutoFlag to 2.
    /// </summary>
    private void specialItem()
    {
        if (xr_GameData.instance.playerOrder == 0)
        {
            if (xr_GameData.instance.player.rState < RHINSTATE.sRHIN_SHOOT)
            {
                this.m_SPItem.setReadyP(true);
                if (this.m_SPItem.getHitItemP())
                {
                    xr_GameData.instance.sendAutoFlag = 2;
                    xr_GameData.instance.player.autoPlay = true;
                }
                else
                {
                    xr_GameData.instance.player.autoPlay = false;
                }
            }
            else
            {
                this.m_SPItem.setReadyP(false);
                xr_GameData.instance.player.autoPlay = false;
            }
        }
        if (xr_GameData.instance.playerOrder == 1)
        {
            // On the remote side's turn against a real peer, the item is used whenever the
            // received auto flag is 2, and the npc's autoPlay is left unchanged.
            if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
            {
                if (xr_GameData.instance.receiveAutoFlag == 2)
                {
                    this.m_SPItem.useItemNPC();
                    return;
                }
            }
            else
            {
                // For the CPU (or a dummy peer) before the shot, the item is tried with a 1 in 700
                // chance per tick once floorAngle exceeds 5, because Random.Range with int bounds
                // excludes 700. It is tried on every tick while autoPlay is already on. The npc's
                // autoPlay then mirrors whether the item hit.
                if (xr_GameData.instance.npc.rState < RHINSTATE.sRHIN_SHOOT && ((xr_GameData.instance.floorAngle > 5f && UnityEngine.Random.Range(0, 700) == 0) || xr_GameData.instance.npc.autoPlay))
                {
                    this.m_SPItem.useItemNPC();
                }
                if (this.m_SPItem.getHitItemN())
                {
                    xr_GameData.instance.npc.autoPlay = true;
                    return;
                }
                xr_GameData.instance.npc.autoPlay = false;
            }
        }
    }

    private void networkSetting()
    {
        // sendCnt wraps back by 3000 so the modulo checks below keep working without growing
        // forever.
        this.sendCnt++;
        if (this.sendCnt % 3000 == 0)
        {
            this.sendCnt -= 3000;
        }
        if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
        {
            // networkDTime keeps growing every tick in this method. Past 2 seconds with no window
            // open, the waiting window appears; Update offers the walkover from there.
            xr_GameData.instance.networkDTime += Time.fixedDeltaTime;
            if (xr_GameData.instance.networkDTime > 2f && !cWindowManager.instance.WindowOn)
            {
                cWindowManager.instance.CreateGameWaitingWindow("WAITING_RESPONSE");
            }
            if (xr_GameData.instance.playerOrder == 0)
            {
                // Every tenth tick on the local turn, one value is packed into sendFData[0] by
                // band: powerRate as-is below 100; shootAngle + 100 during the shot, with
                // shootPower in slot 1; shootAngle + 1000 while sliding; records + 10000
                // afterwards. Example: an angle of 30 is sent as 130 and decoded as 30.
                if (this.sendCnt % 10 == 0)
                {
                    this.slideChar = true;
                    if (xr_GameData.instance.player.rState < RHINSTATE.sRHIN_SHOOT)
                    {
                        xr_GameData.instance.sendFData[0] = xr_GameData.instance.player.powerRate;
                    }
                    else if (xr_GameData.instance.player.rState == RHINSTATE.sRHIN_SHOOT)
                    {
                        xr_GameData.instance.sendFData[0] = xr_GameData.instance.player.shootAngle + 100f;
                        xr_GameData.instance.sendFData[1] = xr_GameData.instance.player.shootPower;
                    }
                    else if (xr_GameData.instance.player.rState == RHINSTATE.sRHIN_SLIDE)
                    {
                        xr_GameData.instance.sendFData[0] = xr_GameData.instance.player.shootAngle + 1000f;
                    }
                    else
                    {
                        // A record of 0 is not sent, which leaves the slot holding its last band
                        // value. Example: a record of 275 travels as 10275 and is decoded as 275.
                        if (xr_GameData.instance.rhinoRecord[0] != 0)
                        {
                            xr_GameData.instance.sendFData[0] = (float)xr_GameData.instance.rhinoRecord[0] + 10000f;
                        }
                        if (xr_GameData.instance.rhinoRecord[1] != 0)
                        {
                            xr_GameData.instance.sendFData[1] = (float)xr_GameData.instance.rhinoRecord[1] + 10000f;
                        }
                    }
                    xr_Network.instance.send_KeyState(true);
                }
            }
            else
            {
                // On the remote turn, this client sends 0 every tenth tick and decodes the peer's
                // packed value on every tick. Decoding is by band, so it only works while the
                // peer's powerRate stays below 100 and its shootAngle below 900.
                if (this.sendCnt % 10 == 0)
                {
                    xr_GameData.instance.sendFData[0] = 0f;
                    xr_Network.instance.send_KeyState(true);
                }
                this.slideChar = false;
                // slideChar is cleared first and set again only while the peer's slide band (1000
                // up to 5000) arrives, so the npc's slide in mainPlay follows the peer.
                if (xr_GameData.instance.receiveFData[0] < 100f)
                {
                    xr_GameData.instance.npc.powerRate = xr_GameData.instance.receiveFData[0];
                }
                else if (xr_GameData.instance.receiveFData[0] < 1000f)
                {
                    xr_GameData.instance.npc.shootAngle = xr_GameData.instance.receiveFData[0] - 100f;
                    xr_GameData.instance.npc.shootPower = xr_GameData.instance.receiveFData[1];
                    // rhinoBtn2 is set to 1 once a shot value has arrived; mainReady clears it for
                    // the next round.
                    xr_GameData.instance.rhinoBtn2 = 1;
                }
                else if (xr_GameData.instance.receiveFData[0] < 5000f)
                {
                    this.slideChar = true;
                }
                else
                {
                    // Values above 5000 are records. Each slot is decoded on its own, so a record
                    // arrives in rhinoRecord2 only once its own slot has been sent.
                    if (xr_GameData.instance.receiveFData[0] > 5000f)
                    {
                        xr_GameData.instance.rhinoRecord2[0] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[0] - 10000f);
                    }
                    if (xr_GameData.instance.receiveFData[1] > 5000f)
                    {
                        xr_GameData.instance.rhinoRecord2[1] = Mathf.FloorToInt(xr_GameData.instance.receiveFData[1] - 10000f);
                    }
                }
            }
        }
        if (cGlobalManager.instance.AllReady)
        {
            // Any pending ready flags are cleared during play, so the next round's mainStart waits
            // for both sides again.
            cGlobalManager.instance.AllReady = false;
            cGlobalManager.instance.setReady(0, false);
            cGlobalManager.instance.setReady(1, false);
        }
    }

    /// <summary>
    /// Runs between turns. It starts the completed or failed UI, waits just over two seconds (or
    /// skips the wait when the UI is done), then resets the scene and hands over to the other side.
    /// </summary>
    private void mainRestart()
    {
        if (xr_GameData.instance.completed == UISTATE.sUI_DONE)
        {
            this.frameCnt = 2f;
        }
        if (xr_GameData.instance.failed == UISTATE.sUI_DONE)
        {
            this.frameCnt = 2f;
        }
        if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
        {
            if (xr_GameData.instance.completed == UISTATE.sUI_WAIT)
            {
                xr_GameData.instance.completed = UISTATE.sUI_PROCESS;
            }
        }
        else if (xr_GameData.instance.failed == UISTATE.sUI_WAIT)
        {
            xr_GameData.instance.failed = UISTATE.sUI_PROCESS;
        }
        // This wait adds Time.deltaTime on the physics tick, so it counts frame time rather than
        // fixed steps.
        this.frameCnt += Time.deltaTime;
        if (this.frameCnt <= 2f)
        {
            return;
        }
        // The prop is dropped to -24 so the next mainStart can lift it back to 12.
        this.prop.localPosition = new Vector3(this.prop.localPosition.x, -24f, this.prop.localPosition.z);
        this.floor.localEulerAngles = Vector3.zero;
        xr_GameData.instance.player.position = Vector3.zero;
        xr_GameData.instance.npc.position = Vector3.zero;
        this.frameCnt = 0f;
        xr_GameData.instance.result = UISTATE.sUI_DONE;
        xr_GameData.instance.ready = UISTATE.sUI_WAIT;
        // A real-time stamp is taken so the next mainStart waits its one second.
        this.currTime = Time.realtimeSinceStartup;
        xr_GameData.instance.mainState = MAINSTATE.sMAIN_START;
        xr_GameData.instance.player.autoPlay = false;
        // The rhino goes back under the parent saved in Start, with zero local pose and the idle
        // animation, ready for the other side's turn.
        this.rhino.transform.parent = this.parentRhino;
        this.rhino.transform.localPosition = Vector3.zero;
        this.rhino.transform.localEulerAngles = Vector3.zero;
        this.rhino.animation.Play("idle");
        xr_GameData.instance.cameraMove = true;
        xr_GameData.instance.cameraGap = Vector3.zero;
        xr_GameData.instance.cameraRot = Vector3.zero;
        xr_GameData.instance.cameraSpeed = 1f;
        xr_GameData.instance.cameraMoveSpeed = 1f;
        xr_GameData.instance.completed = UISTATE.sUI_WAIT;
        xr_GameData.instance.failed = UISTATE.sUI_WAIT;
        xr_GameData.instance.player.rState = RHINSTATE.sRHIN_IDLE;
        xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_IDLE;
        // Sides swap each round by flipping playerOrder and toggling the two models. Mode index 2
        // never swaps, so only the player side plays.
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            if (xr_GameData.instance.playerOrder == 0)
            {
                xr_GameData.instance.playerOrder = 1;
                this.player1.gameObject.SetActiveRecursively(false);
                this.player2.gameObject.SetActiveRecursively(true);
                return;
            }
            xr_GameData.instance.playerOrder = 0;
            this.player1.gameObject.SetActiveRecursively(true);
            this.player2.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Runs in two passes after the last turn. The first pass switches to camera 8 and decides the
    /// outcome; the second pass, once cameraType is 8 or more, saves records, grants rewards and
    /// moves on to sMAIN_END.
    /// </summary>
    private void mainResult()
    {
        if (cGlobalManager.instance.ActiveUserIndex != 2)
        {
            // Both models are shown side by side, mirrored by user index, so index 0 stands on the
            // left.
            this.player1.gameObject.SetActiveRecursively(true);
            this.player2.gameObject.SetActiveRecursively(true);
            if (cGlobalManager.instance.ActiveUserIndex == 0)
            {
                this.player1.localPosition = new Vector3(-6f, 0f, 0f);
                this.player2.localPosition = new Vector3(6f, 0f, 0f);
            }
            else
            {
                this.player1.localPosition = new Vector3(6f, 0f, 0f);
                this.player2.localPosition = new Vector3(-6f, 0f, 0f);
            }
            if (!cGlobalManager.instance.MultiPlay)
            {
                // Against the CPU, the npc counts as a winner if either of its two records exceeds
                // 1.
                if (xr_GameData.instance.rhinoRecord2[0] > 1 || xr_GameData.instance.rhinoRecord2[1] > 1)
                {
                    xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_WIN;
                }
                else
                {
                    xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_LOSE;
                }
            }
        }
        if (!cGlobalManager.instance.MultiPlay)
        {
            if (xr_GameData.instance.completed == UISTATE.sUI_DONE)
            {
                // Once the outcome UI is done, frameCnt is raised to 2, so the second pass starts
                // on the next tick.
                this.frameCnt = 2f;
            }
            if (xr_GameData.instance.failed == UISTATE.sUI_DONE)
            {
                this.frameCnt = 2f;
            }
            if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
            {
                if (xr_GameData.instance.completed == UISTATE.sUI_WAIT)
                {
                    xr_GameData.instance.completed = UISTATE.sUI_PROCESS;
                }
            }
            else if (xr_GameData.instance.failed == UISTATE.sUI_WAIT)
            {
                xr_GameData.instance.failed = UISTATE.sUI_PROCESS;
            }
        }
        this.floor.localEulerAngles = Vector3.zero;
        this.frameCnt += Time.deltaTime;
        // Each pass waits until two seconds have built up in frameCnt. The first pass does not
        // reset it, so in single play the second pass follows right away.
        if (this.frameCnt < 2f)
        {
            return;
        }
        // First pass. In single play the player wins if either of its two records exceeds 1. In
        // multiplayer the best records are compared: the match is a draw when they are equal or
        // both are 1 or less. Example: 280 against 275 is a win, and 1 against 0 is a draw.
        if (xr_GameData.instance.cameraType < 8)
        {
            xr_GameData.instance.cameraInit = true;
            xr_GameData.instance.cameraMove = false;
            xr_GameData.instance.cameraSpeed = 0.1f;
            xr_GameData.instance.cameraGap = Vector3.zero;
            xr_GameData.instance.cameraRot = new Vector3(0f, 180f, 0f);
            xr_GameData.instance.cameraType = 8;
            if (!cGlobalManager.instance.MultiPlay)
            {
                if (xr_GameData.instance.rhinoRecord[0] > 1 || xr_GameData.instance.rhinoRecord[1] > 1)
                {
                    xr_GameData.instance.player.rState = RHINSTATE.sRHIN_WIN;
                    xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
                    xr_GameData.instance.completed = UISTATE.sUI_DONE;
                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleWinSoundLoop();
                    cSoundManager.instance.playResultSound();
                }
                else
                {
                    xr_GameData.instance.player.rState = RHINSTATE.sRHIN_LOSE;
                    xr_GameData.instance.win = RESULT.sRESULT_FAILED;
                    xr_GameData.instance.failed = UISTATE.sUI_DONE;
                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleLoseSoundLoop();
                }
            }
            else
            {
                // In multiplayer, result is set to sUI_PROCESS; mainEnd waits until it reads
                // sUI_DONE again before doing anything.
                xr_GameData.instance.result = UISTATE.sUI_PROCESS;
                int myBest = Mathf.Max(xr_GameData.instance.rhinoRecord);
                int otherBest = Mathf.Max(xr_GameData.instance.rhinoRecord2);
                if (myBest == otherBest || (myBest <= 1 && otherBest <= 1))
                {
                    xr_GameData.instance.player.rState = RHINSTATE.sRHIN_LOSE;
                    xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_LOSE;
                    xr_GameData.instance.win = RESULT.sRESULT_DRAW;
                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleLoseSoundLoop();
                }
                else if (myBest > otherBest)
                {
                    xr_GameData.instance.player.rState = RHINSTATE.sRHIN_WIN;
                    xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_LOSE;
                    xr_GameData.instance.win = RESULT.sRESULT_WIN;
                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleWinSoundLoop();
                    cSoundManager.instance.playResultSound();
                }
                else if (myBest < otherBest)
                {
                    xr_GameData.instance.player.rState = RHINSTATE.sRHIN_LOSE;
                    xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_WIN;
                    xr_GameData.instance.win = RESULT.sRESULT_LOSE;
                    cSoundManager.instance.SetBGMOn(false);
                    cSoundManager.instance.playPeopleLoseSoundLoop();
                }
            }
            return;
        }
        // Second pass. frameCnt is reset here so mainEnd starts with a clean counter.
        if (xr_GameData.instance.cameraType >= 8)
        {
            this.frameCnt = 0f;
            // Only in mode index 2, a record above the stored best distance replaces it and marks
            // the result as a new record. Both records are checked, so the best ends up as the
            // larger one.
            if (cGlobalManager.instance.ActiveUserIndex == 2)
            {
                if (xr_GameData.instance.rhinoRecord[0] > 1 || xr_GameData.instance.rhinoRecord[1] > 1)
                {
                    if (cClientInfo.instance.RhinoBestDistance < xr_GameData.instance.rhinoRecord[0])
                    {
                        this.isNewRecord = true;
                        cClientInfo.instance.RhinoBestDistance = xr_GameData.instance.rhinoRecord[0];
                    }
                    if (cClientInfo.instance.RhinoBestDistance < xr_GameData.instance.rhinoRecord[1])
                    {
                        this.isNewRecord = true;
                        cClientInfo.instance.RhinoBestDistance = xr_GameData.instance.rhinoRecord[1];
                    }
                }
            }
            // The mission distance keeps the larger of its stored value and each record, but only
            // when at least one record exceeds 1.
            if (xr_GameData.instance.rhinoRecord[0] > 1 || xr_GameData.instance.rhinoRecord[1] > 1)
            {
                if (cClientInfo.instance.RhinoMissionDistance < xr_GameData.instance.rhinoRecord[0])
                {
                    cClientInfo.instance.RhinoMissionDistance = xr_GameData.instance.rhinoRecord[0];
                }
                if (cClientInfo.instance.RhinoMissionDistance < xr_GameData.instance.rhinoRecord[1])
                {
                    cClientInfo.instance.RhinoMissionDistance = xr_GameData.instance.rhinoRecord[1];
                }
            }
            // Records above 1 are added to the total and negative ones are subtracted, which adds
            // their absolute value; records of 0 or 1 add nothing.
            if (xr_GameData.instance.rhinoRecord[0] > 1)
            {
                cClientInfo.instance.RhinoDistanceTotal += xr_GameData.instance.rhinoRecord[0];
            }
            else if (xr_GameData.instance.rhinoRecord[0] < 0)
            {
                cClientInfo.instance.RhinoDistanceTotal -= xr_GameData.instance.rhinoRecord[0];
            }
            if (xr_GameData.instance.rhinoRecord[1] > 1)
            {
                cClientInfo.instance.RhinoDistanceTotal += xr_GameData.instance.rhinoRecord[1];
            }
            else if (xr_GameData.instance.rhinoRecord[1] < 0)
            {
                cClientInfo.instance.RhinoDistanceTotal -= xr_GameData.instance.rhinoRecord[1];
            }
            // Each record of exactly 350 counts once, so one match can add 0, 1 or 2.
            if (xr_GameData.instance.rhinoRecord[0] == 350)
            {
                cClientInfo.instance.RhinoPerfectCount++;
            }
            if (xr_GameData.instance.rhinoRecord[1] == 350)
            {
                cClientInfo.instance.RhinoPerfectCount++;
            }
            cClientInfo.instance.WriteOlympicDataFile();
            this.pauseUI.SetActiveRecursively(false);
            this.m_ResultOlympic.ShowUI = true;
            int exp = 0;
            int con = 0;
            MatchResult result = MatchResult.Win;
            if (!cGlobalManager.instance.MultiPlay)
            {
                if (cGlobalManager.instance.ActiveUserIndex == 2)
                {
                    if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
                    {
                        // In mode index 2, experience comes from the best record minus 330,
                        // clamped to 1–70, then divided by 3.5 and rounded up, and medals are a
                        // third of that, rounded up. Example: a best of 365 gives 35 / 3.5 = 10
                        // exp and ceil(3.33) = 4 medals, before the ratios are applied.
                        exp = Mathf.CeilToInt((float)Mathf.Clamp(Mathf.Max(xr_GameData.instance.rhinoRecord) - 330, 1, 70) / 3.5f);
                        con = Mathf.CeilToInt((float)exp / 3f);
                    }
                    else
                    {
                        exp = 0;
                        con = 0;
                    }
                    // The item and challenge multipliers are applied one after another, with
                    // truncation after each cast.
                    exp = (int)((float)exp * cClientInfo.instance.ItemExpRatio);
                    con = (int)((float)con * cClientInfo.instance.ItemMedlaRaio);
                    con = (int)((float)con * cClientInfo.instance.ChallengeMedalPercent);
                    cClientInfo.instance.Exp += exp;
                    cClientInfo.instance.Con += con;
                    cClientInfo.instance.WriteDataFile();
                    this.m_ResultOlympic.SetChallenge(cClientInfo.instance.Exp, exp, con, cClientInfo.instance.RhinoRank, cClientInfo.instance.RhinoBestDistance, Mathf.Max(xr_GameData.instance.rhinoRecord), this.isNewRecord);
                    cStatisticManager.instance.OlympicChallenge(gameID_e.eID_RHINO);
                }
                else
                {
                    if (xr_GameData.instance.win == RESULT.sRESULT_COMPLETED)
                    {
                        // An arcade win grows experience with the stage: stage 1 gives floor((1 +
                        // 65) × 0.6666) = 43, and stage 20 gives floor(19 × 0.2631) + 1 = 5, then
                        // floor(70 × 0.6666) = 46. The stage term is capped at 30.
                        exp = Mathf.FloorToInt((float)(Mathf.Clamp(Mathf.FloorToInt((float)(cClientInfo.instance.SportsCurStage - 1) * 0.2631f) + 1, 1, 30) + 65) * 0.6666f);
                        // Medals come from ArcadeMedal, indexed by the stage clamped to 1–71, so
                        // that table needs at least 71 entries.
                        con = xr_GameData.instance.ArcadeMedal[Mathf.Clamp(cClientInfo.instance.SportsCurStage, 1, 71) - 1];
                        exp = (int)((float)exp * cClientInfo.instance.ItemExpRatio);
                        con = (int)((float)con * cClientInfo.instance.ItemMedlaRaio);
                        con = (int)((float)con * cClientInfo.instance.ArcadeMedalPercent);
                        cClientInfo.instance.Exp += exp;
                        cClientInfo.instance.Con += con;
                        cClientInfo.instance.WriteDataFile();
                        this.m_ResultOlympic.SetWin(cClientInfo.instance.Exp, exp, con, false);
                        // A win raises SportsMaxRound when needed, then moves on to the next stage
                        // and saves it.
                        if (cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)
                        {
                            cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
                        }
                        cClientInfo.instance.SportsCurStage++;
                        cClientInfo.instance.WriteOlympicDataFile();
                    }
                    else
                    {
                        this.m_ResultOlympic.SetLose(cClientInfo.instance.Exp, cClientInfo.instance.SportsCurStage);
                    }
                    cStatisticManager.instance.OlympicArcade();
                }
                cMissionManager.instance.CheckMissionComplete();
            }
            else
            {
                // Multiplayer rewards come from a fixed table: win 85 points and 20 medals, draw
                // 25 and 7, lose 10 and 5. Only the medals are scaled by MatchupMedalPercent. The
                // entry goes into the 1-based slot of the current scene.
                if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
                {
                    result = MatchResult.Draw;
                    exp = 25;
                    con = 7;
                }
                else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE)
                {
                    result = MatchResult.Lose;
                    exp = 10;
                    con = 5;
                }
                else if (xr_GameData.instance.win == RESULT.sRESULT_WIN)
                {
                    result = MatchResult.Win;
                    exp = 85;
                    con = 20;
                }
                con = (int)((float)con * cClientInfo.instance.MatchupMedalPercent);
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GameID = gameID_e.eID_RHINO;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Point = exp;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].Result = result;
                cGlobalManager.instance.SportsResult[xr_OlympicOrder.instance.sceneOrderCurr - 1].GotCon = con;

                if (cNetworkClient.instance.m_NetworkIsDummy)
                {
                    // Against a dummy peer, the dummy's points and medals are this table with win
                    // and lose swapped, because the dummy gets the opposite outcome.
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
                    // After the third scene the dummy result is sent as an int: 1 for a local
                    // Lose, 2 for a Draw and 0 otherwise.
                    if (xr_OlympicOrder.instance.sceneOrderCurr == 3)
                    {
                        int dummyResult = 0;
                        switch (cGlobalManager.instance.getSportsMatchResult())
                        {
                            case MatchResult.Lose:
                                {
                                    dummyResult = 1;
                                    break;
                                }
                            case MatchResult.Draw:
                                {
                                    dummyResult = 2;
                                    break;
                                }
                            default:
                                {
                                    dummyResult = 0;
                                    break;
                                }
                        }
                        cNetworkClient.instance.send_ReqDummyResut(dummyResult, cDummyManager.instance.getSportsMatchPoint());
                    }
                }
                // After the third scene the whole match result goes to the server when it is
                // reachable. Without the server, the rank and exp differences are zeroed and the
                // result is sent to the peer only.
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
                    // Before any other scene, the ready flags, send counter and first received
                    // slot are cleared, so mainEnd's 99999 check only sees a value received after
                    // this point.
                    cGlobalManager.instance.AllReady = false;
                    cGlobalManager.instance.setReady(0, false);
                    cGlobalManager.instance.setReady(1, false);
                    this.sendCnt = 0;
                    xr_GameData.instance.receiveFData[0] = 0f;
                }
            }
            if (!cGlobalManager.instance.MultiPlay && cGlobalManager.instance.ActiveUserIndex != 2 && xr_GameData.instance.win == RESULT.sRESULT_FAILED)
            {
                cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
            }
            this.sendCnt = 0;
            // Camera type 9 and the end state are set together, so this second pass does not run
            // again.
            xr_GameData.instance.cameraType = 9;
            xr_GameData.instance.mainState = MAINSTATE.sMAIN_END;
        }
    }

    /// <summary>
    /// Leaves the scene. In multiplayer it waits for result to be sUI_DONE and at least 20 ticks
    /// after that; in single play it handles level-up and mission completion every tick.
    /// </summary>
    private void mainEnd()
    {
        if (cSceneManager.instance.Fading)
        {
            return;
        }
        this.sendCnt++;
        // This counter wraps at 30000 to keep the modulo checks valid.
        if (this.sendCnt % 30000 == 0)
        {
            this.sendCnt -= 30000;
        }
        if (cGlobalManager.instance.MultiPlay)
        {
            if (xr_GameData.instance.result != UISTATE.sUI_DONE)
            {
                // sendCnt is held at 0 while the result UI is still running, so the 20-tick wait
                // only starts once it is done.
                this.sendCnt = 0;
                return;
            }
            if (this.sendCnt < 20)
            {
                return;
            }
        }
        if (cGlobalManager.instance.MultiPlay)
        {
            // Before the last scene, every second tick sends 99999 as a "finished" marker. The
            // next scene is loaded once the peer's marker has arrived, or at once against a dummy.
            if (xr_OlympicOrder.instance.sceneOrderCurr != 3 && this.sendCnt % 2 == 0)
            {
                xr_GameData.instance.sendFData[0] = 99999f;
                xr_Network.instance.send_KeyState(true);
                if (xr_GameData.instance.receiveFData[0] >= 99999f || cNetworkClient.instance.m_NetworkIsDummy)
                {
                    xr_OlympicOrder.instance.changeOlympicNetwork();
                }
            }
        }
        else
        {
            // The level-up window opens once per level change, because PrevLevel is synced right
            // away. Reaching level 3 or more with no stored review status sets the review_request
            // flag.
            if (!cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
            {
                cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP", new Rect(240f, 160f, 220f, 110f), cClientInfo.instance.Level);
                cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;
                if (PlayerPrefs.GetInt("review_status", 0) == 0 && cClientInfo.instance.Level >= 3)
                {
                    PlayerPrefs.SetInt("review_request", 1);
                }
            }
            cMissionManager.instance.processMissionComplete();
        }
        if (cGlobalManager.instance.MultiPlay)
        {
            // After the last scene the game goes to matchupResult. With the server connected it
            // waits for both the peer's and the server's results; without the server, the peer's
            // result is enough.
            if (cNetworkClient.instance.Connected)
            {
                if (cNetworkClient.instance.m_ReceivedNetworkResult && cNetworkClient.instance.m_ReceiveServerResult)
                {
                    cStatisticManager.instance.OlympicMatchup();
                    cSceneManager.instance.LoadLevel("matchupResult");
                    return;
                }
            }
            else if (cNetworkClient.instance.m_ReceivedNetworkResult)
            {
                cStatisticManager.instance.OlympicMatchup();
                cSceneManager.instance.LoadLevel("matchupResult");
            }
        }
    }

    /// <summary>
    /// Only in multiplayer, tells the peer when the app is suspended and when it resumes. The
    /// peer's FixedUpdate then shows or closes its suspend window.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (cGlobalManager.instance.MultiPlay)
            {
                xr_Network.instance.send_Suspend();
                return;
            }
        }
        else if (cGlobalManager.instance.MultiPlay)
        {
            xr_Network.instance.send_Resume();
        }
    }

    /// <summary>
    /// Two-second wait counter for mainRestart and mainResult; mainPlay also sets it to 2 to skip
    /// that wait.
    /// </summary>
    private float frameCnt;

    /// <summary>
    /// Holds a real-time stamp for mainStart's one-second wait, and an accumulating shot timer
    /// during mainPlay; each state resets it before the next one reads it.
    /// </summary>
    private float currTime;

    /// <summary>
    /// The prop that mainStart lifts to y 12 and mainRestart drops to -24.
    /// </summary>
    public Transform prop;

    /// <summary>
    /// The floor whose y rotation drives floorAngle and the slide during play.
    /// </summary>
    public Transform floor;

    public GameObject rhino;

    /// <summary>
    /// The rhino's parent as found in Start, restored on every restart.
    /// </summary>
    private Transform parentRhino;

    public Transform player1;

    public Transform player2;

    /// <summary>
    /// Local copy of the active side's winCount, used within one mainPlay tick.
    /// </summary>
    private int winCount;

    /// <summary>
    /// Local copy of the active side's rState. mainPlay may move it to sRHIN_SLIDE before writing
    /// it back.
    /// </summary>
    private RHINSTATE state;

    /// <summary>
    /// When false, mainPlay neither turns the floor nor updates floorAngle.
    /// </summary>
    public bool floorRot = true;

    /// <summary>
    /// Lets mainPlay enter the slide once the floor stops. In multiplayer, networkSetting rewrites
    /// it; in single play it keeps its inspector value.
    /// </summary>
    public bool slideChar = true;

    public AudioClip bgmSource;

    public cIntroUI m_IntroUI;

    public GameObject pauseUI;

    public xr_uiResultOlympic m_ResultOlympic;

    /// <summary>
    /// The special-item UI, set up in Start and driven every play tick by specialItem.
    /// </summary>
    public xr_uiSpecialItem m_SPItem;

    /// <summary>
    /// Tick counter for the network send rhythm (every 10th tick in play, every 2nd in mainEnd),
    /// wrapped before it can grow too large.
    /// </summary>
    private int sendCnt;

    /// <summary>
    /// Set when mode index 2 beats the stored best distance, and passed to the challenge result
    /// screen.
    /// </summary>
    private bool isNewRecord;
}
