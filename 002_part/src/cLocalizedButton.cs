/*
 * Sets the sibling cInputButton's up and down textures once in Awake from the device language. It
 * uses the Korean pair for LanguageType.GUK and the English pair for every other language.
 */
using UnityEngine;

public class cLocalizedButton : MonoBehaviour {
	private cInputButton m_InputButton;
	public Texture2D m_EnUpTexture;
	public Texture2D m_EnDownTexture;
	public Texture2D m_KoUpTexture;
	public Texture2D m_KoDownTexture;
	
	private void Awake() {
		m_InputButton = GetComponent<cInputButton>();
		switch (cDeviceManager.Language) {
		case LanguageType.GUK :
			m_InputButton.m_DownTexture = m_KoDownTexture;
			m_InputButton.m_UpTexture = m_KoUpTexture;
			break;
		default :
			m_InputButton.m_DownTexture = m_EnDownTexture;
			m_InputButton.m_UpTexture = m_EnUpTexture;
			break;
		}
	}
}
