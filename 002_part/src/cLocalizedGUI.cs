/*
 * Sets this object's GUITexture image once in Awake: the Korean texture for GUK, the English one
 * otherwise.
 */
using UnityEngine;

public class cLocalizedGUI : MonoBehaviour {
	private GUITexture m_GuiTexture;
	public Texture2D m_EnTexture;
	public Texture2D m_KoTexture;
	
	private void Awake() {
		m_GuiTexture = guiTexture;
		switch (cDeviceManager.Language) {
		case LanguageType.GUK :
			m_GuiTexture.texture = m_KoTexture;
			break;
		default :
			m_GuiTexture.texture = m_EnTexture;
			break;
		}
	}
}
