/*
 * Shows one player's ranking card: level icon, ID, country flag, points, matchup, arcade and
 * training ranks with win ratio and stages, an online-state badge, and a character render texture
 * the player can drag to spin. Start derives the level and total game count from the public
 * fields, so those fields must be filled in before it runs. Each frame, Update feeds input to the
 * OK button and the drag handlers. FixedUpdate advances the in/out transition and moves the
 * button, and OnGUI lays the card out row by row. Pressing OK sets m_Res to 1, and reaching
 * pt_outEnd destroys the game object.
 */
using UnityEngine;


public class cUIRankingUserWindow : cUIWindow
{
	public string m_ID = "WWWWWWWWWW";
	public int m_Country = 152;
	public int m_MatchupRank = 123;
	public int m_Win = 100;
	public int m_Lose = 10;
	public int m_Draw = 10;
	public int m_WinPercent = 60;
	public int m_ArcadeRank = 123;
	public int m_Score = 1000;
	public int m_Stage = 115;
	public int m_TrainingRank = 91;
	public int m_TrainingScore = 12857;
	public int m_TrainingStage = 157;
	
	public Texture2D	m_BlackTexture;
	
	public Texture2D	m_OKUpTexture;
	public Texture2D	m_OKDownTexture;
	
	public Texture2D	m_MatchupRankTexture;
	public Texture2D	m_PointTexture;
	public Texture2D	m_WinTexture;
	
	public Texture2D	m_ArcadeRankTexture;
	public Texture2D	m_StageTexture;
	
	public Texture2D	m_TrainingRankTexture;
	public Texture2D	m_TrainingStageTexture;
	
	public Texture2D	m_ConnectTexture;
	public Texture2D	m_OffTexture;
	public Texture2D	m_OnTexture;
	public Texture2D	m_PlayTexture;
	
	public Texture2D	m_LineTexture;
	
	public Font			m_NameFont;
	public Font			m_NoneFont;
	
	// save data
	public int		m_Level;
	public int		m_Point;
	/// <summary>
	/// Selects the connection badge: 0 draws m_OffTexture, 1 draws m_OnTexture, and any other value
	/// draws m_PlayTexture. Start forces it to 1 when m_ID matches the local user.
	/// </summary>
	public int		m_State;
	
	// runtime data	
	private int			m_TotalCount;
	/// <summary>
	/// Rect of the OK button, 121 px left of m_Rect.x and centred 2 px above m_Rect.y plus half the
	/// window height. It is rebuilt in Start, processIn and processOut so the button follows
	/// m_Rect.
	/// </summary>
	private Rect 		okRect;
	public cCobButton	m_OkBtn;
	
	/// <summary>
	/// Drag area for the character in GUI coordinates, where y grows downward. UpdateCharacter
	/// flips it to input coordinates before hit-testing.
	/// </summary>
	Rect m_CharacterScrollRect = new Rect(60.0f , 35.0f , 165.0f , 260.0f);
	/// <summary>
	/// Finger that started the current drag, kept so movement is still tracked after the finger
	/// leaves the drag area; -1 until the first press.
	/// </summary>
	int m_CharacterScrollFingerId = -1;
	Vector2 m_CharacterScrollMousePrevPos = new Vector2();
	bool m_CharacterScrollState = false;
	/// <summary>
	/// Target yaw in degrees that drags push around. m_CharacterRotateCurAngle eases toward it, and
	/// m_CharacterRotateInitAngle is where it returns after the drag stops.
	/// </summary>
	float m_CharacterRotateDistAngle = 0;
	float m_CharacterRotateCurAngle = 0;
	float m_CharacterRotateInitAngle = 0;
	/// <summary>
	/// Seconds spent idle at a rotated target. After m_CharacterScrollBackTimeLimit (1 s) the
	/// target is set back to the initial angle.
	/// </summary>
	float m_CharacterScrollTime = 0;
	private	float m_CharacterScrollBackTimeLimit = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		m_Level = cClientInfo.instance.GetLevelByExp(m_Point);
		// Counted once here, so OnGUI's win ratio does not follow later changes to m_Win, m_Lose
		// or m_Draw. With the defaults it is 100 + 10 + 10 = 120.
		m_TotalCount = m_Win + m_Lose + m_Draw;
		
		okRect		= new Rect( m_Rect.x - 121 , m_Rect.y + m_Rect.height * 0.5f - m_OKUpTexture.height * 0.5f - 2 , m_OKUpTexture.width , m_OKUpTexture.height );
		m_OkBtn		= new cCobButton( okRect , m_OKUpTexture , m_OKDownTexture , string.Empty , true );
			
		// On one's own card the online badge is always shown, whatever m_State was set to.
		if( cClientInfo.instance.UserID == m_ID )
		{
			m_State = 1;
		}
	}
	void Update () 
	{
		// Input reaches the OK button only once the window has fully arrived (pt_inEnd). In every
		// other phase the button is processed with empty input, so a press cannot start
		// mid-transition.
		if( m_Type == processType_e.pt_inEnd )
		{
			Rect rect;
			// Hit area of the window's size, centred on m_Rect.x, with y flipped from GUI
			// (top-down) to input (bottom-up) coordinates and shifted by the OK texture height.
			rect = new Rect( m_Rect.x - m_Rect.width * 0.5f  , Screen.height - ( m_Rect.y + m_Rect.height * 0.5f + ( m_OKUpTexture.height ) ) , m_Rect.width , m_Rect.height );
			cInputManager.InputState input = cInputManager.instance.GetInputState( rect );
			m_OkBtn.process( input.Position , input.State , input.Down , input.Up );
		}
		else
			m_OkBtn.process( Vector2.zero , false , false , false );

		if( m_OkBtn.ButtonUp )
		{
			cSoundManager.instance.PlayNoButtonSound();
			m_Res = 1;
			m_OkBtn.ResetUpDown();
		}
		
		// Drag input is read first so that the rotation step eases toward the freshly updated
		// target in the same frame.
		UpdateCharacter();
		UpdateCharacterRotation();
	}

	public override void FixedUpdate()
	{
		// pt_inEnd needs no per-step work; pt_outEnd removes the whole game object, which ends
		// this window.
		switch( m_Type )
		{
		case processType_e.pt_in:		processIn();	break;
		case processType_e.pt_inEnd:	break;
		case processType_e.pt_out:		processOut();	break;
		case processType_e.pt_outEnd:	DestroyImmediate( this.gameObject ); break;
		}
		
		ButtonFixedProcess();
	}
	public void ButtonFixedProcess()
	{
		m_OkBtn.fixedProcess();
	}
	public override void processIn()
	{
		base.processIn();
		// Rebuilt after the base step so the button moves with whatever m_Rect holds during the
		// slide; processOut does the same.
		okRect		= new Rect( m_Rect.x - 121 , m_Rect.y + m_Rect.height * 0.5f - m_OKUpTexture.height * 0.5f - 2 , m_OKUpTexture.width , m_OKUpTexture.height );
		m_OkBtn.SetPosition( new Vector2( okRect.x , okRect.y ) );
	}
	public override void processOut()
	{
		base.processOut();
		okRect		= new Rect( m_Rect.x - 121 , m_Rect.y + m_Rect.height * 0.5f - m_OKUpTexture.height * 0.5f - 2 , m_OKUpTexture.width , m_OKUpTexture.height );
		m_OkBtn.SetPosition( new Vector2( okRect.x , okRect.y ) );
	}

	public override void OnGUI()
	{
		if( m_Type == processType_e.pt_in || m_Type == processType_e.pt_inEnd )
		{
		    // Dims the full screen with half-transparent black only while the window enters or is
		    // shown. Alpha is reset to 1 before the card itself is drawn.
		    GUI.color = new Color( GUI.color.r , GUI.color.g , GUI.color.b , 0.5f );
		    GUI.DrawTexture( new Rect( 0 , 0 , Screen.width , Screen.height ) , m_BlackTexture );
		}
		
		GUI.color = new Color( GUI.color.r , GUI.color.g , GUI.color.b , 1.0f );
		base.OnGUI();
		
		m_OkBtn.Draw();
		
		
		GUI.skin.label.font = m_NameFont;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.black;
		
		GUI.DrawTexture( new Rect( m_Rect.x - 17 , m_Rect.y - 120 , 2 , 240 ) , m_LineTexture );
		
		// Header row: level icon from m_Level, then the ID, then the flag for m_Country, all drawn
		// 120 px above m_Rect.y.
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , m_Rect.y - 120 , 18 , 18 ) , cResourcesManager.getLevelTextures( m_Level ) );
		GUI.Label( new Rect( m_Rect.x + 10 , m_Rect.y - 120 - 2 , 150 , 30 ) , m_ID );
		
		GUI.DrawTexture( new Rect( m_Rect.x + 145 , m_Rect.y - 119 , 24 , 16 ) , cResourcesManager.getCountryTexture( m_Country ) );
		
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , m_Rect.y - 95 , 180 , 2 ) , m_LineTexture );
		// addY is the running top of each row; each increment below moves down to the next row or
		// separator line.
		float addY = m_Rect.y - 95;
		
		addY += 12;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_PointTexture.width , 14 ) , m_PointTexture );
		GUI.Label( new Rect( m_Rect.x +45 , addY-5 , 100 , 20 ) , m_Point.ToString() );
		
		addY += 24;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , 180 , 2 ) , m_LineTexture );
		
		addY += 9;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_MatchupRankTexture.width , 14 ) , m_MatchupRankTexture );
		// A rank of 0 or less is shown as the GAME_172 string in m_NoneFont, nudged 2 px down for
		// the GUK language. The font is then switched back to m_NameFont so later labels are
		// unaffected. The arcade and training rows repeat this pattern.
		if( 0 < m_MatchupRank )
		{
			GUI.Label( new Rect( m_Rect.x + 90 , addY-5 , 100 , 20 ) , m_MatchupRank.ToString() );
		}
		else
		{
			GUI.skin.label.font = m_NoneFont;
			if( cDeviceManager.Language == LanguageType.GUK )
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5+2 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			else
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			GUI.skin.label.font = m_NameFont;
		}
		
		addY += 19;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_WinTexture.width , 14 ) , m_WinTexture );
		GUI.Label( new Rect( m_Rect.x +45 , addY-5 , 100 , 20 ) , m_Win.ToString() +"/" + m_TotalCount.ToString() );
		
		// With zero games the division would be by zero, so 0% is written directly. Otherwise the
		// ratio is truncated: 100 wins out of 120 gives 83.33, shown as 83%.
		if( m_TotalCount == 0 )
			GUI.Label( new Rect( m_Rect.x + 130, addY-5 , 100 , 20 ) , "0%" );
		else
		{
			GUI.Label( new Rect( m_Rect.x + 130 , addY-5 , 100 , 20 ) , ( (int)( 100 * ((float)m_Win / (float)m_TotalCount) ) ).ToString()+"%" );
			
		}
		addY += 21;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , 180 , 2 ) , m_LineTexture );
		
		
		addY += 9;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_ArcadeRankTexture.width , 14 ) , m_ArcadeRankTexture );
		if( 0 < m_ArcadeRank )
		{
			GUI.Label( new Rect( m_Rect.x + 90 , addY - 5 , 100 , 20 ) , m_ArcadeRank.ToString() );
		}
		else
		{
			GUI.skin.label.font = m_NoneFont;
			if( cDeviceManager.Language == LanguageType.GUK )
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5+2 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			else
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			GUI.skin.label.font = m_NameFont;
		}
		
		addY += 19;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_StageTexture.width , 14 ) , m_StageTexture );
		GUI.Label( new Rect( m_Rect.x +45 , addY-5 , 100 , 20 ) , "" + m_Stage.ToString() );
		
		addY += 21;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , 180 , 2 ) , m_LineTexture );
		
		
		addY += 9;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_TrainingRankTexture.width , 14 ) , m_TrainingRankTexture );
		if( 0 < m_TrainingRank )
		{
			GUI.Label( new Rect( m_Rect.x + 90 , addY - 5 , 100 , 20 ) , m_TrainingRank.ToString() );
		}
		else
		{
			GUI.skin.label.font = m_NoneFont;
			if( cDeviceManager.Language == LanguageType.GUK )
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5+2 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			else
				GUI.Label( new Rect( m_Rect.x + 90 , addY-5 , 100 , 20 ) , cTextManager.instance.GetString( gameString_e.GAME_172 ) );
			GUI.skin.label.font = m_NameFont;
		}
		
		addY += 19;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_TrainingStageTexture.width , 14 ) , m_TrainingStageTexture );
		GUI.Label( new Rect( m_Rect.x +45 , addY-5 , 100 , 20 ) , "" + m_TrainingStage.ToString() );
		
		addY += 21;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , 180 , 2 ) , m_LineTexture );
		
		addY += 12;
		GUI.DrawTexture( new Rect( m_Rect.x - 10 , addY , m_ConnectTexture.width , 14 ) , m_ConnectTexture );
		Texture2D stateTexture;
		if( m_State == 0 )
		{
			stateTexture = m_OffTexture;
		}
		
		else if( m_State == 1 )
		{
			stateTexture = m_OnTexture;
		}
		else
		{
			stateTexture = m_PlayTexture;
		}
		GUI.DrawTexture( new Rect( m_Rect.x + 50 , addY - 2 , 51 , 19 ) , stateTexture );
		
		// The character comes from a render texture held by cCreateCharacter, drawn 320 px square
		// to the left of and above the card.
		GUI.DrawTexture( new Rect( m_Rect.x - 120 - 140 , m_Rect.y - 120 - 100 , 320 , 320 ) , cCreateCharacter.instance.RenderTexture );
	}
	
	private void UpdateCharacter()
	{
		// The drag area is flipped from GUI to input coordinates: y becomes Screen.height minus
		// the rect's bottom edge.
		Rect scrollRect = new Rect( m_CharacterScrollRect.x , Screen.height - m_CharacterScrollRect.yMax , m_CharacterScrollRect.width , m_CharacterScrollRect.height );
		cInputManager.InputState inputState		= cInputManager.instance.GetInputState( scrollRect );
		// Also reads the finger that began the drag, so the drag keeps working once the finger
		// leaves the area.
		cInputManager.InputState prevInputState	= cInputManager.instance.GetInputState( m_CharacterScrollFingerId );
		
		if( inputState.Down == true ) 
		{
			m_CharacterScrollState		= true;
			m_CharacterScrollMousePrevPos = inputState.Position;
			m_CharacterScrollFingerId	= inputState.FingerId;
		}
		else if( m_CharacterScrollState == true && prevInputState.State == true )
		{
			// Horizontal movement maps one pixel to one degree, reversed: moving from x 100 to x
			// 80 adds 20 to the target angle.
			m_CharacterRotateDistAngle   += m_CharacterScrollMousePrevPos.x - prevInputState.Position.x;
			m_CharacterScrollMousePrevPos = prevInputState.Position;
		}
		else if( prevInputState.Up == true )
		{
			// Releasing the tracked finger ends the drag, which lets the return timer in
			// UpdateCharacterRotation run.
			m_CharacterScrollState		= false;			
		}
	}
	
	private void UpdateCharacterRotation()
	{
		// With no character model there is nothing to rotate, and the return timer does not
		// advance either.
		if( cCreateCharacter.instance.Character == null )
		{
			return;
		}
		if( m_CharacterRotateDistAngle > m_CharacterRotateCurAngle )
		{
			// Each frame closes 20% of the remaining gap: going from 0 toward 100, the angle
			// becomes 20, 36, 48.8 and so on. Lerp alone never lands exactly, so within 0.1 degree
			// it snaps to the target, which lets the resting branch below run.
			m_CharacterRotateCurAngle = Mathf.Lerp( m_CharacterRotateCurAngle , m_CharacterRotateDistAngle , 0.2f );
			if( m_CharacterRotateDistAngle < m_CharacterRotateCurAngle + 0.1f )
			{
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			}
			cCreateCharacter.instance.Character.transform.eulerAngles = new Vector3( 0 , m_CharacterRotateCurAngle , 0 );
		}
		else if( m_CharacterRotateDistAngle < m_CharacterRotateCurAngle )
		{	
			// The same easing and snap, for turning the other way.
			m_CharacterRotateCurAngle = Mathf.Lerp( m_CharacterRotateCurAngle , m_CharacterRotateDistAngle , 0.2f );
			if( m_CharacterRotateDistAngle > m_CharacterRotateCurAngle - 0.1f )
			{
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;
			}
			cCreateCharacter.instance.Character.transform.eulerAngles = new Vector3( 0 , m_CharacterRotateCurAngle , 0 );
		}
		else if( m_CharacterScrollState == false && m_CharacterRotateDistAngle != m_CharacterRotateInitAngle )
		{
			// Runs only at rest, not dragging, and away from the initial angle. After more than
			// one second the target goes back, and the easing branches above turn the model home.
			m_CharacterScrollTime += Time.deltaTime;
			if( m_CharacterScrollTime > m_CharacterScrollBackTimeLimit )
			{
				m_CharacterRotateDistAngle = m_CharacterRotateInitAngle;
				m_CharacterScrollTime = 0;
			}
		}
	}
}
