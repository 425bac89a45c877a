/*
 * Drives the result screen shown after a match. One of SetWin, SetLose or SetChallenge is called
 * first to slide in the matching result panel and its buttons. Update then polls those buttons
 * each frame to advance, retry, leave, open the item shop or post to Facebook. The win flag set by
 * those calls chooses the Facebook text. Start reads the OlympicMode preference once, and that
 * choice decides whether Next advances the Olympic sequence or loads the stadium scene.
 */
using UnityEngine;

public class xr_uiResultOlympic : MonoBehaviour 
{
	public cInputButton m_NextBtn;
	public cInputButton m_ExitBtn;
	public cInputButton m_RetryBtn;
	public cInputButton m_FacebookBtn;
	public cInputButton m_ItemBtn;
	
	//Game Over text
	public GUITexture m_GameOver;
	//Result
	public xr_uiResultWin m_WinResult;
	public cArcadeLoseResult m_LoseResult;
	public xr_uiResultWin m_ChallengeResult;

	public cGUIAnimation m_WinAnimation;
	public cGUIAnimation m_LoseAnimation;
	public cGUIAnimation m_ChallengeAnimation;
	
	public cGUIAnimation m_ExitAnimation;
	public cGUIAnimation m_RetryAnimation;
	public cGUIAnimation m_NextAnimation;
	
	public cGUIAnimation m_ItemAnimation;
	public cGUIAnimation m_FacebookAnimation;
	
	//Control 
	bool		m_Win = false;
	bool		m_OlympicMode = false;

	bool		m_ShowUI = false;

	
	// Use this for initialization
	void Start () 
	{
		// Any stored value other than 1, including a missing key that falls back to 0, leaves
		// Olympic mode off.
		if (PlayerPrefs.GetInt("OlympicMode", 0) == 1)
		{
			m_OlympicMode = true;
		}
		else
		{
			m_OlympicMode = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Input is ignored while a scene fade runs or a window is open, so a press cannot start a
		// second scene load or act behind a dialog.
		if(cSceneManager.instance.Fading)
			return;
		
		if(cWindowManager.instance.WindowOn)
			return;
		
		// Only the first released button in this else-if chain is handled per frame, and each
		// branch clears its button with ResetUpDown so the same release is not handled again on
		// the next frame.
		if(m_NextBtn.ButtonUp)
		{
			
			cSoundManager.instance.PlayButtonSound();
			
			cGlobalManager.instance.resetEachGame();
			
			cStatisticManager.instance.SetArcadeStart();
			
			cGlobalManager.instance.StartGameSetting(true);
			
			if (m_OlympicMode)
			{
				xr_OlympicOrder.instance.changeOlympicGame();
			}
			else 
			{
				cSceneManager.instance.LoadLevel("cheekStadium");
			}
			
			m_NextBtn.ResetUpDown();
		}
		else if(m_RetryBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			cGlobalManager.instance.resetEachGame();
			
			// Retry reloads whichever scene is currently loaded, by its own name.
			cArcadeManager.instance.SetStage();
			
			cStatisticManager.instance.SetArcadeStart();
			
			cSceneManager.instance.LoadLevel(Application.loadedLevelName);
			
			m_RetryBtn.ResetUpDown();
		} 
		else if(m_ExitBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			cGlobalManager.instance.resetEachGame();
			
			cSceneManager.instance.LoadLevel("stageScene");
			
			m_ExitBtn.ResetUpDown();
		}
		else if(m_ItemBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();

			// The request flag is set before leaving; apart from it, the Item branch loads the
			// same scene as Exit.
			cGlobalManager.instance.RequestItemShop = true;

			cGlobalManager.instance.resetEachGame();
			
			cSceneManager.instance.LoadLevel("stageScene");
			
			m_ItemBtn.ResetUpDown();
		}
		else if(m_FacebookBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			// When not logged in, a press starts a login instead of posting, so posting happens
			// only on a press made while logged in.
			if(GalraRexBinding.isLoginFacebook())
			{
				string title = string.Empty;
				string msg = string.Empty;

				// When ActiveUserIndex is 2 the text depends on the loaded scene, and scenes not
				// listed here leave title and message as empty strings.
				if(cGlobalManager.instance.ActiveUserIndex == 2)
				{
					switch(Application.loadedLevelName)
					{
						case "G1_Sprint":
							title = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_1);
							msg = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_2);
							// The time uses the "n2" format, e.g. 12.345 becomes "12.35" in the
							// &score placeholder.
							msg = msg.Replace("&score", xr_GameData.instance.player.time.ToString("n2"));
							
							break;
						case "G2_JumpRope":
							title = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_3);
							msg = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_4);
							msg = msg.Replace("&score", xr_GameData.instance.record.ToString());
							break;
						case "G4_Rhino":
							title = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_5);
							msg = cTextManager.instance.GetString(gameString_e.CHALLENGE_FACEBOOK_6);
							// The larger of the two rhino records is posted, e.g. records 35 and
							// 42 give "42".
							msg = msg.Replace("&score", Mathf.Max(xr_GameData.instance.rhinoRecord[0], xr_GameData.instance.rhinoRecord[1]).ToString());
							break;
					}
				}
				else
				{
					if(m_Win)
					{
						title = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_1);
						msg = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_2);
					}
					else
					{
						title = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_3);
						msg = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_4);
					}
					// The stage placeholder gets SportsCurStage minus one, e.g. a current stage of
					// 5 posts 4.
					msg = msg.Replace("&stage", (cClientInfo.instance.SportsCurStage - 1).ToString());
					msg = msg.Replace("&point", cClientInfo.instance.Exp.ToString());
				}
			
				// The &name placeholder is filled in both title and message after either branch
				// has chosen the text.
				title = title.Replace("&name", GalraRexBinding.GetFacebookUserName());
				msg = msg.Replace("&name", GalraRexBinding.GetFacebookUserName());
				
				GalraRexBinding.PostMessageFacebook(title, msg);
				
				cStatisticManager.instance.FacebookMatchPost();
				
			}
			else
			{
				GalraRexBinding.LoginFacebook();
				
				cStatisticManager.instance.FacebookLogin();
			}
			m_FacebookBtn.ResetUpDown();
		}
	}
	
	/// <summary>
	/// Setting true with a non-zero resultPos moves the Next, Exit and Retry buttons and stores
	/// that position as the camera gap, with move speed 0.1, or 0.4 in G5_Balance. In multiplayer
	/// the getter still returns false after setting true, though the camera and button changes have
	/// already been applied.
	/// </summary>
	public bool ShowUI
	{
		get
		{
			return m_ShowUI;
		}
		set
		{
			m_ShowUI = value;
			
			if(m_ShowUI)
			{
				if(xr_GameData.instance.resultPos != Vector3.zero)
				{
					m_NextBtn.guiTexture.pixelInset = new Rect(30, -100, 90, 90);
					m_ExitBtn.guiTexture.pixelInset = new Rect(30, -150, 90, 49);
					m_RetryBtn.guiTexture.pixelInset = new Rect(30, -100, 90, 90);
					
					xr_GameData.instance.cameraMoveSpeed = 0.1f;
					
					if(Application.loadedLevelName == "G5_Balance")
					{
						xr_GameData.instance.cameraMoveSpeed = 0.4f;
					}
					
					xr_GameData.instance.cameraGap = xr_GameData.instance.resultPos;
				}
				if(cGlobalManager.instance.MultiPlay == true)
				{
					m_ShowUI = false;
				}
			}
		}
	}
	/// <summary>
	/// Shows Retry when ActiveUserIndex is 2 and Next otherwise, plus the win panel, Exit and Item.
	/// The win flag set here later selects the arcade win text for Facebook.
	/// </summary>
	public void SetWin(int totalScore ,int addScore ,int con , bool isDouble)
	{
		if(cGlobalManager.instance.ActiveUserIndex == 2)
		{
			m_RetryAnimation.SetIn();
		}
		else
		{
			m_NextAnimation.SetIn();
		}
		
		m_WinAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_ItemAnimation.SetIn();
		
		m_Win = true;
		
		m_WinResult.SetWinResult(totalScore ,addScore ,con , isDouble);
		
		// In tutorial mode some of the buttons just slid in are slid back out, progress is written
		// and the tutorial state advances by one. At ArcadeStage3 Next is hidden and the stage
		// resets to 0; otherwise Exit is hidden.
		if (cTutorialManager.instance.TutorialMode)
		{
			if (cTutorialManager.instance.State == cTutorialManager.TutorialState.ArcadeStage3)
			{
				m_NextAnimation.SetOut();
				cClientInfo.instance.SportsCurStage = 0;
			}
			else
			{
				m_ExitAnimation.SetOut();
			}
			
			cClientInfo.instance.WriteOlympicDataFile();
			
			m_ItemAnimation.SetOut();
			m_FacebookAnimation.SetOut();
			cTutorialManager.instance.State ++;
		}
		
	}

	/// <summary>
	/// In tutorial mode Retry is slid out again at the end on both paths. Outside ArcadeStage3 only
	/// Next remains to continue, while at ArcadeStage3 Next is hidden too and Exit stays.
	/// </summary>
	public void SetLose(int score ,int stage)
	{
		m_RetryAnimation.SetIn();
		m_LoseAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_ItemAnimation.SetIn();
		
		m_Win = false;
		
		m_LoseResult.SetLoseResult(score, stage);
		
		
		if (cTutorialManager.instance.TutorialMode)
		{	
			if (cTutorialManager.instance.State == cTutorialManager.TutorialState.ArcadeStage3)
			{
				m_RetryAnimation.SetOut();
				m_NextAnimation.SetOut();
				cClientInfo.instance.SportsCurStage = 0;
			}
			else
			{
				// A tutorial loss outside ArcadeStage3 still advances the current stage by one,
				// e.g. 2 becomes 3, before the data file is written.
				cClientInfo.instance.SportsCurStage ++;
				m_NextAnimation.SetIn();
				m_ExitAnimation.SetOut();
			}
			
			cClientInfo.instance.WriteOlympicDataFile();
						
			m_RetryAnimation.SetOut();
			m_ItemAnimation.SetOut();
			m_FacebookAnimation.SetOut();
			cTutorialManager.instance.State ++;
		}
	}
	
	/// <summary>
	/// Challenge results reuse a win-style panel and set the win flag, offering Retry and Exit but
	/// not Next.
	/// </summary>
	public void SetChallenge(int totalScore ,int addScore ,int con, int rank, float recordHI, float record , bool newRecord)
	{
		m_RetryAnimation.SetIn();
		m_ChallengeAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_ItemAnimation.SetIn();
		
		m_Win = true;
		
		m_ChallengeResult.SetChallengeResult(totalScore ,addScore ,con , rank,recordHI, record , newRecord);
		
	}
}
