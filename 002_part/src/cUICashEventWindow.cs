/*
 * Extends the OK window with a second "go" button and a toggle that stores a preference. Update
 * feeds input to the go button only while the window is fully shown, turns a release into result
 * code 2, and saves the toggle to PlayerPrefs whenever OnGUI has changed it. FixedUpdate drives
 * the in and out animation, during which processIn and processOut keep the go button attached to
 * m_Rect, and destroys the object once the out animation ends.
 */
using UnityEngine;

public class cUICashEventWindow : cUIOKWindow 
{
	#region public field
	public Texture2D m_GoUpTexture;
	public Texture2D m_GoDownTexture;
	public GUISkin m_GuiSkin;
	#endregion
	#region Public Function
	public Font m_BoldFont;
	cCobButton m_GoButton;
	bool m_Toggle;
	bool m_PrevToggle;
	#endregion

	public override void Start()
	{
		base.Start();
		
		m_GoButton = new cCobButton(new Rect(m_Rect.x - 57,
		                                      m_Rect.y, 
		                                      114,
		                                      33),
		                             m_GoUpTexture,
		                             m_GoDownTexture,
		                             string.Empty,
		                             true
		                             );	
	}

	public override void Update()
	{
		base.Update();
		if(m_Type == processType_e.pt_inEnd)
		{
			// Input uses bottom-up screen coordinates while m_Rect uses top-down GUI coordinates,
			// so y is flipped against Screen.height, with the base button texture's height
			// included in the offset.
			Rect rcRect = new Rect(	m_Rect.x - m_Rect.width * 0.5f,
			                       Screen.height - (m_Rect.y + m_Rect.height * 0.5f + m_ButtonUpTexture.height),
			                       m_Rect.width, 
			                       m_Rect.height);
			cInputManager.InputState inputState = cInputManager.instance.GetInputState( rcRect );
			
			
			m_GoButton.process(inputState.Position, inputState.State, 
			                    inputState.Down, 
			                    inputState.Up);
			
		}
		else
		{
			
			// Outside the shown state the button gets no position and no presses, so it cannot
			// fire while the window animates.
			m_GoButton.process(Vector2.zero, false,false,false);
		}
		
		if( m_GoButton.ButtonUp )
		{
			m_Res = 2;
			

			cSoundManager.instance.PlayYesButtonSound();
			
			
			// Clearing the up flag stops one release from setting m_Res and playing the sound
			// again on the next Update.
			m_GoButton.ResetUpDown();					
		}
		
		// GUI.Toggle in OnGUI writes m_Toggle. Comparing it with the previous Update's value saves
		// the preference only on a change, using cClientInfo.instance.CashEventTerm as the key.
		if(m_PrevToggle != m_Toggle)
		{
			cSoundManager.instance.PlayButtonSound();
			
			if(m_Toggle == true)
			{
				PlayerPrefs.SetInt(cClientInfo.instance.CashEventTerm, 1);
			} 
			else
			{
				PlayerPrefs.SetInt(cClientInfo.instance.CashEventTerm, 0);
			}	
		}
		m_PrevToggle = m_Toggle;
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		

		GUI.skin.label.font = m_BoldFont;
		GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y - 130 , m_Rect.width, 100),
			cTextManager.instance.GetString(gameString_e.strCashEventDayTitle));
		
		GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y -45, m_Rect.width, 40),
			cTextManager.instance.GetString(gameString_e.strCashCheckTerm) + " :  " + cClientInfo.instance.CashEventTerm);
		
		GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y -15, m_Rect.width, 40),
			cTextManager.instance.GetString(gameString_e.strCashNextCheck));
		
		
		m_GoButton.Draw();
		
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;

		// mini toggle
		GUISkin guiSkin = GUI.skin;
		// Swaps in m_GuiSkin just for the toggle and restores the previous skin, so the following
		// label keeps the base styling.
		GUI.skin = m_GuiSkin;
		m_Toggle = GUI.Toggle(new Rect(m_Rect.x - 30 - 36,
			m_Rect.y + 74, 
			36, 33), m_Toggle, string.Empty);
		GUI.skin = guiSkin;
		
		GUI.Label(new Rect(m_Rect.x - 30,m_Rect.y + 70, 200, 40),
			cTextManager.instance.GetString(gameString_e.strCashNoNextCheck));
	}

	public override void FixedUpdate()
	{
		
		if(m_Type == processType_e.pt_in){
			processIn();
		}
		else if(m_Type == processType_e.pt_inEnd)
		{
		}
		else if(m_Type == processType_e.pt_out)
		{
			processOut();
		}
		else if(m_Type == processType_e.pt_outEnd)
		{
			Object.DestroyImmediate(gameObject);
		}
		
		ButtonFixedProcess();
	}
	
	
	public override void ButtonFixedProcess()
	{
		base.ButtonFixedProcess();
		
		m_GoButton.fixedProcess();
		
			
	}

	public override void processIn()
	{
		
		base.processIn();
		
		m_GoButton.SetPosition(new Vector2(m_Rect.x - 57, m_Rect.y + 27));
	}
	
	public override void processOut()
	{
		base.processOut();
		
		m_GoButton.SetPosition(new Vector2(m_Rect.x - 57, m_Rect.y + 27));
	}
}
