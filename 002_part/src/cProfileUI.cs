/*
 * Drives a collapsible player-profile panel. The panel shows level, experience, win record and
 * rankings for either the slap mode or the sports mode. Update calls RefreshData every frame to
 * copy values from cClientInfo into GUIText and GUITexture fields. It then handles taps: the open
 * button opens the panel, and taps inside the panel close it or page through levels and game
 * modes. SetOpenSlap and SetOpenSports resize the nine-slice frame and show their own object set,
 * and SetClose hides both. While the panel is open, every button in m_DisableBtns is disabled.
 */
using UnityEngine;

public class cProfileUI : MonoBehaviour
{

    public GUITexture m_LT;
    public GUITexture m_RT;
    public GUITexture m_LB;
    public GUITexture m_RB;
    public GUITexture m_Top;
    public GUITexture m_Bottom;
    public GUITexture m_Left;
    public GUITexture m_Right;
    public GUITexture m_Mid;
    public GameObject m_OnOpenObjs;
    public GameObject m_OnOpenObjsSlap;
    public GameObject m_OnOpenObjsSports;

    public GUIText m_Name;
    public GUIText m_InputName;
    public GUIText m_MatchUpRanking;
    public GUIText m_MatchupRankingNone;
    public GUIText m_Level;
    public GUIText m_Point;
    public GUIText m_NeedPoint;
    public GUIText m_Win;
    public GUIText m_WinRatio;
    public GUIText m_ArcadeRank;
    public GUIText m_ArcadeRankNone;
    public GUIText m_Stage;
    public GUIText m_TrainingRank;
    public GUIText m_TrainingRankNone;
    public GUIText m_TrainingStage;
    public GUITexture m_LevelIcon;
    public GUITexture m_CountryIcon;
    public cInputButton m_EditName;
    public GameObject m_MakeNameHelpMessage;
    public GameObject m_ShowInfoHelpMessage;
    public cInputButton m_OpenBtn;
    public cInputButton m_LevelLeftBtn;
    public cInputButton m_LevelRightBtn;
    public cInputButton m_GameModeBtn;

    public GUITexture m_CountGT;
    public GUITexture m_DistanceGT;
    public GUITexture m_TimeGT;
    public GUITexture m_GameModeIcon;
    public GUIText m_GameModeRank;
    public GUIText m_GameModeRankNone;
    public GUIText m_GameModeResult;
    
    public GUITexture m_LevelInfoIcon;
    public GUIText m_LevelInfoText;

    /// <summary>
    /// Level currently being browsed with the arrow buttons. It starts at 0 and is reset to the
    /// player's real level each time the panel opens. RefreshData greys the level text whenever
    /// this differs from that real level.
    /// </summary>
    private int m_CurLevel;

    public enum profileType
    {
		open,
		close
	}
    
    profileType m_Type = profileType.close;

    /// <summary>
    /// Tap areas of the open panel, written with y measured from the top of the screen. Update
    /// flips them before hit-testing.
    /// </summary>
    Rect m_OpenRect1 = new Rect( 10.0f, 17f, 200.0f, 37f );
    Rect m_OpenRect2 = new Rect( 10.0f, 107f, 200.0f, 117f );
    Rect m_OpenRectSlap = new Rect(10.0f, 224.0f, 200.0f, 50f);

    /// <summary>
    /// Buttons elsewhere on screen that SetOpenSlap and SetOpenSports disable and SetClose
    /// re-enables, so they cannot be pressed through the open panel.
    /// </summary>
    public cInputButton[] m_DisableBtns;

    /// <summary>
    /// Starts at -1 so that the first assignment to GameType (0 in Start) always passes the change
    /// check and sets the icons.
    /// </summary>
    int m_GameType = -1;

    bool m_SportsMode = false;

    /// <summary>
    /// If the panel is open when the mode changes, it is closed and reopened in the new mode's
    /// layout. This swaps the visible object set and the frame height without the user tapping.
    /// </summary>
    public bool SportsMode
    {
        set
        {
            if (m_SportsMode != value)
            {
                m_SportsMode = value;
                if (m_Type == profileType.open)
                {
                    SetClose();

                    if (m_SportsMode)
                    {
                        SetOpenSports();
                    }
                    else
                    {
                        SetOpenSlap();
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Shows exactly one result-kind icon for the chosen mode (time for Run and Balance, count for
    /// OctoPunch and JumpRope, distance for Rhino) and swaps the mode icon. Assigning the current
    /// value does nothing. A value matching no case leaves all three result icons hidden and keeps
    /// the old mode icon.
    /// </summary>
    public int GameType
    {
        set
        {
            if (value != m_GameType)
            {
                m_GameType = value;
                m_TimeGT.enabled = false;
                m_DistanceGT.enabled = false;
                m_CountGT.enabled = false;

                if (m_GameType == (int)cClientInfo.GameMode.Run ||
                    m_GameType == (int)cClientInfo.GameMode.Balance)
                {
                    m_TimeGT.enabled = true;
                }
                else if (m_GameType == (int)cClientInfo.GameMode.OctoPunch ||
                  m_GameType == (int)cClientInfo.GameMode.JumpRope)
                {
                    m_CountGT.enabled = true;
                }
                else if (m_GameType == (int)cClientInfo.GameMode.Rhino)
                {
                    m_DistanceGT.enabled = true;
                }

                switch (m_GameType)
                {
                    case (int)cClientInfo.GameMode.Run:
                        m_GameModeIcon.texture = cResourcesManager.get100MIcon();
                        break;
                    case (int)cClientInfo.GameMode.JumpRope:
                        m_GameModeIcon.texture = cResourcesManager.getJumpRopeIcon();
                        break;
                    case (int)cClientInfo.GameMode.Rhino:
                        m_GameModeIcon.texture = cResourcesManager.getRhinoIcon();
                        break;
                    case (int)cClientInfo.GameMode.OctoPunch:
                        m_GameModeIcon.texture = cResourcesManager.getOctoIcon();
                        break;
                    case (int)cClientInfo.GameMode.Balance:
                        m_GameModeIcon.texture = cResourcesManager.getBalanceIcon();
                        break;
                }
            }
        }
    }

	/// <summary>
	/// Text colours are forced to black here instead of relying on the materials. RefreshData runs
	/// once so the labels hold values before the first frame is drawn.
	/// </summary>
	void Start ()
    {
        m_MatchUpRanking.material.color = Color.black;
        m_MatchupRankingNone.material.color = Color.black;
        m_Level.material.color = Color.black;
        m_Point.material.color = Color.black;
        m_Win.material.color = Color.black;
        m_WinRatio.material.color = Color.black;
        m_ArcadeRank.material.color = Color.black;
        m_ArcadeRankNone.material.color = Color.black;
        m_Stage.material.color = Color.black;
        m_TrainingRank.material.color = Color.black;
        m_TrainingRankNone.material.color = Color.black;
        m_TrainingStage.material.color = Color.black;

        m_GameModeRank.material.color = Color.black;
        m_GameModeRankNone.material.color = Color.black;
        m_GameModeResult.material.color = Color.black;

        GameType = 0;

        // For Korean only, the "not ranked" labels are moved down by 2 pixels.
        if (cDeviceManager.Language == LanguageType.GUK)
        {
            m_MatchupRankingNone.pixelOffset -= new Vector2(0.0f, 2.0f);
            m_ArcadeRankNone.pixelOffset -= new Vector2(0.0f, 2.0f);
            m_TrainingRankNone.pixelOffset -= new Vector2(0.0f, 2.0f);

            m_GameModeRankNone.pixelOffset -= new Vector2(0.0f, 2.0f);
        }


        RefreshData();

        // 이름 부분도
        m_Name.material.color = Color.black;
        // The placeholder name label uses mid-grey, not black. FixedUpdate may later change its
        // colour and alpha.
        m_InputName.material.color = new Color(.4f, .4f, .4f);

        // m_CurLevel is still its default 0 at this point, so this hides the left arrow.
        if (m_CurLevel == 0)    m_LevelLeftBtn.gameObject.active = false;
        else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)    m_LevelRightBtn.gameObject.active = false;

        // The panel always starts closed, and this also re-enables every button in m_DisableBtns.
        SetClose();
	}

    float m_TimeCnt = 0;
    /// <summary>
    /// Blinks the placeholder name, using the same user-ID test as RefreshData. CurValue is the
    /// tenths digit of the real time, e.g. 12.93 s gives 129 % 10 = 9. At digit 9 the label becomes
    /// opaque grey and at digit 4 it becomes fully transparent, so it flips roughly every half
    /// second.
    /// </summary>
    void FixedUpdate()
    {
        if ("EXPOTATO" == cClientInfo.instance.UserID || cClientInfo.instance.UserID[0] == '@')
        {
            m_TimeCnt += Time.deltaTime;
            int CurValue = (int)(Time.realtimeSinceStartup * 10.0f) % 10;

            if (CurValue == 9)
            {
                m_InputName.material.color = new Color(.6f, .6f, .6f);
                m_TimeCnt = 0;
            }
            else if (CurValue == 4)
            {
                m_InputName.material.color = new Color(.6f, .6f, .6f, 0.0f);
            }
        }
    }

	void Update () 
	{
        // This runs before the window check, so the labels keep updating even while another window
        // blocks input.
        RefreshData();

		if( cWindowManager.instance.WindowOn ) {
			return;
		}

		if( m_Type == profileType.close )
		{
            if (m_OpenBtn.ButtonUp)
            {
                // For the same user-ID test used in RefreshData, the panel does not open. If the
                // client is offline, the server connection is scheduled 0.3 s later and a
                // connecting window is shown.
                if ("EXPOTATO" == cClientInfo.instance.UserID || cClientInfo.instance.UserID[0] == '@')
                {
                    if (!cNetworkClient.instance.Connected)
                    {
                        cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
                        cWindowManager.instance.CreateConnectingServerWindow("CONNECTING_NICKNAME", new Rect(240f, 160f, 200f, 70.0f));
                        
                    }
                }
                else
                {
                    if (m_SportsMode)
                    {
                        SetOpenSports();
                    }
                    else
                    {
                        SetOpenSlap();
                    }
                }
                // The sound and the button reset happen on every open-button release, whichever
                // branch ran. The reset keeps the same release from being handled again.
                cSoundManager.instance.PlayButtonSound();
                m_OpenBtn.ResetUpDown();
            }
		}
		else if( m_Type == profileType.open )
		{
			// Converts to bottom-origin coordinates. For example, m_OpenRect1 has yMax 54, so on a
			// 320-pixel-high screen its y becomes 266.
			Rect rect1 = new Rect(m_OpenRect1.x, Screen.height - m_OpenRect1.yMax, m_OpenRect1.width, m_OpenRect1.height);
			Rect rect2 = new Rect(m_OpenRect2.x, Screen.height - m_OpenRect2.yMax, m_OpenRect2.width, m_OpenRect2.height);
            Rect rect3 = new Rect(m_OpenRectSlap.x, Screen.height - m_OpenRectSlap.yMax, m_OpenRectSlap.width, m_OpenRectSlap.height);

			var state1 = cInputManager.instance.GetInputState( rect1 );
			var state2 = cInputManager.instance.GetInputState( rect2 );
            var state3 = cInputManager.instance.GetInputState(rect3);

            // A release inside any panel area closes it. The third area only counts in slap mode.
            // Nothing closes while the name-edit or level arrow buttons are held, so pressing them
            // does not also dismiss the panel.
            if ((state1.Up || state2.Up) || (!m_SportsMode && state3.Up))
                if (!m_EditName.ButtonState && !m_LevelLeftBtn.ButtonState && !m_LevelRightBtn.ButtonState)
                {
                    SetClose();
                    cSoundManager.instance.PlayButtonSound();
                }

            if (m_LevelLeftBtn.ButtonUp)
            {
                cSoundManager.instance.PlayButtonSound(); 
                // Before stepping, the arrow hidden at the current end of the range is shown
                // again. After stepping, the arrow for the new end is hidden. With getMaxLevel()
                // of 10, moving right from 8 to 9 hides the right arrow because 9 + 1 == 10.
                if (m_CurLevel == 0)
                    m_LevelLeftBtn.gameObject.active = true;
                else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)
                    m_LevelRightBtn.gameObject.active = true;

                --m_CurLevel;

                if (m_CurLevel == 0)
                    m_LevelLeftBtn.gameObject.active = false;
                else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)
                    m_LevelRightBtn.gameObject.active = false;

                m_LevelLeftBtn.ResetUpDown();
            }
            else if (m_LevelRightBtn.ButtonUp)
            {
                cSoundManager.instance.PlayButtonSound(); 
                if (m_CurLevel == 0)
                    m_LevelLeftBtn.gameObject.active = true;
                else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)
                    m_LevelRightBtn.gameObject.active = true;

                ++m_CurLevel;

                if (m_CurLevel == 0)
                    m_LevelLeftBtn.gameObject.active = false;
                else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)
                    m_LevelRightBtn.gameObject.active = false;

                m_LevelRightBtn.ResetUpDown();
            }
            else if (m_GameModeBtn.ButtonUp)
            {
                cSoundManager.instance.PlayButtonSound();
                // Cycles through the five mode values and wraps from 4 back to 0.
                GameType = (m_GameType + 1) % 5;
                m_GameModeBtn.ResetUpDown();
            }
		}
        
	}

    /// <summary>
    /// Hides both mode-specific object sets and the shared set, regardless of which mode opened the
    /// panel. It then brings back the open button and hands input back to the buttons in
    /// m_DisableBtns.
    /// </summary>
    public void SetClose()
    {
		m_OnOpenObjs.SetActiveRecursively( false );
        m_OnOpenObjsSlap.SetActiveRecursively(false);
        m_OnOpenObjsSports.SetActiveRecursively(false);

        m_OpenBtn.gameObject.active = true;
		m_Type = profileType.close;

		foreach( cInputButton button in m_DisableBtns ) {
			button.enabled = true;
		}
    }

    /// <summary>
    /// Opens the panel in the slap layout. The frame pieces are stacked around a 220-pixel-high
    /// middle, 20 pixels shorter than the sports layout.
    /// </summary>
    private void SetOpenSlap()
    {
        m_OnOpenObjs.SetActiveRecursively(true);
        m_OnOpenObjsSlap.SetActiveRecursively(true);

        m_LB.pixelInset = new Rect(-230, -117f, 20f, 20f);
        m_Bottom.pixelInset = new Rect(-210f, -117f, 160.0f, 20f);
        m_RB.pixelInset = new Rect(-30f, -117f, -20f, 20f);

        m_Left.pixelInset = new Rect(-230f, -97f, 20f, 220f);
        m_Mid.pixelInset = new Rect(-210f, -97f, 160.0f, 220f);
        m_Right.pixelInset = new Rect(-30f, -97f, -20f, 220f);

		m_Type = profileType.open;
        m_OpenBtn.gameObject.active = false;

        // The browsed level restarts at the player's own level on every open, and the arrow at
        // that end of the range is hidden.
        m_CurLevel = cClientInfo.instance.Level;
        if (m_CurLevel == 0)    m_LevelLeftBtn.gameObject.active = false;
        else if (cClientInfo.getMaxLevel() == m_CurLevel + 1)    m_LevelRightBtn.gameObject.active = false;

        // Records that the info panel has been opened. RefreshData then keeps the show-info help
        // message hidden from this point on.
        PlayerPrefs.SetInt("HELP_SHOWINFO", 1);

		foreach( cInputButton button in m_DisableBtns ) {
			button.enabled = false;
		}
    }

    /// <summary>
    /// Same as SetOpenSlap, except it shows the sports object set and uses a taller frame with a
    /// 240-pixel middle, extending 20 pixels lower.
    /// </summary>
    private void SetOpenSports()
    {
        m_OnOpenObjs.SetActiveRecursively(true);
        m_OnOpenObjsSports.SetActiveRecursively(true);

        m_LB.pixelInset = new Rect(-230f, -137f, 20f, 20f);
        m_Bottom.pixelInset = new Rect(-210f, -137f, 160.0f, 20f);
        m_RB.pixelInset = new Rect(-30f, -137f, -20f, 20f);

        m_Left.pixelInset = new Rect(-230f, -117f, 20f, 240f);
        m_Mid.pixelInset = new Rect(-210f, -117f, 160.0f, 240f);
        m_Right.pixelInset = new Rect(-30f, -117f, -20f, 240f);

        m_Type = profileType.open;
        m_OpenBtn.gameObject.active = false;

        m_CurLevel = cClientInfo.instance.Level;
        if (m_CurLevel == 0) m_LevelLeftBtn.gameObject.active = false;
        else if (cClientInfo.getMaxLevel() == m_CurLevel + 1) m_LevelRightBtn.gameObject.active = false;

        PlayerPrefs.SetInt("HELP_SHOWINFO", 1);

        foreach (cInputButton button in m_DisableBtns)
        {
            button.enabled = false;
        }
    }

    /// <summary>
    /// Copies client state into the labels. Rankings and win counts come from the slap or sports
    /// values depending on m_SportsMode. Each ranking whose text is "-1" or "0" is hidden and
    /// replaced by its NOTRANKING label.
    /// </summary>
    void RefreshData()
    {
        // Users failing this test see the placeholder label and, until HELP_NICKNAME is set, the
        // make-name help. Otherwise the real name is shown with the show-info help until
        // HELP_SHOWINFO is set.
        if ("EXPOTATO" == cClientInfo.instance.UserID || cClientInfo.instance.UserID[0] == '@')
        {
            m_InputName.text = cTextManager.instance.GetString(gameString_e.CONNECTING_NICKNAME);
            if (PlayerPrefs.GetInt("HELP_NICKNAME", 0) == 0)
                m_MakeNameHelpMessage.active = true;
            else
                m_MakeNameHelpMessage.active = false;

            m_ShowInfoHelpMessage.active = false;
            m_InputName.enabled = true;
            m_Name.enabled = false;
        }
        else
        {
            m_Name.text = cClientInfo.instance.UserID;
            if (PlayerPrefs.GetInt("HELP_SHOWINFO", 0) == 0)
                m_ShowInfoHelpMessage.active = true;
            else
                m_ShowInfoHelpMessage.active = false;

            m_MakeNameHelpMessage.active = false;
            m_Name.enabled = true;
            m_InputName.enabled = false;
        }
        if (m_SportsMode == false)
            m_MatchUpRanking.text = cClientInfo.instance.OnlineRanking.ToString();
        else
            m_MatchUpRanking.text = cClientInfo.instance.SportsMatchupRanking.ToString();

        if ("-1" == m_MatchUpRanking.text || "0" == m_MatchUpRanking.text)
        {
            m_MatchUpRanking.enabled = false;
            m_MatchupRankingNone.enabled = true;
            m_MatchupRankingNone.text = cTextManager.instance.GetString(gameString_e.NOTRANKING);
        }
        else
        {
            m_MatchUpRanking.enabled = true;
            m_MatchupRankingNone.enabled = false;
        }

        if (m_CurLevel == cClientInfo.instance.Level)
        {
            m_Level.material.color = Color.black;
            m_LevelInfoText.material.color = Color.black;
            m_NeedPoint.material.color = Color.black;
        }
        else
        {
            m_Level.material.color = new Color(.7f, .7f, .7f);
            m_LevelInfoText.material.color = new Color(.7f, .7f, .7f);
            m_NeedPoint.material.color = new Color(.7f, .7f, .7f);
        }
        m_Point.material.color = Color.black;
        m_Point.text = cClientInfo.instance.Exp.ToString();
        // At the top level there is no next threshold, so the "needed" label is hidden. Otherwise
        // it shows the limit of the next browsed level, e.g. browsing level 3 gives "/ " followed
        // by getLevelLimit(4).
        if (m_CurLevel + 1 == cClientInfo.getMaxLevel())
        {
            m_NeedPoint.enabled = false;
        }
        else
        {
            m_NeedPoint.enabled = true;
            m_NeedPoint.text = "/ " + cClientInfo.getLevelLimit( m_CurLevel + 1 ).ToString();
        }

        m_Level.text = cClientInfo.getLevelGradeString( m_CurLevel );
        m_LevelInfoIcon.texture = cResourcesManager.getLevelTextures(m_CurLevel);

        m_LevelInfoText.text = "Lv" + cClientInfo.getLevelGradeLevel(m_CurLevel);

        // The win ratio is floored. For example, 7 wins out of 9 games gives 100 * 7 / 9 = 77.8,
        // which displays as "77%". With zero games the ratio shows "0%" and the division is
        // skipped.
        if (m_SportsMode == false)
        {
            int gameCnt = cClientInfo.instance.WinCount + cClientInfo.instance.LoseCount + cClientInfo.instance.DrawCount;

            m_Win.text = cClientInfo.instance.WinCount.ToString() + "/" + gameCnt;
            if (gameCnt == 0)
                m_WinRatio.text = "0%";
            else
                m_WinRatio.text = Mathf.FloorToInt(100 * ((float)cClientInfo.instance.WinCount) / gameCnt) + "%";

            m_ArcadeRank.text = cClientInfo.instance.ArcadeRanking.ToString();
            m_Stage.text = cClientInfo.instance.MaxStage.ToString();
        }
        else
        {
            int gameCnt = cClientInfo.instance.SportsWinCount + cClientInfo.instance.SportsLoseCount + cClientInfo.instance.SportsDrawCount;
            m_Win.text = cClientInfo.instance.SportsWinCount.ToString() + "/" + gameCnt;
            if (gameCnt == 0)
                m_WinRatio.text = "0%";
            else
                m_WinRatio.text = Mathf.FloorToInt(100.0f * cClientInfo.instance.SportsWinCount / gameCnt) + "%";
            m_ArcadeRank.text = cClientInfo.instance.SportsArcadeRanking + "";
            m_Stage.text = cClientInfo.instance.SportsMaxRound.ToString();

        }

        if ("-1" == m_ArcadeRank.text || "0" == m_ArcadeRank.text)
        {
            m_ArcadeRank.enabled = false;
            m_ArcadeRankNone.enabled = true;
            m_ArcadeRankNone.text = cTextManager.instance.GetString(gameString_e.NOTRANKING);
        }
        else
        {
            m_ArcadeRank.enabled = true;
            m_ArcadeRankNone.enabled = false;
        }

        m_TrainingRank.text = cClientInfo.instance.TrainingRanking.ToString();
        m_TrainingStage.text = cClientInfo.instance.TrainingMaxStage.ToString();

        if ("-1" == m_TrainingRank.text || "0" == m_TrainingRank.text)
        {
            m_TrainingRank.enabled = false;
            m_TrainingRankNone.enabled = true;
            m_TrainingRankNone.text = cTextManager.instance.GetString(gameString_e.NOTRANKING);
        }
        else
        {
            m_TrainingRank.enabled = true;
            m_TrainingRankNone.enabled = false;
        }

        // Unlike m_LevelInfoIcon, which follows the browsed level, this icon always shows the
        // player's actual level.
        m_LevelIcon.texture = cResourcesManager.getLevelTextures(cClientInfo.instance.Level);
        m_CountryIcon.texture = cResourcesManager.getCountryTexture(cClientInfo.instance.Country);

        switch( m_GameType )
        {
            case (int)cClientInfo.GameMode.Run:
                m_GameModeRank.text = cClientInfo.instance.RunRank.ToString();
                // A best time of -1 is shown as "0.00 sec". Other times use "n2", e.g. 12.345
                // becomes "12.35".
                if( cClientInfo.instance.RunBestTime == -1.0f ) {
                    m_GameModeResult.text = "0.00 sec";
                } else {
                    m_GameModeResult.text = cClientInfo.instance.RunBestTime.ToString("n2") + " sec";
                }
                break;
            case (int)cClientInfo.GameMode.JumpRope:
                m_GameModeRank.text = cClientInfo.instance.JumpRopeRank.ToString();
                m_GameModeResult.text = cClientInfo.instance.JumpRopeBestCount.ToString();
                break;
            case (int)cClientInfo.GameMode.Rhino:
                m_GameModeRank.text = cClientInfo.instance.RhinoRank.ToString();
                m_GameModeResult.text = cClientInfo.instance.RhinoBestDistance.ToString() + " m";
                break;
             case (int)cClientInfo.GameMode.OctoPunch:
                m_GameModeRank.text = cClientInfo.instance.OctoRank.ToString();
                m_GameModeResult.text = cClientInfo.instance.OctoBestCount.ToString();
                break;
             case (int)cClientInfo.GameMode.Balance:
                m_GameModeRank.text = cClientInfo.instance.BalanceRank.ToString();
                m_GameModeResult.text = cClientInfo.instance.BalanceBestTime.ToString("n2") + " sec";
                break;
        }

        if ("-1" == m_GameModeRank.text || "0" == m_GameModeRank.text)
        {
            m_GameModeRank.enabled = false;
            m_GameModeRankNone.enabled = true;
            m_GameModeRankNone.text = cTextManager.instance.GetString(gameString_e.NOTRANKING);
        }
        else
        {
            m_GameModeRank.enabled = true;
            m_GameModeRankNone.enabled = false;
        }
    }

    /// <summary>
    /// These properties let other code react to the name-edit button, which is not handled in
    /// Update, and clear its state after handling it.
    /// </summary>
    public bool EditButtonUp
    {
        get
        {
            return m_EditName.ButtonUp;
        }
    }
    public bool EditButtonDown
    {
        get
        {
            return m_EditName.ButtonDown;
        }
    }
    public void EditResetUpDown()
    {
        m_EditName.ResetUpDown();
    }

    public void HideHelpMessage()
    {
        m_MakeNameHelpMessage.active = false;
        m_ShowInfoHelpMessage.active = false;
    }
}
