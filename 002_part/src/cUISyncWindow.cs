/*
 * Shows a two-button window on top of the OK-window behaviour, with one button reporting result 2
 * and the other result 3. The buttons receive input only after the window has finished sliding in;
 * in every other state they are given an empty input. FixedUpdate runs the same slide state
 * machine as cUIWindow. processIn and processOut re-place the buttons on each step because the
 * window rect moves while it slides.
 */
using UnityEngine;

public class cUISyncWindow : cUIOKWindow
{
	// Public
	public Texture2D	m_SaveDataUpTexture;
	public Texture2D	m_SaveDataDownTexture;
	public Texture2D	m_LoadDataUpTexture;
	public Texture2D	m_LoadDataDownTexture;
	
	// Private
	private cCobButton  m_SaveDataBtn;
	private cCobButton  m_LoadDataBtn;
	
	
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		// Both buttons are 114 wide, so x - 57 centres them on the window's centre x. The second
		// sits 40 lower, which leaves a 7 pixel gap below the 33-high first button.
		m_SaveDataBtn = new cCobButton( new Rect( m_Rect.x - 57.0f, m_Rect.y - 42.0f, 114.0f, 33.0f ), m_SaveDataUpTexture, m_SaveDataDownTexture, string.Empty, true );
		m_LoadDataBtn = new cCobButton( new Rect( m_Rect.x - 57.0f, m_Rect.y - 2.0f, 114.0f, 33.0f ), m_LoadDataUpTexture, m_LoadDataDownTexture, string.Empty, true );
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
		
		if( m_Type == processType_e.pt_inEnd )
		{
			// m_Rect is centre based in GUI space, where y counts down from the top, so y is
			// flipped against Screen.height before the window area is handed to the input manager.
			Rect rect = new Rect( m_Rect.x - m_Rect.width * 0.5f, Screen.height - ( m_Rect.y + m_Rect.height * 0.5f ), m_Rect.width, m_Rect.height );
			cInputManager.InputState inputState = cInputManager.instance.GetInputState( rect );
			
			
			m_SaveDataBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
			m_LoadDataBtn.process( inputState.Position, inputState.State, inputState.Down, inputState.Up );
		}
		else
		{
			m_SaveDataBtn.process( Vector2.zero, false, false, false );
			m_LoadDataBtn.process( Vector2.zero, false, false, false );
		}
		
		// The else-if lets at most one button report per frame. ResetUpDown clears the release so
		// the same click does not set m_Res again on the next frame.
		if( m_SaveDataBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 2;
			m_SaveDataBtn.ResetUpDown();
		}
		else if( m_LoadDataBtn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 3;
			m_LoadDataBtn.ResetUpDown();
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
		
		m_SaveDataBtn.fixedProcess();
		m_LoadDataBtn.fixedProcess();
	}
	
	public override void processIn()
	{
		base.processIn();
		
		m_SaveDataBtn.SetPosition( new Vector2( m_Rect.x - 57.0f, m_Rect.y - 42.0f ) );
		m_LoadDataBtn.SetPosition( new Vector2( m_Rect.x - 57.0f, m_Rect.y - 2.0f ) );
	}
	
	public override void processOut()
	{
		base.processOut();
		
		m_SaveDataBtn.SetPosition( new Vector2( m_Rect.x - 57.0f, m_Rect.y - 42.0f ) );
		m_LoadDataBtn.SetPosition( new Vector2( m_Rect.x - 57.0f, m_Rect.y - 2.0f ) );
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		m_SaveDataBtn.Draw();
		m_LoadDataBtn.Draw();
	}
}
