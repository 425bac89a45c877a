/*
 * Moves the alpha of a renderer colour property from m_StartAlpha toward m_EndAlpha by a fixed
 * step each physics update, then holds it at the end value. Updates pause while cWindowManager
 * reports a window open.
 */
using UnityEngine;

public class cEffectOpacityAnimation : MonoBehaviour {
	public float m_StartAlpha;
	public float m_EndAlpha;
	public float m_AlphaSpeed;
	Color m_Color;
	float m_CurAlpha;
    public string m_ColorName = "_Color";
    public bool m_Shared;

	// Use this for initialization
	void Start () {
        // With m_Shared, the shared material is edited, which changes every renderer that uses it;
        // otherwise this renderer's own material instance is used.
        if (m_Shared)
        {
            m_Color = renderer.sharedMaterial.GetColor(m_ColorName);
        }
        else
        {
            m_Color = renderer.material.GetColor(m_ColorName);
        }
		m_Color.a = m_StartAlpha;
		m_CurAlpha = m_StartAlpha;
        if (m_Shared)
        {
            renderer.sharedMaterial.SetColor(m_ColorName, m_Color);
        }
        else
        {
            renderer.material.SetColor(m_ColorName, m_Color);
        }
	}

	void FixedUpdate() {
        if (cWindowManager.instance.WindowOn)
        {
            return; 
        } 
		// The step is per physics update, not per second, so speed 0.05 takes 20 updates to go
		// from 0 to 1. Its sign decides the direction in which the end value clamps.
		m_CurAlpha += m_AlphaSpeed;
        if (0.0f < m_AlphaSpeed)
        {
            if (m_CurAlpha > m_EndAlpha)
            {
                m_CurAlpha = m_EndAlpha;
            }
        }
        else
        {
            if (m_CurAlpha < m_EndAlpha)
            {
                m_CurAlpha = m_EndAlpha;
            } 
        }
		m_Color.a = m_CurAlpha;
        if (m_Shared)
        {
            renderer.sharedMaterial.SetColor(m_ColorName, m_Color);
        }
        else
        {
            renderer.material.SetColor(m_ColorName, m_Color);
        }
	}
}
