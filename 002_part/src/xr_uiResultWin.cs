/*
 * Draws the score panel for a win or a challenge result. SetWinResult or SetChallengeResult fills
 * the labels, stores m_Con and its digit count, and sets m_Show, which lets OnGUI draw the m_Con
 * digits. Outside ActiveUserIndex 2 and tutorial mode, OnGUI also draws the level icons and an
 * experience bar with digit-texture figures. FixedUpdate blinks the added score and cycles badge
 * textures. When ActiveUserIndex is 2, the update button opens a connecting window that
 * FixedUpdate steps through, and SendChallengeData, hooked to the version-check event, refreshes
 * rank and best record and then unhooks itself.
 */
using UnityEngine;

public class xr_uiResultWin : MonoBehaviour 
{
	/// <summary>
	/// Recomputed in OnGUI from the transform before every use, so this initial value is never
	/// drawn with.
	/// </summary>
	public           Vector2        m_ConPos = new Vector2(240 , 50);
	
	public GUIText m_TotalScore;
	public GUIText m_Score;
	
	public GUIText m_Rank;
	public GUIText m_RankNone;
	
	public GUIText m_RecordHI;
	public GUIText m_Record;
	
	public GUITexture m_Update;
	public Texture2D	m_Update1;
	public Texture2D	m_Update2;
	public cInputButton m_UpdateBtn;

	bool m_isNewRecord = false;
	public GUITexture m_NewRecord;
	public Texture2D[]	m_NewRecordTextures;
	
	bool m_isDouble = false;
	public GUITexture m_Double;
	public Texture2D[]	m_DoubleTextures;
	
	public int			m_Con;
	/// <summary>
	/// Decimal digit count of m_Con, at least 1, written by both Set methods and read by OnGUI's
	/// digit loop.
	/// </summary>
	private int			m_Cipher;

	private bool				m_Show = false;
	/// <summary>
	/// Vertical lift for the m_Con row: 30 pixels when ActiveUserIndex is 2, otherwise 20.
	/// </summary>
	private	float				plusPosY;
	private Texture2D			m_ConTexture;
	private Texture2D[]			m_ConNumTextures;
	
	private Texture2D			m_LevelTexture;
	private Texture2D			m_NextLevelTexture;
	private int					m_Level = 0;
	private int					m_Exp = 0;
	
	private string				m_LevelString = "";
	private string				m_NextLevelString = "";
	
	private Texture2D			m_WhiteSlashTexture;
	private Texture2D[]			m_WhiteText;
	
	public Texture2D			m_ExpBarBG;
	public Texture2D			m_ExpBarContent;
	
	private int					m_FrameCnt = 0;
	private int					m_CurIndex = 0;
	private int					m_ScoreFrameCnt = 0;
	
	/// <summary>
	/// Ensures the server requests go out once per successful connection; it is cleared while the
	/// connecting window is still waiting.
	/// </summary>
	private bool				m_SendData = false;
	
	void Awake()
	{
		m_TotalScore.material.color = Color.black;
		m_Score.material.color = Color.red;
		
		// Rank and record labels are null-checked because a panel may leave them unassigned, while
		// the total and score labels are used unchecked.
		if(m_Rank != null)
		{
			m_Rank.material.color = Color.black;
		}
		
		if(m_Record != null)
		{
			m_Record.material.color = Color.black;
		}
		
		if(m_RecordHI != null)
		{
			m_RecordHI.material.color = Color.black;
		}
		
		if(m_RankNone != null)
		{
			m_RankNone.material.color = Color.black;
		}
		
		m_ConTexture = cResourcesManager.getConTexture();
		
		m_ConNumTextures = new Texture2D[10];
		// Digit textures are cached for indices 0 to 9 so OnGUI can index them directly by digit
		// value.
		for(int i = 0 ; i < 10 ; ++i)
		{
			m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);	
		}
		m_WhiteText = new Texture2D[10];
		for(int i = 0; i < 10 ; i++)
		{
			m_WhiteText[i] = cResourcesManager.getCashNumTexture(i);
		}
		
		m_WhiteSlashTexture = cResourcesManager.getCashNumSlashTexture();
		
		if(cGlobalManager.instance.ActiveUserIndex == 2)
		{
			// The update button texture depends on device language, with the same texture for both
			// its up and down states.
			if(cDeviceManager.Language == LanguageType.GUK)
			{
				m_Update.texture = m_Update1;
				m_UpdateBtn.m_UpTexture = m_Update1;
				m_UpdateBtn.m_DownTexture = m_Update1;
			}
			else
			{
				m_Update.texture = m_Update2;
				m_UpdateBtn.m_UpTexture = m_Update2;
				m_UpdateBtn.m_DownTexture = m_Update2;
			}
			
			plusPosY = 30f;
		}
		else
		{
			plusPosY = 20f;
		}
	}

	void FixedUpdate () 
	{
		// Counts fixed steps, and on the 16th step the added-score label toggles and the count
		// restarts, making it blink.
		m_ScoreFrameCnt ++;
		if ( 15 < m_ScoreFrameCnt)
		{
			m_Score.enabled = !m_Score.enabled;
			m_ScoreFrameCnt = 0;
		}	
		
		if(cGlobalManager.instance.ActiveUserIndex == 2)
		{
			if(cWindowManager.instance.WindowOn)
			{
				// Once the connection attempt ends, success sends the requests once and waits for
				// the version check, while failure swaps in an OK window.
				if("CONNECTING" == cWindowManager.instance.Name)
				{
					if(cNetworkClient.instance.ConnectionEnd)
					{
						if(cNetworkClient.instance.Connected)
						{
						
							if(m_SendData == false)
							{
								cNetworkClient.instance.send_ReqUserIndex();
								cNetworkClient.instance.send_ReqPlayInfo();
								cNetworkClient.instance.send_ReqOlympicPlayInfo();
								cNetworkClient.instance.send_ReqOSInfo();
								cNetworkClient.instance.send_ReqLanguageInfo();
								cNetworkClient.instance.send_ReqVersionCheck();
								
								// SendChallengeData runs when the version check arrives and
								// removes itself from the event.
								cNetworkClient.instance.versionCheck += SendChallengeData;
								
								m_SendData = true;
							}
						}
						else
						{
							cWindowManager.instance.DestroyCurWindow();

							cWindowManager.instance.CreateOKWindow("CONNECT_FAILED", 
								new Rect(240, 160, 240, 100), 
								cTextManager.instance.GetString(gameString_e.DLG_TEXT_1));
						}
					}
					else
					{
						// While the attempt is still running, a Result of 1 cancels it and closes
						// the window. m_SendData is cleared either way.
						if(cWindowManager.instance.Result == 1)
						{
							m_SendData = false;
							
							cNetworkClient.instance.CancelConnecting();
							cWindowManager.instance.DestroyCurWindow();
						}
						else
						{
							m_SendData = false;
						}
					}
				}
				else if("CONNECT_FAILED" == cWindowManager.instance.Name)
				{
					if(cWindowManager.instance.Result == 1)
					{
						cWindowManager.instance.DestroyCurWindow();
					}
				}
				else if("NEED_UPDATE" == cWindowManager.instance.Name)
				{
					// On the update prompt, Result 1 disconnects and opens the review URL
					// constant, and Result 2 only disconnects.
					if(cWindowManager.instance.Result == 1)
					{
						cWindowManager.instance.DestroyCurWindow();
						cNetworkClient.instance.DisconnectFromServer();
						Application.OpenURL(GalrarexManager.REVIEW_URL);
					}
					else if(cWindowManager.instance.Result == 2)
					{
						cNetworkClient.instance.DisconnectFromServer();
						cWindowManager.instance.DestroyCurWindow();
					}
				}
			}
			
			if(m_isNewRecord)
			{
				m_FrameCnt++;
				
				// Advances the badge one texture every 5 fixed steps, wrapping by modulo, e.g.
				// with 3 textures the index sequence is 0, 1, 2, 0.
				if(4 < m_FrameCnt )
				{
					m_NewRecord.texture = m_NewRecordTextures[m_CurIndex++ % m_NewRecordTextures.Length];
					m_FrameCnt = 0;
				}
			}
			
			if(m_UpdateBtn.ButtonUp)
			{
				// The connect is delayed 0.3 seconds, while the connecting window is created
				// immediately, so the window handling above is already in place when the attempt
				// runs.
				cNetworkClient.instance.Invoke("ConnectToServer", 0.3f);
				
				CobDebug.Log(111);
				cWindowManager.instance.CreateConnectingServerWindow("CONNECTING",new Rect(240, 160, 240, 100));
				m_UpdateBtn.ResetUpDown();
			}
		}
		else if(m_isDouble)
		{
			// The double badge animates only outside ActiveUserIndex 2 and shares the frame
			// counter and index with the new-record badge.
			m_FrameCnt++;
			if(4 < m_FrameCnt )
			{
				m_Double.texture = m_DoubleTextures[m_CurIndex++ % m_DoubleTextures.Length];
				m_FrameCnt = 0;
			}
		}
	}
	
	void OnGUI()
	{
		if(!m_Show)
			return;
		// Drawing only on Repaint keeps the textures from being drawn again for layout and input
		// events.
		if(Event.current.type != EventType.Repaint)
			return;
		
		// Position is a screen fraction from the transform, e.g. x 0.04 on a 480-wide screen gives
		// 0.5 × 480 = 240, and y 0 on a 320-high screen gives 160 − 114 = 46.
		m_ConPos = new Vector2(Screen.width * (transform.position.x + 0.46f), 
			Screen.height * (0.5f - transform.position.y) -114);
		
		Graphics.DrawTexture(new Rect(m_ConPos.x, m_ConPos.y - plusPosY, 16, 15), m_ConTexture);
		
		float xPos = 18;
		int	  iNum = 0;
		for(int i = 0 ; i < m_Cipher ; ++i)
		{
			// Digits come out most significant first, e.g. m_Con 307 with m_Cipher 3 gives
			// 307/100%10 = 3, then 0, then 7. Each is drawn at 75% size and moves xPos by its
			// scaled width.
			iNum = (m_Con / (int)Mathf.Pow(10, (m_Cipher - i - 1))) % 10;
			
			Graphics.DrawTexture(new Rect(xPos + m_ConPos.x, m_ConPos.y + 1 - plusPosY,
				0.75f * m_ConNumTextures[iNum].width, 0.75f * m_ConNumTextures[iNum].height), m_ConNumTextures[iNum]);
			xPos += m_ConNumTextures[iNum].width * 0.75f;
		}
		
		if(cGlobalManager.instance.ActiveUserIndex != 2 && cTutorialManager.instance.TutorialMode == false)
		{
			
			// These assignments change the label style of the current GUI skin, so they remain in
			// effect for later GUI drawing.
			GUI.skin.label.alignment = TextAnchor.LowerLeft;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.font = cFontManager.instance.Font14English;
			
			float deltaY = 42.0f;
			
			Rect r = new Rect(m_ConPos.x - 70, m_ConPos.y, 0, 0);
			
			// Level
			GUI.DrawTexture(new Rect(r.x + 5, r.y + deltaY - 38, 18, 18), m_LevelTexture);
			GUI.Label(new Rect(r.x + 25, r.y + deltaY - 38, 100, 20), m_LevelString);
			
			// NextLevel
			if(null != m_NextLevelTexture)
			{
				GUI.skin.label.alignment = TextAnchor.LowerRight;
				GUI.DrawTexture(new Rect(r.x + 155, r.y + deltaY - 38, 18, 18), m_NextLevelTexture);
				GUI.Label(new Rect(r.x + 55, r.y + deltaY - 38, 100, 20), m_NextLevelString);
			}
			
			// Exp Bar
// ------------------------------------------------------
			float fRate = 0;
			int iTotalExp = 0;		
			// Below the second-highest level the bar shows progress between this level's limit and
			// the next, e.g. limits 100 and 300 with m_Exp 200 give (200−100)/(300−100) = 0.5.
			// Otherwise the bar is full and the current limit is shown as the total.
			if(m_Level < cClientInfo.getMaxLevel() - 1)
			{
				iTotalExp = cClientInfo.getLevelLimit(m_Level + 1);
				fRate = (float)(m_Exp - cClientInfo.getLevelLimit(m_Level)) / 
					(float)(iTotalExp - cClientInfo.getLevelLimit(m_Level));
			}
			else
			{
				iTotalExp = cClientInfo.getLevelLimit(m_Level);
				fRate = 1.0f;
			}
			
			// Clamped only from above, so the filled part never exceeds the bar's 173-pixel width.
			if(fRate > 1.0f) fRate = 1.0f;
			
			Graphics.DrawTexture(new Rect(r.x + 5, r.y + deltaY - 18, 173, 14), m_ExpBarBG);
			// The source rect takes fRate as a horizontal texture fraction, so the filled part is
			// cropped rather than squashed.
			Graphics.DrawTexture(new Rect(r.x + 5, r.y + deltaY - 18, 173 * fRate, 14), m_ExpBarContent, 
				new Rect(0, 0, fRate, 1), 0, 0, 0, 0);
			
			
			
			iNum = 0;
			xPos = 0;
			
			// 그려질 숫자의 총 너비를 구함 =============
			int totalX = 0;
			// Digit count is 1 + floor(log10(n)), e.g. 1234 gives 4. This first pass only sums the
			// widths of m_Exp, the slash and iTotalExp so the text can be centered.
			for (int i = 0 ; i < 1 + (int)Mathf.Log10(m_Exp) ; ++i)
			{
				iNum = (m_Exp / (int)Mathf.Pow(10 , 
					1 + (int)Mathf.Log10(m_Exp) - i - 1)) % 10;
				totalX += m_WhiteText[iNum].width;
			}
			totalX += m_WhiteSlashTexture.width;
			
			for (int i = 0 ; i < 1 + (int)Mathf.Log10(iTotalExp) ; ++i)
			{
				iNum = (iTotalExp / (int)Mathf.Pow(10 , 
					1 + (int)Mathf.Log10(iTotalExp) - i - 1)) % 10;
				totalX += m_WhiteText[iNum].width;
			}
			// ===============================
			
			// 그려질 숫자 현재 경험치 스트링
			for (int i = 0 ; i < 1 + (int)Mathf.Log10(m_Exp) ; ++i)
			{
				iNum = (m_Exp / (int)Mathf.Pow(10 , 
					1 + (int)Mathf.Log10(m_Exp) - i - 1)) % 10;
				
				// Starts half the total width left of the bar's midpoint, 86.5 being half of 173,
				// so the whole "exp/total" string is centered.
				Graphics.DrawTexture(new Rect(r.x + 5 + 86.5f - totalX * 0.5f + xPos, 
					r.y + deltaY - 17,
					m_WhiteText[iNum].width, 
					m_WhiteText[iNum].height), m_WhiteText[iNum]);
				xPos += m_WhiteText[iNum].width;
			}
			
			Graphics.DrawTexture(new Rect(r.x + 5 + 86.5f - totalX * 0.5f + xPos, r.y + deltaY - 17,
				m_WhiteSlashTexture.width, 
				m_WhiteSlashTexture.height), m_WhiteSlashTexture);
			xPos += m_WhiteSlashTexture.width;
			
			// 그려질 숫자 다음 레벨 경혐치 스트링 
			for (int i = 0 ; i < 1 + (int)Mathf.Log10(iTotalExp) ; ++i)
			{
				iNum = (iTotalExp / (int)Mathf.Pow(10 , 
					1 + (int)Mathf.Log10(iTotalExp) - i - 1)) % 10;
				
				Graphics.DrawTexture(new Rect(r.x + 5 + 86.5f - totalX * 0.5f + xPos, r.y + deltaY - 17,
					m_WhiteText[iNum].width, m_WhiteText[iNum].height), m_WhiteText[iNum]);
				xPos += m_WhiteText[iNum].width;
			}
		}
	}

	/// <summary>
	/// m_Cipher is floor(log10(con)) + 1 for con above zero and 1 for zero, e.g. 45 gives 2, so
	/// zero still draws one 0 digit. The level is derived from totalScore as experience, and
	/// activating the object with m_Show set starts OnGUI drawing.
	/// </summary>
	public void SetWinResult(int totalScore ,int score ,int con , bool isDouble)
	{
		m_TotalScore.text = totalScore.ToString();
		m_Score.text = "+" + score.ToString();
		
		m_Con = con;
		if(m_Con != 0)
		{
			m_Cipher = (int)Mathf.Log10(m_Con);
		}
		else
		{
			m_Cipher = 0;
		}
		m_Cipher++;
		
		m_Exp = totalScore;
		m_Level = cClientInfo.instance.GetLevelByExp(totalScore);
		m_LevelTexture = cResourcesManager.getLevelTextures(m_Level);
		m_NextLevelTexture = cResourcesManager.getLevelTextures(m_Level + 1);
		
		m_LevelString = cTextManager.instance.GetString(gameString_e.GAME_TEXT_LEVEL)
			+ cClientInfo.getLevelGradeLevel(m_Level);
		
		m_NextLevelString = cTextManager.instance.GetString(gameString_e.GAME_TEXT_LEVEL)
			+ cClientInfo.getLevelGradeLevel(m_Level + 1);
		
		m_isDouble = isDouble;
		m_Double.enabled = m_isDouble;
		
		gameObject.SetActiveRecursively(true);
		m_Show = true;
	}
	public void SetChallengeResult(int totalScore ,int score ,int con, int rank, float recordHI, float record , bool isNewRecord)
	{
		m_TotalScore.text = totalScore.ToString();
		m_Score.text = "+" + score.ToString();
		
		// A rank of 0 or below shows the no-rank text instead of a number.
		if(rank <= 0)
		{
			m_Rank.enabled = false;
			m_RankNone.enabled = true;
			m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
		}
		else
		{
			m_Rank.text = rank.ToString();
			m_Rank.enabled = true;
			m_RankNone.enabled = false;
		}
		
		// Formatting follows the loaded scene: times get two decimals and " sec", counts stay
		// plain, and Rhino distances get " m", with 1.0 or less shown as Failed. Other scenes
		// leave both record texts unchanged.
		if(Application.loadedLevelName == "G1_Sprint")
		{
			m_RecordHI.text = recordHI.ToString("n2") + " sec";
			m_Record.text = record.ToString("n2") + " sec";
		}
		
		if(Application.loadedLevelName == "G2_JumpRope")
		{
			m_RecordHI.text = recordHI.ToString();
			m_Record.text = record.ToString();
		}
		
		if(Application.loadedLevelName == "G3_Octopus")
		{
			m_RecordHI.text = recordHI.ToString();
			m_Record.text = record.ToString();
		}
		if(Application.loadedLevelName == "G4_Rhino")
		{
			m_RecordHI.text = recordHI.ToString()+ " m";
			if(record > 1.0f)
				m_Record.text = record.ToString() + " m";
			else
				m_Record.text 			=	"Failed";
		}
		
		if(Application.loadedLevelName == "G5_Balance")
		{
			m_RecordHI.text = recordHI.ToString("n2") + " sec";
			m_Record.text = record.ToString("n2") + " sec";
		}
		
		m_Con = con;
		if(m_Con != 0)
		{
			m_Cipher = (int)Mathf.Log10(m_Con);
		}
		else
		{
			m_Cipher = 0;
		}
		
		m_Cipher++;
		
		// FixedUpdate animates the new-record badge only when ActiveUserIndex is 2.
		m_isNewRecord = isNewRecord;
		
		m_NewRecord.enabled = isNewRecord;
		
		gameObject.SetActiveRecursively(true);
		m_Show = true;
	}
	
	/// <summary>
	/// Runs from the versionCheck event. A server version above 120 replaces the connecting window
	/// with an update prompt; otherwise rank and best record for the loaded scene are refreshed
	/// from client info, the connection is closed and the window removed.
	/// </summary>
	void SendChallengeData()
	{
		if(cClientInfo.instance.ServerVersion > 120)
		{
			cWindowManager.instance.DestroyCurWindow();
			cWindowManager.instance.CreateYesOrNoWindow("NEED_UPDATE", 
				new Rect(240, 160, 240, 100), 
				cTextManager.instance.GetString(gameString_e.INGAME_NEED_UPDATE));
		}
		else
		{
			
			if(Application.loadedLevelName == "G1_Sprint")
			{
				if(cClientInfo.instance.RunRank <= 0)
				{
					m_Rank.enabled = false;
					m_RankNone.enabled = true;
					m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
				}
				else
				{
					m_Rank.text = cClientInfo.instance.RunRank.ToString();
					m_Rank.enabled = true;
					m_RankNone.enabled = false;
				}
				m_RecordHI.text = cClientInfo.instance.RunBestTime.ToString("n2") + " sec";
			}
			
			if(Application.loadedLevelName == "G2_JumpRope")
			{
				if(cClientInfo.instance.JumpRopeRank <= 0)
				{
					m_Rank.enabled = false;
					m_RankNone.enabled = true;
					m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
				}
				else
				{
					m_Rank.text = cClientInfo.instance.JumpRopeRank.ToString();
					m_Rank.enabled = true;
					m_RankNone.enabled = false;
				}
				
				m_RecordHI.text = cClientInfo.instance.JumpRopeBestCount.ToString();
			}
			
			if(Application.loadedLevelName == "G3_Octopus")
			{
				if(cClientInfo.instance.OctoRank <= 0)
				{
					m_Rank.enabled = false;
					m_RankNone.enabled = true;
					m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
				}
				else
				{
					m_Rank.text = cClientInfo.instance.OctoRank.ToString();
					m_Rank.enabled = true;
					m_RankNone.enabled = false;
				}
				
				m_RecordHI.text = cClientInfo.instance.OctoBestCount.ToString();
			}
			if(Application.loadedLevelName == "G4_Rhino")
			{
				if(cClientInfo.instance.RhinoRank <= 0)
				{
					m_Rank.enabled = false;
					m_RankNone.enabled = true;
					m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
				}
				else
				{
					m_Rank.text = cClientInfo.instance.RhinoRank.ToString();
					m_Rank.enabled = true;
					m_RankNone.enabled = false;
				}
				
				// As in SetChallengeResult, a best distance of 1.0 or less is shown as Failed.
				if(cClientInfo.instance.RhinoBestDistance > 1.0f)
					m_RecordHI.text = cClientInfo.instance.RhinoBestDistance.ToString() + " m";
				else
					m_RecordHI.text 			=	"Failed";
			}
			
			if(Application.loadedLevelName == "G5_Balance")
			{
				if(cClientInfo.instance.BalanceRank <= 0)
				{
					m_Rank.enabled = false;
					m_RankNone.enabled = true;
					m_RankNone.text = cTextManager.instance.GetString(gameString_e.CHALLENGE_RANK_NONE);
				}
				else
				{
					m_Rank.text = cClientInfo.instance.BalanceRank.ToString();
					m_Rank.enabled = true;
					m_RankNone.enabled = false;
				}
				
				m_RecordHI.text = cClientInfo.instance.BalanceBestTime.ToString("n2") + " sec";
			}
			
			cNetworkClient.instance.DisconnectFromServer();
			cWindowManager.instance.DestroyCurWindow();
		}
		
		// Unsubscribing on both paths keeps a later version check from running this handler again.
		cNetworkClient.instance.versionCheck -= SendChallengeData;
	}
}
