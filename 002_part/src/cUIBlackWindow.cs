/*
 * While the window is entering or fully shown, covers the whole screen with m_BlackTexture at 70%
 * alpha, keeping the current GUI colour's RGB, then applies m_Depth as GUI.depth.
 */
using UnityEngine;

public class cUIBlackWindow : cUIWindow 
{
	#region Public Field
	public Texture2D m_BlackTexture;
	#endregion
	#region Public Function
	public override void OnGUI()
	{
		if (m_Type == processType_e.pt_in || m_Type == processType_e.pt_inEnd)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.7f);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), m_BlackTexture);
		}

		GUI.depth = m_Depth;
	}
	#endregion
}
