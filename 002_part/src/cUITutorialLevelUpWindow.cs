/*
 * Shows a tutorial level-up message with a character image, a divider, the description, and the
 * current and next level, each beside its level icon. Start builds the level strings once from
 * cTextManager, always for level 1 moving to level 2, and OnGUI only lays them out.
 */
using UnityEngine;

public class cUITutorialLevelUpWindow : cUIOKWindow
{
	// Public
	public Texture2D  m_TutorialManTexutre;
	public Texture2D  m_LineTexture;
	
	public Font       m_BoldFont;
	
	public string     m_SubjectText;
	public string     m_DescriptionText;
	
	// Private
	private string     m_NextLevelSubjectText;
	
	Texture2D   m_CurLevelTexture;
	string      m_CurLevelText;
	
	Texture2D   m_NextLevelTexture;
	string      m_NextLevelText;
	
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		m_NextLevelSubjectText = cTextManager.instance.GetString( gameString_e.Window_NextLevel ) + ":";
		
		m_CurLevelTexture = cResourcesManager.getLevelTextures( 0 );
		// Texture index 0 is paired with level 1 here and index 1 with level 2 below.
		m_CurLevelText = cTextManager.instance.GetString( gameString_e.Common_Level ) + "1 (" + cTextManager.instance.GetString( gameString_e.Tutorial_Level1 ) + ")";
		
		m_NextLevelTexture = cResourcesManager.getLevelTextures( 1 );
		m_NextLevelText = cTextManager.instance.GetString( gameString_e.Common_Level ) + "2";
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		GUI.DrawTexture( new Rect( m_Rect.x - 125f, m_Rect.y - 170f, 84f, 120f ), m_TutorialManTexutre );
		
		GUI.DrawTexture( new Rect( m_Rect.x - 120f, m_Rect.y - 40f, 240f, 2f ), m_LineTexture );
		
		// GUI.skin is shared, so the alignment and font set in this method stay in effect for
		// later GUI drawing. The last alignment left set is UpperLeft.
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label( new Rect( m_Rect.x - 120f, m_Rect.y - 25f, 240f, 80f ), m_DescriptionText );
		
		GUI.skin.label.font = m_BoldFont;
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.Label( new Rect( m_Rect.x - 130f, m_Rect.y + 60f, 120f, 25f ), m_NextLevelSubjectText );
		
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.DrawTexture( new Rect( m_Rect.x + 8f, m_Rect.y + 62f, 18f, 18f ), m_NextLevelTexture );
		GUI.Label( new Rect( m_Rect.x + 30f, m_Rect.y + 60f, 100f, 25f ), m_NextLevelText );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( new Rect( m_Rect.x - 40, m_Rect.y - 95, 170, 60 ), m_SubjectText );
		
		GUI.DrawTexture( new Rect( m_Rect.x - 18f, m_Rect.y - 65f, 18f, 18f ), m_CurLevelTexture );
		GUI.Label( new Rect( m_Rect.x + 3f, m_Rect.y - 65f, 100f, 30f ), m_CurLevelText );
	}
}
