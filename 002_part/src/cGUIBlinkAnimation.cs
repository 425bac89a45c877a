/*
 * Blinks a GUITexture by toggling enabled. It stays visible for m_ShowFrame + 1 fixed steps and
 * hidden for m_HideFrame + 1, starting from its visibility at Start.
 */
using UnityEngine;

public class cGUIBlinkAnimation : MonoBehaviour {
	public int m_ShowFrame;
	public int m_HideFrame;

	int m_FrameCnt;
	bool m_Show = true;
	GUITexture m_GUITexture;
	
	private void Start()
	{
		m_GUITexture = GetComponent<GUITexture>();
		m_Show = m_GUITexture.enabled;
	}
	
	private void FixedUpdate()
	{
		m_FrameCnt++;
		if (m_Show) {
			if (m_FrameCnt > m_ShowFrame) {
				m_Show = false;
				m_GUITexture.enabled = false;
				m_FrameCnt = 0;
			}
		}
		else {
			if (m_FrameCnt > m_HideFrame) {
				m_Show = true;
				m_GUITexture.enabled = true;
				m_FrameCnt = 0;
			}
		}
	}
}
