/*
 * Draws a scrollable mission list in immediate-mode GUI and handles drag scrolling, inertia,
 * snapping to rows and mission selection. The Type setter picks which mission order array is
 * shown. It must run before process or OnGUI, since both index m_MissionIndexArray. Update places
 * the list rectangle from the transform. Each frame, process turns input into scroll speed, scroll
 * position, the target m_DistY and the fade values for the scrollbar and divider lines. OnGUI
 * renders the rows near the current page: subject, progress or description text, and the reward
 * icon with its number.
 */
using UnityEngine;

public class cMissionUI : MonoBehaviour {
		
	private int m_Type;
		
	/// <summary>
	/// Index of the last row. Awake and the Type setter replace it. Snapping clamps to m_MaxPage-3,
	/// so the list stops with the last four rows in view.
	/// </summary>
	private int m_MaxPage = 7;
	private Vector2 m_ScrollPosition = new Vector2(0,0);
	public GUISkin m_Skin;
	public Texture2D m_LineTexture;
	public Texture2D m_CompleteMark;
	public Texture2D m_SelectBG;
		
	private float m_OnePage = 45;		// 한 페이지당 길이
	private Vector2 m_MousePrevPos;		// 이전 마우스 위치
	private Vector2 m_ScrollSpeed;		// 스크롤 속도
	private bool m_ScrollView;			// 스크롤 체크
	private int m_CurPage;				// 현재 페이지	
	/// <summary>
	/// Nonzero after a drag has moved the list, meaning a snap to a row is still pending.
	/// </summary>
	private int m_AddedPage;
	/// <summary>
	/// Target scroll y that m_ScrollPosition.y eases toward.
	/// </summary>
	private float m_DistY;				// 목적까지의 거리
	private float m_ScrollBarAlpha;		// 스크롤바 알파값
		
	/// <summary>
	/// Scroll view area in GUI coordinates, where y grows downward. Update rewrites x and y each
	/// frame.
	/// </summary>
	private Rect m_Rect = new Rect(68,58,342,179);

	/// <summary>
	/// -1 means no mission is selected.
	/// </summary>
	private int m_SelectedMissionIndex = -1;

	public cGUIAnimation m_DetailAni;
	public cInputButton m_DetailBtn;

	public GUITexture[] m_Lines;
	/// <summary>
	/// Alpha of the divider lines. It fades while the list moves and recovers to 0.625 at rest.
	/// </summary>
	private float m_LineAlpha = 0.625f;

	private Texture2D[] m_MissionSubject;

	private Texture2D m_CurLevelTexture;

	private Texture2D m_DashTexture;
	private Texture2D m_DashAttackTexture;
	private Texture2D m_TauntTexture;
	private Texture2D m_MedalTexture;
	private Texture2D m_PowerTexture;
	private Texture2D m_SpeedTexture;
	private Texture2D m_PlusTexture;
	private Texture2D[] m_ConNumberTextures;

	/// <summary>
	/// Maps a row number to a mission index. The Type setter assigns it.
	/// </summary>
	private int[] m_MissionIndexArray;

	void Awake()
	{
		// mission 정보 가져오기.
		m_MaxPage = cMissionManager.instance.m_Mission.Length - 1;

		// Subject textures are indexed by mission index, not by row.
		m_MissionSubject = new Texture2D[cMissionManager.instance.m_Mission.Length];
		for(int i = 0 ; i < m_MissionSubject.Length; i++)
			m_MissionSubject[i] = cResourcesManager.getMissionSubjectTexture(i);

		m_CurLevelTexture = cResourcesManager.getLevelTextures(cClientInfo.instance.Level);

		m_DashTexture = cResourcesManager.getMissionDashTexture();
		m_DashAttackTexture = cResourcesManager.getMissionDashAttackTexture();
		m_TauntTexture = cResourcesManager.getMissionTauntTexture();
		m_MedalTexture = cResourcesManager.getMissionMedalTexture();
		m_PowerTexture = cResourcesManager.getMissionPowerTexture();
		m_SpeedTexture = cResourcesManager.getMissionSpeedTexture();

		m_ConNumberTextures = new Texture2D[10];
		for(int i = 0 ; i < 10; i ++)
			m_ConNumberTextures[i] = cResourcesManager.getTextNumber(i);
		
		m_PlusTexture = cResourcesManager.getTextPlus();
	}

	/// <summary>
	/// Clears the selection and scroll state, hides the detail panel at once and releases the
	/// tracked finger. It also reloads the level texture for the client's current level.
	/// </summary>
	public void ResetMissionUI()
	{	
		m_SelectedMissionIndex = -1;
		m_CurPage =0;

		m_DistY = 0;
		m_ScrollPosition = new Vector2(0,0);

		m_DetailAni.SetOutEnd();

		m_ScrollFingerId = -1;

		m_CurLevelTexture = cResourcesManager.getLevelTextures(cClientInfo.instance.Level);
	}
	
	void Update ()
	{
		if(cWindowManager.instance.WindowOn)
			return;
			
		float x = transform.position.x;
		float y = transform.position.y;

		// GUI y runs downward, so the transform's y is negated.
		m_Rect = new Rect(Screen.width*x+68,-Screen.height*y+58 ,m_Rect.width,m_Rect.height);

	}

	private int m_ScrollFingerId = -1;
	public void process()
	{
		if(cWindowManager.instance.WindowOn)
			return;

		// Converts the GUI rect to bottom-origin screen coordinates for the input manager. For
		// example, Screen.height 320 and yMax 237 give y 83.
		Rect r = new Rect(m_Rect.x, Screen.height - m_Rect.yMax, m_Rect.width, m_Rect.height);

		cInputManager.InputState inputState = cInputManager.instance.GetInputState(r);
		// Tracks the finger captured at touch-down, so a drag continues even after the finger
		// leaves the rect.
		cInputManager.InputState scrollState = cInputManager.instance.GetInputState(m_ScrollFingerId);
		
		// A press inside the list starts a drag and cancels any inertia.
		if(inputState.Down)
		{
			m_MousePrevPos = inputState.Position;
			m_ScrollView = true;
			m_ScrollBarAlpha = 1;
			m_ScrollFingerId = inputState.FingerId;
			m_ScrollSpeed = Vector2.zero;

		}
		
		// 움직이고 있으면			
		else if(m_ScrollView && Input.GetMouseButton(0))
		{
			Vector2 tmpSpeed = m_MousePrevPos - scrollState.Position;
			// Scrolling starts only after more than 3 pixels of vertical movement. Once speed is
			// nonzero, every movement counts. y is negated because input y points up and scroll y
			// points down.
			if(m_ScrollSpeed != Vector2.zero || Mathf.Abs(tmpSpeed.y) > 3)
			{
				m_ScrollSpeed = new Vector2(tmpSpeed.x , (-tmpSpeed.y));
				m_MousePrevPos = scrollState.Position;

				// Records the drag direction. Zero counts as forward.
				if(m_ScrollSpeed.y >= 0)
				{
					m_AddedPage = 1;
				}
				else if(m_ScrollSpeed.y < 0)
				{
					m_AddedPage = -1;
				}
	
				m_ScrollPosition += m_ScrollSpeed;
				
				// While dragging, the target follows the position, so the easing below does
				// nothing.
				m_DistY = m_ScrollPosition.y;
			}
		}	
		else
		{
			
			// 스크롤 속도가 0이 아니면
			if(Mathf.Abs(m_ScrollSpeed.y) > 2.5f)
			{	
				m_ScrollSpeed.y *= 0.8f;
				
				m_ScrollPosition += m_ScrollSpeed;
					
				m_CurPage = Mathf.RoundToInt(m_ScrollPosition.y / m_OnePage);
				m_CurPage = Mathf.Clamp(m_CurPage, 0 , m_MaxPage);
				m_DistY = m_ScrollPosition.y;
			}
			// 스크롤 종료됐으면
			else if(m_AddedPage != 0)
			{
				
				// Snap after inertia: round up when moving forward and down when moving back. For
				// example, y 100 with speed 2 gives ceil(2.22)=3, so the target is 135.
				if(m_ScrollSpeed.y > 0)
				{
					m_CurPage = Mathf.CeilToInt(m_ScrollPosition.y / m_OnePage);
				}
				else if(m_ScrollSpeed.y <0)
				{
					m_CurPage = Mathf.FloorToInt(m_ScrollPosition.y / m_OnePage);
				}
				else
				{
					m_CurPage = Mathf.RoundToInt(m_ScrollPosition.y / m_OnePage);
				}
				
				m_CurPage = Mathf.Clamp(m_CurPage, 0 , m_MaxPage -3);

				m_AddedPage = 0;
				
				m_DistY = m_CurPage * m_OnePage;
				
				// 스크롤 스피드 0
				m_ScrollSpeed.y = 0;
			}
				
			// Any call without the mouse held ends the drag.
			m_ScrollView = false;
		}
		

		// Horizontal scrolling is locked.
		m_ScrollPosition.x =0;
		
		
		
		if(m_DistY > m_ScrollPosition.y)
		{
			// Eases 20% of the remaining distance per call and lands exactly once within 0.1.
			// Lines fade by 0.15 per call during the movement.
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);
			
			if(m_ScrollPosition.y > m_DistY - 0.1f)
			{
				m_ScrollPosition.y = m_DistY;
			}

			m_LineAlpha -= 0.15f;
			if(m_LineAlpha < 0)
				m_LineAlpha = 0;
		}
		else if(m_DistY < m_ScrollPosition.y)
		{
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);
			
			if(m_ScrollPosition.y < m_DistY + 0.1f)
			{
				m_ScrollPosition.y = m_DistY;
			}	
			
			m_LineAlpha -= 0.15f;
			if(m_LineAlpha < 0)
				m_LineAlpha = 0;
		}
		else
		{
			// 스크롤바 알파값 감소
			if(!m_ScrollView && m_ScrollSpeed.y == 0)
			{
				m_ScrollBarAlpha -= 0.05f;
				
				if(m_ScrollBarAlpha < 0)
				{
					m_ScrollBarAlpha =0;
				}
	

				
				m_LineAlpha += 0.02f;
				if(m_LineAlpha > 0.625f)
					m_LineAlpha =  0.625f;
			}
			else
			{
				
				m_LineAlpha -= 0.15f;
				if(m_LineAlpha < 0)
					m_LineAlpha = 0;
			}
			

			// Taps count only when the list is at rest. The tap is shifted by the scroll offset
			// into content space and tested against each 335x39 row rect. The first tap on a row
			// selects it and shows the detail panel. A second tap on the same mission opens its
			// reward window.
			if(inputState.Up && !m_ScrollView && m_ScrollSpeed.y == 0)
			{
				Vector2 vMousePos = new Vector2(inputState.Position.x + m_ScrollPosition.x,inputState.Position.y - m_ScrollPosition.y);
				for(int i = 0 ; i < cMissionManager.instance.m_Mission.Length; i++)
				{
					Rect rectRegion = new Rect(m_Rect.x,m_Rect.y + m_OnePage * (i ),335,39);

					if(vMousePos.x > rectRegion.xMin && vMousePos.x < rectRegion.xMax)
					{
						if(Screen.height - vMousePos.y > rectRegion.yMin && Screen.height - vMousePos.y < rectRegion.yMax)
						{
							int selectedIndex = m_MissionIndexArray[i];

							if(selectedIndex == m_SelectedMissionIndex)
							{
								cWindowManager.instance.CreateMissionRewardInfo("REWARD_INFO", new Rect(240,160,310,160), selectedIndex);
							}
							else
							{
								m_DetailAni.SetIn();
								
								m_SelectedMissionIndex = selectedIndex;
							}
							
							cSoundManager.instance.PlayButtonSound();							
						}
					}
				}
			}

			// Fires only when the button reports both down and up.
			if(m_DetailBtn.ButtonDown && m_DetailBtn.ButtonUp)
			{
				
				if(m_SelectedMissionIndex != -1)
				{
					cWindowManager.instance.CreateMissionRewardInfo("REWARD_INFO", new Rect(240,160,310,160), m_SelectedMissionIndex);									
				}
				cSoundManager.instance.PlayButtonSound();

				m_DetailBtn.ResetUpDown();
			}
		}
		
		
		// 이동 범위를 벗어나면 스크롤스피드 0
		if((m_ScrollPosition.y < 0)||(m_ScrollPosition.y > m_OnePage * (m_MaxPage - 3)))
		{
			m_ScrollSpeed.y = 0;
		}

		foreach(GUITexture line in m_Lines)
			line.color = new Color(0.5f, 0.5f, 0.5f, m_LineAlpha * 0.5f);
	}
	
	void OnGUI()
	{
		GUI.skin = m_Skin;
		GUI.color = new Color(1,1,1,m_ScrollBarAlpha);		
		float posY = 0;
		float con = 0;
		// When overscrolled past either end, the content rect is enlarged by the overscroll
		// amount, so the scroll view keeps the position instead of clamping it. Past the top, the
		// rect is also shifted up.
		if(0 > m_ScrollPosition.y)
		{
			posY = m_ScrollPosition.y;
			con = m_ScrollPosition.y;
		}
		
		if((m_OnePage * (m_MaxPage -3)) < m_ScrollPosition.y)
		{
			con = m_OnePage * (m_MaxPage -3) - m_ScrollPosition.y;
		}
		
		GUI.BeginScrollView(m_Rect,m_ScrollPosition , new Rect(0,0+posY,m_Rect.width - 17,m_OnePage * (1 + m_MaxPage) - con) );		
		
		GUI.color = new Color(1,1,1,1);
		for(int i = 0 ; i < m_MissionIndexArray.Length; i ++)
		{
			//오직 스크롤에 걸려있는 애만
			if(10 < Mathf.Abs(m_CurPage - i))
				continue;

			int missionIndex = m_MissionIndexArray[i];


			if(missionIndex == m_SelectedMissionIndex)
				GUI.DrawTexture(new Rect(9,m_OnePage * (i) -1,326,44), m_SelectBG);

			// 임무 완료 못했으면 색 입히기.
			if(cClientInfo.instance.ClearMission.Contains(missionIndex) == true)
			{
				GUI.color = new Color(1,1,1,0.3f);
			}
			else
			{
				GUI.color = new Color(1,1,1,1);
			}

			if(null !=m_MissionSubject[missionIndex])
				GUI.DrawTexture(new Rect(10,m_OnePage * (i) + 1, 152, 37), m_MissionSubject[missionIndex]);
				
			GUI.color = new Color(1,1,1,1);
			
			GUI.skin.label.font = cFontManager.instance.Font12;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			
			string condition = string.Empty;

			// Builds the progress text from the client counters for the mission type. The level
			// type draws the current level icon instead. The time type shows a status string.
			switch(cMissionManager.instance.m_Mission[missionIndex].Type)
			{

			case cMissionManager.missionType_e.matchup:			
				condition += (cClientInfo.instance.WinCount + cClientInfo.instance.LoseCount + cClientInfo.instance.DrawCount).ToString();
				break;
			case cMissionManager.missionType_e.matchupwin:
				condition += cClientInfo.instance.WinCount.ToString();
				break;
			case cMissionManager.missionType_e.perfectwin:
				condition += cClientInfo.instance.PerfectCount.ToString();
				break;
			case cMissionManager.missionType_e.attack:
				condition += cClientInfo.instance.AttackCount.ToString();
				break;
			case cMissionManager.missionType_e.dodge:
				condition += cClientInfo.instance.AvoidCount.ToString();
				break;									
			case cMissionManager.missionType_e.training_clear:
				condition += cClientInfo.instance.TrainingMaxStage.ToString();
				break;		
			case cMissionManager.missionType_e.arcade_clear:
				condition += cClientInfo.instance.MaxStage.ToString();
				break;			
			case cMissionManager.missionType_e.level:
				
				if(false == cClientInfo.instance.ClearMission.Contains( missionIndex))
				{
					GUI.DrawTexture(new Rect(242,18 + m_OnePage * (i), 18, 18), m_CurLevelTexture);
				}
				break;
			case cMissionManager.missionType_e.rivals:
				condition += cClientInfo.instance.NumFriend.ToString();
				break;
			case cMissionManager.missionType_e.time:
				// 임무 완료 했으면 걍 보냄.
				if(false == cClientInfo.instance.ClearMission.Contains(missionIndex))
				{
					condition += cTextManager.instance.GetString(gameString_e.CLEAR);
				}
				else
				{
					condition += cTextManager.instance.GetString(gameString_e.MISSION_TIME_MISSING);
				}
				break;	
			case cMissionManager.missionType_e.baby:
				condition += cClientInfo.instance.BabyNum.ToString();
				break;			
			case cMissionManager.missionType_e.completion:
				condition += ((int)(100 *((float)cClientInfo.instance.ClearMission.Count  / (float)cMissionManager.instance.m_Mission.Length))).ToString();
				condition += "%";
				break;			
			case cMissionManager.missionType_e.pass_training:
				condition += cClientInfo.instance.TrainingMaxLevel.ToString();
				break;			
			case cMissionManager.missionType_e.perfect_training:
				condition += cClientInfo.instance.TrainingPerfectCount.ToString();
				break;			
			case cMissionManager.missionType_e.matchup_olympic:
				condition += (cClientInfo.instance.SportsWinCount  + cClientInfo.instance.SportsLoseCount + cClientInfo.instance.SportsDrawCount).ToString();
				break;			
			case cMissionManager.missionType_e.arcade_clear_olympic:
				condition += cClientInfo.instance.SportsMaxRound;
				break;			
			case cMissionManager.missionType_e.run_goal_count:
				condition += cClientInfo.instance.RunGoalCount;
				break;			
			case cMissionManager.missionType_e.run_distance_sum:
				condition += ((float)cClientInfo.instance.RunDistanceTotal/1000).ToString("n3");
				condition += "km";
				break;			
			case cMissionManager.missionType_e.jumprope_count_sum:
				condition += cClientInfo.instance.JumpRopeJumpTotalCount;
				break;			
			case cMissionManager.missionType_e.rhino_distance_sum:
				condition += cClientInfo.instance.RhinoDistanceTotal.ToString();
				condition += "m";
				break;			
			case cMissionManager.missionType_e.octo_count_sum:
				condition += cClientInfo.instance.OctoTotalCount.ToString();
				break;
			case cMissionManager.missionType_e.balance_win_count:
				condition += cClientInfo.instance.BalanceWinCount.ToString();
				break;
			}

			// 임무 완료 텍스트.
			if( cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.unlock_training  ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.time 			||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.run_high_score 	||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.jumprope_perfect ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.jumprope_high_score ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.rhino_perfect ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.rhino_high_score ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.octo_perfect ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.octo_high_score ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.balance_perfect ||
				cMissionManager.instance.m_Mission[missionIndex].Type == cMissionManager.missionType_e.balance_high_score ||
				cClientInfo.instance.ClearMission.Contains(missionIndex))
			{
				GUI.skin.label.normal.textColor = new Color(0.4f,0.4f,0.4f);
				
				// The description string id comes from three ranges: index 66 and up maps to
				// 295+(i-66), 40–65 to 177+(i-40), and the rest to 68+i. For example, mission 45
				// uses id 182.
				if(missionIndex >= 66)
					condition = cTextManager.instance.GetString((gameString_e)(295+(missionIndex - 66)) );
				else if(missionIndex >= 40)
					condition =  cTextManager.instance.GetString((gameString_e)(177 + (missionIndex-40)) );
				else
					condition =  cTextManager.instance.GetString((gameString_e)(68 + missionIndex));

				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.Label(new Rect(154,0+m_OnePage * (i),150,40),condition);
			}
			else
			{
				GUI.skin.label.normal.textColor = Color.black;
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(245,m_OnePage * (i)+18,150,30),condition);
				
				GUI.skin.label.normal.textColor = new Color(0.4f,0.4f,0.4f);
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(140,m_OnePage * (i)+18,150,30),cTextManager.instance.GetString(gameString_e.CONDITIONS));
						
				if(missionIndex >= 66)
					condition = cTextManager.instance.GetString((gameString_e)(295+(missionIndex - 66)) );
				else if(missionIndex >= 40)
					condition =  cTextManager.instance.GetString((gameString_e)(177 + (missionIndex-40)) );
				else
					condition =  cTextManager.instance.GetString((gameString_e)(68 + missionIndex));

				GUI.Label(new Rect(154,m_OnePage * (i) + 2,150,30),condition);
			}
	

			// Reward encoding: -1, -2 and -3 select skill icons with no number. A positive value
			// is a medal count. Below -20000 means speed with value -(r+20000), so -20005 gives 5.
			// Any other value means power with -(r+10000), so -10003 gives 3.
			Texture2D tTexture;
			int tReward = -1;
			if(-1 == cMissionManager.instance.m_Mission[missionIndex].Reward )
				tTexture = m_DashTexture;
			else if(-2 == cMissionManager.instance.m_Mission[missionIndex].Reward )
				tTexture = m_DashAttackTexture;
			else if(-3 == cMissionManager.instance.m_Mission[missionIndex].Reward )
				tTexture = m_TauntTexture;
			else if(0 < cMissionManager.instance.m_Mission[missionIndex].Reward )
			{
				tTexture = m_MedalTexture;
				tReward = cMissionManager.instance.m_Mission[missionIndex].Reward;
			}
			else if (-20000 > cMissionManager.instance.m_Mission[missionIndex].Reward )
			{
				tTexture = m_SpeedTexture;
				tReward = -(cMissionManager.instance.m_Mission[missionIndex].Reward + 20000);
			}
			else
			{
				tTexture = m_PowerTexture;
				tReward = -( cMissionManager.instance.m_Mission[missionIndex].Reward + 10000);
			}
			// The reward icon is centred on x 315 within the row.
			GUI.DrawTexture(new Rect(315 - tTexture.width * 0.5f,m_OnePage * (i) + 5, tTexture.width, tTexture.height), tTexture);
			if(cClientInfo.instance.ClearMission.Contains(missionIndex))
				GUI.DrawTexture(new Rect(10,m_OnePage * (i) + 10, 21, 21), m_CompleteMark);
					
			// reward 숫자 표시
			if(-1 != tReward)
			{
				// The first loop sums the digit widths, each reduced by 2 for overlap, plus the
				// plus sign for stat rewards. It halves the total to centre the number on x 314.
				// The second loop draws the digits most significant first. For example, 12 gives
				// cipher 2, drawing 1 and then 2.
				int cipher = (int)(Mathf.Log10(tReward)) + 1;			
				int num = 0;
				float numWidth = 0;
				float con2 = 0;
				for(int j = 0 ; j < cipher; j ++)
				{
					num = (tReward / (int)(Mathf.Pow(10,j)) % 10);
					numWidth += m_ConNumberTextures[num].width - 2;
				}
				
				if(0 > cMissionManager.instance.m_Mission[missionIndex].Reward)
				{
					numWidth += m_PlusTexture.width - 2;
				}	
				numWidth *= 0.5f;
				
				if(0 > cMissionManager.instance.m_Mission[missionIndex].Reward)
				{
					GUI.DrawTexture(new Rect(314 - (numWidth) + con2 ,m_OnePage * (i)  + 27, m_PlusTexture.width, m_PlusTexture.height), m_PlusTexture);	
					con2 += m_PlusTexture.width - 2;
				}
				
				for(int j = 0 ; j < cipher; j ++)
				{
					num = (tReward / (int)(Mathf.Pow(10,cipher-j-1)) % 10);
					GUI.DrawTexture(new Rect(314 - (numWidth) + con2 ,m_OnePage * (i) + 27, m_ConNumberTextures[num].width, m_ConNumberTextures[num].height), m_ConNumberTextures[num]);	
					con2 += m_ConNumberTextures[num].width - 2;
				}
			}
		}
			
		GUI.EndScrollView();

	}
	

		
	/// <summary>
	/// The setter resets the page and target to the top; the position then eases back to 0. 0
	/// selects the common order, 1 the slapping order and 2 the sports order. Other values keep the
	/// previous array. m_MaxPage is recomputed from the chosen array.
	/// </summary>
	public int Type
	{
		get
		{
			return m_Type;
		}
		set
		{
			m_Type = value;
				
			m_CurPage = 0;
			m_DistY = 0;
				
			if(m_Type == 0)
			{
				m_MissionIndexArray = cMissionManager.instance.m_MissionCommonOrder;
			}
			else if(m_Type == 1)
			{
				m_MissionIndexArray = cMissionManager.instance.m_MissionSlappingOrder;
			}
			else if(m_Type == 2)
			{
				m_MissionIndexArray = cMissionManager.instance.m_MissionSportsOrder;
			}

			m_MaxPage = (m_MissionIndexArray.Length - 1);

		}
	}

}
