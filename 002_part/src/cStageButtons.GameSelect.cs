/*
 * Runs the game-select screen of cStageButtons, driven by one method that is polled repeatedly and
 * acts on at most one window result or one button press per call. While a modal window from
 * cWindowManager is up, it dispatches on the window's Name and Result to close it and start the
 * next step: a batch of server requests, a follow-up window, a game, training or Olympic scene
 * load, a shop switch or a tutorial step. It then clears press flags on the main buttons so input
 * made under the window is dropped. With no window up and no open server connection, it reads
 * button releases in a fixed priority order. The connection flow shares state with cNetworkClient:
 * a connecting window is polled until ConnectionEnd and Connected settle, and latch flags such as
 * m_SendMatchUp keep request batches from repeating.
 */
using UnityEngine;
using System;
using System.Text;

public partial class cStageButtons : MonoBehaviour {

    /// <summary>
    /// Each call handles one step. processNickName always runs first. Then exactly one window
    /// branch is chosen by Name, or exactly one button branch by press flags. A window whose Result
    /// matches none of its branches is left open and checked again on the next call.
    /// </summary>
    private void UpdateGameSelect()
    {
        // This runs before both the window check and the connected early return, so it runs on
        // every call whatever the screen state.
        processNickName();

        // While any window is open, the main screen buttons are not acted on; only the current
        // window's result is read, plus the tutorial-highlighted buttons inside TUTORIAL_BLACK.
        if (cWindowManager.instance.WindowOn)
        {
            // CONNECTING is opened by the online buttons, by MATCHUP_MODE's Cancel and by
            // MATCHUP_3G_WARNING's OK. Each of those also resets m_SendMatchUp, then waits here
            // until cNetworkClient marks the attempt finished through ConnectionEnd.
            if ("CONNECTING" == cWindowManager.instance.Name)
            {
                if (cNetworkClient.instance.ConnectionEnd == true)
                {
                    if (cNetworkClient.instance.Connected == true)
                    {
                        // The CONNECTING window is not closed in this branch, so the branch runs
                        // again on later calls. The latch makes the six requests go out once per
                        // connection attempt rather than once per call.
                        if (m_SendMatchUp == false)
                        {
                            // The Global statistics timer is stopped only on a successful
                            // connection, just before the first requests are sent.
                            cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Global);
                            cNetworkClient.instance.send_ReqVersionCheck();
                            cNetworkClient.instance.send_ReqChatFilter();
                            cNetworkClient.instance.send_ReqServerStatus();
                            cNetworkClient.instance.send_ReqServerNotice();
                            cNetworkClient.instance.send_ReqUserIndex();
                            cNetworkClient.instance.send_ReqCheckMatchupConnection();
                            m_SendMatchUp = true;
                        }
                    }
                    else
                    {
                        // A failed attempt replaces the connecting window with CONNECT_FAILED.
                        // That window's OK handler clears ConnectionEnd.
                        cWindowManager.instance.DestroyCurWindow();
                        cWindowManager.instance.CreateOKWindow("CONNECT_FAILED", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.CONNECTDESC));
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    // While the attempt is still running, an OK result from the connecting window
                    // cancels the attempt before the window is destroyed.
                    cNetworkClient.instance.CancelConnecting();
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("CONNECTING_ROULETTE" == cWindowManager.instance.Name)
            {
                // The roulette connection uses the same latch pattern, with m_SendRoulette
                // guarding the single roulette-list request. On failure the window just closes,
                // with no error window, and no cancel path is handled while connecting.
                if (cNetworkClient.instance.ConnectionEnd == true)
                {
                    if (cNetworkClient.instance.Connected == true)
                    {
                        if (m_SendRoulette == false)
                        {
                            cNetworkClient.instance.send_ReqRouletteList();
                            m_SendRoulette = true;
                        }
                    }
                    else
                    {
                        cWindowManager.instance.DestroyCurWindow();
                    }
                }
            }
            else if ("CONNECTING_NICKNAME" == cWindowManager.instance.Name)
            {
                // No latch flag is used because the window is destroyed before the requests are
                // sent in the same step. The six profile-related requests are queued before the
                // nickname editor opens.
                if (cNetworkClient.instance.ConnectionEnd == true)
                {
                    if (cNetworkClient.instance.Connected == true)
                    {
                        cWindowManager.instance.DestroyCurWindow();
                        cNetworkClient.instance.send_ReqUserIndex();
                        cNetworkClient.instance.send_ReqCheckUserNickname();
                        cNetworkClient.instance.send_ReqPlayInfo();
                        cNetworkClient.instance.send_ReqOlympicPlayInfo();
                        cNetworkClient.instance.send_ReqOSInfo();
                        cNetworkClient.instance.send_ReqLanguageInfo();
                        // EditNickName opens the editor whose outcome later comes back through
                        // NICKNAME_CONFIRM, NICKNAME_FAILED or NICKNAME_SUCCEED handled below.
                        EditNickName();
                    }
                    else
                    {
                        cWindowManager.instance.DestroyCurWindow();
                        cWindowManager.instance.CreateOKWindow("CONNECT_FAILED", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.CONNECTDESC));
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cNetworkClient.instance.CancelConnecting();
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("SERVER_STATUS" == cWindowManager.instance.Name)
            {
                // Acknowledging a server status message ends the online session by disconnecting.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.DisconnectFromServer();
                }
            }
            else if ("SERVER_NOTICE" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    // Notice works as a one-time gate. On the first OK it is false: it is set true
                    // and a NOTICE window is shown, and NOTICE's OK then sends the matchup. Once
                    // it is true, a later SERVER_NOTICE OK sends the matchup request directly and
                    // shows MATCHUP_WAIT.
                    if (cClientInfo.instance.Notice == true)
                    {
                        cNetworkClient.instance.send_ReqMatchUp();
                        cWindowManager.instance.CreateWaitingWindow("MATCHUP_WAIT");
                    }
                    else
                    {
                        cClientInfo.instance.Notice = true;
                        cWindowManager.instance.CreateNoticeWindow("NOTICE");
                    }
                }
            }
            else if ("ALREADY_LOGIN" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("VERSION_DIFF" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    // On a version mismatch the client reports game over, hides the room ready
                    // button's GameObject, and clears both network info and network results before
                    // returning the UI type to game_select.
                    cNetworkClient.instance.send_ReqGameOver();
                    m_GameRoomReadyBtn.gameObject.active = false;
                    cNetworkClient.instance.ResetNetworkInfo();
                    cNetworkClient.instance.ResetNetworkResult();

                    // The Others statistics timer is stopped here, as in the DB_ERROR,
                    // LOST_CONNECTION and BLUETOOTH_UNAVAILABLE paths.
                    cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                    Type = uiType_e.game_select;
                }
            }
            else if ("REQUIRE_NICKNAME" == cWindowManager.instance.Name)
            {
                // REQUIRE_NICKNAME and NICKNAME_FAILED behave the same way: OK reopens the
                // nickname editor, and Cancel closes the window and drops the server connection.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    EditNickName();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.DisconnectFromServer();
                }
            }
            else if ("NICKNAME_FAILED" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    EditNickName();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.DisconnectFromServer();
                }
            }
            else if ("NICKNAME_SUCCEED" == cWindowManager.instance.Name)
            {
                // After a successful nickname change the connection is closed. That lets the main
                // button branch below run again, since it returns early while connected.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.DisconnectFromServer();
                }
            }
            else if ("CONNECT_FAILED" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    // ConnectionEnd is cleared before the window closes. A later connecting window
                    // then does not start from the finished state left by this failed attempt.
                    cNetworkClient.instance.ConnectionEnd = false;
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("NICKNAME_CONFIRM" == cWindowManager.instance.Name)
            {
                // OK sends the wanted name held in m_WantNickname and leaves a NICKNAME_WAIT
                // window open, which no branch in this method handles. Cancel returns to the
                // editor, and Abort disconnects.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    if (true == m_NewNickName)
                    {
                        cNetworkClient.instance.send_ReqChangeNickname(m_WantNickname);
                    }
                    else
                    {
                        cNetworkClient.instance.send_ReqChangeNickname(m_WantNickname);
                    }
                    cWindowManager.instance.CreateWaitingWindow("NICKNAME_WAIT");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    EditNickName();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.DisconnectFromServer();
                }
            }
            else if ("NOTICE" == cWindowManager.instance.Name)
            {
                // The NICKNAME window reached through the SERVER_NOTICE gate starts the matchup on
                // OK, with MATCHUP_WAIT shown as a waiting window.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cNetworkClient.instance.send_ReqMatchUp();
                    cWindowManager.instance.CreateWaitingWindow("MATCHUP_WAIT");
                }
            }
            else if ("DB_ERROR" == cWindowManager.instance.Name)
            {
                // Closing a database error window stops the Others statistics timer before the
                // window is destroyed.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("KEYBOARD" == cWindowManager.instance.Name)
            {
                // OK opens the device's touch keyboard with empty starting text, the default
                // layout and autocorrection off. m_KeyboardInput records that keyboard input is
                // now pending.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    m_Keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false);
                    m_KeyboardInput = true;
                }
            }

            else if ("ARCADE_CONTINUE" == cWindowManager.instance.Name)
            {
                // ARCADE_CONTINUE is opened by the arcade button when a saved stage above 1
                // exists. OK resumes, and StartGameSetting gets false here, while the fresh-start
                // paths pass true after resetting saved progress. Outside Olympic mode it loads
                // cheekStadium with the chosen stage; in Olympic mode it hands off to
                // xr_OlympicOrder.changeOlympicGame.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    if (m_OlympicMode == false)
                    {
                        cGlobalManager.instance.resetWholeGame();

                        // StageID is set only on the non-Olympic path. The Olympic path leaves
                        // stage choice to the saved SportsCurStage.
                        cGlobalManager.instance.StageID = m_StageIndex;
                        cGlobalManager.instance.ActiveUserIndex = 0;
                        cGlobalManager.instance.StartGameSetting(false);

                        cStatisticManager.instance.SetArcadeStart();

                        cSceneManager.instance.LoadLevel("cheekStadium");
                    }
                    else
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.ActiveUserIndex = 0;
                        cGlobalManager.instance.StartGameSetting(false);

                        cStatisticManager.instance.SetArcadeStart();

                        xr_OlympicOrder.instance.changeOlympicGame();
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    // Declining to continue does not reset anything yet; it asks for confirmation
                    // through ARCADE_NEW with the delete-all warning text.
                    cWindowManager.instance.CreateYesOrNoWindow("ARCADE_NEW", new Rect(240, 160, 240, 150), cTextManager.instance.GetString(gameString_e.WARNING_DELETEALL));
                }
            }
            else if ("ARCADE_NEW" == cWindowManager.instance.Name)
            {
                // Confirmed new run: saved progress is reset and written to the data file before
                // StartGameSetting(true) is called. The reset is stored even if the game is then
                // left early. Cancel just closes the window, keeping the saved stage.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    if (m_OlympicMode == false)
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.StageID = m_StageIndex;
                        cGlobalManager.instance.ActiveUserIndex = 0;
                        // Non-Olympic progress is kept in CurStage and CurScore and saved with
                        // WriteDataFile. Olympic progress uses SportsCurStage and
                        // WriteOlympicDataFile instead.
                        cClientInfo.instance.CurStage = 1;
                        cClientInfo.instance.CurScore = 0;
                        cClientInfo.instance.WriteDataFile();
                        cGlobalManager.instance.StartGameSetting(true);

                        cStatisticManager.instance.SetArcadeStart();

                        cSceneManager.instance.LoadLevel("cheekStadium");
                    }
                    else // Olympic
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.ActiveUserIndex = 0;
                        cClientInfo.instance.SportsCurStage = 1;
                        cClientInfo.instance.WriteOlympicDataFile();
                        cGlobalManager.instance.StartGameSetting(true);

                        cStatisticManager.instance.SetArcadeStart();

                        xr_OlympicOrder.instance.changeOlympicGame();
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("MATCHUP_MODE" == cWindowManager.instance.Name)
            {
                // MATCHUP_MODE maps three results. OK only closes. Cancel takes the online matchup
                // path, the same as the online buttons. Abort switches to local Bluetooth play.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    // On a carrier data connection the player is warned first, and
                    // MATCHUP_3G_WARNING's OK then starts the connection. If already connected,
                    // neither branch runs and only the window closes.
                    if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                    {
                        cWindowManager.instance.CreateYesOrNoWindow("MATCHUP_3G_WARNING", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.MATCHUP_3G_WARNING));
                    }
                    else if (cNetworkClient.instance.Connected == false)
                    {
                        // Invoke calls ConnectToServer by name on the network client after 0.3
                        // seconds. The connecting window is shown at once, and m_SendMatchUp is
                        // reset so the CONNECTING branch sends its request batch for this new
                        // attempt.
                        cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
                        cWindowManager.instance.CreateConnectingServerWindow("CONNECTING", new Rect(240, 160, 240, 100));
                        m_SendMatchUp = false;
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    // The UI type switches to local_match and the Local timer stops before
                    // Bluetooth availability is checked. If Bluetooth is unavailable,
                    // BLUETOOTH_UNAVAILABLE's OK switches back to game_select.
                    Type = uiType_e.local_match;
                    cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Local);

                    if (BluetoothManager.instance.isBluetoothAvailable() == true)
                    {
                        // EnableBluetooth is added to BluetoothManager's static enableBluetooth
                        // event before the discoverable dialog is shown, so the handler is
                        // attached by the time the dialog is up.
                        BluetoothManager.enableBluetooth += EnableBluetooth;
                        BluetoothManager.instance.showDiscoverableDialog();
                    }
                    else
                    {
                        cWindowManager.instance.CreateOKWindow("BLUETOOTH_UNAVAILABLE", new Rect(240, 160, 100, 50), cTextManager.instance.GetString(gameString_e.BLUETOOTH_UNAVAILABLE));
                    }
                }
            }
            else if ("BLUETOOTH_UNAVAILABLE" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    Type = uiType_e.game_select;
                    cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                }
            }
            else if ("MATCHUP_3G_WARNING" == cWindowManager.instance.Name)
            {
                // The warning's OK repeats the connect steps from MATCHUP_MODE and the online
                // buttons: a delayed ConnectToServer, a CONNECTING window and a cleared
                // m_SendMatchUp latch.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    if (cNetworkClient.instance.Connected == false)
                    {
                        cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
                        cWindowManager.instance.CreateConnectingServerWindow("CONNECTING", new Rect(240, 160, 240, 100));
                        m_SendMatchUp = false;
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("DISCONNECT_P2P" == cWindowManager.instance.Name)
            {
                // After a peer-to-peer disconnect, network info and results are cleared before the
                // window goes away, so the next session starts from reset network state.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cNetworkClient.instance.ResetNetworkInfo();
                    cNetworkClient.instance.ResetNetworkResult();

                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("HELP" == cWindowManager.instance.Name
                || "GAMEMODE_SELECT" == cWindowManager.instance.Name)
            {
                // Help and game-mode windows have no follow-up action; OK just closes them.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }

            else if ("TRAINING_SELECT" == cWindowManager.instance.Name)
            {
                // TRAINING_SELECT maps five results. OK closes. Cancel, Abort and Apply start mini
                // games through StartMiniGameSetting with first argument 1, 3 and 7. Abort2 starts
                // the staged training run. Cancel has no lock, while Abort, Apply and Abort2 need
                // TrainingDifficulty of at least 1, 2 and 3. With TrainingDifficulty 2, for
                // example, Cancel, Abort and Apply start, and Abort2 shows TRAINING_FAIL.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    // The game state is reset before the mini game is configured, and
                    // ActiveUserIndex is set to 0 after it. The training statistics start is then
                    // recorded before punchScene loads.
                    cGlobalManager.instance.resetWholeGame();

                    cGlobalManager.instance.StartMiniGameSetting(1, 0, false);
                    cGlobalManager.instance.ActiveUserIndex = 0;

                    cStatisticManager.instance.SetTrainingStart();

                    cSceneManager.instance.LoadLevel("punchScene");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    // A locked choice opens TRAINING_FAIL, whose OK reopens TRAINING_SELECT, so
                    // the player lands back on the selection.
                    if (cClientInfo.instance.TrainingDifficulty < 1)
                    {
                        cWindowManager.instance.CreateOKWindow("TRAINING_FAIL", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.TRAINING_LOCKED));
                    }
                    else
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.StartMiniGameSetting(3, 0, false);
                        cGlobalManager.instance.ActiveUserIndex = 0;

                        cStatisticManager.instance.SetTrainingStart();

                        cSceneManager.instance.LoadLevel("punchScene");
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_APPLY)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    if (cClientInfo.instance.TrainingDifficulty < 2)
                    {
                        cWindowManager.instance.CreateOKWindow("TRAINING_FAIL", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.TRAINING_LOCKED));
                    }
                    else
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.StartMiniGameSetting(7, 0, false);
                        cGlobalManager.instance.ActiveUserIndex = 0;

                        cStatisticManager.instance.SetTrainingStart();

                        cSceneManager.instance.LoadLevel("punchScene");
                    }
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT2)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    if (cClientInfo.instance.TrainingDifficulty < 3)
                    {
                        cWindowManager.instance.CreateOKWindow("TRAINING_FAIL", new Rect(240, 160, 240, 100), cTextManager.instance.GetString(gameString_e.TRAINING_LOCKED));
                    }
                    else
                    {
                        // With a saved TrainingCurStage above 1 the player is offered
                        // TRAINING_CONTINUE showing that stage. Otherwise training stage and score
                        // are reset to 1 and 0, saved, and started with last argument true.
                        if (1 < cClientInfo.instance.TrainingCurStage)
                        {
                            cWindowManager.instance.CreateArcadeContinueWindow("TRAINING_CONTINUE", new Rect(240, 160, 240, 150), cClientInfo.instance.TrainingCurStage);
                        }
                        else
                        {
                            cWindowManager.instance.DestroyCurWindow();

                            cGlobalManager.instance.resetWholeGame();
                            cGlobalManager.instance.StageID = m_StageIndex;
                            cGlobalManager.instance.ActiveUserIndex = 0;
                            cClientInfo.instance.TrainingCurStage = 1;
                            cClientInfo.instance.TrainingCurScore = 0;
                            cClientInfo.instance.WriteDataFile();
                            cGlobalManager.instance.StartMiniGameSetting(1, 0, true);

                            cStatisticManager.instance.SetTrainingStart();

                            cSceneManager.instance.LoadLevel("punchScene");
                        }
                    }
                }
            }
            else if ("TRAINING_FAIL" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateTrainingSelectWindow("TRAINING_SELECT", new Rect(240, 160, 240, 110));
                }
            }
            else if ("TRAINING_CONTINUE" == cWindowManager.instance.Name)
            {
                // Resuming keeps TrainingCurStage and TrainingCurScore as saved and starts with
                // last argument true. Cancel asks for confirmation through TRAINING_NEW before
                // anything is reset.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cGlobalManager.instance.resetWholeGame();
                    cGlobalManager.instance.ActiveUserIndex = 0;
                    cGlobalManager.instance.StartMiniGameSetting(1, 0, true);

                    cStatisticManager.instance.SetTrainingStart();

                    cSceneManager.instance.LoadLevel("punchScene");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateYesOrNoWindow("TRAINING_NEW", new Rect(240, 160, 240, 150), cTextManager.instance.GetString(gameString_e.WARNING_DELETEALL));
                }
            }
            else if ("TRAINING_NEW" == cWindowManager.instance.Name)
            {
                // A confirmed new training run resets stage and score, writes the data file, then
                // configures and loads punchScene in the same order as the fresh-start path above.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cGlobalManager.instance.resetWholeGame();

                    cGlobalManager.instance.StageID = m_StageIndex;
                    cGlobalManager.instance.ActiveUserIndex = 0;
                    cClientInfo.instance.TrainingCurStage = 1;
                    cClientInfo.instance.TrainingCurScore = 0;
                    cClientInfo.instance.WriteDataFile();
                    cGlobalManager.instance.StartMiniGameSetting(1, 0, true);

                    cStatisticManager.instance.SetTrainingStart();

                    cSceneManager.instance.LoadLevel("punchScene");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }

            else if ("OLYMPIC_SELECT" == cWindowManager.instance.Name)
            {
                // Each game choice sets ActiveUserIndex to 2 and loads a scene directly, without
                // resetWholeGame or a statistics start, unlike the arcade and training paths. The
                // mapping is Cancel to G1_Sprint, Abort to G2_JumpRope, Apply to G4_Rhino, Abort2
                // to G3_Octopus and Ignore to G5_Balance. Result order does not follow the scene
                // numbering.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cGlobalManager.instance.ActiveUserIndex = 2;
                    cSceneManager.instance.LoadLevel("G1_Sprint");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cGlobalManager.instance.ActiveUserIndex = 2;
                    cSceneManager.instance.LoadLevel("G2_JumpRope");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_APPLY)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cGlobalManager.instance.ActiveUserIndex = 2;
                    cSceneManager.instance.LoadLevel("G4_Rhino");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_ABORT2)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cGlobalManager.instance.ActiveUserIndex = 2;
                    cSceneManager.instance.LoadLevel("G3_Octopus");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_IGNORE)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cGlobalManager.instance.ActiveUserIndex = 2;
                    cSceneManager.instance.LoadLevel("G5_Balance");
                }
            }
            else if ("OLYMPIC_FAIL" == cWindowManager.instance.Name)
            {
                // OLYMPIC_FAIL's OK returns the player to the Olympic selection window.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateOlympicSelectWindow("OLYMPIC_SELECT", new Rect(240, 160, 160, 110));
                }
            }
            else if ("LOST_CONNECTION" == cWindowManager.instance.Name)
            {
                // The Others statistics timer is stopped when the lost-connection notice is
                // acknowledged.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("LEVEL_UP" == cWindowManager.instance.Name
                || "SERVER_FULL" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("NEED_UPDATE" == cWindowManager.instance.Name)
            {
                // OK opens the store page URL held in GalrarexManager.REVIEW_URL; Cancel closes
                // without leaving the app.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    Application.OpenURL(GalrarexManager.REVIEW_URL);
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("PAID_BONUS" == cWindowManager.instance.Name)
            {
                // The received flag is written to the paid data file before 5000 is granted
                // through GotCon and the main data file is saved. The two values live in separate
                // files.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cClientInfo.instance.PaidBonusReceived = true;
                    cClientInfo.instance.WritePaidDataFile();
                    cClientInfo.instance.GotCon(5000);
                    cClientInfo.instance.WriteDataFile();
                }
            }
            else if ("BUY_SPORTS" == cWindowManager.instance.Name)
            {
                // Unlike the other connect paths, this one calls ConnectToServer at once rather
                // than through Invoke, and shows BUY_WAIT. BuyCashSportsMode and ReceiptReceived
                // are attached to StoreKitManager's events before RequestProductInfo(20000) is
                // called, so the handlers are in place for any callback the request leads to.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cNetworkClient.instance.ConnectToServer();
                    cWindowManager.instance.CreateWaitingWindow("BUY_WAIT");

                    StoreKitManager.buyItem += BuyCashSportsMode;
                    StoreKitManager.receipt += ReceiptReceived;

                    StoreKitManager.RequestProductInfo(20000);
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("SPORTS_OPEN" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("CASH_EVENT" == cWindowManager.instance.Name)
            {
                // CASH_EVENT's Cancel, not its OK, is the result that opens the item shop and
                // calls SetShopMedal.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    Type = uiType_e.item_shop;
                    SetShopMedal();
                }
            }
            else if ("ITEM_END" == cWindowManager.instance.Name) 
            {
                // ITEM_END's OK opens the item shop through SetShopSpecialItem; Cancel only
                // closes.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    Type = uiType_e.item_shop;
                    SetShopSpecialItem();
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }
            else if ("GOT_GIFT" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                }
            }

            else if ("TUTORIAL_START" == cWindowManager.instance.Name)
            {
                // The tutorial begins by covering the screen with TUTORIAL_BLACK and highlighting
                // the arcade button. GUITextureToGUI is enabled and its animation forced, and
                // m_AbleWhenWindowOn lets the button be pressed while the overlay window is up.
                // The TUTORIAL_BLACK branch below then watches that button.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
                    m_ArcadeBtn.GetComponent<GUITextureToGUI>().enabled = true;
                    m_ArcadeBtn.GetComponent<cButtonAnimation>().ForceAnimation = true;
                    m_ArcadeBtn.m_AbleWhenWindowOn = true;
                }
            }

            else if ("TUTORIAL_ARCADE_CLEAR" == cWindowManager.instance.Name)
            {
                // Clearing the arcade step grants 1000 through GotCon, saves it and moves the
                // tutorial to ArcadeBonusReceived. The gift window then shows the same 1000, and
                // its OK leads on to the item purchase step.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cClientInfo.instance.GotCon(1000);
                    cClientInfo.instance.WriteDataFile();
                    cTutorialManager.instance.State = cTutorialManager.TutorialState.ArcadeBonusReceived;

                    cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                    cWindowManager.instance.CreateGiftWindow("TUTORIAL_GIFT", new Rect(240, 160, 100, 100),
                                                            1000, 0, -1, cTextManager.instance.GetString(gameString_e.TUTORIAL_GOTCHA));
                }
            }
            else if ("TUTORIAL_GIFT" == cWindowManager.instance.Name)
            {
                // The gift's OK repeats the overlay pattern for the item button and sets the
                // tutorial state to ItemPurchase, so the TUTORIAL_BLACK branch now reacts to the
                // item button.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();

                    cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
                    m_ItemBtn.GetComponent<GUITextureToGUI>().enabled = true;
                    m_ItemBtn.GetComponent<cButtonAnimation>().ForceAnimation = true;

                    cTutorialManager.instance.State = cTutorialManager.TutorialState.ItemPurchase;
                    m_ItemBtn.m_AbleWhenWindowOn = true;
                }
            }
            else if ("TUTORIAL_COMPLETE1" == cWindowManager.instance.Name)
            {
                // The completion sequence chains three windows: COMPLETE1 plays the mission sound
                // and opens the level-up window COMPLETE2, whose OK opens the yes-or-no COMPLETE3.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateTutorialLevelUpWindow("TUTORIAL_COMPLETE2");
                }
            }
            else if ("TUTORIAL_COMPLETE2" == cWindowManager.instance.Name)
            {
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateTutorialYesOrNoWindow("TUTORIAL_COMPLETE3", cResourcesManager.getTutorialGuideOnemoreTexture(),
                                                                                            cTextManager.instance.GetString(gameString_e.TUTORIAL_ONEMORE1),
                                                                                            cTextManager.instance.GetString(gameString_e.TUTORIAL_ONEMORE2));
                }
            }
            else if ("TUTORIAL_COMPLETE3" == cWindowManager.instance.Name)
            {
                // Both answers end the tutorial and turn TutorialMode off. OK also sets
                // cMainButtons.s_ShowMission and loads StartMenu2. Cancel stays on this screen,
                // bringing the profile animation in and closing the profile UI.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cTutorialManager.instance.State = cTutorialManager.TutorialState.End;
                    cTutorialManager.instance.TutorialMode = false;
                    cMainButtons.s_ShowMission = true;
                    cSceneManager.instance.LoadLevel("StartMenu2");
                }
                else if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_CANCEL)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cTutorialManager.instance.State = cTutorialManager.TutorialState.End;
                    cTutorialManager.instance.TutorialMode = false;
                    m_ProfileAnimation.SetIn();
                    m_ProfileUI.SetClose();
                }
            }
            else if ("TUTORIAL_BLACK" == cWindowManager.instance.Name)
            {
                // TUTORIAL_BLACK is never closed by a Result. It stays up while the highlighted
                // arcade or item button is watched, and those buttons are readable here because
                // the flag reset at the end of this window block comes after this check.
                if (m_ArcadeBtn.ButtonUp == true)
                {
                    // Only the Start state is advanced to ArcadeStage1. A later arcade stage state
                    // is kept, so a resumed tutorial continues from where it was.
                    if (cTutorialManager.instance.State == cTutorialManager.TutorialState.Start)
                    {
                        cTutorialManager.instance.State = cTutorialManager.TutorialState.ArcadeStage1;
                    }
                    cSoundManager.instance.PlayButtonSound();
                    cGlobalManager.instance.resetWholeGame();

                    cGlobalManager.instance.ActiveUserIndex = 0;

                    // SportsCurStage takes the integer value of the current tutorial state and is
                    // saved. The tutorial arcade always runs through the Olympic sequence,
                    // whatever m_OlympicMode holds.
                    cClientInfo.instance.SportsCurStage = (int)cTutorialManager.instance.State;
                    cClientInfo.instance.WriteOlympicDataFile();
                    cGlobalManager.instance.StartGameSetting(true);

                    cStatisticManager.instance.SetArcadeStart();

                    xr_OlympicOrder.instance.changeOlympicGame();
                }
                else if (m_ItemBtn.ButtonUp == true)
                {
                    // The item button's highlight and window-on press permission are removed
                    // before switching to the shop. Shop lobby button 8 is then given to
                    // cTutorialManager with forced animation as the next highlighted target.
                    m_ItemBtn.GetComponent<GUITextureToGUI>().enabled = false;
                    m_ItemBtn.GetComponent<cButtonAnimation>().ForceAnimation = false;
                    m_ItemBtn.m_AbleWhenWindowOn = false;

                    cSoundManager.instance.PlayButtonSound();
                    Type = uiType_e.item_shop;
                    cTutorialManager.instance.m_Button = m_ShopLobbyButtons[8];
                    m_ShopLobbyButtons[8].ForceAnimation = true;

                    m_ItemBtn.ResetUpDown();
                }
            }
            else if ("TUTORIAL_EXCEPTION" == cWindowManager.instance.Name)
            {
                // TUTORIAL_EXCEPTION resumes the tutorial at the step matching the saved state.
                // Start through ArcadeStage3 highlight the arcade button again. ArcadeClear
                // reopens the clear window. ArcadeBonusReceived and ItemPurchase highlight the
                // item button and set the state to ItemPurchase. ItemPurchaseComplete and End
                // start the completion sequence. Any other state only closes the window.
                if (cWindowManager.instance.Result == (int)cWindowManager.iWindowReturn.WINDOW_RETURN_OK)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    switch (cTutorialManager.instance.State)
                    {
                        case cTutorialManager.TutorialState.Start:
                        case cTutorialManager.TutorialState.ArcadeStage1:
                        case cTutorialManager.TutorialState.ArcadeStage2:
                        case cTutorialManager.TutorialState.ArcadeStage3:
                            cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
                            m_ArcadeBtn.GetComponent<GUITextureToGUI>().enabled = true;
                            m_ArcadeBtn.GetComponent<cButtonAnimation>().ForceAnimation = true;
                            m_ArcadeBtn.m_AbleWhenWindowOn = true;
                            break;

                        case cTutorialManager.TutorialState.ArcadeClear:
                            cWindowManager.instance.CreateTutorialOKWindow("TUTORIAL_ARCADE_CLEAR", cResourcesManager.getTutorialGuideByeTexture(),
                                                                                                    cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADECLEAR1),
                                                                                                    cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADECLEAR2));
                            break;

                        case cTutorialManager.TutorialState.ArcadeBonusReceived:
                        case cTutorialManager.TutorialState.ItemPurchase:
                            cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
                            m_ItemBtn.GetComponent<GUITextureToGUI>().enabled = true;
                            m_ItemBtn.GetComponent<cButtonAnimation>().ForceAnimation = true;
                            cTutorialManager.instance.State = cTutorialManager.TutorialState.ItemPurchase;
                            m_ItemBtn.m_AbleWhenWindowOn = true;
                            break;

                        case cTutorialManager.TutorialState.ItemPurchaseComplete:
                        case cTutorialManager.TutorialState.End:
                            cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
                            cWindowManager.instance.CreateTutorialOKWindow("TUTORIAL_COMPLETE1", cResourcesManager.getTutorialGuideByeTexture(),
                                                                                                    cTextManager.instance.GetString(gameString_e.TUTORIAL_COMPLETE1),
                                                                                                    cTextManager.instance.GetString(gameString_e.TUTORIAL_COMPLETE2));
                            break;
                    }
                }
            }

            // Runs after every window branch, acted on or not. It clears press flags on these
            // buttons so a tap made while a window covered the screen does not fire once the
            // window closes.
            m_BackBtn.ResetUpDown();
            m_ItemBtn.ResetUpDown();
            m_SceneBtn.ResetUpDown();
            m_OnlineBtn.ResetUpDown();
            m_OnlineSlapBtn.ResetUpDown();
            m_ArcadeBtn.ResetUpDown();
            m_ProfileUI.EditResetUpDown();
        }
        else
        {
            // Nothing below runs while a server connection is open, so main screen buttons are
            // ignored until the connection is closed.
            if (cNetworkClient.instance.Connected == true)
                return;
            
 
            // While the mode-change button is held, both mode buttons are disabled and their
            // states cleared. Otherwise the button for leaving the current mode is enabled:
            // m_OlympicBtn in Olympic mode, since pressing it turns Olympic mode off, and
            // m_SlappingBtn otherwise.
            if(m_ModeChangeBtn.ButtonState)
            {
                m_OlympicBtn.enabled = false;
                m_SlappingBtn.enabled = false;
                m_OlympicBtn.ButtonState = false;
                m_SlappingBtn.ButtonState = false;
            }
            else if(m_OlympicMode == true)
            {
                m_OlympicBtn.enabled = true;
            }
            else
            {
                m_SlappingBtn.enabled = true;
            }
            

            // Back needs both a down and an up on the button, so a press must start on it. The
            // Escape key check also makes the device back key work, since Unity reports that key
            // as Escape. The other buttons only check ButtonUp.
            if ((m_BackBtn.ButtonDown == true && m_BackBtn.ButtonUp == true) ||
                            Input.GetKeyUp(KeyCode.Escape) == true)
            {
                cSoundManager.instance.PlayBackButtonSound();
                cSceneManager.instance.LoadLevel("StartMenu2");
                m_BackBtn.ResetUpDown();
            }
            else if (m_ItemBtn.ButtonUp == true)
            {
                // Only one button is handled per call because of the else-if chain. If two are
                // released together, the one earlier in this chain wins and the other's flag stays
                // set until its own branch or a window reset clears it.
                cSoundManager.instance.PlayButtonSound();
                Type = uiType_e.item_shop;
                m_ItemBtn.ResetUpDown();
            }
            else if (m_SceneBtn.ButtonUp == true)
            {
                cSoundManager.instance.PlayButtonSound();
                // SceneBtnProcess handles the scene button. Its flag is reset after the call.
                SceneBtnProcess();
                m_SceneBtn.ResetUpDown();
            }
            else if (m_OnlineBtn.ButtonUp == true
                            || m_OnlineSlapBtn.ButtonUp == true)
            {
                // This is the same warn-or-connect logic as in MATCHUP_MODE, shared by both online
                // buttons. Both buttons' flags are reset whichever one was pressed.
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    cWindowManager.instance.CreateYesOrNoWindow("MATCHUP_3G_WARNING", new Rect(240, 160, 100, 100), cTextManager.instance.GetString(gameString_e.MATCHUP_3G_WARNING));
                }
                else if (cNetworkClient.instance.Connected == false)
                {
                    cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
                    cWindowManager.instance.CreateConnectingServerWindow("CONNECTING", new Rect(240, 160, 240, 100));
                    m_SendMatchUp = false;
                }
                m_OnlineBtn.ResetUpDown();
                m_OnlineSlapBtn.ResetUpDown();
            }
            else if (m_ArcadeBtn.ButtonUp == true)
            {
                // Arcade uses CurStage outside Olympic mode and SportsCurStage inside it. For
                // example, CurStage 4 opens ARCADE_CONTINUE showing 4, while CurStage 1 or lower
                // starts a new run straight away with StartGameSetting(true).
                if (m_OlympicMode == false)
                {
                    if (1 < cClientInfo.instance.CurStage)
                    {
                        cWindowManager.instance.CreateArcadeContinueWindow("ARCADE_CONTINUE", new Rect(240, 160, 240, 150), cClientInfo.instance.CurStage);
                    }
                    else
                    {
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.StageID = m_StageIndex;
                        cGlobalManager.instance.ActiveUserIndex = 0;

                        cGlobalManager.instance.StartGameSetting(true);

                        cStatisticManager.instance.SetArcadeStart();

                        cSceneManager.instance.LoadLevel("cheekStadium");
                    }
                }
                else // Sports 모드 
                {
                    if (1 < cClientInfo.instance.SportsCurStage)
                    {
                        cWindowManager.instance.CreateArcadeContinueWindow("ARCADE_CONTINUE", new Rect(240, 160, 240, 150), cClientInfo.instance.SportsCurStage);
                    }
                    else
                    {
                        // The fresh Olympic start writes SportsCurStage as 1 before the game
                        // settings are made. The sequence started by changeOlympicGame therefore
                        // begins from stage 1.
                        cGlobalManager.instance.resetWholeGame();

                        cGlobalManager.instance.ActiveUserIndex = 0;
                        cClientInfo.instance.SportsCurStage = 1;
                        cClientInfo.instance.WriteOlympicDataFile();
                        cGlobalManager.instance.StartGameSetting(true);

                        cStatisticManager.instance.SetArcadeStart();

                        xr_OlympicOrder.instance.changeOlympicGame();
                    }
                }
                m_ArcadeBtn.ResetUpDown();
            }
            else if (m_TrainingBtn.ButtonUp == true)
            {
                // Training choices and their difficulty locks are handled by the TRAINING_SELECT
                // window branch above.
                cWindowManager.instance.CreateTrainingSelectWindow("TRAINING_SELECT", new Rect(240, 160, 240, 110));
                m_TrainingBtn.ResetUpDown();
            }
            else if (m_ChallengeBtn.ButtonUp == true)
            {
                // The challenge button opens the Olympic selection, whose results are mapped to
                // scenes in the OLYMPIC_SELECT branch above.
                cWindowManager.instance.CreateOlympicSelectWindow("OLYMPIC_SELECT", new Rect(240, 160, 240, 110));
                m_ChallengeBtn.ResetUpDown();
            }
            else if (m_ProfileUI.EditButtonUp == true)
            {
                // Editing the profile nickname first needs a server connection.
                // CONNECTING_NICKNAME queues the profile requests and opens the editor once
                // connected.
                if (cNetworkClient.instance.Connected == false)
                {
                    cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
                    cWindowManager.instance.CreateConnectingServerWindow("CONNECTING_NICKNAME", new Rect(240, 160, 240, 100));
                }
                m_ProfileUI.EditResetUpDown();
            }

            else if (m_ConBuyBtn.ButtonUp == true)
            {
                // The buy button opens the item shop at the same section that CASH_EVENT's Cancel
                // opens, through SetShopMedal.
                cSoundManager.instance.PlayButtonSound();
                Type = uiType_e.item_shop;
                SetShopMedal();

                m_ConBuyBtn.ResetUpDown();
            }

            else if (m_SlappingBtn.ButtonUp == true || (m_OlympicMode == false && m_ModeChangeBtn.ButtonUp == true))
            {
                // Turning Olympic mode on comes from either the slapping button or the mode-change
                // button while not in Olympic mode. The mode is stored in PlayerPrefs under
                // OlympicMode as 1 or 0, so it persists across launches, and both buttons' flags
                // are cleared.
                cSoundManager.instance.PlayButtonSound();
                m_OlympicMode = true;
                PlayerPrefs.SetInt("OlympicMode", (m_OlympicMode == true) ? 1 : 0);
                ActiveOlympicStage();
                Type = uiType_e.game_select;

                m_SlappingBtn.ResetUpDown();
                m_ModeChangeBtn.ResetUpDown();
            }
            else if (m_OlympicBtn.ButtonUp == true || (m_OlympicMode == true && m_ModeChangeBtn.ButtonUp == true))
            {
                // Turning Olympic mode off comes from either the Olympic button or the mode-change
                // button while in Olympic mode. A mode-change release while not in Olympic mode is
                // caught by the branch above first, so one release flips the mode only once.
                cSoundManager.instance.PlayButtonSound();
                m_OlympicMode = false;
                PlayerPrefs.SetInt("OlympicMode", (m_OlympicMode == true) ? 1 : 0);
                // An m_StageIndex of -1 makes ChangeScene use m_RandomStageIndex. Any other value
                // is passed as it is, so m_StageIndex 3 calls ChangeScene(3).
                if (m_StageIndex == -1)
                {
                    ChangeScene(m_RandomStageIndex);
                }
                else
                {
                    ChangeScene(m_StageIndex);
                }
                Type = uiType_e.game_select;

                m_OlympicBtn.ResetUpDown();
                m_ModeChangeBtn.ResetUpDown();
            }
            else if (m_HelpBtn.ButtonUp == true)
            {
                // The help window is the only one here opened at its own position and size; its OK
                // just closes it in the HELP branch above.
                cWindowManager.instance.CreateHelpWindow("HELP", new Rect(240, 150, 310, 270));
                m_HelpBtn.ResetUpDown();
            }
            else if (m_GameModeBtn.ButtonUp == true)
            {
                // GAMEMODE_SELECT only closes on OK in the branch above, so any choice made in it
                // is handled outside this method.
                cWindowManager.instance.CreateGameModeSelectWindow("GAMEMODE_SELECT");
                m_GameModeBtn.ResetUpDown();
            }
        }
    }
}
