/*
 * Shows two players' IDs and country flags as IMGUI overlays on the left and right of the screen.
 * Start fills both sides once. In multiplayer, the local and network players are placed according
 * to the active user index. Otherwise the left side is the local user and the right side is the
 * boss name or a fixed CPU name. Country textures are then looked up for both sides. renderGUI is
 * called from elsewhere during GUI events; on repaint only, and subject to the ShowUI, ShowLeft
 * and ShowRight switches, it draws the flags and outlined names.
 */
using UnityEngine;

public class cPlayerIDUI : MonoBehaviour {
	/// <summary>
	/// An empty ID means that side's name is not drawn; on the right side the flag is skipped too.
	/// </summary>
	string m_LeftID = string.Empty;
	string m_RightID = string.Empty;
	/// <summary>
	/// A value of -1 means no flag is drawn for that side.
	/// </summary>
	int m_LeftCountry = -1;
	int m_RightCountry = -1;
	public Texture2D[] m_LowerCase;
	public Texture2D[] m_UpperCase;
	public Texture2D[] m_Numbers;
	Texture2D m_LeftCountryTexture;
	Texture2D m_RightCountryTexture;
	bool m_ShowUI = true;
	bool m_ShowLeft = true;
	bool m_ShowRight = true;
	/// <summary>
	/// These are screen-space anchors. The left one is the left edge of the left flag, and the
	/// right one is the right edge of the right flag.
	/// </summary>
	Vector2 m_LeftPosition = new Vector2(46f, -8f);
	Vector2 m_RightPosition = new Vector2(434f, -8f);
	public Font m_Font;
	public Font m_FontOutline;
	
	void Start () {
		if(cGlobalManager.instance.MultiPlay == true){
			// Index 0 puts the local user on the left and the network opponent on the right. Any
			// other index swaps them.
			if(cGlobalManager.instance.ActiveUserIndex == 0){
				m_LeftID = cClientInfo.instance.UserID;
				m_RightID = cNetworkClient.instance.m_NetworkId;
				m_LeftCountry = cClientInfo.instance.Country;
				m_RightCountry = cNetworkClient.instance.m_NetworkCountry;
			}else {
				m_RightID = cClientInfo.instance.UserID;
				m_LeftID = cNetworkClient.instance.m_NetworkId;
				m_RightCountry = cClientInfo.instance.Country;
				m_LeftCountry = cNetworkClient.instance.m_NetworkCountry;
			}			
		}else {
			m_LeftID = cClientInfo.instance.UserID;
			// An ID equal to this literal, or one starting with '@', is blanked, so no name is
			// drawn on the left.
			if((m_LeftID == "EXPOTATO") || (cClientInfo.instance.UserID[0] == '@'))
				m_LeftID = string.Empty;
			m_LeftCountry = cClientInfo.instance.Country;
			if(cGlobalManager.instance.BossStage == true){
				// Linear search for the boss whose id matches. If none matches, m_RightID stays
				// empty and nothing is drawn on the right.
				for(int i=0; i<cArcadeManager.instance.m_BossInfo.Count; i++)			
				{
					if(cGlobalManager.instance.BossId == cArcadeManager.instance.m_BossInfo[i].id)
					{
						m_RightID = cArcadeManager.instance.m_BossInfo[i].nameEnglish;
						break;
					}
				}
			}else {
				// Any value not listed here leaves m_RightID empty.
				switch(cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:
					m_RightID = "DOOGIE";
					break;
				case babyWho_e.inHouseArcadeClimber:
					m_RightID = "MOMOKA";
					break;
				case babyWho_e.inHouseArcadeFootFighter:
					m_RightID = "CAFLEO";
					break;
				case babyWho_e.inHouseArcadeJumper:
					m_RightID = "ZAMBIE";
					break;
				case babyWho_e.inHouseArcadeSkater:
					m_RightID = "PANPAN";
					break;
				case babyWho_e.inHouseArcadeMonkey:
					m_RightID = "DONBURI";
					break;
				}
			}
		}
		m_LeftCountryTexture = cResourcesManager.getCountryTexture(m_LeftCountry);
		m_RightCountryTexture = cResourcesManager.getCountryTexture(m_RightCountry);
	}
	
	public void renderGUI () {
		// Layout and other events are skipped, so the drawing runs once per repaint.
		if(Event.current.type != EventType.Repaint)
			return;
		
		if(m_ShowUI == false)
			return;		
		
		if(m_ShowLeft == true){
			
			if(m_LeftCountry != -1)
				Graphics.DrawTexture(new Rect(m_LeftPosition.x, m_LeftPosition.y+11, 24f, 16f), m_LeftCountryTexture);
			
			if(m_LeftID != string.Empty)
			{
				float flag_offset = 26f;
				float position_y = 10f;
				
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				// The black outline font is drawn first and the white font second in the same
				// rect, so the white text lands on top. These writes to GUI.skin stay in effect
				// after the call returns.
				GUI.skin.label.font = m_FontOutline;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(m_LeftPosition.x+flag_offset, m_LeftPosition.y+position_y, 200, 30), m_LeftID);
				GUI.skin.label.font = m_Font;
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(m_LeftPosition.x+flag_offset, m_LeftPosition.y+position_y, 200, 30), m_LeftID);
			}
		}
		
		if(m_ShowRight == true)
		{
			if(m_RightID != string.Empty)
			{				
				// The right flag sits to the left of the anchor, at x 410 to 434 by default.
				if(m_RightCountry != -1)
					Graphics.DrawTexture(new Rect(m_RightPosition.x-24, m_RightPosition.y+11, 24f, 16f), m_RightCountryTexture);
				
				// This offset pushes the right-aligned text left, past the flag. Example: 434 - 26
				// - 200 = 208, so the 200-wide label ends at 408. With no country and no boss
				// stage the offset is 0 and the text ends at the anchor; in a boss stage the gap
				// is kept even without a flag.
				float flag_offset = -26f;				
				if((m_RightCountry == -1) && (cGlobalManager.instance.BossStage != true))
					flag_offset = 0;
				
				float position_y = 10f;
				GUI.skin.label.alignment = TextAnchor.UpperRight;
				GUI.skin.label.font = m_FontOutline;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(m_RightPosition.x+flag_offset-200, m_RightPosition.y+position_y, 200, 30), m_RightID);
				GUI.skin.label.font = m_Font;
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(m_RightPosition.x+flag_offset-200, m_RightPosition.y+position_y, 200, 30), m_RightID);
			}
		}
	}
	
	public bool ShowUI{
		get { return m_ShowUI; }
		set { m_ShowUI = value; }
	}
	
	public bool ShowLeft{
		get { return m_ShowLeft; }
		set { m_ShowLeft = value; }
	}
	
	public bool ShowRight{
		get { return m_ShowRight; }
		set { m_ShowRight = value; }
	}
}
