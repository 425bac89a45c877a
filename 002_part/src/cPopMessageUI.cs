/*
 * A floating image glides from a start point toward an end point while its scale pulses, then
 * fades out and destroys its GameObject. FixedUpdate advances position, scale and alpha each fixed
 * step and rebuilds a rect centred on the current position. OnGUI draws that rect with the current
 * alpha.
 */
using UnityEngine;

public class cPopMessageUI : MonoBehaviour {
	public Texture2D m_Texture;
	public Rect m_InitRect;
	public Vector2 m_StartPosition;
	public Vector2 m_EndPosition;
	public float m_MoveSpeed;
	public float m_MaxScale;
	public float m_MinScale;
	public float m_ScaleIncRatio;
	public float m_ScaleDecRatio;
	public int m_DestroyStartFrame = 0;
	
	float m_CurScale = 1.0f;
	Vector2 m_CurPosition;
	Rect m_Rect;
	int m_FrameCnt = 0;
	float m_Alpha = 1.0f;
	bool m_Inc;
	public float m_AlphaSpeed;
	
	void Start () {
		// The rect's top-left sits at the start position only until the first FixedUpdate
		// recentres it.
		m_Rect = new Rect(m_StartPosition.x, m_StartPosition.y, m_Texture.width, m_Texture.height);
		m_CurPosition = m_StartPosition;
	}

	void FixedUpdate () {
		m_FrameCnt++;
		// After m_DestroyStartFrame fixed steps, alpha drops by m_AlphaSpeed each step, and the
		// object is destroyed once alpha reaches 0.
		if(m_DestroyStartFrame < m_FrameCnt)
		{
			m_Alpha -= m_AlphaSpeed;
			if(m_Alpha <= 0.0f)	
			{
				m_Alpha = 0.0f;
				DestroyObject(this.gameObject);
			}
		}
		
		float x = m_CurPosition.x;
		float y = m_CurPosition.y;
		if(x != m_EndPosition.x || y != m_EndPosition.y)
		{	
			// Each step covers m_MoveSpeed of the remaining distance; for example, 0.5 halves the
			// gap.
			x = Mathf.Lerp(x, m_EndPosition.x, m_MoveSpeed);
			y = Mathf.Lerp(y, m_EndPosition.y, m_MoveSpeed);
		}
		
		m_CurPosition = new Vector2(x, y);
		
		// m_Inc starts false, so scale first shrinks by m_ScaleDecRatio until it is under
		// m_MinScale, then grows until it is over m_MaxScale.
		if(m_Inc){
			m_CurScale *= m_ScaleIncRatio;
			if(m_CurScale > m_MaxScale) m_Inc = false;
		}else {
			m_CurScale *= m_ScaleDecRatio;
			if(m_CurScale < m_MinScale) m_Inc = true;
		}
		
		float width = m_Texture.width * m_CurScale;
		float height = m_Texture.height * m_CurScale;
		m_Rect = new Rect(m_CurPosition.x - width*0.5f,
						  m_CurPosition.y - height*0.5f,
						  width,
						  height);
	}
	
	void OnGUI () {
		GUI.color = new Color(1f,1f,1f,m_Alpha);
		GUI.DrawTexture(m_Rect, m_Texture);
	}
}
