/*
 * Cycles the pressed texture of the sibling cInputButton through m_Texture. It moves to the next
 * entry every m_ChangeFrame + 1 fixed steps and wraps at the end.
 */
using UnityEngine;

public class cButtonDownTextureAni : MonoBehaviour {
	public Texture2D[] m_Texture;
	public int m_ChangeFrame;

	cInputButton m_InputButton;
	int m_FrameCnt;
	int m_CurIndex;	
	
	private void Start()
	{
		m_InputButton = GetComponent<cInputButton>();
	}
	
	private void FixedUpdate()
	{
		m_FrameCnt++;
		if(m_FrameCnt > m_ChangeFrame) {
			m_InputButton.m_DownTexture = m_Texture[m_CurIndex++];
			m_CurIndex = m_CurIndex % m_Texture.Length;
			m_FrameCnt = 0;
		}
	}
}
