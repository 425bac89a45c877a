/*
 * Shows a connecting popup that cycles three waiting textures. FixedUpdate counts ticks: ticks
 * 1–20 keep texture 0, 21–40 show texture 1, 41–60 show texture 2, and tick 61 resets to texture
 * 0, so the loop repeats every 61 ticks.
 */
using UnityEngine;

public class cUIConnectingWindow : cUIOKWindow {

	public Texture2D m_WaitingTexture0;
	public Texture2D m_WaitingTexture1;
	public Texture2D m_WaitingTexture2;

	Texture2D m_CurTexture;
	int m_FrameCnt;

	public override void Start() {
		base.Start();

		m_CurTexture = m_WaitingTexture0;
	}

	public override void Update() {
		base.Update();
	}

	public override void FixedUpdate() {
		base.FixedUpdate();
		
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

		// The icon is drawn 37px left of m_Rect.x + width/2, vertically centered on m_Rect.y.
		GUI.DrawTexture(new Rect(m_Rect.x + m_Rect.width*0.5f-37, m_Rect.y - 17, 25, 34), m_CurTexture);
	}
}
