/*
 * Scales a GUITexture from m_StartSize times its original rect toward m_EndSize by multiplying by
 * m_Ratio each fixed step, keeping it centred. Once it arrives, it restores the original rect and
 * stops.
 */
using UnityEngine;

public class cUIScaleAnimation : MonoBehaviour
{
	private GUITexture m_GUITexture;
	private Rect m_InitRect;
 	
	private float m_CurScale = 1f;
	private bool m_Done = false;
	
	public float m_StartSize = 1.8f;
	public float m_EndSize = 1f;
	public float m_Ratio = 0.95f;

	void Start()
	{
		m_GUITexture = GetComponent<GUITexture>();
		m_InitRect = m_GUITexture.pixelInset;
		m_CurScale = m_StartSize;
	}

    void FixedUpdate ()
    {
    	if (m_Done)
    		return;
    	
	    m_CurScale *= m_Ratio;

		// The end test direction follows from start versus end size. With defaults 1.8 and 0.95 it
		// ends on step 12 (1.8×0.95^12 ≈ 0.97). Growing to a larger end needs m_Ratio above 1.
		if (m_StartSize > m_EndSize)
		{
			if (m_CurScale <= m_EndSize)
			{
				m_CurScale = m_EndSize;
		    	m_Done = true;
				m_GUITexture.pixelInset = m_InitRect;
			}
		}
		else if (m_CurScale >= m_EndSize)
		{
			m_CurScale = m_EndSize;
			m_Done = true;
			m_GUITexture.pixelInset = m_InitRect;
		}


	    if (false == m_Done)
		{
			// Calculate Size
			Vector2 curSize = new Vector2(m_InitRect.width * m_CurScale, m_InitRect.height * m_CurScale);
			// Half the size change is taken off x and y, so the rect grows evenly around its
			// original centre.
			Vector2 addSize = new Vector2(curSize.x - m_InitRect.width, curSize.y - m_InitRect.height);
			
			// Update Position
			m_GUITexture.pixelInset = new Rect(m_InitRect.x - addSize.x * 0.5f, m_InitRect.y - addSize.y * 0.5f, curSize.x, curSize.y);
		}
	}
}
