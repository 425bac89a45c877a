/*
 * Shows a waiting popup with the same 61-tick, three-texture loop as the connecting window. Its OK
 * button is hidden in Start and only shown once more than seven seconds have accumulated in
 * FixedUpdate.
 */
using UnityEngine;

public class cUIGameWaitingWindow : cUIOKWindow {
	
	public Texture2D m_WaitingTexture0;
	public Texture2D m_WaitingTexture1;
	public Texture2D m_WaitingTexture2;
	
	Texture2D m_CurTexture;
	
	int m_FrameCnt;
	float m_TimeCnt;

	public override void Start() {
		base.Start();
		
		m_CurTexture = m_WaitingTexture0;

		m_OkBtn.Show = false;
	}

	public override void FixedUpdate() {
		base.FixedUpdate();

		// Inside FixedUpdate, Time.deltaTime is the fixed step, so this adds up elapsed seconds;
		// after 7.0 Show is set true every tick.
		m_TimeCnt += Time.deltaTime;
		if (m_TimeCnt > 7.0f) {
			m_OkBtn.Show = true;
		} 
		
		m_FrameCnt++;
		
		if (m_FrameCnt > 60) {
			m_FrameCnt = 0;
			m_CurTexture = m_WaitingTexture0;
		} else if (m_FrameCnt > 40) {
			m_CurTexture = m_WaitingTexture2;
		} else if (m_FrameCnt > 20) {
			m_CurTexture = m_WaitingTexture1;
		}
	}

	public override void OnGUI() {
        base.OnGUI();

		// The icon is drawn 37px left of m_Rect.x + width/2, and 50px above m_Rect.y + height/2.
		GUI.DrawTexture(new Rect(m_Rect.x + m_Rect.width*0.5f-37, m_Rect.y + m_Rect.height*0.5f -50, 25, 34), m_CurTexture);
	}
}
