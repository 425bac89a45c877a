/*
 * Adds a centred label above the yes/no window's rect, drawn after the base window so it sits on
 * top, showing a localized play-time string followed by m_Stage.
 */
using UnityEngine;

public class cUIArcadeContinueWindow : cUIYesOrNoWindow 
{
	#region Public Field
	public Font m_StageFont;
	#endregion
	#region Public Member
	public int m_Stage;
	#endregion
	#region Public Function
	public override void OnGUI()
	{
		base.OnGUI();
		
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.font = m_StageFont;
		GUI.Label(new Rect(m_Rect.x-m_Rect.width*0.5f,m_Rect.y -35,m_Rect.width,50),
			cTextManager.instance.GetString(gameString_e.strPlayTime)+" "+
			m_Stage.ToString());
	}
	#endregion
}
