/*
 * Pause menu that splits the window into a RESUME button on the top half and an EXIT button on the
 * bottom half, storing 1 or 2 in m_Res.
 */
using UnityEngine;


public class cUIMenuWindow : cUIWindow {

    public override void OnGUI()
    {
        base.OnGUI();

        // m_Rect is center-based, so the top button spans from the top edge down to the center.
        if (       GUI.Button(new Rect(m_Rect.x - m_Rect.width * 0.5f
                         ,     m_Rect.y - m_Rect.height * 0.5f
                         ,     m_Rect.width,	m_Rect.height * 0.5f), "RESUME"))
        {
            m_Res = 1;
        }

        if (	GUI.Button(new Rect(m_Rect.x - m_Rect.width * 0.5f
                         ,      m_Rect.y
                         ,      m_Rect.width, m_Rect.height * 0.5f), "EXIT"))
        {
            m_Res = 2;
        }
    }
}
