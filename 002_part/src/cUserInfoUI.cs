/*
 * Lays out a user info panel made of nine frame pieces, a line, rank and point icons, an add-rival
 * button and three text labels. SetUserInfo fills the texts, turns points into a level, loads the
 * level and country textures, and shows or hides the add-rival button. SetPosition moves every
 * piece together so the top-left piece lands on the given point. OnGUI draws the level and country
 * icons directly, placed relative to that top-left piece.
 */
using UnityEngine;

public class cUserInfoUI : MonoBehaviour {
	void OnGUI(){
		if (Event.current.type != EventType.Repaint)
			return;
		
		// The transform position is read as a screen ratio, as GUITexture placement does. y is
		// flipped because GUI rects count from the top while insets count from the bottom. The
		// level icon sits at the top-left piece's upper edge plus m_Position, and the country icon
		// 146 pixels to its right.
		float xRatio = transform.position.x;
		float yRatio = transform.position.y;
		
		Graphics.DrawTexture(new Rect(Screen.width * xRatio + m_LT.pixelInset.x + m_Position.x, Screen.height * (1f - yRatio)  - m_LT.pixelInset.y - m_LT.pixelInset.height + m_Position.y, 18f, 18f), m_LevelTexture);
		Graphics.DrawTexture(new Rect(Screen.width * xRatio + m_LT.pixelInset.x + m_Position.x + 146f, Screen.height * (1f - yRatio)  - m_LT.pixelInset.y - m_LT.pixelInset.height + m_Position.y + 2f, 24f, 16f), m_CountryTexture);
	}

	public GUITexture m_LT;
	public GUITexture m_LB;
	public GUITexture m_RT;
	public GUITexture m_RB;
	public GUITexture m_Left;
	public GUITexture m_Right;
	public GUITexture m_Top;
	public GUITexture m_Bottom;
	public GUITexture m_Mid;
	public GUITexture m_Line;
	public GUIText m_UserName;
	public GUIText m_Win;
	public GUIText m_Ranking;
	public GUITexture m_RankTexture;
	public GUITexture m_PointTexture;
	public GUITexture m_AddRival;

	private int m_Level = 0;
	public Vector2 m_Position;
	private Vector2 m_UIPosition;
	
	private Texture2D m_LevelTexture;
	private Texture2D m_CountryTexture;
	private int m_Country = 183;

	void Awake()
	{
		// The labels are coloured through their materials, so all three texts render black.
		m_UserName.material.color = Color.black;
		m_Win.material.color = Color.black;
		m_Ranking.material.color = Color.black;
	}

	public void SetUserInfo(string userName, int point, int win, int draw, int lose, int rank, int country, bool addRival)
	{
		m_UserName.text = userName;
		m_Win.text = win.ToString();
		m_Ranking.text = rank.ToString();
		m_Country = country;
		// Points are turned into a level by cClientInfo; the draw and lose arguments are not used
		// here.
		m_Level = cClientInfo.instance.GetLevelByExp(point);

		// The button's cInputButton component and its texture are both enabled or disabled by
		// addRival.
		m_AddRival.GetComponent<cInputButton>().enabled = addRival;
		m_AddRival.enabled = addRival;

		m_LevelTexture = cResourcesManager.getLevelTextures(m_Level);
		m_CountryTexture = cResourcesManager.getCountryTexture(m_Country);
	}

	public void SetPosition(Vector2 pos)
	{
		m_UIPosition = pos;

		// The offset is the gap from the current top-left piece to the requested point, and every
		// piece moves by it. For example, LT at (10,20) and pos (100,50) shifts all by (90,30);
		// repeating the same call then shifts nothing.
		float xPos = pos.x - m_LT.pixelInset.x;
		float yPos = pos.y - m_LT.pixelInset.y;

		// Calculate And SetPosition
		m_LT.pixelInset = new Rect(m_LT.pixelInset.x + xPos, m_LT.pixelInset.y + yPos, m_LT.pixelInset.width, m_LT.pixelInset.height);
		m_LB.pixelInset = new Rect(m_LB.pixelInset.x + xPos, m_LB.pixelInset.y + yPos, m_LB.pixelInset.width, m_LB.pixelInset.height);
		m_RT.pixelInset = new Rect(m_RT.pixelInset.x + xPos, m_RT.pixelInset.y + yPos, m_RT.pixelInset.width, m_RT.pixelInset.height);
		m_RB.pixelInset = new Rect(m_RB.pixelInset.x + xPos, m_RB.pixelInset.y + yPos, m_RB.pixelInset.width, m_RB.pixelInset.height);
		m_Left.pixelInset = new Rect(m_Left.pixelInset.x + xPos, m_Left.pixelInset.y + yPos, m_Left.pixelInset.width, m_Left.pixelInset.height);
		m_Right.pixelInset = new Rect(m_Right.pixelInset.x + xPos, m_Right.pixelInset.y + yPos, m_Right.pixelInset.width, m_Right.pixelInset.height);
		m_Top.pixelInset = new Rect(m_Top.pixelInset.x + xPos, m_Top.pixelInset.y + yPos, m_Top.pixelInset.width, m_Top.pixelInset.height);
		m_Bottom.pixelInset = new Rect(m_Bottom.pixelInset.x + xPos, m_Bottom.pixelInset.y + yPos, m_Bottom.pixelInset.width, m_Bottom.pixelInset.height);
		m_Mid.pixelInset = new Rect(m_Mid.pixelInset.x + xPos, m_Mid.pixelInset.y + yPos, m_Mid.pixelInset.width, m_Mid.pixelInset.height);
		m_Line.pixelInset = new Rect(m_Line.pixelInset.x + xPos, m_Line.pixelInset.y + yPos, m_Line.pixelInset.width, m_Line.pixelInset.height);
		m_RankTexture.pixelInset = new Rect(m_RankTexture.pixelInset.x + xPos, m_RankTexture.pixelInset.y + yPos, m_RankTexture.pixelInset.width, m_RankTexture.pixelInset.height);
		m_PointTexture.pixelInset = new Rect(m_PointTexture.pixelInset.x + xPos, m_PointTexture.pixelInset.y + yPos, m_PointTexture.pixelInset.width, m_PointTexture.pixelInset.height);
		m_AddRival.pixelInset = new Rect(m_AddRival.pixelInset.x + xPos, m_AddRival.pixelInset.y + yPos, m_AddRival.pixelInset.width, m_AddRival.pixelInset.height);
		// The add-rival button's cButtonAnimation gets ResetInitRect after its inset moves, so
		// that component must be on the button.
		cButtonAnimation btnAni = m_AddRival.GetComponent<cButtonAnimation>();
		btnAni.ResetInitRect();
		
		// Text labels move through pixelOffset rather than an inset, by the same offset.
		m_UserName.pixelOffset = new Vector2(m_UserName.pixelOffset.x + xPos, m_UserName.pixelOffset.y + yPos);
		m_Win.pixelOffset = new Vector2(m_Win.pixelOffset.x + xPos, m_Win.pixelOffset.y + yPos);
		m_Ranking.pixelOffset = new Vector2(m_Ranking.pixelOffset.x + xPos, m_Ranking.pixelOffset.y + yPos);
	}

	public Vector2 UIPosition
	{
		get { return m_UIPosition; }
	}
}
