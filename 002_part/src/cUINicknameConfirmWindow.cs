/*
 * Yes/no dialog showing m_Nickname, with an extra back button at a fixed spot right of and above
 * the screen centre; releasing that button sets m_Res to 3.
 */
using UnityEngine;

public class cUINicknameConfirmWindow : cUIYesOrNoWindow
{
	cCobButton				m_BackBtn;
	public Texture2D		m_BackTexture;

	public string			m_Nickname;
	public Font				m_NicknameFont;

	public override void Start()
	{
		base.Start();
	
		Rect	backRect = new Rect( Screen.width * 0.5f + 190, Screen.height * 0.5f - 110 - 45, 46, 45 );
		m_BackBtn = new cCobButton(backRect, m_BackTexture, m_BackTexture, string.Empty, false);
	}

	public override void Update()
	{
		base.Update();

		Rect	r = new Rect(0, 0, Screen.width, Screen.height);
		cInputManager.InputState	state = cInputManager.instance.GetInputState(r);
		// The back button takes real input only once the window has finished opening; in other
		// states it gets empty input and cannot fire.
		if(cUIWindow.processType_e.pt_inEnd == m_Type)
		{
			m_BackBtn.process(state.Position, state.State, state.Down, state.Up);
		}
		else
		{
			m_BackBtn.process(Vector2.zero, false, false, false);
		}
		if(m_BackBtn.ButtonUp)
		{
			cSoundManager.instance.PlayBackButtonSound();

			// ResetUpDown clears the release so this result is set on a single Update.
			m_Res = 3;

			m_BackBtn.ResetUpDown();
		}
	}
	
	public override void FixedUpdate()
	{
		base.FixedUpdate();

		m_BackBtn.fixedProcess();
	}

	public override void OnGUI()
	{
		base.OnGUI();
		// The back button is hidden while the window closes.
		if(cUIWindow.processType_e.pt_out != m_Type && cUIWindow.processType_e.pt_outEnd != m_Type)
		{
			m_BackBtn.Draw();
		}

		GUI.skin.label.font = m_NicknameFont;
		GUI.Label(new Rect(m_Rect.x - 40, m_Rect.y - 30, 140, 30), m_Nickname);
	}
}
