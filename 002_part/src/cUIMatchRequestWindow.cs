/*
 * Adds the requesting player's nickname, in its own font, above the center of a yes/no window.
 */
using UnityEngine;

public class cUIMatchRequestWindow : cUIYesOrNoWindow
{
    public  string          m_Nickname;
    public  Font			m_NicknameFont;

    public  override    void    OnGUI()
    {
        base.OnGUI();

        
        GUI.skin.label.font         =       m_NicknameFont;
        
        GUI.Label(new Rect(m_Rect.x - 40.0f, m_Rect.y - 40.0f,  140.0f, 30.0f), m_Nickname);
    }
}
