/*
 * Plays a GUITexture flipbook in which entry i lasts m_Frame[i] + 1 fixed steps. Entry 0 is not
 * applied at Start, so it first shows only after the index wraps.
 */
using UnityEngine;

public class cGUITextureAnimation : MonoBehaviour {
	public Texture2D[] m_Texture;
	public int[] m_Frame;

	int m_FrameCnt;
	int m_CurIndex;
	GUITexture m_GUITexture;
	
	private void Start()
	{
		m_GUITexture = GetComponent<GUITexture>();
	}
	
	private void FixedUpdate()
	{
		m_FrameCnt++;
		if(m_FrameCnt > m_Frame[m_CurIndex]) {
			m_CurIndex = (1+m_CurIndex) % m_Texture.Length;
			m_FrameCnt = 0;
			m_GUITexture.texture = m_Texture[m_CurIndex];
		}
	}
}
