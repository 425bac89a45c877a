/*
 * A floating time readout glides toward an end point, fades out and then destroys its GameObject.
 * FixedUpdate moves and fades it. OnGUI lays out five textures from left to right, placing each
 * one after the previous one's width.
 */
using UnityEngine;

public class cPopTimeUI : MonoBehaviour {
	public Texture2D[] m_Textures;
	public Rect m_InitRect;
	public Vector2 m_StartPosition;
	public Vector2 m_EndPosition;
	public float m_MoveSpeed;
	public int m_DestroyStartFrame = 0;
	public float m_Time;
	
	Vector2 m_CurPosition;
	Rect m_Rect;
	int m_FrameCnt = 0;
	float m_Alpha = 1.0f;
	public float m_AlphaSpeed;
	
	void Start () {
		m_CurPosition = m_StartPosition;
	}

	void FixedUpdate () {
		m_FrameCnt++;
		// Alpha falls by m_AlphaSpeed per fixed step once m_DestroyStartFrame steps have passed,
		// and the object is destroyed when alpha reaches 0.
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
			x = Mathf.Lerp(x, m_EndPosition.x, m_MoveSpeed);
			y = Mathf.Lerp(y, m_EndPosition.y, m_MoveSpeed);
		}
		
		m_CurPosition = new Vector2(x, y);
	}
	
	void OnGUI () {
		GUI.color = new Color(1,1,1,m_Alpha);
		// Textures 0 to 9 are indexed by digit value, and indices 10 and 11 are also used, so
		// m_Textures needs at least 12 entries. Only the ones digit of the integer part is drawn:
		// both 7.5 and 17.5 give 7.
		int idx = ((int)m_Time)%10;
		// A running x offset that grows by each drawn texture's width.
		float correction = 0;
		GUI.DrawTexture(new Rect(m_CurPosition.x + correction, 
								 m_CurPosition.y, 
								 m_Textures[idx].width, 
								 m_Textures[idx].height), 
								 m_Textures[idx]);
		correction += m_Textures[idx].width;
		
		// Index 10 is a fixed texture drawn between the whole-number digit and the fractional
		// digits.
		idx = 10;
		GUI.DrawTexture(new Rect(m_CurPosition.x + correction, 
								 m_CurPosition.y, 
								 m_Textures[idx].width, 
								 m_Textures[idx].height), 
								 m_Textures[idx]);
		correction += m_Textures[idx].width;
		
		// The tenths digit comes first, then the hundredths: for 7.5, (int)75 % 10 = 5, then
		// (int)750 % 10 = 0.
		idx = ((int)(m_Time*10))%10;
		GUI.DrawTexture(new Rect(m_CurPosition.x + correction, 
								 m_CurPosition.y, 
								 m_Textures[idx].width, 
								 m_Textures[idx].height), 
								 m_Textures[idx]);
		correction += m_Textures[idx].width;
		
		idx = ((int)(m_Time*100))%10;
		GUI.DrawTexture(new Rect(m_CurPosition.x + correction, 
								 m_CurPosition.y, 
								 m_Textures[idx].width, 
								 m_Textures[idx].height), 
								 m_Textures[idx]);
		correction += m_Textures[idx].width;
		
		// Index 11 is a fixed texture drawn after the digits.
		idx = 11;
		GUI.DrawTexture(new Rect(m_CurPosition.x + correction, 
								 m_CurPosition.y, 
								 m_Textures[idx].width, 
								 m_Textures[idx].height), 
								 m_Textures[idx]);
		correction += m_Textures[idx].width;
	}
}
