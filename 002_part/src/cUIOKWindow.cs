/*
 * Base modal dialog with a message and one button: Start creates the button at the window's lower
 * edge, Update turns a release into m_Res = 1, FixedUpdate steps the open and close states and
 * destroys the GameObject at the end, and OnGUI dims the screen and draws the window, text and
 * button. Subclasses that call the base first keep this button placement and result handling.
 */
using UnityEngine;

public class cUIOKWindow : cUIWindow
{
	public string		m_String;

	public Texture2D	m_ButtonUpTexture;
	public Texture2D	m_ButtonDownTexture;
	public float		m_ButtonYGap = 5;

	public Texture2D	m_BlackTexture;

	/// <summary>
	/// Button rectangle centred on m_Rect.x and straddling the window's lower edge, 2 pixels up;
	/// rebuilt whenever m_Rect moves.
	/// </summary>
	Rect				okRect;

	public cCobButton	m_OkBtn;

	public bool			m_SetRectByString;

	/// <summary>
	/// True when the button uses the resource manager's OK texture; selects the yes or no click
	/// sound.
	/// </summary>
	bool			yesBtn;

	public virtual void Start()
	{
		okRect = new Rect(m_Rect.x - m_ButtonUpTexture.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_ButtonUpTexture.height * 0.5f - 2, m_ButtonUpTexture.width, m_ButtonUpTexture.height);
		m_OkBtn = new cCobButton(okRect, m_ButtonUpTexture, m_ButtonDownTexture, string.Empty, true);

		if(m_ButtonUpTexture == cResourcesManager.getWindowOKBtnUp())
		{
			yesBtn = true;
		}
		else
		{
			yesBtn = false;
		}
	}
	
	public virtual void Update()
	{
		if(cUIWindow.processType_e.pt_inEnd == m_Type)
		{
			// Input rectangle in flipped screen coordinates, shifted by the button height so it
			// reaches below the window's lower edge where the button hangs.
			Rect	r = new Rect(m_Rect.x - m_Rect.width * 0.5f, (Screen.height - (m_Rect.y + m_Rect.height * 0.5f + m_ButtonUpTexture.height)), m_Rect.width, m_Rect.height);
			cInputManager.InputState	state = cInputManager.instance.GetInputState(r);
			m_OkBtn.process(state.Position, state.State, state.Down, state.Up);
		}
		else
		{
			m_OkBtn.process(Vector2.zero, false, false, false);
		}

		if(m_OkBtn.ButtonUp)
		{
			if(yesBtn)
			{
				cSoundManager.instance.PlayYesButtonSound();
			}
			else
			{
				cSoundManager.instance.PlayNoButtonSound();
			}

			// ResetUpDown clears the release so m_Res is set once per press.
			m_Res = 1;

			m_OkBtn.ResetUpDown();
		}
	}
	
	public override void FixedUpdate()
	{
		// pt_in and pt_out advance the animation, pt_inEnd waits for input, and pt_outEnd destroys
		// the window's GameObject.
		switch( m_Type )
		{
			case processType_e.pt_in :
				processIn();
				break;
			case processType_e.pt_inEnd :
				break;
			case processType_e.pt_out :
				processOut();
				break;
			case processType_e.pt_outEnd :
				DestroyImmediate(gameObject);
				break;
		}
		
		ButtonFixedProcess();
	}

	public virtual void ButtonFixedProcess()
	{
		m_OkBtn.fixedProcess();
	}

	public override void processIn()
	{
		base.processIn();
		
		// Recomputed from m_Rect after the base step so the button tracks the window while it
		// animates.
		okRect = new Rect(m_Rect.x - m_ButtonUpTexture.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_ButtonUpTexture.height * 0.5f - 2, m_ButtonUpTexture.width, m_ButtonUpTexture.height);
		m_OkBtn.SetPosition( new Vector2(okRect.x, okRect.y) );
	}

	public override void processOut()
	{
		base.processOut();

		okRect = new Rect(m_Rect.x - m_ButtonUpTexture.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_ButtonUpTexture.height * 0.5f - 2, m_ButtonUpTexture.width, m_ButtonUpTexture.height);
		m_OkBtn.SetPosition( new Vector2(okRect.x, okRect.y) );
	}

	public override void OnGUI()
	{
		// One-shot: sizes the window to m_String in m_CommonFont plus 60 by 55 pixels of margin,
		// then moves the button to the new lower edge.
		if(m_SetRectByString)
		{
			GUI.skin.label.font = m_CommonFont;

			Vector2 size = GUI.skin.label.CalcSize( new GUIContent(m_String) );
			m_Rect = new Rect( m_Rect.x, m_Rect.y, 10 * ( size.x + 60 ) / 10, 10 * ( size.y + 55 ) / 10 );

			m_OkBtn.SetPosition( new Vector2(m_Rect.x - m_ButtonUpTexture.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_ButtonUpTexture.height * 0.5f - 2) );

			m_SetRectByString = false;
		}

		// Half-transparent black over the whole screen while opening or open; alpha goes back to 1
		// before the window itself is drawn.
		if(cUIWindow.processType_e.pt_in == m_Type || cUIWindow.processType_e.pt_inEnd == m_Type)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_BlackTexture);
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

		base.OnGUI();

		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;

		GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y - m_Rect.height * 0.5f, m_Rect.width, m_Rect.height), m_String);

		m_OkBtn.Draw();
	}
}
