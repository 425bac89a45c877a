/*
 * Offers four training difficulty buttons, which set m_Res to 2, 3, 4 or 5 when released. setRect
 * derives the button rects from the window rect and is re-run on every slide step, so the buttons
 * follow the window in and out. Start reads the player's unlocked level from cClientInfo and dims
 * and masks every button above it. Input is passed only once the window is fully in. OnGUI also
 * draws a divider and a text image under each button.
 */
using UnityEngine;

public class cUITrainingSelectWindow : cUIOKWindow
{
	// Public
	public Texture2D   m_EasyTexture;
	public Texture2D   m_NormalTexture;
	public Texture2D   m_HardTexture;
	public Texture2D   m_ActualTexture;
	
	public Texture2D   m_EasyTextTexture;
	public Texture2D   m_NormalTextTexture;
	public Texture2D   m_HardTextTexture;
	public Texture2D   m_ActualTextTexture;
	
	public Texture2D   m_LineTexture;
	public Texture2D   m_MaskTexture;
	
	// Private
	private Rect       m_EasyRect;
	private Rect       m_NormalRect;
	private Rect       m_HardRect;
	private Rect       m_ActualRect;
	
	private cCobButton m_EasyBtn;
	private cCobButton m_NormalBtn;
	private cCobButton m_HardBtn;
	private cCobButton m_ActualBtn;
	
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		// setRect has to run before the buttons are built, because they are created from its
		// rects.
		setRect();
		
		m_EasyBtn   = new cCobButton( m_EasyRect,   m_EasyTexture,   m_EasyTexture,   string.Empty, false );
		m_NormalBtn = new cCobButton( m_NormalRect, m_NormalTexture, m_NormalTexture, string.Empty, false );
		m_HardBtn   = new cCobButton( m_HardRect,   m_HardTexture,   m_HardTexture,   string.Empty, false );
		m_ActualBtn = new cCobButton( m_ActualRect, m_ActualTexture, m_ActualTexture, string.Empty, false );
		
		// TrainingDifficulty counts the levels unlocked beyond easy: at 0 only easy is left
		// untouched, at 1 normal is too, and at 3 all four are. Each locked button gets half alpha
		// and the mask texture.
		if( cClientInfo.instance.TrainingDifficulty < 1 )
		{
			m_NormalBtn.Color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
			m_NormalBtn.SetMask( true, m_MaskTexture );
		}
		
		if( cClientInfo.instance.TrainingDifficulty < 2 )
		{
			m_HardBtn.Color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
			m_HardBtn.SetMask( true, m_MaskTexture );
		}
		
		if( cClientInfo.instance.TrainingDifficulty < 3 )
		{
			m_ActualBtn.Color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
			m_ActualBtn.SetMask( true, m_MaskTexture );
		}
	}
	
	/// <summary>
	/// Worked example with a window centre x of 240 and a width of 320: the left edge is 80, easy
	/// is at 96, normal at 167 and hard at 238, each 58 wide with 13 pixels between them. Actual is
	/// at 240 + 160 - 75 = 325, aligned to the right and set 5 pixels lower than the other three.
	/// </summary>
	private void setRect()
	{
		// easy button
		m_EasyRect = new Rect( m_Rect.x - m_Rect.width * 0.5f + 3f + 13f, m_Rect.y - 40, 58.0f, 58.0f );
		
		// normal button
		m_NormalRect = new Rect( m_EasyRect.x + 58.0f + 13.0f, m_Rect.y - 40, 58.0f, 58.0f );
		
		// hard button
		m_HardRect = new Rect( m_NormalRect.x + 58.0f + 13.0f, m_Rect.y - 40, 58.0f, 58.0f );
		
		// actual button
		m_ActualRect = new Rect( m_Rect.x + m_Rect.width * 0.5f - 3f - 58.0f - 14.0f, m_Rect.y - 35, 58.0f, 58.0f );
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
		
		if( m_Type == processType_e.pt_inEnd )
		{
			Rect rect = new Rect( m_Rect.x - m_Rect.width * 0.5f, Screen.height - ( m_Rect.y + m_Rect.height * 0.5f ), m_Rect.width, m_Rect.height );
			cInputManager.InputState inputState = cInputManager.instance.GetInputState( rect );
			
			
			m_EasyBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
			m_NormalBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
			m_HardBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
			m_ActualBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
		}
		else
		{
			m_EasyBtn.process( Vector2.zero, false, false, false );
			m_NormalBtn.process( Vector2.zero, false, false, false );
			m_HardBtn.process( Vector2.zero, false, false, false );
			m_ActualBtn.process( Vector2.zero, false, false, false );
		}
		
		// The buttons are checked in the order easy, normal, hard, actual, so only the first
		// released button in a frame is reported and reset.
		if( m_EasyBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 2;
			m_EasyBtn.ResetUpDown();
		}
		else if( m_NormalBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 3;
			m_NormalBtn.ResetUpDown();
		}
		else if( m_HardBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 4;
			m_HardBtn.ResetUpDown();
		}
		else if( m_ActualBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 5;
			m_ActualBtn.ResetUpDown();
		}
	}
	
	// Using this for Button System!!
	public override void FixedUpdate()
	{
		switch( m_Type )
		{
		case processType_e.pt_in:		processIn();		break;
		case processType_e.pt_inEnd:								break;
		
		case processType_e.pt_out:		processOut();		break;
		case processType_e.pt_outEnd:
			
			DestroyImmediate( gameObject );
			break;
		}
		
		ButtonFixedProcess();
		
		m_EasyBtn.fixedProcess();
		m_NormalBtn.fixedProcess();
		m_HardBtn.fixedProcess();
		m_ActualBtn.fixedProcess();
	}
	
	public override void processIn()
	{
		base.processIn();
		
		setRect();
		
		m_EasyBtn.SetPosition( new Vector2( m_EasyRect.x, m_EasyRect.y ) );
		m_NormalBtn.SetPosition( new Vector2( m_NormalRect.x, m_NormalRect.y ) );
		m_HardBtn.SetPosition( new Vector2( m_HardRect.x, m_HardRect.y ) );
		m_ActualBtn.SetPosition( new Vector2( m_ActualRect.x, m_ActualRect.y ) );
	}
	
	public override void processOut()
	{
		base.processOut();
		
		setRect();
		
		m_EasyBtn.SetPosition( new Vector2( m_EasyRect.x, m_EasyRect.y ) );
		m_NormalBtn.SetPosition( new Vector2( m_NormalRect.x, m_NormalRect.y ) );
		m_HardBtn.SetPosition( new Vector2( m_HardRect.x, m_HardRect.y ) );
		m_ActualBtn.SetPosition( new Vector2( m_ActualRect.x, m_ActualRect.y ) );
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		m_EasyBtn.Draw();
		m_NormalBtn.Draw();
		m_HardBtn.Draw();
		m_ActualBtn.Draw();
		
		// The divider sits 13 pixels right of the hard button, between it and the actual button
		// (at 309 in the setRect example).
		GUI.DrawTexture( new Rect( m_HardRect.x + 58.0f + 13.0f, m_Rect.y - 45, 2, 90 ), m_LineTexture );
		
		// The text images start at y + 23, five pixels below the buttons' bottom edge at y + 18.
		// The actual one is at y + 28 because its button is five pixels lower.
		GUI.DrawTexture( new Rect( m_EasyRect.x + 3, m_Rect.y + 23, 52, 11 ), m_EasyTextTexture );
		GUI.DrawTexture( new Rect( m_NormalRect.x + 3, m_Rect.y + 23, 52, 11 ), m_NormalTextTexture );
		GUI.DrawTexture( new Rect( m_HardRect.x + 3, m_Rect.y + 23, 52, 11 ), m_HardTextTexture );
		GUI.DrawTexture( new Rect( m_ActualRect.x + 3, m_Rect.y + 28, 52, 11 ), m_ActualTextTexture );
	}
}
