/*
 * Switches between the first two textures of m_TurboImg and draws the current one over a 480 by
 * 320 rect at the GUI origin; at least two entries are needed.
 */
using UnityEngine;

public class xr_uiTurboAir : MonoBehaviour
{

    public Texture2D[] m_TurboImg;
    public Texture2D m_TurboAir;

    // Use this for initialization
    void Start()
    {
        m_TurboAir = m_TurboImg[0];
    }

    // Update is called once per frame
    void Update()
    {
        // Time * 20 rounded changes every 0.05 s, so each image shows for 0.05 s, ten swaps a
        // second.
        if (Mathf.RoundToInt(Time.realtimeSinceStartup * 20) % 2 == 0)
        {
            m_TurboAir = m_TurboImg[0];
        }
        else
        {
            m_TurboAir = m_TurboImg[1];
        }
    }

    void OnGUI()
    {
        if (Event.current.type != EventType.Repaint)
            return;

        Rect rTurboAir = new Rect(0, 0, 480.0f, 320.0f);
        Graphics.DrawTexture(rTurboAir, m_TurboAir);

    }
}
