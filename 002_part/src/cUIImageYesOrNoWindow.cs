/*
 * Draws m_Image at its own pixel size, centered on the window point, over the yes/no window.
 */
using UnityEngine;

public class cUIImageYesOrNoWindow : cUIYesOrNoWindow
{
    public  Texture2D       m_Image;

    public  override    void    OnGUI()
    {
        base.OnGUI();

        GUI.DrawTexture(new Rect(m_Rect.x - (float)m_Image.width * 0.5f, m_Rect.y - (float)m_Image.height * 0.5f, (float)m_Image.width, (float)m_Image.height), m_Image);
    }
}
