/*
 * Yes/no dialog built on cUIWindow. It places a yes and a no cCobButton on either side of m_Rect.x
 * and feeds them input only after the window finishes sliding in. The choice is reported through
 * m_Res, with 1 for yes and 2 for no. FixedUpdate drives the inherited slide in and out, moving
 * the buttons with the window each step, and destroys the object at pt_outEnd. OnGUI draws a
 * half-transparent black overlay while the window is in or coming in, then the base window, the
 * centred message and both buttons.
 */
using UnityEngine;

public class cUIYesOrNoWindow : cUIWindow {
		public string m_String;
		public Texture2D m_YesUpTexture;
		public Texture2D m_YesDownTexture;
		public Texture2D m_NoUpTexture;
		public Texture2D m_NoDownTexture;
		public float m_ButtonXGap = 2;
		public float m_ButtonYGap = 5;
		public Texture2D m_BlackTexture;
	
		Rect yesRect;
		Rect noRect;
	
		cCobButton m_YesBtn;
		cCobButton m_NoBtn;
	
		public bool m_SetRectByString;
		
		int cnt;
	
		public virtual void Start()
		{
			// Yes sits left of m_Rect.x and no to its right, each m_ButtonXGap away, both centred
			// on m_Rect.y + height/2 and raised 2 pixels. Example: m_Rect (200,100,300,80), a
			// 64×32 yes texture and gap 2 put yes at (134,122).
			yesRect = new Rect(m_Rect.x - m_YesUpTexture.width - m_ButtonXGap,m_Rect.y + m_Rect.height*0.5f-m_YesUpTexture.height*0.5f-2,
										m_YesUpTexture.width,m_YesUpTexture.height);
			noRect = new Rect(m_Rect.x + m_ButtonXGap, m_Rect.y+m_Rect.height*0.5f-m_NoUpTexture.height*0.5f-2, m_NoUpTexture.width,m_NoUpTexture.height);
			
			m_YesBtn = new cCobButton(yesRect, m_YesUpTexture,m_YesDownTexture,string.Empty, true);
			m_NoBtn = new cCobButton(noRect, m_NoUpTexture,m_NoDownTexture, string.Empty, true);
		}
		
		public virtual void Update ()
		{
			if (m_Type == processType_e.pt_inEnd) {
				// The hit area is m_Rect shifted left by half its width, and its y is turned into
				// Screen.height minus the GUI-space value before being passed to GetInputState.
				Rect fixRect = new Rect(m_Rect.x - m_Rect.width*0.5f , Screen.height - (m_Rect.y+m_Rect.height * 0.5f + m_YesUpTexture.height ),
									m_Rect.width,m_Rect.height);
				cInputManager.InputState state = cInputManager.instance.GetInputState(fixRect);
				m_YesBtn.process(state.Position,state.State,state.Down,state.Up); 
				m_NoBtn.process(state.Position,state.State,state.Down,state.Up);
			} else {
				// While sliding, the buttons get empty input, so they keep updating but ignore
				// touches.
				m_YesBtn.process(Vector2.zero, false, false, false); 
				m_NoBtn.process(Vector2.zero, false, false, false);
			}
			
			if (m_YesBtn.ButtonUp) {
				cSoundManager.instance.PlayYesButtonSound();
				// One answer is recorded per Update, and yes wins if both buttons report a release
				// together. ResetUpDown clears the release so it is not reported again.
				m_Res = 1;
				m_YesBtn.ResetUpDown();
			}
			else if (m_NoBtn.ButtonUp) {
				cSoundManager.instance.PlayNoButtonSound();
				m_Res = 2;
				m_NoBtn.ResetUpDown();
			}
		}

		public override void FixedUpdate()
		{
			switch(m_Type) {
				case processType_e.pt_in:
					processIn();
					break;
				case processType_e.pt_inEnd:
					break;
				case processType_e.pt_out:
					processOut();
					break;
				case processType_e.pt_outEnd:
					// Reaching pt_outEnd removes the dialog at once, after the slide-out has
					// finished.
					DestroyImmediate(gameObject);
					break;
			}
			ButtonFixedProcess();
		}
		
		public void ButtonFixedProcess() {
			m_YesBtn.fixedProcess();
			m_NoBtn.fixedProcess();
		}
		
		public override void processIn()
		{
			base.processIn();
			yesRect = new Rect(m_Rect.x - m_YesUpTexture.width - m_ButtonXGap,m_Rect.y + m_Rect.height*0.5f-m_YesUpTexture.height*0.5f-2,
										m_YesUpTexture.width,m_YesUpTexture.height);
			noRect = new Rect(m_Rect.x + m_ButtonXGap, m_Rect.y+m_Rect.height*0.5f-m_NoUpTexture.height*0.5f-2, m_NoUpTexture.width,m_NoUpTexture.height);
			
			m_YesBtn.SetPosition(new Vector2(yesRect.x,yesRect.y));
			m_NoBtn.SetPosition(new Vector2(noRect.x,noRect.y));
		}
	
		public override void processOut()
		{
			base.processOut();
			yesRect = new Rect(m_Rect.x - m_YesUpTexture.width - m_ButtonXGap,m_Rect.y+m_Rect.height*0.5f-m_YesUpTexture.height*0.5f-2,
										m_YesUpTexture.width,m_YesUpTexture.height);
			noRect = new Rect(m_Rect.x + m_ButtonXGap, m_Rect.y+m_Rect.height*0.5f-m_NoUpTexture.height*0.5f-2, m_NoUpTexture.width,m_NoUpTexture.height);
			
			m_YesBtn.SetPosition(new Vector2(yesRect.x,yesRect.y));
			m_NoBtn.SetPosition(new Vector2(noRect.x,noRect.y));
		}

        public override void OnGUI()
		{
			if (m_SetRectByString) {
				GUI.skin.label.font = m_CommonFont;
				Vector2 size = GUI.skin.label.CalcSize(new GUIContent(m_String));
				// The box is the measured text plus 60 by 55 pixels; the ×10 and /10 cancel.
				// Example: text measuring 120×20 gives a 180×75 rect.
				m_Rect = new Rect(m_Rect.x,m_Rect.y, (10.0f * (size.x + 60.0f) / 10.0f),10.0f *(size.y + 55.0f) / 10.0f);
				m_YesBtn.SetPosition(new Vector2(m_Rect.x - m_YesUpTexture.width - m_ButtonXGap,m_Rect.y+m_Rect.height*0.5f-m_YesUpTexture.height*0.5f-2));
				m_NoBtn.SetPosition(new Vector2(m_Rect.x + m_ButtonXGap,m_Rect.y+m_Rect.height*0.5f-m_NoUpTexture.height*0.5f-2));
				cnt++;
				// Measuring stops after the second OnGUI call, and the computed size stays in
				// m_Rect.
				if (cnt == 2) m_SetRectByString = false;
			}
			
			if (m_Type == processType_e.pt_in || m_Type == processType_e.pt_inEnd) {
				GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0.5f);
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),m_BlackTexture);
			}
			
			GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,1);
			
			base.OnGUI ();
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.normal.textColor = Color.black;
			// The label rect treats m_Rect.x and m_Rect.y as the window's centre, matching the
			// buttons placed either side of m_Rect.x.
			GUI.Label(new Rect(m_Rect.x - m_Rect.width*0.5f,m_Rect.y - m_Rect.height*0.5f,m_Rect.width,m_Rect.height),m_String);
			
			m_YesBtn.Draw();
			m_NoBtn.Draw();
		}

}
