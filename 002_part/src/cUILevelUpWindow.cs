/*
 * Shows a level-up message with the previous level and the new level side by side, each as an
 * icon, a level label and a grade string, joined by an arrow. Start builds every string and
 * texture once from m_Level and m_Level - 1, so m_Level must be set before Start runs. OnGUI only
 * draws what Start prepared.
 */
using UnityEngine;

public class cUILevelUpWindow : cUIOKWindow
{
	public Font					m_LevelNameFont;
    public  int                 m_Level;

    private string              m_LevelString;
    private string              m_PrevLevelString;
    
    private string              m_GradeString;
    private string              m_PrevGradeString;

    private Texture2D           m_LevelTexture;
    private Texture2D           m_PrevLevelTexture;

    public  override    void    Start()
    {
        base.Start();
        // Four leading newlines push the base window's message text down by four lines.
        m_String                =   "\n\n\n\n" + cTextManager.instance.GetString(gameString_e.s_youHaveReachedANewLevel);

        
        m_LevelTexture          =   cResourcesManager.getLevelTextures(m_Level);
        m_PrevLevelTexture      =   cResourcesManager.getLevelTextures(m_Level-1);

        // Each label is a leading space, the localized word for level, then the number that
        // cClientInfo.getLevelGradeLevel returns for that level.
        m_LevelString           =   " " + cTextManager.instance.GetString(gameString_e.s_level) + cClientInfo.getLevelGradeLevel(m_Level).ToString();
        m_PrevLevelString       =   " " + cTextManager.instance.GetString(gameString_e.s_level) + cClientInfo.getLevelGradeLevel(m_Level - 1).ToString();

        m_GradeString           =   cClientInfo.getLevelGradeString(m_Level);
        m_PrevGradeString       =   cClientInfo.getLevelGradeString(m_Level - 1);
    }

    public  override    void    OnGUI()
    {
        base.OnGUI();

        GUI.skin.label.alignment    =   TextAnchor.UpperCenter;
        
        GUI.Label(new Rect(m_Rect.x - 60.0f, m_Rect.y - 50.0f, 120.0f, 30.0f), cTextManager.instance.GetString(gameString_e.s_congratulation));	
        
        // Level rows use m_LevelNameFont, and that font stays set on the shared skin after this
        // draw.
        GUI.skin.label.font         =   m_LevelNameFont;
        GUI.skin.label.alignment    =   TextAnchor.UpperCenter;
        
        // The previous level fills the 120 px column left of the window point. The new level fills
        // the column to its right, and the arrow label is centered between them.
        GUI.DrawTexture(new Rect(m_Rect.x - 90.0f, m_Rect.y - 25.0f, 18.0f, 18.0f), m_PrevLevelTexture);
        GUI.Label(new Rect(m_Rect.x - 120.0f, m_Rect.y - 25.0f, 120.0f, 30.0f), m_PrevLevelString);
        GUI.Label(new Rect(m_Rect.x - 120.0f, m_Rect.y - 5.0f,  120.0f, 30.0f), m_PrevGradeString);

        GUI.Label(new Rect(m_Rect.x - 60.0f, m_Rect.y - 17.0f, 120.0f, 30.0f), "=>");

        GUI.DrawTexture(new Rect(m_Rect.x + 30.0f, m_Rect.y - 25.0f, 18.0f, 18.0f), m_LevelTexture);
        GUI.Label(new Rect(m_Rect.x, m_Rect.y - 25.0f, 120.0f, 30.0f), m_LevelString);
        GUI.Label(new Rect(m_Rect.x, m_Rect.y - 5.0f,  120.0f, 30.0f), m_GradeString);
    }
}
