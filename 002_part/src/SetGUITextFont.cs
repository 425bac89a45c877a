/*
 * Picks one font from the shared cFontManager instance in Awake and assigns it to this object's
 * GUIText. m_Type chooses the size or bold variant, and m_AlwaysEnglish chooses that type's
 * English font instead.
 */
using UnityEngine;

public class SetGUITextFont : MonoBehaviour {
	public FontType m_Type;
	public bool m_AlwaysEnglish = false;
	
	private void Awake() {
		// A m_Type value not listed here leaves the GUIText font as it was.
		switch(m_Type) {
		case FontType.Font12 :
			if (m_AlwaysEnglish) guiText.font = cFontManager.instance.Font12English;
			else guiText.font = cFontManager.instance.Font12;
			break;
		case FontType.Font14 :
			if (m_AlwaysEnglish) guiText.font = cFontManager.instance.Font14English;
			else guiText.font = cFontManager.instance.Font14;
			break;
		case FontType.Font15 :
			if (m_AlwaysEnglish) guiText.font = cFontManager.instance.Font15English;
			else guiText.font = cFontManager.instance.Font15;
			break;
		case FontType.Font14Bold :
			if (m_AlwaysEnglish) guiText.font = cFontManager.instance.Font14BoldEnglish;
			else guiText.font = cFontManager.instance.Font14Bold;
			break;
		}
	}
}
