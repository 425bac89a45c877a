/*
 * Draws a plain window with black text from m_String centred in it; m_Rect.x and m_Rect.y act as
 * the window's centre.
 */
using UnityEngine;

public class cUIStringWindow : cUIWindow 
{
	public string 	m_String;
	
	public bool m_SetRectByString = false;
	
	public override void OnGUI()
	{
		if( m_SetRectByString )
		{
			GUI.skin.label.font = m_CommonFont;
			Vector2 size = GUI.skin.label.CalcSize( new GUIContent( m_String ) );
			
			// Fits the window to the text plus 30 px on each side and 25 px above and below:
			// 100×20 text gives a 160×70 window.
			m_Rect = new Rect( m_Rect.x , m_Rect.y , 10 * ( size.x + (30 * 2) ) / 10 , 10 * ( size.y + ( 25 * 2) ) / 10 );
			m_SetRectByString = true;
		}
		base.OnGUI();
		
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label( new Rect( m_Rect.x - ( m_Rect.width * 0.5f) , m_Rect.y - ( m_Rect.height * 0.5f) , m_Rect.width , m_Rect.height ) , m_String );
		
	}
}
