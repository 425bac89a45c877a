/*
 * Draws the same tutorial layout as the OK variant (character, divider, description and bold
 * subject), but on top of the yes-or-no window.
 */
using UnityEngine;

public class cUITutorialYesOrNoWindow : cUIYesOrNoWindow
{
	// Public
	public Texture2D  m_TutorialManTexutre;
	public Texture2D  m_LineTexture;
	
	public Font       m_BoldFont;
	
	public string     m_SubjectText;
	public string     m_DescriptionText;
	
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		GUI.DrawTexture( new Rect( m_Rect.x - 125f, m_Rect.y - 140f, 84f, 120f ), m_TutorialManTexutre );
		
		GUI.DrawTexture( new Rect( m_Rect.x - 120f, m_Rect.y - 10f, 240f, 2f ), m_LineTexture );
		
		GUI.Label( new Rect( m_Rect.x - 120f, m_Rect.y - 10f, 240f, 80f ), m_DescriptionText );
		
		// The font and alignment are written to the shared GUI.skin and remain set after OnGUI
		// returns.
		GUI.skin.label.font = m_BoldFont;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label( new Rect( m_Rect.x - 40, m_Rect.y - 75, 170, 60 ), m_SubjectText );
	}
}
