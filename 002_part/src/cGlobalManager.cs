/*
 * Holds the game-wide session state in one persistent component: player slot choices, ready flags,
 * game and stage identifiers, per-match counters and score parts, and a three-entry sports result
 * set. Scenes share these values by reading and writing its properties, since the lazily found or
 * created instance survives scene loads. Awake builds the arrays and then runs the reset chain,
 * where resetWholeGame calls resetRotation, which calls resetEachGame. StartGameSetting and
 * StartMiniGameSetting load the stage from saved client info and derive the rotation, the training
 * event and the stage map from it. The sports helpers fold the three entries into one set result,
 * a point total and a reward total.
 */
using UnityEngine;

public class cGlobalManager : MonoBehaviour {

	/// <summary>
	/// Cached instance, filled on first access and cleared in OnApplicationQuit.
	/// </summary>
	private static cGlobalManager	s_Instance = null;

	public static cGlobalManager instance
	{
		// An existing component in the loaded scenes is used first, and a new "GlobalManager"
		// object is created only when none is found, so the first access from any script sets up
		// the manager.
		get
		{
			if(null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cGlobalManager)) as cGlobalManager;
			}
			if(null == s_Instance)
			{
				GameObject obj = new GameObject("GlobalManager");
				s_Instance = obj.AddComponent(typeof (cGlobalManager)) as cGlobalManager;
			}
			
			return s_Instance;
		}
	}

	/// <summary>
	/// Choice for each of the two player slots, index 0 and 1; resetEachGame sets both back to 0.
	/// </summary>
	private int[]		m_BabyWho;
	private int			m_ActiveUserIndex;
	private bool		m_isMultiPlay;
	/// <summary>
	/// Ready flag for each of the two player slots; AllReady is a separate field and is never
	/// computed from this array here.
	/// </summary>
	private bool[]		m_Ready;
	private bool		m_AllReady;
	private long		m_GameID;
	private int			m_StageID;

	// Result--------------
	private MatchResult	m_ClientResult = MatchResult.Draw;
	public int			m_LeftWin;
	public int			m_RightWin;
	private int			m_AttackCnt;
	private int			m_AvoidCnt;
	private int			m_CounterAttackCnt;
	private int			m_AttackCntSum;
	private int			m_AvoidCntSum;
	private int			m_CurScore;
	/// <summary>
	/// Current stage number, starting at 1; StartGameSetting derives Rotation from it and
	/// SetTrainingObject derives the training event from it.
	/// </summary>
	private int			m_Stage = 1;

	private int 		m_RestTime;
	private int			m_RestHealth;
	private int			m_AttackTotal;
	private int			m_AvoidTotal;
	private int			m_WinBonus;
	private int			m_AttackScore;
	private int			m_AvoidScore;
	private int			m_HealthScore;
	private int			m_TimeScore;
	private int			m_TotalScore;
	private int			m_GotCon;
	private int			m_Rotation = 1;

	private int			m_GameResult;

	private bool		m_BossStage;
	/// <summary>
	/// Stays -1 until a boss id is assigned through BossId.
	/// </summary>
	private int			m_BossId = -1;

	private bool		m_ActualMode;

	private bool		m_RequestRematch;
	private bool		m_RequestItemShop;

	[System.Serializable]
	public class SportsMatchupResult
	{
		public gameID_e GameID;
		public int Point;
		public MatchResult Result;
		public int GotCon;
	}

	/// <summary>
	/// Results of the three events of a sports set, created in Awake and reused after that.
	/// </summary>
	private SportsMatchupResult[] m_SportsResult;

	private float		m_CameraFadeSpeed	= 0.5f;
	
	// 디버그용 설정------------------
	public bool HALF_FRAME 			= false; // 프레임이 60이라서 30으로 조정하고 싶을 때 true로 셋팅.
	public bool CHECK_PING			= false; // 상대의 핑이 늦을 경우 딜레이타임 추가 (기본 5)
	
	public int SEND_FRAME_DELAY 	= 1; // 0이 될 경우 딜레이 없이 바로 보냄
	public int PACKET_SEND_COUNT  	= 0;
	public int PACKET_RECEIVE_COUNT	= 0;
	
	public int SEND_DATA_NUM    	= 6; // 서버에 모아서 보낼 Input데이터 갯수
	public int INIT_SEND_NUM    	= 4; // 연속 보내는 갯수
	public int SEND_DATA_DISCON 	= 12; // 이 수치 이상이 되면 disconnect판정.
	//--------------------------------

	public int GAME_MODE;
	
	// 아케이드 스테이지 강제설정
	public bool STAGE_ENABLE    	= true; // true를 설정하면 Stage를 가변으로 보낼 수 있음.
	
	// 윈도우 ui 확인시 대기 시간
	public float WINDOW_WAIT_TIME 	= 1f;
	
	// 게임중 ui
	public bool GAMEUI_ENABLE		= true;
	
	// 캐릭터
	public bool CHAR_ENABLE			= true;
	
	// 쓰레드 우선순위
	public System.Threading.ThreadPriority THREAD_PRIORITY  	= System.Threading.ThreadPriority.Normal;
	
	// Use this for initialization
	void Awake ()
	{
		CobDebug.Log("cGlobalManager Awake");
		// Keeps the manager alive across scene loads so the session values persist between scenes.
		DontDestroyOnLoad(this);

		// Both arrays must exist before resetWholeGame runs, because resetEachGame writes into
		// them.
		m_BabyWho = new int[2];
		m_Ready = new bool[2];

		resetWholeGame();

		// Built after the reset chain, which never touches sports results, so these entries get
		// their own reset here.
		m_SportsResult = new SportsMatchupResult[3];
		for(int i=0;i<m_SportsResult.Length;i++)
		{
			m_SportsResult[i] = new SportsMatchupResult();
		}
		resetSportsMatchupResult();
	}

	// 게임 시작을 처음을 할때
	public void resetWholeGame()
	{
		// Runs the per-match reset through resetRotation, then clears the session fields to player
		// index 0, single play, the arcade game id and a zero score; Stage, Rotation and the
		// sports results keep their values.
		resetRotation();

		m_ActiveUserIndex	= 0;
		m_isMultiPlay		= false;
		m_GameID			= (long)gameID_e.ARCADE;
		m_CurScore			= 0;
	}

	// 로테이션 시작
	public void resetRotation()
	{
		// Only forwards to resetEachGame.
		resetEachGame();
	}

	// 경기시마다 초기화
	public void resetEachGame()
	{
		// Clears the ready flags, slot choices and every match counter and score part, then passes
		// the reset on to cDummyManager.
		m_Ready[0] = false;
		m_Ready[1] = false;
		m_AllReady = false;

		m_BabyWho[0] = 0;
		m_BabyWho[1] = 0;

		m_AttackCnt			= 0;
		m_AvoidCnt			= 0;
		m_CounterAttackCnt	= 0;

		m_RestTime	= 0;
		m_RestHealth= 0;

		m_AttackCntSum	= 0;
		m_AvoidCntSum	= 0;
		m_AvoidTotal	= 0;
		m_AttackTotal	= 0;
		m_WinBonus		= 0;
		m_AttackScore	= 0;
		m_AvoidScore	= 0;
		m_HealthScore	= 0;
		m_TimeScore		= 0;
		m_TotalScore	= 0;
		m_GotCon		= 0;

		m_GameResult	= 0;

		cDummyManager.instance.resetEachGame();
	}

	public void resetSportsMatchupResult()
	{
		// Entries are reset in place rather than replaced, so any reference to an entry obtained
		// earlier through SportsResult sees the cleared values.
		for(int i=0;i<m_SportsResult.Length;i++)
		{
			m_SportsResult[i].GameID = gameID_e.ARCADE;

			m_SportsResult[i].Point = 0;
			m_SportsResult[i].Result = MatchResult.Draw;
			m_SportsResult[i].GotCon = 0;
		}
	}

	public void StartGameSetting(bool newStage)
	{
		// A saved "OlympicMode" of 0, which is also the default when the key is missing, loads
		// both score and stage from arcade progress; otherwise only the sports stage is loaded and
		// CurScore keeps its value.
		if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
		{
			m_CurScore = cClientInfo.instance.CurScore;		
			m_Stage = cClientInfo.instance.CurStage;
		}
		else
		{
			m_Stage = cClientInfo.instance.SportsCurStage;
		}

		// Stages 1 to 3 give rotation 1, 4 to 7 give 2, 8 to 12 give 3, and from 13 on every six
		// stages add one: stage 13 gives (12/6)+2 = 4 and stage 19 gives (18/6)+2 = 5. A stage of
		// 0 or below falls into the first branch.
		if(m_Stage <= 3)
		{
			m_Rotation = 1;
		}
		else if(m_Stage <= 7)
		{
			m_Rotation = 2;
		}
		else if(m_Stage <= 12)
		{
			m_Rotation = 3;
		}
		else
		{
			m_Rotation = ((m_Stage-1) / 6) + 2;
		}
		// Stage and Rotation are already updated when cArcadeManager is called; newStage chooses
		// between its fresh setup and its last-game setup, and SetStage runs after either.
		if(newStage)
		{
			cArcadeManager.instance.StartGameSetting();
		}
		else
		{
			cArcadeManager.instance.StartLastGameSetting();
		}
		
		cArcadeManager.instance.SetStage();
	}

	public void StartMiniGameSetting(int startStage, int score, bool actual)
	{
		// In actual mode the startStage and score arguments are ignored and both values come from
		// saved training progress.
		m_ActualMode = actual;
		if(m_ActualMode)
		{
			m_CurScore = cClientInfo.instance.TrainingCurScore;		
			m_Stage = cClientInfo.instance.TrainingCurStage;

			// Must run after m_Stage is set, because the training event is picked from the stage.
			SetTrainingObject();

			// A roll of 0 to 99 chooses the map: below 35 and below 70 give two fixed maps per
			// event, 70 to 84 gives MAT_ROOM if the client's map list has it, otherwise TUNNEL if
			// listed, else a fallback map. A roll of 75 without MAT_ROOM but with TUNNEL gives
			// TUNNEL.
			int rnd = 0;
			switch(m_TrainingObjIndex)
			{
			case 0:
			case 1: // 점프
				rnd = Random.Range(0, 100);
				if(rnd < 35)
				{
					m_StageID = (int)StageID_e.OLYMPIC;
				}
				else if(rnd < 70)
				{
					m_StageID = (int)StageID_e.SCHOOL;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.MAT_ROOM) && rnd < 85)
				{
					m_StageID = (int)StageID_e.MAT_ROOM;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.TUNNEL))
				{
					m_StageID = (int)StageID_e.TUNNEL;
				}
				else
				{
					m_StageID = (int)StageID_e.OLYMPIC;
				}
				break;
			case 2:
			case 4: // 달리기
				rnd = Random.Range(0, 100);
				if(rnd < 35)
				{
					m_StageID = (int)StageID_e.P_STATION;
				}
				else if(rnd < 70)
				{
					m_StageID = (int)StageID_e.SCHOOL;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.MAT_ROOM) && rnd < 85)
				{
					m_StageID = (int)StageID_e.MAT_ROOM;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.TUNNEL))
				{
					m_StageID = (int)StageID_e.TUNNEL;
				}
				else
				{
					m_StageID = (int)StageID_e.SCHOOL;
				}
				break;
			case 3:// 균형
				rnd = Random.Range(0, 100);
				if(rnd < 35)
				{
					m_StageID = (int)StageID_e.OLYMPIC;
				}
				else if(rnd < 70)
				{
					m_StageID = (int)StageID_e.P_STATION;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.MAT_ROOM) && rnd < 85)
				{
					m_StageID = (int)StageID_e.MAT_ROOM;
				}
				else if(cClientInfo.instance.MapList.Contains((int)StageID_e.TUNNEL))
				{
					m_StageID = (int)StageID_e.TUNNEL;
				}
				else
				{
					m_StageID = (int)StageID_e.P_STATION;
				}
				break;
			}
		}
		else
		{
			m_CurScore = score;		
			m_Stage = startStage;

			SetTrainingObject();

			// Stages 1 to 10 map to fixed maps; any other stage leaves StageID at its earlier
			// value.
			switch(m_Stage)
			{
			case 1:
			case 2:
				m_StageID = (int)StageID_e.OLYMPIC;
				break;
			case 3:
			case 4:
			case 5:
			case 6:
				m_StageID = (int)StageID_e.SCHOOL;
				break;
			case 7:
			case 8:
			case 9:
			case 10:
				m_StageID = (int)StageID_e.P_STATION;
				break;
			}
		 }
	}

	/// <summary>
	/// Event numbers for stages above 10, each stored one higher than the event index it yields.
	/// </summary>
	private int[] m_TrainingObjIndexArray = new int[]{4, 2, 5, 1, 5, 3, 2, 1, 4, 1, 4, 5, 3, 5, 4, 3, 1, 4, 3, 2};
	private int m_TrainingObjIndex;

	private void SetTrainingObject()
	{
		switch(m_Stage)
		{
		case 1:
		case 2:
			m_TrainingObjIndex = 0; // 점프
			break;
		case 3:
		case 4:
			m_TrainingObjIndex = 1; // 곰 점프
			break;
		case 5:
		case 6:
			m_TrainingObjIndex = 2; // 달리기
			break;
		case 7:
		case 8:
			m_TrainingObjIndex = 3; // 빌런스
			break;
		case 9:
		case 10:
			m_TrainingObjIndex = 4; // 곰 달리기
			break;
		default:
			// Stages above 10 cycle through the 20-entry table starting at entry 1: stage 11 reads
			// entry 1, value 2, giving event 1, and stage 30 wraps to entry 0, value 4, giving
			// event 3.
			m_TrainingObjIndex = m_TrainingObjIndexArray[(m_Stage-10) % m_TrainingObjIndexArray.Length]-1;
			break;
		}
	}

	void OnApplicationQuit()
	{

		// Drops the cached reference when the application quits.
		s_Instance = null;
	}
	
	public int getBabyWho(long playerIndex)
	{
		// playerIndex must be 0 or 1, the length of the slot array.
		return m_BabyWho[playerIndex]; 
	}

	public void setBabyWho(long playerIndex, int babyWho)
	{
		m_BabyWho[playerIndex] = babyWho;
	}

	public int ActiveUserIndex
	{
		get {return m_ActiveUserIndex;}
		set { m_ActiveUserIndex = value;}
	}

	public bool MultiPlay
	{
		get {return m_isMultiPlay;}
		set { m_isMultiPlay = value;}
	}

	public bool getReady(int playerIndex)
	{
		return m_Ready[playerIndex];
	}
	
	public void setReady(int playerIndex, bool ready)
	{
		m_Ready[playerIndex] = ready;
	}
	
	public bool AllReady
	{
		get { return m_AllReady;}
		set { m_AllReady = value;}
	}

	public long GameID
	{
		get { return m_GameID;}
		set { m_GameID = value;}
	}

	public int StageID
	{
		get { return m_StageID;}
		set { m_StageID = value;}
	}

 	public int AttackCnt
	{
		get {return m_AttackCnt;}
		set {m_AttackCnt = value;}
	}
	
	public int AvoidCnt
	{
		get {return m_AvoidCnt;}
		set {m_AvoidCnt = value;}
	}
	
	public int CounterAttackCnt
	{
		get {return m_CounterAttackCnt;}
		set {m_CounterAttackCnt = value;}
	}

 	public int RestTime
	{
		get {return m_RestTime;}
		set {m_RestTime = value;}
	}
	
	public int RestHealth
	{
		get {return m_RestHealth;}
		set {m_RestHealth = value;}
	}
	
	public int AttackCntSum
	{
		get {return m_AttackCntSum;}
		set {m_AttackCntSum = value;}
	}
	
	public int AvoidCntSum
	{
		get {return m_AvoidCntSum;}
		set {m_AvoidCntSum = value;}
	}
	
	public int AttackTotal
	{
		get {return m_AttackTotal;}
		set {m_AttackTotal = value;}
	}

	public int AvoidTotal
	{
		get {return m_AvoidTotal;}
		set {m_AvoidTotal = value;}
	}

	public int WinBonus
	{
		get {return m_WinBonus;}
		set {m_WinBonus = value;}
	}

	public int AttackScore
	{
		get {return m_AttackScore;}
		set {m_AttackScore = value;}
	}
	
	public int AvoidScore
	{
		get {return m_AvoidScore;}
		set {m_AvoidScore = value;}
	}
	
	public int HealthScore
	{
		get {return m_HealthScore;}
		set {m_HealthScore = value;}
	}
		
	public int TimeScore
	{
		get {return m_TimeScore;}
		set {m_TimeScore = value;}
	}	
	
	public int TotalScore
	{
		get {return m_TotalScore;}
		set {m_TotalScore = value;}
	}

	public int GotCon
	{
		get {return m_GotCon;}
		set {m_GotCon = value;}
	}

	public MatchResult ClientResult
	{
		get {return m_ClientResult;}
		set {m_ClientResult = value;}
	}

	public int GameResult
	{
		get {return m_GameResult;}
		set {m_GameResult = value;}
	}

	public int CurScore
	{
		get {return m_CurScore;}
		set {m_CurScore = value;}
	}

	public int Stage
	{
		get {return m_Stage;}
		set {m_Stage = value;}
	}

	public int Rotation
	{
		get {return m_Rotation;}
		set {m_Rotation = value;}
	}

	public bool BossStage
	{
		get {return m_BossStage;}
		set {m_BossStage = value;}
	}

	public int BossId
	{
		get {return m_BossId;}
		set {m_BossId = value;}
	}

	public bool ActualMode
	{
		get {return m_ActualMode;}
		set {m_ActualMode = value;}
	}

	public int TrainingObjIndex
	{
		get {return m_TrainingObjIndex;}
		set {m_TrainingObjIndex = value;}
	}

	public bool RequestRematch
	{
		get {return m_RequestRematch;}
		set {m_RequestRematch = value;}
	}

	public bool RequestItemShop
	{
		get {return m_RequestItemShop;}
		set {m_RequestItemShop = value;}
	}

	public float CameraFadeSpeed
	{
		get {return m_CameraFadeSpeed;}
		set {m_CameraFadeSpeed = value;}
	}	

	public SportsMatchupResult[] SportsResult
	{
		get {return m_SportsResult;}
		set {m_SportsResult = value;}
	}

	public MatchResult getSportsMatchResult()
	{
		int winScore = 0;

		for(int i=0;i<m_SportsResult.Length;i++)
		{
			if(m_SportsResult[i].Result == MatchResult.Win || m_SportsResult[i].Result == MatchResult.Perfect)
			{
				winScore++;
			}
			else if(m_SportsResult[i].Result == MatchResult.Lose)
			{
				winScore--;
			}
			else if(m_SportsResult[i].Result == MatchResult.Draw)
			{
			}
			else if(m_SportsResult[i].Result == MatchResult.None)
			{
				// Any None result makes the whole set None, so an unfinished set never counts as a
				// win or loss.
				return MatchResult.None;
			}
		}

		// Wins and Perfects add one, losses take one away, draws add nothing; for example Win,
		// Lose, Draw sums to 0 and gives Draw.
		if(winScore == 0)
		{
			return MatchResult.Draw;
		}
		else if(winScore > 0)
		{
			return MatchResult.Win;
		}

		return MatchResult.Lose;
	}

	public int getSportsMatchPoint()
	{
		// Adds the points of all three entries whatever their results.
		int gotPoint = 0;

		for(int i=0;i<m_SportsResult.Length;i++)
		{
			gotPoint += m_SportsResult[i].Point;
		}

		return gotPoint;
	}

	public int getSportsMatchGotCon()
	{
		// Adds the rewards of all three entries whatever their results.
		int gotcon = 0;

		for(int i=0;i<m_SportsResult.Length;i++)
		{
			gotcon += m_SportsResult[i].GotCon;
		}

		return gotcon;
	}

	public static MatchResult getOppositeResult(MatchResult res)
	{
		switch(res)
		{
		case MatchResult.Lose:
			return MatchResult.Win;
			
		case MatchResult.Draw:
			return MatchResult.Draw;
		}
		// Win, Perfect, None and any other value all map to Lose.
		return MatchResult.Lose;
	}
}
