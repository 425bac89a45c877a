/*
 * Redraws this object's GUITexture through immediate-mode GUI at a set GUI.depth, and draws
 * nothing while that texture is disabled.
 */
using UnityEngine;

public class GUITextureToGUI : MonoBehaviour {
	GUITexture m_GUITexture;
	public int m_Depth = -2;
	
	void Awake() {
		m_GUITexture = GetComponent<GUITexture>();
	}
	
	void OnGUI() {
		if(false == m_GUITexture.enabled)
			return;
		
		GUI.depth = m_Depth;
		// This turns the viewport position, where y points up, into GUI pixels, where y points
		// down; for example, y=0.5, height 480, inset y -25 and inset height 50 give top 215.
		GUI.DrawTexture( new Rect(Screen.width * transform.position.x + m_GUITexture.pixelInset.x, Screen.height * (1 - transform.position.y) - m_GUITexture.pixelInset.y - m_GUITexture.pixelInset.height, m_GUITexture.pixelInset.width, m_GUITexture.pixelInset.height),
		            m_GUITexture.texture);
	}
}
