/*
 * Shows the end-of-minigame result panel and turns its button presses into scene changes. A caller
 * chooses the layout with SetWin or SetLose. Each slides in its animations and passes the numbers
 * to the win or lose result component. Update then polls the buttons each frame, doing nothing
 * while a scene fade or a window is active. The next, retry, exit and item buttons call
 * resetEachGame before loading a scene, and clear that button's up/down state afterwards.
 */
using UnityEngine;

public class cMiniGameResultUI : MonoBehaviour
{
	
	public cInputButton m_NextBtn;
	public cInputButton m_ExitBtn;
	public cInputButton m_RetryBtn;
	public cInputButton m_FacebookBtn;
	public cInputButton m_ItemBtn;

	public cArcadeLoseResult m_LoseResult;
	public cGUIAnimation m_LoseAnimation;
	public cMiniGameWinResult m_WinResult;
	public cGUIAnimation m_WinAnimation;
	public cGUIAnimation m_ExitAnimation;
	public cGUIAnimation m_RetryAnimation;
	public cGUIAnimation m_NextAnimation;
	public cGUIAnimation m_FacebookAnimation;

	public bool ShowUI
	{
		set
		{
			m_ShowUI = value;
		}
		get
		{
			return m_ShowUI;
		}
	}

	private bool m_Win;
	private bool m_ShowUI = false;

	
	void Update ()
	{
		if(cSceneManager.instance.Fading)
			return;

		if(cWindowManager.instance.WindowOn)
			return;

		if(m_NextBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			cGlobalManager.instance.resetEachGame();
			// Restarts the minigame with the stage, score and mode read back from the global
			// manager, then reloads punchScene.
			cGlobalManager.instance.StartMiniGameSetting(cGlobalManager.instance.Stage,cGlobalManager.instance.CurScore,cGlobalManager.instance.ActualMode);
			
			cStatisticManager.instance.SetTrainingStart();
			
			cSceneManager.instance.LoadLevel("punchScene");
			
			m_NextBtn.ResetUpDown();	
		}
		else if(m_RetryBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			cGlobalManager.instance.resetEachGame();
			cStatisticManager.instance.SetTrainingStart();
				
			cSceneManager.instance.LoadLevel("punchScene");
			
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
			
			// Set before stageScene loads, so that scene receives the request to open the item
			// shop.
			cGlobalManager.instance.RequestItemShop = true;
			
			cGlobalManager.instance.resetEachGame();
			
			cSceneManager.instance.LoadLevel("stageScene");
			
			m_ItemBtn.ResetUpDown();
		}
		else if(m_FacebookBtn.ButtonUp)
		{
			cSoundManager.instance.PlayButtonSound();
			
			// Starts a login only when the player is not already logged in to Facebook.
			if(!GalraRexBinding.isLoginFacebook())
			{
				GalraRexBinding.LoginFacebook();
			}
		}
	}

	public void SetWin(int totalScore, int score, int con, int stage)
	{
		// The next button shows in every case except non-actual mode at stage 10. For example,
		// ActualMode false with stage 10 leaves it hidden.
		if(cGlobalManager.instance.ActualMode || stage != 10)
			m_NextAnimation.SetIn();
		
		m_WinAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_FacebookAnimation.SetIn();

		m_Win = true;

		m_WinResult.SetWinResult(totalScore, score, con, stage);
	}

	public void SetLose(int score, int stage)
	{
		m_RetryAnimation.SetIn();
		m_LoseAnimation.SetIn();
		m_ExitAnimation.SetIn();
		m_FacebookAnimation.SetIn();

		m_Win = false;

		m_LoseResult.SetLoseResult(score, stage);
	}

}
