/*
 * Scrolls three GUITexture strips down at 75 pixels per second. When a strip drops below -344, it
 * moves up 504 pixels (three 168-pixel tiles), which gives an endless vertical loop.
 */
using UnityEngine;

public class cMatchUpBGScroll : MonoBehaviour {
	public GUITexture m_Bg1;
	public GUITexture m_Bg2;
	public GUITexture m_Bg3;
	float m_ScrollSpeed = 75.0f;
	
	void Update() {
		m_Bg1.pixelInset = new Rect(-5, m_Bg1.pixelInset.y - m_ScrollSpeed * Time.deltaTime, 10, 168);
		m_Bg2.pixelInset = new Rect(-5, m_Bg2.pixelInset.y - m_ScrollSpeed * Time.deltaTime, 10, 168);
		m_Bg3.pixelInset = new Rect(-5, m_Bg3.pixelInset.y - m_ScrollSpeed * Time.deltaTime, 10, 168);
		
		// For example, y=-345 becomes 159.
		if(m_Bg1.pixelInset.y < -344) {
			m_Bg1.pixelInset = new Rect( -5, m_Bg1.pixelInset.y + 504, 10, 168);
		}
		
		if(m_Bg2.pixelInset.y < -344) {
			m_Bg2.pixelInset = new Rect( -5, m_Bg2.pixelInset.y + 504, 10, 168);
		}
		
		if(m_Bg3.pixelInset.y < -344) {
			m_Bg3.pixelInset = new Rect( -5, m_Bg3.pixelInset.y + 504, 10, 168);
		}
		
	}
}
