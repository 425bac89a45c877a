/*
 * Shows one frame of m_Texture as both the up and down textures of the sibling cInputButton. Entry
 * i is held for m_Frame[i] + 1 fixed steps before the index wraps to the next, so m_Frame runs
 * parallel to m_Texture. Awake shows entry 0 at once.
 */
using UnityEngine;

public class cButtonTextureAnimation : MonoBehaviour {
	public Texture2D[] m_Texture;
	public int[] m_Frame;

	int m_FrameCnt;
	int m_CurIndex;
	cInputButton m_InputButton;

	private void Awake()
	{
		m_InputButton = GetComponent<cInputButton>();
		m_InputButton.m_DownTexture = m_Texture[m_CurIndex];
		m_InputButton.m_UpTexture = m_Texture[m_CurIndex];
	}
	
	private void FixedUpdate()
	{
		m_FrameCnt++;
		if(m_FrameCnt > m_Frame[m_CurIndex]) {
			m_CurIndex = (1+m_CurIndex) % m_Texture.Length;
			m_FrameCnt = 0;
			m_InputButton.m_DownTexture = m_Texture[m_CurIndex];
			m_InputButton.m_UpTexture = m_Texture[m_CurIndex];
		}
	}
}
