/*
 * Shows one player's profile: level, ID, country, points, matchup and arcade records, and the rank
 * and score in one selected mini-game, plus a rotatable character preview. The arrow button cycles
 * through five games by calling SetGameMode, which caches the texture, rank text, font and offset
 * that OnGUI draws. The OK button sets m_Res to 1. Each frame Update reads the buttons and a drag
 * on the preview area. The drag changes a target angle, and UpdateCharacterRotation eases the
 * shared cCreateCharacter model toward it. After a pause it sends the model back to its starting
 * angle.
 */
using UnityEngine;

public class cUIRankingOlympicUserWindow : cUIWindow
{
	public Texture2D m_BlackTexture;
	public Texture2D m_OKUpTexture;
	public Texture2D m_OKDownTexture;

    public Texture2D m_MatchupRankTexture;
	public Texture2D m_PointTexture;
    public Texture2D m_WinTexture;
    public Texture2D m_ArcadeRankTexture;
    public Texture2D m_RoundTexture;
    public Texture2D m_100MTexture;
    public Texture2D m_JumpRopeTexture;
    public Texture2D m_RhinoTexture;
    public Texture2D m_OctoTexture;
    public Texture2D m_BalanceTexture;
	
	public Texture2D m_TimeTexture;
	public Texture2D m_CountTexture;
	public Texture2D m_DistanceTexture;
	public Texture2D m_RankTexture;
	
	public Texture2D m_ConnectTexture;
	public Texture2D m_OffTexture;
	public Texture2D m_OnTexture;
	public Texture2D m_PlayTexture;

	public Texture2D m_RightArrowTexture;
	
	public Texture2D m_LineTexture;

	public Font m_NameFont;
    public Font m_NoneFont;

	public int m_Level;
	public string m_ID = "WWWWWWWWWW";
	public int m_Point;
	public int m_Country = 152;
	public int m_MatchupRank = 123;
    public int m_Win = 100;
    public int m_Lose = 10;
    public int m_Draw = 10;
    public int m_WinPercent = 60;
    public int m_ArcadeRank = 123;
    public int m_Score = 1000;
    public int m_Round = 115;
    public int m_100MRank = 123;
    public float m_100MTime = 10.11f;
    public int m_JumpRopeRank = 123;
    public int m_JumpRopeCount = 1000;
    public int m_RhinoRank = 123;
    public int m_RhinoDistance = 1345;
    public int m_OctoRank = 123;
    public int m_OctoCount = 12345;
    public int m_BalanceRank = 123;
    public float m_BalanceTime = 30.01f;
	
	/// <summary>
	/// Values above 1 also show the Play texture in OnGUI.
	/// </summary>
	public int m_State = 0;	// 0 == Off, 1 == On, 2 == Play
	
	private Rect okRect;
	public cCobButton m_OkBtn;

	/// <summary>
	/// Index into the five games handled by SetGameMode, wrapped with m_MaxGameMode.
	/// </summary>
	private int m_CurGameMode = 0;
	private int m_MaxGameMode = 5;

	private cCobButton m_ArrowBtn;
	private Rect arrowRect;
	
	private Texture2D m_CurGameTexture;
	private string m_CurGameRank;
	private string m_CurGamePoint;
	private Texture2D m_CurGamePointTexture;
	/// <summary>
	/// Vertical lift of the game-rank label, set by SetGameMode: 5 for a number, 3 for the "none"
	/// text.
	/// </summary>
	private float m_CurGameYOffset = 5.0f;

	public Rect m_CharRect;
	/// <summary>
	/// Drag area for rotating the preview, in GUI coordinates with y pointing down.
	/// </summary>
	private Rect m_CharacterScrollRect = new Rect(60, 35, 165, 260);
	/// <summary>
	/// Finger tracked for the current drag; -1 until a press inside the drag area records one.
	/// </summary>
	private int m_CharacterScrollFingerId = -1;
	
	private Vector2 m_CharacterScrollMousePrevPos;
	private bool m_CharacterScrollState = false;
	/// <summary>
	/// Target yaw set by the drag; the current angle eases toward it, and it resets to the init
	/// angle (0 by default) after a pause.
	/// </summary>
	private float m_CharacterRotateDistAngle;
	private float m_CharacterRotateCurAngle;
	private float m_CharacterRotateInitAngle;
	
	private float m_CharacterScrollBackTimeLimit = 1.0f;
	private float m_CharacterScrollTime = 0.0f;

	private Font m_CurGameRankFont;

	private int m_TotalCount;

	void Start()
	{
		// The level is derived from m_Point, so m_Point must be set before Start runs.
		m_Level = cClientInfo.instance.GetLevelByExp(m_Point);
        m_TotalCount = m_Win + m_Lose + m_Draw;

		SetRect();
		
		m_OkBtn = new cCobButton(okRect, m_OKUpTexture, m_OKDownTexture, string.Empty, true);
		m_ArrowBtn = new cCobButton(arrowRect, m_RightArrowTexture, m_RightArrowTexture, string.Empty, true);

		SetGameMode(0);
		
		// When the shown profile is the local user's, the connection state reads On.
		if (cClientInfo.instance.UserID == m_ID)
			m_State = 1;
	}
	
	void Update()
	{
		if (m_Type == processType_e.pt_inEnd)
		{
			// The touch area is shifted down by the OK texture's height, toward the OK button
			// placed at the window's lower edge.
			Rect touchRect = new Rect(
				m_Rect.x - m_Rect.width * 0.5f,
				Screen.height - (m_Rect.y + m_Rect.height * 0.5f + m_OKUpTexture.height),
				m_Rect.width,
				m_Rect.height);
			
			cInputManager.InputState inputState = cInputManager.instance.GetInputState(touchRect);
			
			m_OkBtn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
			m_ArrowBtn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
		}
		else
		{
			// Outside pt_inEnd only the OK button gets neutral input; the arrow button is not
			// processed then.
			m_OkBtn.process(Vector2.zero, false, false, false );
		}
		
		
		if( m_OkBtn.ButtonUp )
		{
			cSoundManager.instance.PlayNoButtonSound();
			m_Res = 1;
			m_OkBtn.ResetUpDown();
		}
		else if( m_ArrowBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			// Wraps the game index, e.g. from 4 back to 0, and refreshes the cached display
			// values.
			m_CurGameMode = (m_CurGameMode + 1) % m_MaxGameMode;
			SetGameMode(m_CurGameMode);
			m_ArrowBtn.ResetUpDown();
		}

		// Preview rotation runs every frame, whatever the transition state.
		UpdateCharacter();
		UpdateCharacterRotation();
	}
	
	public override void FixedUpdate()
	{
		switch (m_Type)
		{
		case processType_e.pt_in: processIn(); break;
		case processType_e.pt_inEnd: break;
		case processType_e.pt_out: processOut(); break;
		case processType_e.pt_outEnd: DestroyImmediate(gameObject); break;
		}
		
		ButtonFixedProcess();

	}
	
	private void ButtonFixedProcess()
	{
		m_OkBtn.fixedProcess();
		m_ArrowBtn.fixedProcess();
	}
	
	public override void processIn()
	{
		base.processIn();
		SetRect();
		m_OkBtn.SetPosition(new Vector2(okRect.x, okRect.y));
		m_ArrowBtn.SetPosition(new Vector2(arrowRect.x, arrowRect.y));
	}
	
	public override void processOut()
	{
		base.processOut();
		SetRect();
		m_OkBtn.SetPosition(new Vector2(okRect.x, okRect.y));
		m_ArrowBtn.SetPosition(new Vector2(arrowRect.x, arrowRect.y));
	}
	
	private void SetRect()
	{
		// The OK button is centred vertically on the window's lower edge, 2 px higher, and 121 px
		// left of m_Rect.x.
		okRect = new Rect(
			m_Rect.x - 121,
			m_Rect.y + m_Rect.height * 0.5f - (m_OKUpTexture.height * 0.5f) - 2,
			m_OKUpTexture.width, m_OKUpTexture.height);

		arrowRect = new Rect(m_Rect.x + 125, m_Rect.y + 45, 41, 41);
	}
	
	public override void OnGUI()
	{
		if (m_Type == processType_e.pt_in || m_Type == processType_e.pt_inEnd)
		{
			// A half-transparent black layer covers the whole screen while the window enters or
			// stays open; alpha goes back to 1 before the window itself is drawn.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), m_BlackTexture);
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
		
		base.OnGUI();

		m_OkBtn.Draw();

		// These label settings change the shared GUI.skin, so they carry over to later GUI
		// drawing.
		GUI.skin.label.font = m_NameFont;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.black;

		GUI.DrawTexture(new Rect(m_Rect.x - 17, m_Rect.y - 130, 2, 260), m_LineTexture);

		GUI.DrawTexture(new Rect(m_Rect.x - 10, m_Rect.y - 130, 18, 18), cResourcesManager.getLevelTextures(m_Level));
		GUI.Label(new Rect(m_Rect.x + 10, m_Rect.y - 132, 150, 30), m_ID);
		GUI.DrawTexture(new Rect(m_Rect.x + 145, m_Rect.y - 129, 24, 16), cResourcesManager.getCountryTexture(m_Country));

		GUI.DrawTexture(new Rect(m_Rect.x - 10, m_Rect.y - 105, 180, 2), m_LineTexture);

		// addY is a running cursor down the stat column; labels sit 5 px above their icon row.
		float addY = m_Rect.y - 105;
		addY += 12.0f;
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_PointTexture.width, 14), m_PointTexture);
		GUI.Label(new Rect(m_Rect.x + 45, addY - 5.0f, 100, 20), m_Point.ToString());
		addY += 24.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 180, 2), m_LineTexture);
		addY += 9.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_MatchupRankTexture.width, 14), m_MatchupRankTexture);
		// Ranks of 0 or below show the "none" string in m_NoneFont, 2 px lower for English, and
		// the name font is restored afterwards.
		if (m_MatchupRank > 0)
        {
			GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f, 100, 20), m_MatchupRank.ToString());
        }
        else
        {
			GUI.skin.label.font = m_NoneFont;
            if (cDeviceManager.Language == LanguageType.English)
                GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f + 2.0f, 100, 20), cTextManager.instance.GetString(gameString_e.none));
            else
			    GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f, 100, 20), cTextManager.instance.GetString(gameString_e.none));
			GUI.skin.label.font = m_NameFont;
        }
        addY += 19.0f;

		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_WinTexture.width, 14), m_WinTexture);
		GUI.Label(new Rect(m_Rect.x + 45, addY - 5.0f, 100, 20), m_Win.ToString() + "/" + m_TotalCount.ToString());
		// The zero-total check avoids dividing by zero; otherwise the percentage is truncated,
		// e.g. 100 wins of 120 gives 83.33, shown as 83%.
		if (m_TotalCount == 0)
			GUI.Label(new Rect(m_Rect.x + 130, addY - 5.0f, 100, 20), "0%");
		else
			GUI.Label(new Rect(m_Rect.x + 130, addY - 5.0f, 100, 20), ((int)((float)m_Win / (float)m_TotalCount * 100)).ToString() + "%");
		addY += 21.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 180, 2), m_LineTexture);
		addY += 9.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_ArcadeRankTexture.width, 14), m_ArcadeRankTexture);
		if (m_ArcadeRank > 0)
        {
			GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f, 100, 20), m_ArcadeRank.ToString());
        }
        else
        {
			GUI.skin.label.font = m_NoneFont;
            if (cDeviceManager.Language == LanguageType.English)
                GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f + 2.0f, 100, 20), cTextManager.instance.GetString(gameString_e.none));
            else
			    GUI.Label(new Rect(m_Rect.x + 90, addY - 5.0f, 100, 20), cTextManager.instance.GetString(gameString_e.none));
			GUI.skin.label.font = m_NameFont;
        }
        addY += 19.0f;

		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_RoundTexture.width, 14), m_RoundTexture);
		GUI.Label(new Rect(m_Rect.x + 45, addY - 5.0f, 100, 20), m_Round.ToString());

		addY += 21.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 180, 2), m_LineTexture);
		addY += 5.0f;
		
		// The game texture, rank text and font, and point text and icon come from SetGameMode.
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 135, 22), m_CurGameTexture);
		addY += 27.0f;
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 37, 14), m_RankTexture);
		GUI.skin.label.font = m_CurGameRankFont;
		GUI.Label(new Rect(m_Rect.x + 45, addY - m_CurGameYOffset, 100, 20), m_CurGameRank);
		GUI.skin.label.font = m_NameFont;

		addY += 19.0f;
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_CurGamePointTexture.width, m_CurGamePointTexture.height), m_CurGamePointTexture);
		GUI.Label(new Rect(m_Rect.x + 45, addY - 5.0f, 100, 20), m_CurGamePoint);
		
		addY += 21.0f;
		// The arrow button is drawn at arrowRect, set by SetRect, not at addY.
		m_ArrowBtn.Draw();
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, 180, 2), m_LineTexture);

		addY += 12.0f;
		
		GUI.DrawTexture(new Rect(m_Rect.x - 10, addY, m_ConnectTexture.width, 14), m_ConnectTexture);
		Texture2D stateTexture;
		
		if (m_State == 0)
		{
			stateTexture = m_OffTexture;
		}
		else if (m_State == 1)
		{
			stateTexture = m_OnTexture;
		}
		else
		{
			stateTexture = m_PlayTexture;
		}
		
		GUI.DrawTexture(new Rect(m_Rect.x + 50, addY - 2, 51, 19), stateTexture);

		// The 320-px character image is drawn with its top imageSize above m_Rect.y, so with both
		// BigHead and LongHead it sits 45 px lower.
		float imageSize = 220.0f;
		if ( cCreateCharacter.instance.BigHead && cCreateCharacter.instance.LongHead )
		{
			imageSize = 175.0f;
		}

		GUI.DrawTexture(new Rect(m_Rect.x - 260, m_Rect.y - imageSize, 320, 320), cCreateCharacter.instance.RenderTexture);
	}

	/// <summary>
	/// Mode 0 is the 100 m race, then jump rope, rhino, octo and balance; any other value leaves
	/// the cached values unchanged. Times of -1 show as "0.00 sec", and "n2" formats to two
	/// decimals.
	/// </summary>
	private void SetGameMode(int gameMode)
	{
		switch (gameMode)
		{
		case 0:
			m_CurGameTexture = m_100MTexture;
			m_CurGameRank = m_100MRank.ToString();
			if (m_100MTime == -1)
				m_CurGamePoint = "0.00" + " sec";
			else
				m_CurGamePoint = m_100MTime.ToString("n2") + " sec";
			m_CurGamePointTexture = m_TimeTexture;
			break;
		case 1:
			m_CurGameTexture = m_JumpRopeTexture;
			m_CurGameRank = m_JumpRopeRank.ToString();
			m_CurGamePoint = m_JumpRopeCount.ToString();
			m_CurGamePointTexture = m_CountTexture;
			break;
		case 2:
			m_CurGameTexture = m_RhinoTexture;
			m_CurGameRank = m_RhinoRank.ToString();
			m_CurGamePoint = m_RhinoDistance.ToString() + " m";
			m_CurGamePointTexture = m_DistanceTexture;
			break;
		case 3:
			m_CurGameTexture = m_OctoTexture;
			m_CurGameRank = m_OctoRank.ToString();
			m_CurGamePoint = m_OctoCount.ToString();
			m_CurGamePointTexture = m_CountTexture;
			break;
		case 4:
			m_CurGameTexture = m_BalanceTexture;
			m_CurGameRank = m_BalanceRank.ToString();
			if (m_BalanceTime == -1)
				m_CurGamePoint = "0.00" + " sec";
			else
				m_CurGamePoint = m_BalanceTime.ToString("n2") + " sec";
			m_CurGamePointTexture = m_TimeTexture;
			break;
		}

		// The rank is tested as text, so ranks 0 and -1 both show the "none" string with its own
		// font and offset.
		if ("0" == m_CurGameRank || "-1" == m_CurGameRank)
		{
			m_CurGameRank = cTextManager.instance.GetString(gameString_e.none);
			m_CurGameRankFont = m_NoneFont;
			m_CurGameYOffset = 3;
		}
		else
		{
			m_CurGameRankFont = m_NameFont;
			m_CurGameYOffset = 5;
		}
	}

	private void UpdateCharacter()
	{
		// Converts the drag area to screen y-up; e.g. with Screen.height 640, yMax 295 gives y
		// 345.
		Rect RotateRect = new Rect(m_CharacterScrollRect.x, Screen.height - m_CharacterScrollRect.yMax, m_CharacterScrollRect.width, m_CharacterScrollRect.height);
		
		cInputManager.InputState inputState = cInputManager.instance.GetInputState(RotateRect);
		
		// Input is read by finger id, so a drag keeps working after it leaves the area.
		cInputManager.InputState dragInput = cInputManager.instance.GetInputState(m_CharacterScrollFingerId);
		
		if (inputState.Down)
		{
			m_CharacterScrollState = true;
			m_CharacterScrollMousePrevPos = inputState.Position;
			m_CharacterScrollFingerId = inputState.FingerId;
		}
		else if (m_CharacterScrollState && dragInput.State == true)
		{
			// Horizontal movement adds to the target angle with its sign flipped: moving 10 px
			// right lowers it by 10.
			m_CharacterRotateDistAngle += m_CharacterScrollMousePrevPos.x - dragInput.Position.x;
			m_CharacterScrollMousePrevPos = dragInput.Position;
		}
		else if (dragInput.Up)
		{
			m_CharacterScrollState = false;
		}
	}

	private void UpdateCharacterRotation()
	{
		if (null == cCreateCharacter.instance.Character)
			return;
		
		if (m_CharacterRotateDistAngle > m_CharacterRotateCurAngle)
		{
			// Moves 20% of the remaining gap each frame, e.g. 0 toward 10 gives 2, then 3.6, and
			// snaps once within 0.1 so it finishes.
			m_CharacterRotateCurAngle = Mathf.Lerp(m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f);
			if (m_CharacterRotateDistAngle < m_CharacterRotateCurAngle + 0.1f)
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			cCreateCharacter.instance.Character.transform.eulerAngles = new Vector3(0, m_CharacterRotateCurAngle, 0);
		}
		else if (m_CharacterRotateDistAngle < m_CharacterRotateCurAngle)
		{
			m_CharacterRotateCurAngle = Mathf.Lerp(m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f);
			if (m_CharacterRotateDistAngle > m_CharacterRotateCurAngle - 0.1f)
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			cCreateCharacter.instance.Character.transform.eulerAngles = new Vector3(0, m_CharacterRotateCurAngle, 0);
		}
		else if (false == m_CharacterScrollState
		         && m_CharacterRotateDistAngle != m_CharacterRotateInitAngle)
		{
			m_CharacterScrollTime += Time.deltaTime;
			if (m_CharacterScrollTime > m_CharacterScrollBackTimeLimit)
				m_CharacterRotateDistAngle = m_CharacterRotateInitAngle;
		}
	}
}
