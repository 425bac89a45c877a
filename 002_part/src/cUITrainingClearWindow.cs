/*
 * Draws a difficulty icon, a name label in its own font and the content text in the common font
 * over the base window; m_NameString2 is drawn above the name label while m_CommonFont is still
 * set.
 */
using UnityEngine;

public class cUITrainingClearWindow : cUIOKWindow
{
	// Public
	public Texture2D  m_DifficultyTexture;
	public string     m_NameString;
	public string     m_ContentString;
	public string     m_NameString2;
	
	public Font       m_NameFont;
	
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		GUI.DrawTexture( new Rect( m_Rect.x - 70, m_Rect.y - 60, 58, 58 ), m_DifficultyTexture );
		
		GUI.skin.label.font = m_NameFont;
		GUI.Label( new Rect( m_Rect.x + 0, m_Rect.y - 35, 80, 30 ), m_NameString );
		
		GUI.skin.label.font = m_CommonFont;
		GUI.Label( new Rect( m_Rect.x - m_Rect.width * 0.5f, m_Rect.y, m_Rect.width, 75 ), m_ContentString );
		
		GUI.Label( new Rect( m_Rect.x + 0, m_Rect.y - 55, 80, 30 ), m_NameString2 );
	}
}
