/*
 * OK dialog showing m_Nickname, with a back button placed as in cUINicknameConfirmWindow;
 * releasing it sets m_Res to 2 rather than the OK button's 1.
 */
using UnityEngine;

public class cUINicknameFailedWindow : cUIOKWindow
{
	cCobButton			m_BackBtn;
	public Texture2D	m_BackTexture;

	public string		m_Nickname;
	public Font			m_NicknameFont;

	public override void Start()
	{
		base.Start();

		Rect	backRect = new Rect( Screen.width * 0.5f + 190, Screen.height * 0.5f - 110 - 45, 46, 45 );
		m_BackBtn = new cCobButton(backRect, m_BackTexture, m_BackTexture, string.Empty, false);
	}

	public override void Update()
	{
		base.Update();

		// Input is read over the whole screen, as in the confirm dialog, so the back button can
		// respond outside the window rectangle.
		Rect	r = new Rect(0, 0, Screen.width, Screen.height);
		cInputManager.InputState	state = cInputManager.instance.GetInputState(r);
		// Only a fully opened window passes input to the back button; otherwise it gets empty
		// input.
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

			m_Res = 2;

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
		// Unlike the confirm dialog, the back button is drawn in every state, including while the
		// window closes.
		m_BackBtn.Draw();

		GUI.skin.label.font = m_NicknameFont;
		GUI.Label(new Rect(m_Rect.x - 40, m_Rect.y - 30, 140, 30), m_Nickname);
	}
}
