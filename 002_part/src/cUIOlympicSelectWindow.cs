/*
 * Shows a row of five mode buttons and turns a click on one of them into a result code in m_Res,
 * from 2 for the first button to 6 for the fifth. Start builds the buttons from rectangles that
 * SetRect places relative to m_Rect. processIn and processOut recompute those rectangles on each
 * transition step, so the buttons move with the window. Update passes real input only while m_Type
 * is pt_inEnd. OnGUI draws each button with a caption image over it.
 */
using UnityEngine;

public class cUIOlympicSelectWindow : cUIOKWindow
{
	public Texture2D m_Mode1Texture;
	public Texture2D m_Mode2Texture;
	public Texture2D m_Mode3Texture;
	public Texture2D m_Mode4Texture;
	public Texture2D m_Mode5Texture;
	public Texture2D m_Mode1TextTexture;
	public Texture2D m_Mode2TextTexture;
	public Texture2D m_Mode3TextTexture;
	public Texture2D m_Mode4TextTexture;
	public Texture2D m_Mode5TextTexture;
	
	/// <summary>
	/// Button areas in GUI coordinates, derived from m_Rect by SetRect; Start must call SetRect
	/// before it builds the buttons from these rectangles.
	/// </summary>
	private Rect m_Mode1Rect;
	private Rect m_Mode2Rect;
	private Rect m_Mode3Rect;
	private Rect m_Mode4Rect;
	private Rect m_Mode5Rect;

	private cCobButton m_Mode1Btn;
	private cCobButton m_Mode2Btn;
	private cCobButton m_Mode3Btn;
	private cCobButton m_Mode4Btn;
	private cCobButton m_Mode5Btn;

	public override void Start()
	{
		base.Start();
		SetRect();

		m_Mode1Btn = new cCobButton(m_Mode1Rect, m_Mode1Texture, m_Mode1Texture, string.Empty, false);
		m_Mode2Btn = new cCobButton(m_Mode2Rect, m_Mode2Texture, m_Mode2Texture, string.Empty, false);
		m_Mode3Btn = new cCobButton(m_Mode3Rect, m_Mode3Texture, m_Mode3Texture, string.Empty, false);
		m_Mode4Btn = new cCobButton(m_Mode4Rect, m_Mode4Texture, m_Mode4Texture, string.Empty, false);
		m_Mode5Btn = new cCobButton(m_Mode5Rect, m_Mode5Texture, m_Mode5Texture, string.Empty, false);
	}
	
	public override void Update()
	{
		base.Update();

		// Turns the window area into screen coordinates with y pointing up, treating m_Rect.x/y as
		// its centre; e.g. m_Rect (400,300,200,100) with Screen.height 600 gives x 300, y 600-350
		// = 250.
		Rect touchRect = new Rect(
			m_Rect.x - m_Rect.width * 0.5f,
			Screen.height - (m_Rect.y + m_Rect.height * 0.5f),
			m_Rect.width,
			m_Rect.height);

		cInputManager.InputState inputState = cInputManager.instance.GetInputState(touchRect);

		// Outside the settled pt_inEnd state the buttons get zero position and no press, so clicks
		// during the in or out animation register nothing.
		if(m_Type == processType_e.pt_inEnd)
		{
			m_Mode1Btn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
			m_Mode2Btn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
			m_Mode3Btn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
			m_Mode4Btn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
			m_Mode5Btn.process(inputState.Position, inputState.State, inputState.Down, inputState.Up);
		}
		else
		{
			m_Mode1Btn.process(Vector2.zero, false, false, false );
			m_Mode2Btn.process(Vector2.zero, false, false, false );
			m_Mode3Btn.process(Vector2.zero, false, false, false );
			m_Mode4Btn.process(Vector2.zero, false, false, false );
			m_Mode5Btn.process(Vector2.zero, false, false, false );
		}

		// The else-if chain handles at most one release per frame, checking the leftmost button
		// first; mode N maps to result N+1.
		if( m_Mode1Btn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 2;
			m_Mode1Btn.ResetUpDown();
		}
		else if( m_Mode2Btn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 3;
			m_Mode2Btn.ResetUpDown();
		}
		else if( m_Mode3Btn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 4;
			m_Mode3Btn.ResetUpDown();
		}
		else if( m_Mode4Btn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 5;
			m_Mode4Btn.ResetUpDown();
		}
		else if( m_Mode5Btn.ButtonUp )
		{
			cSoundManager.instance.PlayButtonSound();
			m_Res = 6;
			m_Mode5Btn.ResetUpDown();
		}
	}
	
	public override void FixedUpdate()
	{
		// FixedUpdate advances the window's transition; at pt_outEnd the GameObject is destroyed
		// at once.
		switch (m_Type)
		{
		case processType_e.pt_in: processIn(); break;
		case processType_e.pt_inEnd: break;
		case processType_e.pt_out: processOut(); break;
		case processType_e.pt_outEnd: DestroyImmediate(gameObject); break;
		}

		ButtonFixedProcess();

		m_Mode1Btn.fixedProcess();
		m_Mode2Btn.fixedProcess();
		m_Mode3Btn.fixedProcess();
		m_Mode4Btn.fixedProcess();
		m_Mode5Btn.fixedProcess();
	}
	
	public override void processIn()
	{
		base.processIn();
		// SetRect runs after the base step so the buttons follow m_Rect at its updated value.
		SetRect();

		m_Mode1Btn.SetPosition(new Vector2(m_Mode1Rect.x, m_Mode1Rect.y));
		m_Mode2Btn.SetPosition(new Vector2(m_Mode2Rect.x, m_Mode2Rect.y));
		m_Mode3Btn.SetPosition(new Vector2(m_Mode3Rect.x, m_Mode3Rect.y));
		m_Mode4Btn.SetPosition(new Vector2(m_Mode4Rect.x, m_Mode4Rect.y));
		m_Mode5Btn.SetPosition(new Vector2(m_Mode5Rect.x, m_Mode5Rect.y));
	}
	
	public override void processOut()
	{
		base.processOut();
		SetRect();

		m_Mode1Btn.SetPosition(new Vector2(m_Mode1Rect.x, m_Mode1Rect.y));
		m_Mode2Btn.SetPosition(new Vector2(m_Mode2Rect.x, m_Mode2Rect.y));
		m_Mode3Btn.SetPosition(new Vector2(m_Mode3Rect.x, m_Mode3Rect.y));
		m_Mode4Btn.SetPosition(new Vector2(m_Mode4Rect.x, m_Mode4Rect.y));
		m_Mode5Btn.SetPosition(new Vector2(m_Mode5Rect.x, m_Mode5Rect.y));
	}
	
	private void SetRect()
	{
		// The 58-px buttons start 75 px apart, leaving 17 px gaps; the middle one at x-29 is
		// centred on m_Rect.x (-29 + 58/2 = 0).
		m_Mode1Rect = new Rect(m_Rect.x - 179.0f, m_Rect.y - 48.0f, 58, 58);
		m_Mode2Rect = new Rect(m_Rect.x - 104.0f, m_Rect.y - 48.0f, 58, 58);
		m_Mode3Rect = new Rect(m_Rect.x - 29.0f, m_Rect.y - 48.0f, 58, 58);
		m_Mode4Rect = new Rect(m_Rect.x + 46.0f, m_Rect.y - 48.0f, 58, 58);
		m_Mode5Rect = new Rect(m_Rect.x + 121.0f, m_Rect.y - 48.0f, 58, 58);
	}
	
	public override void OnGUI()
	{
		base.OnGUI();

		m_Mode1Btn.Draw();
		m_Mode2Btn.Draw();
		m_Mode3Btn.Draw();
		m_Mode4Btn.Draw();
		m_Mode5Btn.Draw();

		// Each 56-px-wide caption sits 1 px inside its 58-px button at a fixed height below
		// m_Rect.y, so all five line up in one row.
		GUI.DrawTexture(new Rect(m_Mode1Rect.x + 1, m_Rect.y + 15, 56, 26),
		                m_Mode1TextTexture);
		GUI.DrawTexture(new Rect(m_Mode2Rect.x + 1, m_Rect.y + 15, 56, 26),
		                m_Mode2TextTexture);
		GUI.DrawTexture(new Rect(m_Mode3Rect.x + 1, m_Rect.y + 15, 56, 26),
		                m_Mode3TextTexture);
		GUI.DrawTexture(new Rect(m_Mode4Rect.x + 1, m_Rect.y + 15, 56, 26),
		                m_Mode4TextTexture);
		GUI.DrawTexture(new Rect(m_Mode5Rect.x + 1, m_Rect.y + 15, 56, 26),
		                m_Mode5TextTexture);
	}
}
