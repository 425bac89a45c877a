/*
 * Puts win, lose or draw textures on the left and right result panels, and shows or hides both
 * panels together through ShowUI.
 */
using UnityEngine;

public class cResultUI : MonoBehaviour
{
	public Texture2D m_WinTexture;
	public Texture2D m_LoseTexture;
	public Texture2D m_DrawTexture;
	public GUITexture m_LeftResult;
	public GUITexture m_RightResult;
	private bool m_ShowUI = true;

	public void setResult (int winnerIndex)
	{
		// Index 0 means left won and 1 means right won; any other value, such as -1, shows draw on
		// both sides.
		if (winnerIndex == 0)
		{
			m_LeftResult.texture = m_WinTexture;
			m_RightResult.texture = m_LoseTexture;
		}
		else if (winnerIndex == 1)
		{
			m_RightResult.texture = m_WinTexture;
			m_LeftResult.texture = m_LoseTexture;
		}
		else
		{
			m_RightResult.texture = m_DrawTexture;
			m_LeftResult.texture = m_DrawTexture;
		}
	}

	public bool ShowUI
	{
		get { return m_ShowUI; }
		set 
		{
			m_ShowUI = value;
			m_LeftResult.enabled = value;
			m_RightResult.enabled = value;
		}
	}
}
