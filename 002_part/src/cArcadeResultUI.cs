/*
 * Shows the result screen after an arcade match and acts on the button the player releases. Other
 * code calls SetWin or SetLose, which slide in the buttons for that outcome, record the outcome in
 * m_Win and fill the matching result panel. Update then polls the buttons every frame, handling at
 * most one per frame through its else-if chain. Start reads m_OlympicMode, which picks where Next
 * goes and which strings the Facebook post uses.
 */
using UnityEngine;

public class cArcadeResultUI : MonoBehaviour
{

	public cInputButton m_NextBtn;
	public cInputButton m_ExitBtn;
	public cInputButton m_RetryBtn;
	public cInputButton m_FacebookBtn;
	public cInputButton m_ItemBtn;
	
	public GUITexture m_GameOver;
	
	public cArcadeWinResult m_WinResult;
	public cArcadeLoseResult m_LoseResult;
	
	public cGUIAnimation m_WinAnimation;
	public cGUIAnimation m_LoseAnimation;
	public cGUIAnimation m_ExitAnimation;
	public cGUIAnimation m_RetryAnimation;
	public cGUIAnimation m_NextAnimation;
	public cGUIAnimation m_ItemAnimation;
	public cGUIAnimation m_FacebookAnimation;
	
	bool m_Win;
	
	bool m_OlympicMode;
	
	// Use this for initialization
	void Start()
	{
		// The flag is stored in PlayerPrefs as an int, and only the value 1 counts as on; a
		// missing key reads as 0, which is off.
		m_OlympicMode = PlayerPrefs.GetInt("OlympicMode", 0) == 1;
	}
	
	// Update is called once per frame
	void Update()
	{
		// No button is acted on while a scene fade is running or a window is open.
		if (cSceneManager.instance.Fading)
			return;
		if (cWindowManager.instance.WindowOn)
			return;
		// Each branch calls ResetUpDown on its own button after acting, and the else-if chain
		// means a second released button waits for a later frame.
		if (m_NextBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			// Per-game state is reset before any scene change that leaves the result screen.
			cGlobalManager.instance.resetEachGame();
			cStatisticManager.instance.SetArcadeStart();
			if (m_OlympicMode)
			{
				// 다음 경기로...
				xr_OlympicOrder.instance.changeOlympicGame();
			}
			else
			{
				cSceneManager.instance.LoadLevel("cheekStadium");
			}
			
			m_NextBtn.ResetUpDown();
		}
		else if (m_RetryBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			cGlobalManager.instance.resetEachGame();
			// Unlike Next, Retry calls SetStage before reloading the stadium scene.
			cArcadeManager.instance.SetStage();
			cStatisticManager.instance.SetArcadeStart();
			cSceneManager.instance.LoadLevel("cheekStadium");
			m_RetryBtn.ResetUpDown();
		}
		else if (m_ExitBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			cGlobalManager.instance.resetEachGame();
			cSceneManager.instance.LoadLevel("stageScene");
			m_ExitBtn.ResetUpDown();
		}
		else if (m_ItemBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			// This goes to the same scene as Exit but sets RequestItemShop first.
			cGlobalManager.instance.RequestItemShop = true;
			cGlobalManager.instance.resetEachGame();
			cSceneManager.instance.LoadLevel("stageScene");
			m_ItemBtn.ResetUpDown();
		}
		else if (m_FacebookBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			// When the player is not logged in, this press only starts the login, and a later
			// press is needed to post.
			if (GalraRexBinding.isLoginFacebook())
			{
				string postTitle = string.Empty;
				string postBody = string.Empty;

				if (m_OlympicMode)
				{
					if (m_Win)
					{
						postTitle = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_WIN_TITLE);

						postBody = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_WIN_MSG);
						// In Olympic mode &stage comes from SportsCurStage minus one; for example,
						// SportsCurStage 4 gives "3".
						postBody = postBody.Replace("&stage", (cClientInfo.instance.SportsCurStage - 1).ToString());
					}
					else
					{
						postTitle = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_LOSE_TITLE);

						postBody = cTextManager.instance.GetString(gameString_e.ARCADE_FACEBOOK_LOSE_MSG);
						postBody = postBody.Replace("&stage", (cClientInfo.instance.SportsCurStage - 1).ToString());
					}
				}
				else
				{
					if (m_Win)
					{
						postTitle = cTextManager.instance.GetString(gameString_e.FACEBOOK_ARCADE_WIN_TITLE);
						
						postBody = cTextManager.instance.GetString(gameString_e.FACEBOOK_ARCADE_WIN_MSG);
						// Outside Olympic mode &stage comes from the global Stage minus one
						// instead.
						postBody = postBody.Replace("&stage", (cGlobalManager.instance.Stage - 1).ToString());
					}
					else
					{
						postTitle = cTextManager.instance.GetString(gameString_e.FACEBOOK_ARCADE_LOSE_TITLE);

						postBody = cTextManager.instance.GetString(gameString_e.FACEBOOK_ARCADE_LOSE_MSG);
						postBody = postBody.Replace("&stage", (cGlobalManager.instance.Stage - 1).ToString());
					}
				}
				
				// &name is replaced in both title and body, while &point is replaced only in the
				// body, with the player's Exp.
				postTitle = postTitle.Replace("&name", GalraRexBinding.GetFacebookUserName());
				postBody = postBody.Replace("&name", GalraRexBinding.GetFacebookUserName());
				
				postBody = postBody.Replace("&point", cClientInfo.instance.Exp.ToString());
				
				GalraRexBinding.PostMessageFacebook(postTitle, postBody);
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
	
	bool m_ShowUI;
	public bool ShowUI
	{
		get { return m_ShowUI; }
		set { m_ShowUI = value; }
	}
	
	
	public void SetWin(int totalScore, int addScore, bool isDouble, 
		int con, int stageBonus, int winBonus, int attack, int dodge,
		int time, int health)
	{
		// Next, Win, Exit, Facebook and Item slide in; Retry stays as it is.
		m_NextAnimation.SetIn();
		m_WinAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_FacebookAnimation.SetIn();
		m_ItemAnimation.SetIn();
		
		m_Win = true;
		m_WinResult.SetWinResult(totalScore, addScore, isDouble, con, stageBonus, winBonus, attack, dodge,
			time, health);
		
		// In tutorial mode, Item and Facebook are hidden and the tutorial state advances by one
		// value. At ArcadeStage3, Next is hidden and SportsCurStage goes back to 0; at any other
		// tutorial state, Exit is hidden.
		if (cTutorialManager.instance.TutorialMode)
		{
			if (cTutorialManager.instance.State == cTutorialManager.TutorialState.ArcadeStage3)
			{
				m_NextAnimation.SetOut();
				
				cClientInfo.instance.SportsCurStage = 0;
			}
			else
				m_ExitAnimation.SetOut();
			m_ItemAnimation.SetOut();
			m_FacebookAnimation.SetOut();
			++cTutorialManager.instance.State;
		}
	}
	
	public void SetLose(int score, int stage)
	{
		// Retry, Lose, Exit, Facebook and Item slide in; Next is not touched outside the tutorial.
		m_RetryAnimation.SetIn();
		m_LoseAnimation.SetIn();
		
		m_ExitAnimation.SetIn();
		m_FacebookAnimation.SetIn();
		m_ItemAnimation.SetIn();
		
		m_Win = false;
		m_LoseResult.SetLoseResult(score, stage);
	
		if (cTutorialManager.instance.TutorialMode)
		{
			// At the last tutorial stage a loss hides Next and Retry and sends SportsCurStage back
			// to 0.
			if (cTutorialManager.instance.State == cTutorialManager.TutorialState.ArcadeStage3)
			{
				m_RetryAnimation.SetOut();
				m_NextAnimation.SetOut();
				
				// 마지막 경기에 지면...
				cClientInfo.instance.SportsCurStage = 0;	// 처음으로...
			}
			else
			{
				// At any earlier tutorial stage a loss still moves SportsCurStage on and swaps
				// Exit for Next, so the tutorial carries on.
				++cClientInfo.instance.SportsCurStage;
				m_NextAnimation.SetIn();
				m_ExitAnimation.SetOut();
			}
			
			// Retry, Item and Facebook end up hidden in every tutorial case.
			m_RetryAnimation.SetOut();
			m_ItemAnimation.SetOut();
			m_FacebookAnimation.SetOut();
			++cTutorialManager.instance.State;
		}
	}
}
