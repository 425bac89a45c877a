/*
 * Runs the in-game pause or exit menu. Start sets the three toggles from saved settings and picks
 * the pause or exit texture and help message by play mode. While no window is open, Update watches
 * the on-screen button rect and the Escape key, and OnApplicationPause does the same on resume.
 * Either one opens a window named MENU, lowers the volume and calls SetIn. While a window is open,
 * Update reads that window's result and any toggle change.
 */
using UnityEngine;

public class cPauseUI : MonoBehaviour {

	public Rect m_ButtonRect;
	public cToggleButton m_BGM;
	public cToggleButton m_Effect;
	public cToggleButton m_Vibration;
	public cGUIAnimation m_OptionAnimation;
	// 메세지
	public GameObject m_MatchupHelpMessage;
	public GameObject m_ArcadeHelpMessage;

	public Texture2D m_PauseTexture;
	public Texture2D m_ExitTexture;

	/// <summary>
	/// Set on the first resume, which is skipped, so only later resumes open the menu.
	/// </summary>
	bool initEmptyActivity = false;

	// Use this for initialization
	void Start () {
		m_BGM.setTexture( cClientInfo.instance.BGM);
		m_Effect.setTexture( cClientInfo.instance.Effect);
		m_Vibration.setTexture( cClientInfo.instance.Vibration);

		// EXIT or PAUSE로 텍스쳐 바꿈
		if( cGlobalManager.instance.MultiPlay )
		{
			m_MatchupHelpMessage.active = true;
			guiTexture.texture = m_ExitTexture;
		}
		else
		{
			m_ArcadeHelpMessage.active = true;
			guiTexture.texture = m_PauseTexture;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (cSceneManager.instance.Fading) {
			return ;
		}

		if (cWindowManager.instance.WindowOn) {
			// 결과창 살펴보기
			if ("MENU" == cWindowManager.instance.Name) {
				// Result 2, or result 1 in tutorial mode, resumes play: the window is destroyed,
				// SetOut is called and the volume goes from 0.2 back to 1.
				if (cWindowManager.instance.Result == 2 || (cWindowManager.instance.Result == 1 && cTutorialManager.instance.TutorialMode)) {
					cWindowManager.instance.DestroyCurWindow ();
					m_OptionAnimation.SetOut ();

					AudioListener.volume = 1;
				} else if (cWindowManager.instance.Result == 1) {
					cWindowManager.instance.DestroyCurWindow ();
					m_OptionAnimation.SetOut ();
					// MULTI 화면에 남아있던 안전장치
					AudioListener.volume = 1;

					//전투에서 일때 처리
					if (cGlobalManager.instance.MultiPlay) {
						cNetworkClient.instance.send_DisconnectP2P ();
						cNetworkClient.instance.send_ReqGameOver ();
					}
					cSceneManager.instance.LoadLevel ("stageScene");
				}
			}
			// 체크사항 처리하기
			if (m_BGM.Changed) {
				cClientInfo.instance.BGMOn (m_BGM.CurIndex);
				cSoundManager.instance.PlayButtonSound ();					// 사운드 재생.
				m_BGM.ResetChanged ();
			} else if (m_Effect.Changed) {
				cClientInfo.instance.EffectOn (m_Effect.CurIndex);
				cSoundManager.instance.PlayButtonSound ();					// 사운드 재생.
				m_Effect.ResetChanged ();
			} else if (m_Vibration.Changed) {
				cSoundManager.instance.PlayButtonSound ();					// 사운드 재생.
				cClientInfo.instance.VibrationOn (m_Vibration.CurIndex);
				// 바이브레이션
				if (cClientInfo.instance.Vibration == saveData_e.On.GetHashCode ()) {
					cDeviceManager.Vibrate ();
				}
				m_Vibration.ResetChanged ();
			}
		} else {
			// 1. esc key or 3. pause btn
			Rect rt = new Rect(m_ButtonRect.x, Screen.height-m_ButtonRect.yMax, m_ButtonRect.width, m_ButtonRect.height);
			// BackButton을 누르거나 PauseButton을 누르면, 창을 만들어줌
			if( cInputManager.instance .GetInputState(rt).Down || Input.GetKeyDown(KeyCode.Escape)) 
			{
				// The rect checked above mirrors m_ButtonRect vertically: on a 480-pixel screen, a
				// rect with y 10 and height 50 is tested at y 420. In single play, tutorial mode
				// gets an OK window and all other cases a yes/no window.
				if (!cGlobalManager.instance.MultiPlay)
				{
					if (cTutorialManager.instance.TutorialMode == true) {
						cWindowManager.instance.CreateOKWindowWithOKTexture ("MENU", rect: new Rect (x: 240, y: 160, width: 310, height: 150), 
					                                                             str: cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_TUTORIALCLEAR_STAGE_RETURE_));
					} else {
						cWindowManager.instance.CreateYesOrNoWindow ("MENU", new Rect (Screen.width * 0.5f, Screen.height * 0.5f, 310, 150), cTextManager.instance.GetString (gameString_e._MESSAGE_GAME_ESC_));
					}

					// Stores On under the arcade help key and drops the volume to 0.2 while the
					// window is up; both resume paths in the result handling set it back to 1.
					PlayerPrefs.SetInt("HELP_ARCADE_PAUSE", saveData_e.On.GetHashCode());
					AudioListener.volume = 0.2f;
				}
				else
				{
					cWindowManager.instance.CreateYesOrNoWindow("MENU", new Rect(Screen.width*0.5f, Screen.height*0.5f, 310, 150),
					                                            cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_ESC_));

					PlayerPrefs.SetInt("HELP_MATCHUP_PAUSE", saveData_e.On.GetHashCode());
					AudioListener.volume = 0.2f;
				}
				cSoundManager.instance.PlayButtonSound();			// 사운드 재생.
				// SetIn here is paired with SetOut in the result handling.
				m_OptionAnimation.SetIn();
			}
		}
	}

	void OnApplicationPause(bool pause) {
		if (!pause) {
			if (!initEmptyActivity) {
				initEmptyActivity = true;
				return;
			}

			// 먼가 이벤트가 발생했음
			if( !cWindowManager.instance .WindowOn )
			{
				if (!cGlobalManager.instance.MultiPlay)
				{
					// punchScene gets a yes/no window at a different position even in tutorial
					// mode, because this check comes first.
					if (Application.loadedLevelName == "punchScene") {
						cWindowManager.instance.CreateYesOrNoWindow("MENU", new Rect(x: 160, y: 240, width: 310, height: 150),cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_ESC_));
					}else if (cTutorialManager.instance.TutorialMode == true) {
						cWindowManager.instance.CreateOKWindowWithOKTexture ("MENU", rect: new Rect (x: 240, y: 160, width: 310, height: 150), 
						                                                     str: cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_TUTORIALCLEAR_STAGE_RETURE_));
					}else{
						cWindowManager.instance.CreateYesOrNoWindow("MENU", new Rect(x: 240, y: 160, width: 310, height: 150),cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_ESC_));
					}
					PlayerPrefs.SetInt("HELP_ARCADE_PAUSE", saveData_e.On.GetHashCode());
					AudioListener.volume = 0.2f;
				}
				else
				{
					if (Application.loadedLevelName == "punchScene") {
						cWindowManager.instance.CreateYesOrNoWindow("MENU", new Rect(x: 160, y: 240, width: 310, height: 150),cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_ESC_));
					}else if (cTutorialManager.instance.TutorialMode == true) {
						cWindowManager.instance.CreateOKWindowWithOKTexture ("MENU", rect: new Rect (x: 240, y: 160, width: 310, height: 150), 
						                                                     str: cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_TUTORIALCLEAR_STAGE_RETURE_));
					}else{
						cWindowManager.instance.CreateYesOrNoWindow("MENU", new Rect(x: 240, y: 160, width: 310, height: 150),cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_ESC_));
					}
					PlayerPrefs.SetInt("HELP_MATCHUP_PAUSE", saveData_e.On.GetHashCode());
					AudioListener.volume = 0.2f;
				}
				cSoundManager.instance.PlayButtonSound();			// 사운드 재생.
				m_OptionAnimation.SetIn();
			}
		}
	}
}
