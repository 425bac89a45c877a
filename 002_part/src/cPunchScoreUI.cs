/*
 * Draws a row of gauge segments with OnGUI, one per MaxCount. The first CurCount segments are
 * overlaid with a colour that Update picks from CurCount. Segments are 19 pixels wide but spaced
 * 14 apart, so neighbours overlap by 5 pixels.
 */
using UnityEngine;

public class cPunchScoreUI : MonoBehaviour {

    public Texture2D m_GaugeBg;
    public Texture2D m_GaugeRed;
    public Texture2D m_GaugeOrange;
    public Texture2D m_GaugeGreen;
    public Texture2D m_GaugeBlue;

    private int m_MaxCount = 0;
    private int m_CurCount = 0;

    public Vector2 m_StartPos;

    private Texture2D m_GaugeTexture;

    private bool m_ShowUI = true;

    public int MaxCount
    {
        get
        {
            return m_MaxCount;
        }
        set
        {
            m_MaxCount = value;
        }
    }
    public int CurCount
    {
        get
        {
            return m_CurCount;
        }
        set
        {
            m_CurCount = value;
        }
    }

    public bool ShowUI
    {
        get
        {
            return m_ShowUI;
        }
        set
        {
            m_ShowUI = value;
        }
    }
	
	// Update is called once per frame
	void Update () {

        // One filled segment shows red and two show orange. More than five show blue, and 0, 3, 4
        // or 5 show green.
        if (m_CurCount == 1)
            m_GaugeTexture = m_GaugeRed;
        else if (m_CurCount == 2)
            m_GaugeTexture = m_GaugeOrange;
        else if (m_CurCount > 5)
            m_GaugeTexture = m_GaugeBlue;
        else
            m_GaugeTexture = m_GaugeGreen;
	}

    void OnGUI()
    {
        if (m_ShowUI == false)
            return;

        // OnGUI is called for several event types per frame. Drawing only on Repaint keeps the
        // segments from being drawn more than once.
        if (Event.current.type != EventType.Repaint)
            return;

        // Example: MaxCount 8 and CurCount 3 draws eight backgrounds, with green over the first
        // three.
        for (int i = 0; i < m_MaxCount; i++)
        {
            Graphics.DrawTexture(new Rect(m_StartPos.x + i * 14, m_StartPos.y, 19, 49), m_GaugeBg);

            if (i < m_CurCount)
            {
                Graphics.DrawTexture(new Rect(m_StartPos.x + i * 14, m_StartPos.y, 19, 49), m_GaugeTexture);
            }
        }
    }

   
}
