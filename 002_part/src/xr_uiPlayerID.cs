/*
 * Works out the names and country flags for the left and right players and draws them as outlined
 * labels. Start fills in the IDs and country codes once. In multiplayer the local user takes the
 * left slot when ActiveUserIndex is 0 and the right slot otherwise, and the networked opponent
 * takes the other side. In single play the local user is left, and the right name comes from the
 * boss list or from a fixed name for each CPU character. Start ends by turning the country codes
 * into textures, and renderGUI draws them, gated by the three visibility properties.
 */
using UnityEngine;

public class xr_uiPlayerID : MonoBehaviour
{
	void Start()
	{
		if (cGlobalManager.instance.MultiPlay)
		{
			if(cGlobalManager.instance.ActiveUserIndex == 0)
			{
				m_LeftID = cClientInfo.instance.UserID;
				m_RightID = cNetworkClient.instance.m_NetworkId;
				m_LeftCountry = cClientInfo.instance.Country;
				m_RightCountry = cNetworkClient.instance.m_NetworkCountry;
			}
			else
			{
				m_RightID = cClientInfo.instance.UserID;
				m_LeftID = cNetworkClient.instance.m_NetworkId;
				m_RightCountry = cClientInfo.instance.Country;
				m_LeftCountry = cNetworkClient.instance.m_NetworkCountry;
			}
		}
		else
		{
			// left player is playerScript.
			m_LeftID = cClientInfo.instance.UserID;
			// A matching reserved ID, or one that starts with '@', is cleared, and an empty ID
			// makes renderGUI skip the left name label.
			if(m_LeftID == "EXPOTATO" || m_LeftID[0] == '@')
				m_LeftID = string.Empty;
			m_LeftCountry = cClientInfo.instance.Country;
			
			// right player is npcScript.
			if(cGlobalManager.instance.BossStage)
			{
				// Linear search for the boss whose id matches BossId. If none matches, m_RightID
				// stays empty and the right side draws nothing.
				for (int i = 0; i < cArcadeManager.instance.m_BossInfo.Count; ++i)
				{
					if(cGlobalManager.instance.BossId == cArcadeManager.instance.m_BossInfo[i].id)
					{
						m_RightID = cArcadeManager.instance.m_BossInfo[i].nameEnglish;
						break;
					}
				}
			}
			else
			{
				// A CPU character not listed here leaves m_RightID empty, which hides the whole
				// right side.
				switch(cArcadeManager.instance.CpuBabyWho)
				{
				case babyWho_e.inHouseArcadeBigDigger:		m_RightID = "DOOGIE";		break;
				case babyWho_e.inHouseArcadeClimber:		m_RightID = "MOMOKA";		break;
				case babyWho_e.inHouseArcadeFootFighter:		m_RightID = "CAFLEO";		break;
				case babyWho_e.inHouseArcadeJumper:		m_RightID = "ZAMBIE";		break;
				case babyWho_e.inHouseArcadeSkater:		m_RightID = "PANPAN";		break;
				case babyWho_e.inHouseArcadeMonkey:		m_RightID = "DONBURI";		break;
				}
			}
		}
		
		// Runs after every branch so both textures are set. In single play m_RightCountry is never
		// assigned and stays -1.
		m_LeftCountryTexture = cResourcesManager.getCountryTexture(m_LeftCountry);
		m_RightCountryTexture = cResourcesManager.getCountryTexture(m_RightCountry);
	}
	
	/// <summary>
	/// This is not a Unity message. It calls GUI.Label, so it has to be called from inside some
	/// OnGUI. Events other than repaint are skipped so each frame draws only once.
	/// </summary>
	public void renderGUI()
	{
		if( Event.current.type != EventType.Repaint )
			return;
		
		if(!m_ShowUI)
			return;

		if(m_ShowLeft)
		{
			// A value of -1 means no country. The 24x16 flag sits 11 px below the left anchor, and
			// the name starts 26 px to its right, just past the flag.
			if (m_LeftCountry != -1)
				Graphics.DrawTexture(new Rect(m_LeftPosition.x, m_LeftPosition.y+11, 24, 16), m_LeftCountryTexture);

			if(m_LeftID != string.Empty)
			{
				float xOffset = 26, yOffset = 10;

				// print player name
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				// The name is drawn first in the outline font in black, then in the regular font
				// in white in the same rect, so the white fill sits on a dark outline. Reversing
				// the order would cover the fill.
				GUI.skin.label.font = m_FontOutline;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(m_LeftPosition.x + xOffset, m_LeftPosition.y + yOffset, 200f, 30f), m_LeftID);
				
				GUI.skin.label.font = m_Font;
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(m_LeftPosition.x + xOffset, m_LeftPosition.y + yOffset, 200f, 30f), m_LeftID);
			}
		}
		
		// The right side needs a non-empty name. Unlike the left side, a flag is never drawn on
		// its own.
		if(m_ShowRight && m_RightID != string.Empty)
		{
			// In this level the right player's flag and name use the left anchor and left
			// alignment, the same layout as the left side.
			if (Application.loadedLevelName == "G4_Rhino")
			{
				if (m_RightCountry != -1)
					Graphics.DrawTexture(new Rect(m_LeftPosition.x, m_LeftPosition.y+11, 24, 16), m_RightCountryTexture);

				float xOffset = 26, yOffset = 10;

				// print player name
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				GUI.skin.label.font = m_FontOutline;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(m_LeftPosition.x + xOffset, m_LeftPosition.y + yOffset, 200f, 30f), m_RightID);
				
				GUI.skin.label.font = m_Font;
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(m_LeftPosition.x + xOffset, m_LeftPosition.y + yOffset, 200f, 30f), m_RightID);
			}
			else
			{
				// The flag is placed so its right edge touches the right anchor.
				if (m_RightCountry != -1)
					Graphics.DrawTexture(new Rect(m_RightPosition.x-24, m_RightPosition.y+11, 24, 16), m_RightCountryTexture);
				
				// The name is right-aligned in a 200 px box that ends at anchor plus xOffset. With
				// a flag, or on a boss stage, it moves 26 px left. For example, with anchor x 434
				// the flag spans 410 to 434 and the label box spans 208 to 408.
				float xOffset = m_RightCountry == -1 && !cGlobalManager.instance.BossStage ? 0 : -26;
				float yOffset = 10;
				
				// print player name
				GUI.skin.label.alignment = TextAnchor.UpperRight;
				GUI.skin.label.font = m_FontOutline;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(m_RightPosition.x + xOffset - 200f, m_RightPosition.y + yOffset, 200f, 30f), m_RightID);
				
				GUI.skin.label.font = m_Font;
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(m_RightPosition.x + xOffset - 200f, m_RightPosition.y + yOffset, 200f, 30f), m_RightID);
			}
		}
	}
	
	
	private Texture2D m_LeftCountryTexture;
	private Texture2D m_RightCountryTexture;
	
	/// <summary>
	/// An empty string means no name is drawn for that side.
	/// </summary>
	private string m_LeftID = string.Empty;
	private string m_RightID = string.Empty;
	/// <summary>
	/// A value of -1 marks no country, so no flag is drawn.
	/// </summary>
	private int m_LeftCountry = -1;
	private int m_RightCountry = -1;
	
	public Font m_Font;
	public Font m_FontOutline;

	private bool m_ShowUI = true;
	public bool ShowUI
	{
		get	{ return m_ShowUI; }
		set { m_ShowUI = value; }
	}
	private bool m_ShowLeft = true;
	public bool ShowLeft
	{
		get	{ return m_ShowLeft; }
		set { m_ShowLeft = value; }
	}
	private bool m_ShowRight = true;
	public bool ShowRight
	{
		get	{ return m_ShowRight; }
		set { m_ShowRight = value; }
	}
	
	/// <summary>
	/// Screen-pixel anchors for the two sides. A y of -8 plus the 10 and 11 px offsets puts the
	/// labels and flags near the top edge.
	/// </summary>
	private Vector2 m_LeftPosition	= new Vector2(46, -8);
	private Vector2 m_RightPosition = new Vector2(434, -8);
}
