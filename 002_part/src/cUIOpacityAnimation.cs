/*
 * Loops a GUITexture colour's alpha through fade in, hold, fade out and hold by a fixed step per
 * physics update, pausing while time scale is zero.
 */
using UnityEngine;

public class cUIOpacityAnimation : MonoBehaviour {
    GUITexture m_GUITexture;
	public float m_MaxAlpha = 1.0f;
	public float m_MinAlpha = 0.0f;
	public float m_AlphaSpeed = 0.05f;
	float m_CurAlpha;
	public int m_StayInFrame;
	public int m_StayOutFrame;
	int m_FrameCnt;
	Color m_Color;

	public fadeType_e m_FadeType = fadeType_e.fade_in;

	// Use this for initialization
	void Start () {
        m_GUITexture = GetComponent<GUITexture>(); 
		if (m_FadeType == fadeType_e.fade_in) {
			m_CurAlpha = m_MinAlpha;
		} else {
			m_CurAlpha = m_MaxAlpha;
		}
        m_Color = m_GUITexture.color;
	}
	
	void FixedUpdate () {
        if (0.0f == Time.timeScale)
        {
            return;
        }
		switch (m_FadeType) { 
			case fadeType_e.fade_in:
			{
				m_CurAlpha += m_AlphaSpeed;
				// The >= test means reaching m_MaxAlpha exactly ends the fade on that step.
				if (m_CurAlpha >= m_MaxAlpha) {
					m_CurAlpha = m_MaxAlpha;
					m_FadeType = fadeType_e.stay_in;
					m_FrameCnt = 1;
				}
			break;
			}
			case fadeType_e.stay_in:
			{
				m_FrameCnt++;
				if (m_FrameCnt > m_StayInFrame) {
					m_FadeType = fadeType_e.fade_out;
				}
			break;
			}		
			case fadeType_e.fade_out:
			{
				m_CurAlpha -= m_AlphaSpeed;
				if (m_CurAlpha < m_MinAlpha) {
					m_CurAlpha = m_MinAlpha;
					m_FadeType = fadeType_e.stay_out;
					m_FrameCnt = 1;
				}
			break;
			}
			case fadeType_e.stay_out:
			{
				m_FrameCnt++;
				// This hold ends one update sooner than stay_in: with m_StayOutFrame 3, the
				// counter reaches 2 and then 3, so it holds for two updates.
				if (m_FrameCnt >= m_StayOutFrame) {
					m_FadeType = fadeType_e.fade_in;
				}
			break;
			}
		}
		m_Color.a = m_CurAlpha;
        m_GUITexture.color = m_Color;
	}

	public enum fadeType_e {
		stay_in,
		fade_in,
		fade_out,
		stay_out,
        
	}
}
