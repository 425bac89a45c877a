/*
 * Gives the sibling cButtonTextureAnimation its frame array by device language: Korean frames for
 * GUK, English frames for any other language.
 */
using UnityEngine;

public class cLocalizedButtonTextureAnimation : MonoBehaviour {
	private cButtonTextureAnimation m_Animation;
	public Texture2D[] m_EnTexture;
	public Texture2D[] m_KoTexture;
	
	private void Awake() {
		m_Animation = GetComponent<cButtonTextureAnimation>();
		switch (cDeviceManager.Language) {
		case LanguageType.GUK :
			m_Animation.m_Texture = m_KoTexture;
			break;
		default :
			m_Animation.m_Texture = m_EnTexture;
			break;
		}
	}
}
