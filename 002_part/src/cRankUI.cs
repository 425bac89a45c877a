/*
 * Draws a scrollable ranking table for one of three lists held by cNetworkClient, and turns drags
 * into paged scrolling and taps into row selection and player-info requests. Update rebuilds the
 * on-screen rectangle from the transform each frame. process is not a Unity message, so it must be
 * called from elsewhere; it reads input, eases m_ScrollPosition toward the target page and handles
 * taps. OnGUI draws with the same scroll position and row geometry that process uses for hit
 * tests, so the two must change together.
 */
using UnityEngine;
using System.Collections.Generic;

public class cRankUI : MonoBehaviour {
	/// <summary>
	/// Values of Type: the ranking list shown.
	/// </summary>
	public enum UIType
	{
		matchup = 0,
		arcade = 1,
		training = 2
	}
#region public
	/// <summary>
	/// Holds a UIType value as an int; it is set through the Type property.
	/// </summary>
	int					m_Type = 0;			// 0 : MATCHUP Rank 1 : ARCADE Rank 2 : TRAINING RANK
	Vector2				m_ScrollPosition;
	public GUISkin		m_Skin;
	public Texture2D	m_NoTexture;
	public Texture2D	m_NicknameTexture;
	public Texture2D	m_WinTexture;
	public Texture2D	m_PointTexture;
	public Texture2D	m_StageTexture;
	public Texture2D	m_MyRankBg;
	public Texture2D	m_DownArrowTexture;
	public Texture2D	m_SelectedBg;
	public cGUIAnimation	m_DetailAni;
	public cInputButton	m_DetailBtn;
	public GUITexture	m_BlackGT;
#endregion 
#region private 
	/// <summary>
	/// Only a starting value; Update replaces it on every frame that no window is open.
	/// </summary>
	Rect	m_Rect				= new Rect(75, 80, 330, 157);
	bool	m_ScrollView		= false;
	Vector2	m_MousePrevPos;
	Vector2	m_ScrollSpeed;
	/// <summary>
	/// Paging state: m_CurPage stays within 0..m_MaxPage, and the target m_DistY is m_CurPage *
	/// m_OnePage, so it ranges from 0 to 462.
	/// </summary>
	int		m_MaxPage			= 3;
	int		m_CurPage			= 0;
	int		m_AddedPage			= 0;
	float	m_DistY				= 0;
	float	m_OnePage			= 154;
	float	m_ScrollBarAlpha	= 0;
	/// <summary>
	/// -1 means no row is selected.
	/// </summary>
	int		m_SelectedIndex		= -1;
	/// <summary>
	/// The touch that started the current drag, so only that finger keeps scrolling.
	/// </summary>
	int		m_ScrollFingerId	= -1;
	
#endregion
	
#region public method
	/// <summary>
	/// Returns to the first page with nothing selected and forgets the tracked finger, so an
	/// earlier touch no longer drags the list.
	/// </summary>
	public void ResetRankUI() {
		m_SelectedIndex		= -1;
		m_CurPage			= 0;
		m_DistY				= 0;
		m_ScrollPosition	= new Vector2(0, 0);
		m_DetailAni.SetOutEnd();
		m_ScrollFingerId	= -1;
	}
	
	void Update() {
		if( cWindowManager.instance.WindowOn ) return;
		
		float x = transform.position.x;
		float y = transform.position.y;
		// The transform position is read as a fraction of the screen, with y negated. For example,
		// x = 0.5 on an 800-wide screen gives a left edge of 475.
		m_Rect = new Rect(Screen.width * x + 75, -Screen.height * y + 80, 330, 157);
	}
	
	public void process() {
		if( cWindowManager.instance.WindowOn ) return;
		
		// Flips the GUI rect vertically for the input query. Later hit tests likewise compare
		// against Screen.height - y.
		Rect wrect = new Rect(m_Rect.x, Screen.height - m_Rect.yMax, m_Rect.width, m_Rect.height);
		cInputManager.InputState ist = cInputManager.instance.GetInputState(wrect);
		cInputManager.InputState mouse = cInputManager.instance.GetInputState(m_ScrollFingerId);
		
		// A press inside the list starts a drag and zeroes the speed, which re-arms the dead zone
		// below.
		if( ist.Down ) {
			m_MousePrevPos	= ist.Position;	
			m_ScrollView	= true;
			m_ScrollBarAlpha= 1;
			m_ScrollFingerId= ist.FingerId;
			m_ScrollSpeed	= Vector2.zero;
		}
		else if( m_ScrollView && mouse.State ) {
			Vector2 distance = m_MousePrevPos - mouse.Position;			
			// Moves under 3 pixels vertically are ignored until scrolling has begun. After that,
			// m_ScrollSpeed is nonzero and every move counts.
			if( m_ScrollSpeed != Vector2.zero || Mathf.Abs(distance.y) > 3 ) {
				// y is negated because input y grows upward while the scroll offset grows
				// downward.
				m_ScrollSpeed	= new Vector2(distance.x, -distance.y);
				m_MousePrevPos	= mouse.Position;

				// Remembers the direction of the last move, so the release can snap one page that
				// way.
				if( m_ScrollSpeed.y > 0 )
					m_AddedPage	= 1;
				else if( m_ScrollSpeed.y < 0 )
					m_AddedPage	= -1;
				
				m_ScrollPosition	+= m_ScrollSpeed;
				m_DistY 			= m_ScrollPosition.y;
			}
		}
		else {
			// On release, steps one page and clamps it. For example, dragging further down on page
			// 3 gives 4, which clamps to 3, so the target is 462.
			if( m_AddedPage != 0 ) {
				m_CurPage	+= m_AddedPage;
				m_CurPage	= Mathf.Clamp(m_CurPage, 0, m_MaxPage);
				m_DistY		= m_CurPage * m_OnePage;
				m_AddedPage	= 0;
			}
			
			m_DistY 		= m_CurPage * m_OnePage;
			m_ScrollView 	= false;
		}
		
		// Horizontal scrolling is locked.
		m_ScrollPosition.x = 0;	
		
		// Eases 20% of the gap per call and snaps once within 0.01. For example, going from 0 to
		// 154 gives 30.8, then 55.44, and so on.
		if( m_DistY > m_ScrollPosition.y ) {
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);
			if( m_ScrollPosition.y > m_DistY - 0.01f ) m_ScrollPosition.y = m_DistY;
		}
		else if( m_DistY < m_ScrollPosition.y ) {
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);
			if( m_ScrollPosition.y < m_DistY + 0.01f ) m_ScrollPosition.y = m_DistY;
		}
		else {
			// The scroll bar fades by 0.05 per call only while resting, so it takes about 20 calls
			// to vanish from 1.
			if( !m_ScrollView ) {
				m_ScrollBarAlpha -= 0.05f;
				if( m_ScrollBarAlpha < 0 ) m_ScrollBarAlpha = 0;
			}
			
			// Taps are only handled once the scroll has settled on its target.
			if( ist.Up ) {
				Vector2 point = new Vector2(ist.Position.x + m_ScrollPosition.x, ist.Position.y - m_ScrollPosition.y);
				// Covers 25 rows of 22 pixels each. Rows from 20 on sit 40 pixels lower, matching
				// the gap drawn in OnGUI.
				for( int i = 0; i < 25; i ++ ) {
					float ey = 15;
					if( i > 19 ) ey += 40;
					
					Rect rect = new Rect(m_Rect.x + 0, m_Rect.y + ey + 22 * i - 15, 320, 22);
					if( point.x > rect.xMin && point.x < rect.xMax && Screen.height - point.y > rect.yMin && Screen.height - point.y < rect.yMax ) {
						// The first tap on a row selects it, and a second tap on the same row
						// requests that player's info.
						if( i == m_SelectedIndex ) {
							string strName = string.Empty;
							switch(m_Type) {
							case (int)UIType.matchup:
								// Indexes the list by row number, so it assumes the list has an
								// entry for each row that can be hit.
								strName = cNetworkClient.instance.m_MatchupRank[i].name;
								break;
							case (int)UIType.arcade:
								strName = cNetworkClient.instance.m_ArcadeRank[i].name;
								break;
							case (int)UIType.training:
								strName = cNetworkClient.instance.m_TrainingRank[i].name;
								break;
							}
							
							cWindowManager.instance.CreateWaitingWindow("WAIT_RANK");
							cNetworkClient.instance.send_ReqPlayerInfo(strName);
							m_BlackGT.gameObject.active	= false;
						}
						else {
							int rank = -1;
							switch(m_Type) {
							case (int)UIType.matchup:
								rank	= cNetworkClient.instance.m_MatchupRank[i].rank;
								break;
							case (int)UIType.arcade:
								rank	= cNetworkClient.instance.m_ArcadeRank[i].rank;
								break;
							case (int)UIType.training:
								rank	= cNetworkClient.instance.m_TrainingRank[i].rank;
								break;
							}
							
							// A rank of -1 marks an empty row, which cannot be selected and is not
							// drawn.
							if( rank != -1 ) {
								m_DetailAni.SetIn();
								m_SelectedIndex	= i;
							}
						}
						
						cSoundManager.instance.PlayButtonSound();
					}
				}
			}
			
			// Needs both flags set. ResetUpDown clears them so one press is handled once, and the
			// sound plays even with no selection.
			if( m_DetailBtn.ButtonDown && m_DetailBtn.ButtonUp ) {
				if( m_SelectedIndex != -1 ) {
					string strName = string.Empty;
					switch(m_Type) {
					case (int)UIType.matchup:
						strName	= cNetworkClient.instance.m_MatchupRank[m_SelectedIndex].name;
						break;
					case (int)UIType.arcade:
						strName	= cNetworkClient.instance.m_ArcadeRank[m_SelectedIndex].name;
						break;
					case (int)UIType.training:
						strName = cNetworkClient.instance.m_TrainingRank[m_SelectedIndex].name;
						break;
					}
					
					cWindowManager.instance.CreateWaitingWindow("WAIT_RANK");
					cNetworkClient.instance.send_ReqPlayerInfo(strName);
					m_BlackGT.gameObject.active	= false;
				}
				
				cSoundManager.instance.PlayButtonSound();
				m_DetailBtn.ResetUpDown();
			}
		}
	}
	
	void OnGUI() {
		GUI.skin		= m_Skin;
		GUI.skin.label.font	= cFontManager.instance.Font14English;
		
		if( m_Type == (int)UIType.matchup ) {
			List<cNetworkClient.matchupRank_s> rankList	= cNetworkClient.instance.m_MatchupRank;
			// Column headers sit 15 pixels above the scroll view and do not scroll.
			GUI.DrawTexture(new Rect(m_Rect.x + 7, m_Rect.y - 15, 80, 15), m_NoTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 104, m_Rect.y - 15, 80, 15), m_NicknameTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 225, m_Rect.y - 15, 80, 15), m_WinTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 270, m_Rect.y - 15, 80, 15), m_PointTexture);
			// This alpha applies to the scroll view call, which fades the scroll bar. The rows are
			// then drawn opaque.
			GUI.color		= new Color(1, 1, 1, m_ScrollBarAlpha);
		
			GUI.skin.label.normal.textColor = Color.black;
			float top = 0;
			float bottom = 0;
			
			// Stretches the content rect on overscroll so the GUI does not clamp the offset. For
			// example, y = -20 gives a rect that starts at -5 and is 648 tall, and y = 500 gives a
			// height of 657.
			if( 0 > m_ScrollPosition.y ) {
				top		= m_ScrollPosition.y;
				bottom	= m_ScrollPosition.y;
			}
			
			if( 471 < m_ScrollPosition.y ) {
				bottom	= 471 - m_ScrollPosition.y;
			}
			
			GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + top, 288, 628 - bottom));
			GUI.color		= new Color(1, 1, 1, 1);
			for( int i = 0; i < rankList.Count; i ++ ) {
				float y = 15;
				if( i > 19 ) y += 40;
				
				cNetworkClient.matchupRank_s info = rankList[i];
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
				// Here the selection background is drawn before the rank check and beneath the
				// own-rank background.
				if( i == m_SelectedIndex )
					GUI.DrawTexture(new Rect(0, y + 22 * i  + 1, 320, 19), m_SelectedBg);		
				
				if(info.rank != -1) {
					if( i == 20 )
						GUI.DrawTexture(new Rect(0, y + 22 * i  + 1, 320, 19), m_MyRankBg);				
					
					GUI.Label(new Rect(0, y + 22 * i, 60, 30), info.rank.ToString()); // rank
					
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
		
					GUI.skin.label.alignment = TextAnchor.UpperLeft;
					GUI.Label(new Rect(84, y + 22 * i, 180, 30), info.name); // name
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					GUI.Label(new Rect(205, y + 22 * i, 70, 30), info.win.ToString()); // won
					GUI.Label(new Rect(260, y + 22 * i, 70, 30), info.point.ToString()); // point
					
					// The country flag sits between the rank and name columns.
					GUI.DrawTexture(new Rect(62, y + 22 * i + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(info.country));
				}
			}
			
			// The arrow is drawn at a fixed content position, so it scrolls with the rows.
			GUI.DrawTexture(new Rect(160, 467, 10, 10), m_DownArrowTexture);
			GUI.EndScrollView();
		}
		else {
			// Arcade and training share one row type, which shows stage and score instead of wins
			// and points.
			List<cNetworkClient.arcadeRank_s> rankList;
			if( m_Type == (int)UIType.arcade ) 
				rankList	= cNetworkClient.instance.m_ArcadeRank;
			else
				rankList	= cNetworkClient.instance.m_TrainingRank;
			
			GUI.DrawTexture(new Rect(m_Rect.x + 7, m_Rect.y - 15, 80, 15), m_NoTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 104, m_Rect.y - 15, 80, 15), m_NicknameTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 213, m_Rect.y - 15, 80, 15), m_StageTexture);
			GUI.DrawTexture(new Rect(m_Rect.x + 270, m_Rect.y - 15, 80, 15), m_PointTexture);
			GUI.color		= new Color(1, 1, 1, m_ScrollBarAlpha);
			float top = 0;
			float bottom = 0;
			
			if( 0 > m_ScrollPosition.y ) {
				top		= m_ScrollPosition.y;
				bottom	= m_ScrollPosition.y;
			}
			
			if( 471 < m_ScrollPosition.y ) {
				bottom	= 471 - m_ScrollPosition.y;
			}
			
			GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + top, 288, 628 - bottom));
			GUI.color		= new Color(1, 1, 1, 1);
			for( int i = 0; i < rankList.Count; i ++ ) {
				float y = 15;
				if( i > 19 ) y += 40;
				
				cNetworkClient.arcadeRank_s info = rankList[i];
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				if(info.rank != -1) {
					if( i == 20 )
						GUI.DrawTexture(new Rect(0, y + 22 * i + 2, 320, 17), m_MyRankBg);
					
					// Here the selection background is drawn over the own-rank background.
					if( i == m_SelectedIndex )
						GUI.DrawTexture(new Rect(0, y + 22 * i + 2, 320, 17), m_SelectedBg);
					
					GUI.Label(new Rect(0, y + 22 * i, 60, 30), info.rank.ToString()); // rank
					
					GUI.skin.label.alignment = TextAnchor.UpperLeft;
					GUI.Label(new Rect(84, y + 22 * i, 180, 30), info.name); // name
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					GUI.Label(new Rect(205, y + 22 * i, 70, 30), info.stage.ToString()); // stage
					GUI.Label(new Rect(260, y + 22 * i, 70, 30), info.score.ToString()); // point
					
					GUI.DrawTexture(new Rect(62, y + 22 * i + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(info.country));
				}
			}
			
			GUI.DrawTexture(new Rect(160, 467, 10, 10), m_DownArrowTexture);
			GUI.EndScrollView();
		}
	}
	
	
	
	public int Type {
		get { return m_Type; }
		// Changing the list only resets the target page. m_ScrollPosition and m_SelectedIndex are
		// kept, so process eases the view back to the top.
		set {
			m_Type		= value;
			m_CurPage	= 0;
			m_DistY		= 0;
		}
	}
#endregion
}
