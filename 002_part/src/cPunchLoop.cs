/*
 * Runs one round of the punch mini-game as a frame-counted state machine driven from FixedUpdate:
 * wait, enter, stage info, ready, game, semi-end, end and result. processGame scores each punch
 * object once from the player's and the object's states, moving the ScoreUI count up or down. The
 * round ends when that count reaches zero or MaxCount. processResult then derives experience and
 * medals from the stage number, saves progress and opens unlock or level-up windows, which Update
 * closes once they report result 1. Each step the camera eases toward a target pose, with an
 * optional vertical shake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cPunchLoop : MonoBehaviour 
{
	public cPunchUIManager	m_UIManager;
	public cPunchObjectManager	m_ObjectManager;
	public cPunchPlayer		m_Player;
	private cPunchPlayerAnimation m_PlayerAnimation;
	/// <summary>
	/// Current round phase; FixedUpdate dispatches on it, and each phase method resets the counters
	/// it uses when it moves on, so the next phase counts from zero.
	/// </summary>
	private	punchGameState_e	m_GameState;
	
	public Transform	m_GameCamera;
	public Transform	m_GameCam;
	public Transform	m_FirstCam;
	public Transform	m_StartCam;
	public Transform	m_EndCam;
	public Transform	m_EndStartCam;
	public Transform	m_EndCharPosition;
	
	/// <summary>
	/// Target pose the camera eases toward; setCameraImmediate sets it together with the current
	/// pose to skip easing.
	/// </summary>
	private	Vector3	m_CamMovePos = Vector3.zero;
	private Vector3 m_CamMoveAngle = Vector3.zero;
	/// <summary>
	/// Fraction of the remaining gap covered per step; 1 snaps at once, and processEnter lowers it
	/// to 0.06 for the rest of the round.
	/// </summary>
	private float m_CamMoveSpeed = 1f;
	/// <summary>
	/// Eased position kept apart from the transform so the shake offset is added on top without
	/// accumulating.
	/// </summary>
	private Vector3 m_CamPos = Vector3.zero;

	private float m_TimeCnt = 0f;
	private int m_FrameCnt = 0;
	/// <summary>
	/// Accumulated during play, but on a win processResult overwrites it with a stage-based value.
	/// </summary>
	private	int	m_CurStageScore = 0;
	/// <summary>
	/// Set once the current punch has been scored so the same hit or miss is not counted again on
	/// later steps; cleared when a new punch appears.
	/// </summary>
	private bool m_CheckResult = false;
	private bool m_ShakeSign = false;
	/// <summary>
	/// Cleared by any miss; a round reaching MaxCount with it still set shows the perfect UI and
	/// doubles the medals.
	/// </summary>
	private	bool m_Perfect = true;
	
	public float GOOD_RATIO = 0.3f;
	public float COOL_RATIO = 0.2f;
	
	private float m_ShakePower = 1f;
	private float m_ShakeRatio = 0.0035f;
	private int m_CurShakeFrame = 0;
	
	
	// Use this for initialization
	void Start () 
	{
		setCameraImmediate(m_FirstCam.position, m_FirstCam.rotation.eulerAngles);
		
		m_PlayerAnimation = m_Player.GetComponentInChildren<cPunchPlayerAnimation>();

		// CurCount starts at 0 and is raised by processCountScore after the enter phase; MaxCount
		// is the clear target.
		m_UIManager.m_ScoreUI.CurCount = 0;
		m_UIManager.m_ScoreUI.MaxCount = cPunchDifficulty.instance.m_ClearCount;
		
		m_GameState = punchGameState_e.pgs_wait;
		
		cSoundManager.instance.playBGM(cResourcesManager.getStageBGM(cGlobalManager.instance.StageID), true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While a window is open, unlock and level-up windows are closed once their Result becomes
		// 1; other windows are left alone.
		if (cWindowManager.instance.WindowOn)
		{
			if ("UNLOCK_LEVEL" == cWindowManager.instance.Name)
			{
				if (cWindowManager.instance.Result == 1)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			else if ("LEVEL_UP" == cWindowManager.instance.Name)
			{
				if (cWindowManager.instance.Result == 1)
				{
					cWindowManager.instance.DestroyCurWindow();
				}
			}
			return;
		}
	}
	
	void FixedUpdate()
	{
		// Nothing advances during a scene fade, the camera included.
		if (cSceneManager.instance.Fading)
			return;
		
		//for Animation System Error
		m_PlayerAnimation.pauseAnimation();
		if (null != m_ObjectManager.CurPunch)	m_ObjectManager.CurPunch.pauseAnimation();
		m_PlayerAnimation.resumeAnimation();		//수행 안할 경우 에러 발생.
		if (null != m_ObjectManager.CurPunch)	m_ObjectManager.CurPunch.resumeAnimation();
	
		// Phase logic runs before the player, its animation and the current punch are processed,
		// so its changes are seen in the same step.
		switch (m_GameState)
		{
		case punchGameState_e.pgs_wait		:	processWait();		break;
		case punchGameState_e.pgs_enter		:	processEnter();		break;
		case punchGameState_e.pgs_stage_info:	processStage();		break;
		case punchGameState_e.pgs_ready		:	processReady();		break;
		case punchGameState_e.pgs_game		:	processGame();		break;
		case punchGameState_e.pgs_semiEnd	:	processSemiEnd();	break;
		case punchGameState_e.pgs_end		:	processEnd();		break;
		case punchGameState_e.pgs_result	:	processResult();	break;
		}
	
		m_Player.process();
		m_PlayerAnimation.process();
		if(m_ObjectManager.CurPunch) m_ObjectManager.CurPunch.process();
	
		processCamera();
	}
	
	private void processWait()
	{
		m_FrameCnt++;
		
		// Holds for 25 fixed steps before entering.
		if (m_FrameCnt == 25)
		{
			m_FrameCnt = 0;
			m_GameState = punchGameState_e.pgs_enter;
			//sound add
			cSoundManager.instance.playPeopleWinSound();
		}
	}
	
	private void processEnter()
	{
		// Re-targets the camera to the game camera every step; at speed 0.06 it closes 6% of the
		// remaining gap per step.
		m_CamMovePos = m_GameCam.position;
		m_CamMoveAngle = m_GameCam.eulerAngles;
		m_CamMoveSpeed = 0.06f;
		
		m_FrameCnt ++;
		m_TimeCnt += Time.deltaTime;
		
		// The player's enter state starts on the 100th step, while the phase switch waits for more
		// than 2 seconds of accumulated time.
		if (m_FrameCnt == 100)
			m_Player.PlayerState = PunchPlayerState_e.ps_enter;
		
		if (2f < m_TimeCnt)
		{
			// Starts the count-up that raises CurCount from 0; if it were still 0 when the game
			// phase begins, processGame would end the round at once.
			StartCoroutine(processCountScore());
			m_GameState = punchGameState_e.pgs_stage_info;
			m_FrameCnt = 0;
			m_TimeCnt = 0f;
		}
		
		
	}
	
	private void processStage()
	{
		m_TimeCnt += Time.deltaTime;
		m_FrameCnt ++;
		
		// Stage UI is created on the first step and destroyed after a little over 1 second.
		if (m_FrameCnt == 1)
			m_UIManager.createStageUI();
		
		if (1f < m_TimeCnt)
		{
			m_FrameCnt = 0;
			m_TimeCnt = 0f;
			
			m_UIManager.destroyStageUI();
			
			m_GameState = punchGameState_e.pgs_ready;
		}
	}
	
	private void processReady()
	{
		m_TimeCnt += Time.deltaTime;
		m_FrameCnt ++;
		
		if (m_FrameCnt == 1)
		{
			m_UIManager.createReadyUI();
			m_UIManager.ShowControlUI = true;
			m_UIManager.FadeInControlUI();
		}
			
		if (1f < m_TimeCnt)
		{
			// After 1 second the ready UI splits and the control UI starts updating as play
			// begins.
			m_UIManager.getReadyUI().setSplit();

			m_FrameCnt = 0;
			m_TimeCnt = 0f;
			
			m_UIManager.UpdateControlUI = true;
			
			m_GameState = punchGameState_e.pgs_game;
		}
	}
	
	private void processGame()
	{
		m_ObjectManager.process();
		
		// A new punch clears m_CheckResult and is not scored in this step; scoring starts on the
		// next one.
		if (m_ObjectManager.NewPunchCreated)
		{
			m_CheckResult = false;
			m_ObjectManager.NewPunchCreated = false;
		}
		else
			if ( (null != m_ObjectManager.CurPunch) && !m_CheckResult )
		{
			switch (m_ObjectManager.CurPunch.Type)
			{
				// A stay punch is rated by how early it was hit. CurTime below m_CoolTimeLimit
				// earns m_HitScoreC and a random message 1 or 2 (the int Range excludes 3). Below
				// m_GoodTimeLimit it earns m_HitScoreB and message 0. Anything later earns
				// m_HitScoreA. The casts need the object to be a cPunchObjectNormal.
				case cPunchObjectManager.PunchType_e.pt_stay		:	
					if (m_ObjectManager.CurPunch.State == cPunchObject.PunchState_e.ps_hit)
					{
						m_UIManager.m_ScoreUI.CurCount ++;
						m_CheckResult = true;
						cPunchObjectNormal obj;
						if ( cPunchDifficulty.instance.m_CoolTimeLimit > m_ObjectManager.CurPunch.CurTime )
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreC;
							int rand = UnityEngine.Random.Range(1, 3);
							m_Player.GestureRequest = true;
							m_Player.MessageType = rand;
							obj = (cPunchObjectNormal)m_ObjectManager.CurPunch;
							m_Player.MessageTime = obj.HitTimeCnt;
						}
						else if ( cPunchDifficulty.instance.m_GoodTimeLimit > m_ObjectManager.CurPunch.CurTime )
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreB;
							m_Player.GestureRequest = true;
							m_Player.MessageType = 0;
							obj = (cPunchObjectNormal)m_ObjectManager.CurPunch;
							m_Player.MessageTime = obj.HitTimeCnt;
						}
						else
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreA;
						}
											
					}
					else if (m_ObjectManager.CurPunch.State == cPunchObject.PunchState_e.ps_down)
					{
						// A dropped punch costs one count, never going below 0, and
						// m_HitMissScore, with the score clamped at 0.
						if ( 0 < m_UIManager.m_ScoreUI.CurCount)
							m_UIManager.m_ScoreUI.CurCount -= 1;
						
						m_CurStageScore -= cPunchDifficulty.instance.m_HitMissScore;
						if (0 > m_CurStageScore)	m_CurStageScore = 0;	
						m_Perfect = false;
						m_CheckResult = true;
					}
					break;
					
				case cPunchObjectManager.PunchType_e.pt_punch		:
					if (m_Player.AvoidSuccess)
					{
						m_UIManager.m_ScoreUI.CurCount ++;
						m_CheckResult = true;
						m_Player.AvoidSuccess = false;
						m_CurStageScore += cPunchDifficulty.instance.m_AvoidScore;
					}
					else if (m_Player.PlayerState == PunchPlayerState_e.ps_punch_down)
					{
						if ( 0 < m_UIManager.m_ScoreUI.CurCount)
							m_UIManager.m_ScoreUI.CurCount -= 1;
						
						m_CurStageScore -= cPunchDifficulty.instance.m_AvoidMissScore;
						if (0 > m_CurStageScore)	m_CurStageScore = 0;
						m_Perfect = false;
						m_CheckResult = true;
					}
					break;
					
				// Unlike pt_punch, a successful dodge does not set m_CheckResult, so the same
				// object can still be hit and score again below.
				case cPunchObjectManager.PunchType_e.pt_punch2	:
					if (m_Player.AvoidSuccess)
					{
						m_UIManager.m_ScoreUI.CurCount ++;
						m_Player.AvoidSuccess = false;
						m_CurStageScore += cPunchDifficulty.instance.m_AvoidScore;
					}
					else if (m_Player.PlayerState == PunchPlayerState_e.ps_punch_down)
					{
						if ( 0 < m_UIManager.m_ScoreUI.CurCount)
							m_UIManager.m_ScoreUI.CurCount -= 1;
						
						m_CurStageScore -= cPunchDifficulty.instance.m_AvoidMissScore;
						if (0 > m_CurStageScore)	m_CurStageScore = 0;
						m_Perfect = false;
						m_CheckResult = true;
					}
					
					if (m_ObjectManager.CurPunch.State == cPunchObject.PunchState_e.ps_hit)
					{
						m_UIManager.m_ScoreUI.CurCount ++;
						m_CheckResult = true;
						// Hit time as a fraction of StayTime: above 0.2 gives m_HitScoreA, above
						// 0.1 m_HitScoreB, else m_HitScoreC; CurTime 0.15 of StayTime 1 gives 0.15
						// and m_HitScoreB.
						float val = m_ObjectManager.CurPunch.CurTime / m_ObjectManager.CurPunch.StayTime;
						if ( 0.2f < val )
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreA;
						}
						else if ( 0.1f < val)
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreB;
						}
						else
						{
							m_CurStageScore += cPunchDifficulty.instance.m_HitScoreC;
						}
						int rand = UnityEngine.Random.Range(1, 3);
						m_Player.GestureRequest = true;
						m_Player.MessageType = rand;
						m_Player.MessageTime = m_ObjectManager.CurPunch.CurTime;
					}
					break;
					
				case cPunchObjectManager.PunchType_e.pt_bomb		:
					// A bomb hit takes two counts, each guarded so the count stops at 0.
					if (m_Player.PlayerState == PunchPlayerState_e.ps_bomb_down)
					{
						if ( 0 < m_UIManager.m_ScoreUI.CurCount)
							m_UIManager.m_ScoreUI.CurCount -=1 ;
						if ( 0 < m_UIManager.m_ScoreUI.CurCount)
							m_UIManager.m_ScoreUI.CurCount -=1 ;
						
						m_CurStageScore -= cPunchDifficulty.instance.m_BombMissScore;
						if (0 > m_CurStageScore)	m_CurStageScore = 0;
						m_Perfect = false;
						m_CheckResult = true;
					}
					break;
			}	//switch
		}
		
		//end
		if (0 == m_UIManager.m_ScoreUI.CurCount || m_UIManager.m_ScoreUI.MaxCount == m_UIManager.m_ScoreUI.CurCount )
		{
			// 0 counts means a loss and MaxCount a win; either fades the controls and moves to
			// semi-end, so this block runs only once.
			m_FrameCnt = 0;
			m_TimeCnt = 0f;
			m_GameState = punchGameState_e.pgs_semiEnd;
			m_UIManager.m_ControlUI.FadeOut();
			m_UIManager.UpdateControlUI = false;
		}
		
		// Runs in the same step as the win transition, so the perfect UI and the
		// TrainingPerfectCount increment happen once per round.
		if (m_UIManager.m_ScoreUI.MaxCount == m_UIManager.m_ScoreUI.CurCount && m_Perfect)
		{
			m_UIManager.createPerfectUI();

			cClientInfo.instance.TrainingPerfectCount++;
		}
	}
	
	private void processSemiEnd()
	{
		m_FrameCnt++;
		
		// 60-step pause before the end scene.
		if (m_FrameCnt == 60)
		{
			m_FrameCnt = 0;
			m_GameState = punchGameState_e.pgs_end;
		}
	}
	
	private void processEnd()
	{
		m_FrameCnt ++;
		
		// All end-scene setup happens on the first step. An open MENU window is closed and the UI
		// hidden. The camera snaps to m_EndStartCam, then eases toward m_EndCam, and the player
		// moves to the end position.
		if (m_FrameCnt == 1)
		{
			if (cWindowManager.instance.WindowOn)
			{
				if ("MENU" == cWindowManager.instance.Name)
				{
					cWindowManager.instance.DestroyCurWindow();
					m_UIManager.m_PauseUI.m_OptionAnimation.SetOut();
				}
			}

			m_UIManager.ShowUI = false;
			
			//Camera Change
			setCameraImmediate(m_EndStartCam.position, m_EndStartCam.eulerAngles);
			m_CamMovePos = m_EndCam.position;
			m_CamMoveAngle = m_EndCam.eulerAngles;
			
			m_Player.transform.position = m_EndCharPosition.position;
            m_Player.transform.rotation = m_EndCharPosition.rotation;
			
			// CurCount 0 means the round was lost; any other value here means MaxCount was
			// reached.
			if ( 0 == m_UIManager.m_ScoreUI.CurCount)
			{
				m_UIManager.m_GameOverUI.enabled = true;
				cSoundManager.instance.playSound(cResourcesManager.getVoiceGameOver());
				m_Player.PlayerState = PunchPlayerState_e.ps_lose;

				cSoundManager.instance.playPeopleLoseSoundLoop();
			}
			else
			{
				m_UIManager.m_CompletedUI.enabled = true;
				m_Player.PlayerState = PunchPlayerState_e.ps_win;
				cSoundManager.instance.playSound(cResourcesManager.getVoiceComplete());
				cSoundManager.instance.playResultSound();
				cSoundManager.instance.playPeopleWinSoundLoop();
			}
			
			cSoundManager.instance.SetBGMOn(false);
		}
		
		if (m_FrameCnt == 60)	
		{
			m_GameState = punchGameState_e.pgs_result;
			m_FrameCnt = 0;
		}
		
		
	}
	
	private void processResult()
	{
		// Object result processing runs every step; the reward calculation below runs only on the
		// first.
		m_ObjectManager.processResult();
		m_FrameCnt ++;
		
		if (m_FrameCnt == 1)
		{
			if ( 0 == m_UIManager.m_ScoreUI.CurCount)
			{
				cGlobalManager.instance.ClientResult = MatchResult.Lose;
				
				m_UIManager.m_MiniGameResultUI.SetLose(cClientInfo.instance.Exp, cGlobalManager.instance.Stage);
			}
			else
			{
				// Experience depends only on the stage: Stage 10 gives floor(9 × 0.56) + 5 = 10,
				// and the 60 cap is first reached at Stage 100 (floor(99 × 0.56) + 5 = 60).
				m_CurStageScore = Mathf.FloorToInt((cGlobalManager.instance.Stage - 1) * 0.56f) + 5;
				m_CurStageScore = Mathf.Min(m_CurStageScore, 60);
				
				cGlobalManager.instance.CurScore += m_CurStageScore;
				
				// Base medals grow with the stage: a table for stages 1 to 8, 29 + Stage for 9 to
				// 20 (38 to 49), and a flat 50 from 21; a stage below 1 gives 0.
				if (cGlobalManager.instance.Stage >= 21)
				{
					cGlobalManager.instance.GotCon = 50;
				}
				else if (cGlobalManager.instance.Stage >= 9)
				{
					cGlobalManager.instance.GotCon = 29 + cGlobalManager.instance.Stage;
				}
				else
				{
					switch (cGlobalManager.instance.Stage)
					{
					case 1:
						cGlobalManager.instance.GotCon = 10;
						break;
					case 2:
						cGlobalManager.instance.GotCon = 15;
						break;
					case 3:
						cGlobalManager.instance.GotCon = 20;
						break;
					case 4:
						cGlobalManager.instance.GotCon = 24;
						break;
					case 5:
						cGlobalManager.instance.GotCon = 28;
						break;
					case 6:
						cGlobalManager.instance.GotCon = 31;
						break;
					case 7:
						cGlobalManager.instance.GotCon = 34;
						break;
					case 8:
						cGlobalManager.instance.GotCon = 36;
						break;
					default:
						cGlobalManager.instance.GotCon = 0;
						break;
					}
				}
				
				// Rounds 30% of the base to the nearest whole number, e.g. Stage 10: 39 × 0.3 +
				// 0.5 = 12.2, floored to 12; a perfect round doubles it to 24 before the item and
				// training multipliers, each of which truncates.
				cGlobalManager.instance.GotCon = Mathf.FloorToInt(cGlobalManager.instance.GotCon * 0.3f + 0.5f);
				
				if (m_Perfect)
					cGlobalManager.instance.GotCon *= 2;
					
				// TotalScore holds the multiplied experience, which is added to Exp and shown in
				// the result UI.
				m_CurStageScore = (int)(m_CurStageScore * cClientInfo.instance.ItemExpRatio);
				cGlobalManager.instance.GotCon = (int)(cGlobalManager.instance.GotCon * cClientInfo.instance.ItemMedlaRaio);
				cGlobalManager.instance.GotCon = (int)(cGlobalManager.instance.GotCon * cClientInfo.instance.TrainingMedalPercent);
				cGlobalManager.instance.ClientResult = MatchResult.Win;
				cGlobalManager.instance.TotalScore = m_CurStageScore;
				cClientInfo.instance.Exp += cGlobalManager.instance.TotalScore;
				
				m_UIManager.m_MiniGameResultUI.SetWin(cClientInfo.instance.Exp, m_CurStageScore, cGlobalManager.instance.GotCon, cGlobalManager.instance.Stage);
				
				
				// Clearing stage 2, 6 or 10 raises TrainingDifficulty to 1, 2 or 3 if it is lower
				// and opens an unlock window, which Update closes when it reports 1.
				if (cGlobalManager.instance.Stage == 2 && cClientInfo.instance.TrainingDifficulty < 1)	//day 1
				{
					cClientInfo.instance.TrainingDifficulty = 1;
					cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
					cWindowManager.instance.CreateTrainingClearWindow("UNLOCK_LEVEL", new Rect(160f,	240f, 200f, 170f), 1);
				}
				else if (cGlobalManager.instance.Stage == 6 && cClientInfo.instance.TrainingDifficulty < 2)	//day 2
				{
					cClientInfo.instance.TrainingDifficulty = 2;
					cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
					cWindowManager.instance.CreateTrainingClearWindow("UNLOCK_LEVEL", new Rect(160f,	240f, 200f, 170f), 2);
				}
				else if (cGlobalManager.instance.Stage == 10 && cClientInfo.instance.TrainingDifficulty < 3)	//day 3
				{
					cClientInfo.instance.TrainingDifficulty = 3;
					cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
					cWindowManager.instance.CreateTrainingClearWindow("UNLOCK_LEVEL", new Rect(160f,	240f, 200f, 170f), 3);
				}
				
				//7. Training
				if (cGlobalManager.instance.ActualMode)
				{
					// In actual mode the next stage and running score are saved and the best score
					// and stage raised; otherwise only the best level reached is raised.
					cClientInfo.instance.TrainingCurStage = cGlobalManager.instance.Stage + 1;
					cClientInfo.instance.TrainingCurScore = cGlobalManager.instance.CurScore;
					
					if (cClientInfo.instance.TrainingMaxScore < cGlobalManager.instance.CurScore)	cClientInfo.instance.TrainingMaxScore = cGlobalManager.instance.CurScore;	
					if (cClientInfo.instance.TrainingMaxStage < cGlobalManager.instance.Stage)	cClientInfo.instance.TrainingMaxStage = cGlobalManager.instance.Stage;
				}
				else
				{
					if (cClientInfo.instance.TrainingMaxLevel < cGlobalManager.instance.Stage)
						cClientInfo.instance.TrainingMaxLevel = cGlobalManager.instance.Stage;
				}
				
				// Stage advances only after every stage-based value above has been computed.
				cGlobalManager.instance.Stage += 1;
				
				// Medals are credited and the data file written only on a win.
				cClientInfo.instance.GotCon(cGlobalManager.instance.GotCon);
				
				cClientInfo.instance.WriteDataFile();
			}
			
			// Mission and statistics bookkeeping runs for both outcomes.
			cMissionManager.instance.CheckMissionComplete();
			cStatisticManager.instance.SetTrainingEnd();
		}
		
		// level up 처리
		if ( !cWindowManager.instance.WindowOn && cClientInfo.instance.PrevLevel != cClientInfo.instance.Level)
		{
			// Checked every step once no window is open, so the level-up window waits until any
			// unlock window closes; updating PrevLevel keeps it from opening twice.
			cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
			cWindowManager.instance.CreateLevelUpWindow("LEVEL_UP", new Rect(160f,	240f, 220f, 110f), cClientInfo.instance.Level);
			cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;
			
			// Once level 3 is reached and no review answer is saved, review_request is set;
			// AlertManager's review handlers set review_status, which stops this.
			if (PlayerPrefs.GetInt("review_status", 0) == 0
				&& cClientInfo.instance.Level >= 3)
			{
				PlayerPrefs.SetInt("review_request", 1);
			}
		}
		
		// Runs on every step of the result phase, not just the first.
		cMissionManager.instance.processMissionComplete();
	}
	
	private void processCamera()
	{
		// Each step moves m_CamPos by m_CamMoveSpeed times the remaining distance: at 0.06 a
		// 10-unit gap shrinks by 0.6, then by 0.564 of the 9.4 left; gaps under 0.0001 snap to the
		// target.
		Vector3 dirValue = (m_CamMovePos - m_CamPos);
		float value = dirValue.magnitude;
		
		if (0.0001f < value)
		{
			dirValue.Normalize();
			m_CamPos += dirValue * m_CamMoveSpeed * value;
		}
		else
			m_CamPos = m_CamMovePos;
			
		// Angles ease the same way, component by component on the Euler values.
		dirValue = (m_CamMoveAngle - m_GameCamera.eulerAngles);
		value = dirValue.magnitude;
		
		if (0.0001f < value)
		{
			dirValue.Normalize();
			m_GameCamera.eulerAngles += dirValue * m_CamMoveSpeed * value;
		}
		else
			m_GameCamera.eulerAngles = m_CamMoveAngle;
			
		// The eased, unshaken position is written first, and processCameraShake may then offset
		// it.
		m_GameCamera.position = m_CamPos;
		
		processCameraShake();
	}
	
	/// <summary>
	/// Makes current and target pose equal, so no easing follows until a target changes.
	/// </summary>
	private void setCameraImmediate(Vector3 pos, Vector3 angle)
	{
		m_GameCamera.position = m_CamPos = m_CamMovePos = pos;
		m_GameCamera.eulerAngles = m_CamMoveAngle = angle;
	}
	
	private void processCameraShake()
	{
		if (m_ShakeSign)
		{
			float[] shakeArray = {0f, 0.5f, 0.866f, 1f, 0.866f, 0.5f, 0f, -0.5f, -0.866f, -1f, -0.866f, -0.5f,
								0f, 0.35f, 0.6f, 1f, 0.6f, 0.35f, 0f, -0.35f, -0.6f, -1f, -0.6f, -0.35f,
								0f, 0.24f, 0.42f, 0.24f, 0f, -0.24f,-0.42f, -0.24f};
			
			// The table has 32 entries and the frame is incremented before use, so the first step
			// reads entry 1 and frame 32 wraps to entry 0, leaving the camera at m_CamPos when
			// shaking stops.
			int length = shakeArray.Length;
			m_CurShakeFrame ++;
			
			float value = shakeArray[m_CurShakeFrame % length];
			value *= m_ShakePower;
			// Each entry is scaled by the caller's power and by m_ShakeRatio, then applied as a
			// vertical offset.
			value *= m_ShakeRatio;
			
			m_GameCamera.position = (m_CamPos + (Vector3.up * value));
			
			if (m_CurShakeFrame >= length)
				m_ShakeSign = false;
		}
	}
	
	/// <summary>
	/// Restarts the shake from its first frame even if one is already running.
	/// </summary>
	public void ShakeCamera(float pow)
	{
		m_ShakePower = pow;
		m_ShakeSign = true;
		m_CurShakeFrame = 0;
	}
	
	
	/// <summary>
	/// Adds one to CurCount every 0.3 seconds until m_DefaultCount is reached; if CurCount already
	/// meets it, nothing is added.
	/// </summary>
	private IEnumerator processCountScore()
	{
		while(m_UIManager.m_ScoreUI.CurCount < cPunchDifficulty.instance.m_DefaultCount)
		{	//wait for game result(life counter) display
			yield return new WaitForSeconds(0.3f);
			m_UIManager.m_ScoreUI.CurCount++;
		}
		
		yield return null;
	}
}
