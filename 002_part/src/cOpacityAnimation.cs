/*
 * Loops a renderer material's alpha between m_MinAlpha and m_MaxAlpha through fade in, hold, fade
 * out and hold, moving by a fixed step per physics update and pausing while time scale is zero.
 * The colour is read once at Start, and only its alpha changes afterwards.
 */
using UnityEngine;

public class cOpacityAnimation : MonoBehaviour {
	public float m_MaxAlpha = 1.0f;
	public float m_MinAlpha = 0.0f;
	public float m_AlphaSpeed = 0.05f;
	float m_CurAlpha;
	public int m_StayInFrame;
	public int m_StayOutFrame;
    public bool m_Shared;
	int m_FrameCnt;
	Color m_Color;

    public fadeType_e m_FadeType = fadeType_e.fade_in;

	// Use this for initialization
	void Start () {
		// Any starting state other than fade_in begins at m_MaxAlpha.
		if (m_FadeType == fadeType_e.fade_in) {
			m_CurAlpha = m_MinAlpha;
		} else {
			m_CurAlpha = m_MaxAlpha;
		}
        if (m_Shared)
        {
            m_Color = renderer.sharedMaterial.color;
        }
        else
        {
            m_Color = renderer.material.color;
        }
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
				if (m_CurAlpha > m_MaxAlpha) {
					m_CurAlpha = m_MaxAlpha;
					// The hold counter restarts at 1 and is incremented before the test, so
					// m_StayInFrame 3 holds for three updates, while 0 or 1 holds for one.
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
				// Same hold rule as stay_in, using m_StayOutFrame.
				if (m_FrameCnt > m_StayOutFrame) {
					m_FadeType = fadeType_e.fade_in;
				}
			break;
			}
		}
		m_Color.a = m_CurAlpha;
        if (m_Shared)
        {
            renderer.sharedMaterial.color = m_Color;
        }
        else
        {
            renderer.material.color = m_Color;
        }
	}

	public enum fadeType_e {
		stay_in,
		fade_in,
		fade_out,
		stay_out,
        
	}
}
