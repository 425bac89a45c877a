/*
 * Shows a scrollable ranking table for one of three lists: matchup, arcade, or one of five
 * challenge games. It is drawn with Unity's immediate-mode GUI from the rank lists held by
 * cNetworkClient.instance. Update repositions the viewport from the transform, process (called by
 * its owner) turns drags into paged scrolling and taps into row selection or a player-info
 * request, and OnGUI draws the rows at the scroll offset that process animated. All three share
 * m_ScrollPosition, m_DistY, m_CurPage and m_SelectedIndex, so the index a tap selects in process
 * is the one OnGUI highlights and the one used to index the rank lists. Setting Type or
 * ChallengeType resets the page target, so the list eases back to the top.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cRankUIOlympic : MonoBehaviour
{
	/// <summary>
	/// Values of Type: the ranking list shown; challenge (2) also shows the event selector.
	/// </summary>
	public enum UIType
	{
		matchup = 0,
		arcade = 1,
		challenge = 2
	}
	
	public GUISkin m_Skin;
	
	public Texture2D m_NoTexture;
	public Texture2D m_NicknameTexture;
	public Texture2D m_WinTexture;	
	public Texture2D m_PointTexture;	
	public Texture2D m_RoundTexture;
	public Texture2D m_TimeTexture;
	public Texture2D m_CountTexture;
	public Texture2D m_DistanceTexture;

	public Texture2D m_MyRankBg;
	
	public Texture2D m_DownArrowTexture;		
	
	public Texture2D m_SelectedBg;
	
	/// <summary>
	/// Viewport of the list in GUI pixels (top-left origin); Update rebuilds it every frame with
	/// the same 330x157 size, so these initial x and y only hold until the first Update.
	/// </summary>
	private Rect m_Rect = new Rect( 75, 80, 330, 157);	
	
	/// <summary>
	/// One of the UIType values stored as int; it chooses which rank list process reads and OnGUI
	/// draws.
	/// </summary>
	private int		m_Type;
	
	private Vector2 m_ScrollPosition = new Vector2(0,0);
	
	/// <summary>
	/// Last page index a drag can snap to; with m_OnePage at 154 the deepest rest offset is 3 * 154
	/// = 462. The tap hit-test also derives its row count from it: 3 * 8 + 1 = 25 rows.
	/// </summary>
	private int m_MaxPage = 3;	
	public	cInputButton[]		m_Select;
	
	/// <summary>
	/// Pixel height of one page; after a drag ends the target offset is m_CurPage * 154.
	/// </summary>
	private float m_OnePage = 154;	
	
	private gameID_e m_ChallengeType;
	
	/// <summary>
	/// Row index that is highlighted and used to look up a nickname; -1 means no row is selected.
	/// </summary>
	private int m_SelectedIndex = -1;			
	
	public cGUIAnimation m_DetailAni;
	public cInputButton	m_DetailBtn;
	public GUITexture m_BlackGT;
	
	
	public GUITexture m_ChallengeGameGT;
		
	/// <summary>
	/// True while a drag that began inside the list is still held; while set, the scrollbar does
	/// not fade and the page snap is not applied.
	/// </summary>
	private bool m_ScrollView;		
	/// <summary>
	/// Input position from the previous process call, used to turn a drag into per-call deltas.
	/// </summary>
	private Vector2 m_MousePrevPos;
	private Vector2 m_ScrollSpeed;
	
	/// <summary>
	/// Page the list rests on, clamped to 0..m_MaxPage when a drag ends.
	/// </summary>
	private int m_CurPage;
	/// <summary>
	/// Direction of the latest drag movement (+1 toward later rows, -1 toward earlier ones, 0
	/// none); it is added to m_CurPage once on release and then cleared, so a drag moves at most
	/// one page.
	/// </summary>
	private int m_AddedPage;	
	
	/// <summary>
	/// Target vertical scroll offset that process eases m_ScrollPosition.y toward.
	/// </summary>
	private float m_DistY;
	
	/// <summary>
	/// Alpha used only while BeginScrollView draws, so the scrollbar appears fully on touch and
	/// fades once scrolling settles; rows are drawn opaque.
	/// </summary>
	private float m_ScrollBarAlpha;
	
	/// <summary>
	/// Finger that started the current drag, so its movement is still read after it leaves the list
	/// rect; -1 when none.
	/// </summary>
	private int m_ScrollFingerId = -1;
	
	/// <summary>
	/// Returns the list to its initial state: no selection, the first challenge game, page 0 with
	/// the offset set straight to zero instead of eased, the detail panel at its hidden end state
	/// and no tracked finger. ChallengeType is set through the property so the selector highlight
	/// and game icon update as well.
	/// </summary>
	public void ResetRankUI()
	{
		m_SelectedIndex = -1;
		ChallengeType = gameID_e.eID_100M;
		
		m_CurPage = 0;
		
		m_DistY = 0;
		
		m_ScrollPosition = new Vector2(0,0);
		m_DetailAni.SetOutEnd();
		
		m_ScrollFingerId = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While a window is open the viewport keeps its last computed position.
		if( cWindowManager.instance.WindowOn )
			return;	
		
		float x = this.transform.position.x;
		float y = this.transform.position.y;
		
		// Transform x and y act as fractions of the screen; y is negated because GUI y grows
		// downward. For example x = 0.1 on an 800-pixel-wide screen puts the list at 80 + 75 =
		// 155.
		m_Rect = new Rect(Screen.width * x + 75, -Screen.height * y + 80, 330, 157);
	}
	
	/// <summary>
	/// Advances list interaction by one step and must be called once per frame by its owner, since
	/// all easing and fading here progress per call. Order: start or continue a drag, or on release
	/// commit one page; ease the offset toward the page target; only once it has settled, fade the
	/// scrollbar and handle row taps and the detail button; finally handle the five challenge
	/// selectors.
	/// </summary>
	public void process()
	{
		if( cWindowManager.instance.WindowOn )
			return;
		
		// input rect
		Rect RankRect = new Rect(m_Rect.x, Screen.height - m_Rect.yMax, m_Rect.width, m_Rect.height);
		
		// The input rect is m_Rect flipped to a bottom-left origin; with Screen.height 480 and
		// m_Rect.y 80, yMax is 237 and the rect starts at y 243. The first state detects a touch
		// starting inside the list, the second follows the finger stored when the drag began.
		cInputManager.InputState inputState = cInputManager.instance.GetInputState(RankRect);
		cInputManager.InputState scrollInputState = cInputManager.instance.GetInputState(m_ScrollFingerId);	
		
		
	/////////////////////////// S : Scroll ///////////////////////////////	
		if(inputState.Down)
		{			
			// A new touch inside the list starts a drag: remember its position and finger and show
			// the scrollbar at full alpha.
			m_MousePrevPos = inputState.Position;		
			m_ScrollView = true;
			m_ScrollBarAlpha = 1.0f;
			
			m_ScrollFingerId = inputState.FingerId;
		}
		else if(m_ScrollView && scrollInputState.State)
		{
			// Delta since the last call, with y flipped because input y grows upward while the
			// scroll offset grows downward; moving the finger up by 10 adds 10 to the offset.
			Vector2 CurFrameSpeed = m_MousePrevPos - scrollInputState.Position;
			m_ScrollSpeed = new Vector2(CurFrameSpeed.x, -CurFrameSpeed.y);
			
			m_MousePrevPos = scrollInputState.Position;	
								
			// Only the direction of the latest vertical movement is kept; a call with no vertical
			// movement leaves the previous direction.
			if( m_ScrollSpeed.y > 0 ) 
			{
				m_AddedPage = 1;
			}
			else if( m_ScrollSpeed.y < 0 ) 
			{
				m_AddedPage = -1;
			}
			
			// During a drag the offset follows the finger directly and the target is set to match
			// it, so the easing below has nothing to do.
			m_ScrollPosition += m_ScrollSpeed;
			m_DistY = m_ScrollPosition.y;
		}
		else 
		{			
			// On release, or with no drag, the remembered direction is applied once and clamped;
			// from page 3 a further downward drag stays at 3 and targets 462.
			if( m_AddedPage != 0 )
			{
				m_CurPage += m_AddedPage; 
				m_CurPage = Mathf.Clamp(m_CurPage, 0, m_MaxPage);					
				m_DistY = m_CurPage * m_OnePage;
				
				m_AddedPage = 0;
			}		
				
			// Runs on every idle call, so the target returns to the page position as soon as the
			// drag ends.
			m_DistY = m_CurPage * m_OnePage;
			m_ScrollView = false;		
		} 			
		
		// Horizontal movement is discarded; the list scrolls only vertically.
		m_ScrollPosition.x = 0;
		
		if( m_DistY > m_ScrollPosition.y )
		{
			// Eases 20% of the remaining distance per call and snaps once within 0.01; going from
			// 0 toward 154 the first call gives 30.8, the next 55.44.
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);
			if(m_ScrollPosition.y > m_DistY-0.01f)
			{
				m_ScrollPosition.y = m_DistY;				
			}
		}
		else if( m_DistY < m_ScrollPosition.y )
		{
			// Same easing upward, snapping once within 0.01 above the target.
			m_ScrollPosition.y = Mathf.Lerp(m_ScrollPosition.y, m_DistY, 0.2f);			
			if(m_ScrollPosition.y < m_DistY+0.01f)
			{
				m_ScrollPosition.y = m_DistY;			
			}			
		}
		else			
		{		
			// fade out alpha decrease
			if( m_ScrollView == false )
			{
				// Reached only when the offset equals the target exactly, which the snaps make
				// reachable; the fade then takes 20 calls to go from 1 to 0.
				m_ScrollBarAlpha -= 0.05f;
				if( m_ScrollBarAlpha < 0.0f )
					m_ScrollBarAlpha = 0.0f;
			}
			
			// touch event
			if(inputState.Up)
			{	
				// Adds the scroll offset so that, after the flip to GUI y with Screen.height - y,
				// the tap is in the same coordinates as the unscrolled row rectangles below.
				Vector2 inputPos = new Vector2(inputState.Position.x + m_ScrollPosition.x, inputState.Position.y - m_ScrollPosition.y);
				
				// process table event
				for(int i=0; i<m_MaxPage*8+1; ++i)
				{							
					// Hit-tests 25 rows with OnGUI's layout: rows are 22 pixels tall and rows from
					// index 20 on are pushed down another 40. Row 0 spans m_Rect.y to m_Rect.y +
					// 22; row 20 starts at m_Rect.y + 55 + 440 - 15 = m_Rect.y + 480.
					float distY = 15.0f;
					if( i > 19 )
						distY += 40.0f;
					
					Rect EventRect = new Rect(m_Rect.x, (m_Rect.y+distY) + (22 * i) - 15, 320, 22.0f);
					
					if( inputPos.x > EventRect.xMin && inputPos.x < EventRect.xMax
						&& ( Screen.height - inputPos.y ) > EventRect.yMin
						&& ( Screen.height - inputPos.y ) < EventRect.yMax)
					{
						// A second tap on the already selected row requests that player's info,
						// reading the name at m_SelectedIndex (equal to i here) from whichever
						// list is shown.
						if( i == m_SelectedIndex )
						{																		
							string nick = string.Empty;
							switch( m_Type )
							{
							    case (int)UIType.matchup: // OLYMPIC
							    	nick = cNetworkClient.instance.m_MatchupRank[m_SelectedIndex].name;
							    	break;
							    case (int)UIType.arcade:	// ARCADE
							    	nick = cNetworkClient.instance.m_ArcadeRank[m_SelectedIndex].name;
							    	break;
							    case (int)UIType.challenge:	// CHALLENGE
							    	switch( m_ChallengeType )
							    	{
							    		case gameID_e.eID_100M:
							    			nick = cNetworkClient.instance.m_100MRank[m_SelectedIndex].name;
							    			break;
							    		case gameID_e.eID_JUMPROPE:
							    			nick = cNetworkClient.instance.m_JumpRopeRank[m_SelectedIndex].name;
							    			break;
							    		case gameID_e.eID_RHINO:
							    			nick = cNetworkClient.instance.m_RhinoRank[m_SelectedIndex].name;
							    			break;
							    		case gameID_e.eID_OCTOPUS:
							    			nick = cNetworkClient.instance.m_OctoRank[m_SelectedIndex].name;
							    			break;
							    		case gameID_e.eID_PARASAIL:
							    			nick = cNetworkClient.instance.m_BalanceRank[m_SelectedIndex].name;
							    			break;
							    	}
							    	break;
							}
							
							// Shows a waiting window and sends the request by nickname, hiding the
							// black overlay at the same time.
							cWindowManager.instance.CreateWaitingWindow("WAIT_RANK");
							cNetworkClient.instance.send_ReqOlympicPlayerInfo(nick);
							m_BlackGT.gameObject.active = false;
						}
						else
						{											
							// A tap on another row selects it only if that row's rank is not -1;
							// OnGUI leaves such rows blank, so blank rows cannot be selected.
							int rank = -1;
							switch( m_Type )
							{
							    case (int)UIType.matchup: // OLYMPIC
							    	rank = cNetworkClient.instance.m_MatchupRank[i].rank;
							    	break;
							    case (int)UIType.arcade:	// ARCADE
							    	rank = cNetworkClient.instance.m_ArcadeRank[i].rank;
							    	break;
							    case (int)UIType.challenge:	// CHALLENGE
							    	switch( m_ChallengeType )
							    	{
							    		case gameID_e.eID_100M:
							    			rank = cNetworkClient.instance.m_100MRank[i].rank;
							    			break;
							    		case gameID_e.eID_JUMPROPE:
							    			rank = cNetworkClient.instance.m_JumpRopeRank[i].rank;
							    			break;
							    		case gameID_e.eID_RHINO:
							    			rank = cNetworkClient.instance.m_RhinoRank[i].rank;
							    			break;
							    		case gameID_e.eID_OCTOPUS:
							    			rank = cNetworkClient.instance.m_OctoRank[i].rank;
							    			break;
							    		case gameID_e.eID_PARASAIL:
							    			rank = cNetworkClient.instance.m_BalanceRank[i].rank;
							    			break;
							    	}
							    	break;
							}
							
							if( rank != -1 )
							{						
								// Selecting a row starts the detail panel's in-animation and hides
								// the challenge game icon.
								m_DetailAni.SetIn();
								m_SelectedIndex = i;					
								m_ChallengeGameGT.gameObject.active = false;
							}
						}
						
						// Plays for every row the tap falls in, whether or not the selection
						// changed.
						cSoundManager.instance.PlayButtonSound();	
					}
				}
			}
			
			// 자세히보기  클릭 이벤트
			if(m_DetailBtn.ButtonDown && m_DetailBtn.ButtonUp)
			{
				// The detail button requests info for the selected row with the same lookup as a
				// second tap; with no selection it only plays the sound. Either way its press
				// state is then cleared with ResetUpDown.
				if( m_SelectedIndex != -1 )
				{								
									string nick = string.Empty;
									switch( m_Type )
									{
									    case (int)UIType.matchup: // OLYMPIC
									    	nick = cNetworkClient.instance.m_MatchupRank[m_SelectedIndex].name;
									    	break;
									    case (int)UIType.arcade:	// ARCADE
									    	nick = cNetworkClient.instance.m_ArcadeRank[m_SelectedIndex].name;
									    	break;
									    case (int)UIType.challenge:	// CHALLENGE
									    	switch( m_ChallengeType )
									    	{
									    		case gameID_e.eID_100M:
									    			nick = cNetworkClient.instance.m_100MRank[m_SelectedIndex].name;
									    			break;
									    		case gameID_e.eID_JUMPROPE:
									    			nick = cNetworkClient.instance.m_JumpRopeRank[m_SelectedIndex].name;
									    			break;
									    		case gameID_e.eID_RHINO:
									    			nick = cNetworkClient.instance.m_RhinoRank[m_SelectedIndex].name;
									    			break;
									    		case gameID_e.eID_OCTOPUS:
									    			nick = cNetworkClient.instance.m_OctoRank[m_SelectedIndex].name;
									    			break;
									    		case gameID_e.eID_PARASAIL:
									    			nick = cNetworkClient.instance.m_BalanceRank[m_SelectedIndex].name;
									    			break;
									    	}
									    	break;
									}
									
									cWindowManager.instance.CreateWaitingWindow("WAIT_RANK");
									cNetworkClient.instance.send_ReqOlympicPlayerInfo(nick);
									m_BlackGT.gameObject.active = false;
				}
				
				cSoundManager.instance.PlayButtonSound();
				m_DetailBtn.ResetUpDown();
			}
		}
		
		// Process select button
		for(int i=0; i<5; ++i)
		{
			// Button i selects game (gameID_e)i, so the five selectors must be ordered like the
			// first five gameID_e values. This loop sits outside the settled-only block, so a game
			// can be chosen while the list is still easing.
			if(m_Select[i].ButtonDown && m_Select[i].ButtonUp)
			{
				cSoundManager.instance.PlayButtonSound();
				ChallengeType = (gameID_e)i;
				m_Select[i].ResetUpDown();
			}
		}
	}
	
	/// <summary>
	/// Draws the header images and rows for the list chosen by m_Type and, for challenge,
	/// m_ChallengeType. Each branch repeats the same layout: header textures just above the
	/// viewport, a scroll view at m_ScrollPosition, then rows at y = distY + 22 * i inside it. Rows
	/// whose rank is -1 are skipped.
	/// </summary>
	void OnGUI()
	{		
		GUI.skin = m_Skin;	
		GUI.skin.label.font = cFontManager.instance.Font14English;
		
		if( m_Type == (int)UIType.matchup )
		{		
			List<cNetworkClient.matchupRank_s> RankList = cNetworkClient.instance.m_MatchupRank;
			
			// Row if	
			GUI.DrawTexture(new Rect(m_Rect.x+(7), m_Rect.y-15, 80, 15), m_NoTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+104, m_Rect.y-15, 80, 15), m_NicknameTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+225, m_Rect.y-15, 80, 15), m_WinTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+270, m_Rect.y-15, 80, 15), m_PointTexture);		
			
			// Only the scroll view frame and scrollbar use the fading alpha; GUI.color is set back
			// to opaque before the rows are drawn.
			GUI.color = new Color(1,1,1,m_ScrollBarAlpha);			
			GUI.skin.label.normal.textColor = Color.black;
			  
			float beginPos = 0;
		    float endPos = 0;
			// The view rect is stretched when the offset overshoots, so the GUI does not clamp a
			// dragged or easing offset. Above the top both start and height shift by the
			// overshoot; past 471 (content height 628 minus viewport 157) the height grows, e.g.
			// offset 500 gives endPos -29 and height 657.
			if( 0 > m_ScrollPosition.y)
			{
				beginPos = m_ScrollPosition.y;
				endPos = m_ScrollPosition.y;
			}
			if( 471 < m_ScrollPosition.y )
			{
				endPos = (628-157) - m_ScrollPosition.y;
			}
			
			GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + beginPos, 288, 628 - endPos));
				
			GUI.color = new Color(1,1,1,1.0f);
			for(int i=0; i<RankList.Count; ++i)
			{	
				float distY = 15.0f;
				if( i > 19 )
					distY += 40.0f;
						
				cNetworkClient.matchupRank_s RankInfo = RankList[i];								
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
				// In this list the selection background is drawn before the rank check and before
				// the row-20 background, so on row 20 m_MyRankBg covers it.
				if( i == m_SelectedIndex )
					GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 1, 320, 19),m_SelectedBg);
				
				if( RankInfo.rank != -1 )
				{
					// Row 20 sits below the 40-pixel gap and gets its own background texture.
					if( i == 20 )		
						GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 1, 320, 19),m_MyRankBg);			
					
					GUI.Label(new Rect(0, (distY + (22 * i)), 60, 30),  RankInfo.rank.ToString());	
					
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					
					GUI.skin.label.alignment = TextAnchor.UpperLeft;
					GUI.Label(new Rect(84, (distY + (22 * i)), 180, 30), RankInfo.name);
						
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					GUI.Label(new Rect(205, (distY + (22 * i)), 70, 30), RankInfo.win.ToString());
					GUI.Label(new Rect(260, (distY + (22 * i)), 70, 30), RankInfo.point.ToString());		
						
					// The flag is drawn only when a country texture is returned.
					Texture2D flag = cResourcesManager.getCountryTexture(RankInfo.country);
					if(null != flag)
					{
						GUI.DrawTexture(new Rect(62, (distY + (22 * i)) + 4, 19.2f, 12.8f), flag);
					}
				}
			}
			
			// Placed at a fixed content position near the bottom, so it scrolls with the rows.
			GUI.DrawTexture(new Rect(160, 467, 10, 10),m_DownArrowTexture);					
			
			GUI.EndScrollView();
			
		}
		else if( m_Type == (int)UIType.arcade )
		{
			List<cNetworkClient.arcadeRank_s> RankList = cNetworkClient.instance.m_ArcadeRank;
			
			// Row if
			GUI.DrawTexture(new Rect(m_Rect.x+(7), m_Rect.y-15, 80, 15), m_NoTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+104, m_Rect.y-15, 80, 15), m_NicknameTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+213, m_Rect.y-15, 80, 15), m_RoundTexture);
			GUI.DrawTexture(new Rect(m_Rect.x+270, m_Rect.y-15, 80, 15), m_PointTexture);		
			
			GUI.color = new Color(1,1,1,m_ScrollBarAlpha);		
			
			float beginPos = 0;
		    float endPos = 0;
			if( 0 > m_ScrollPosition.y)
			{
				beginPos = m_ScrollPosition.y;
				endPos = m_ScrollPosition.y;
			}
			if( 471 < m_ScrollPosition.y )
			{
				endPos = (628-157) - m_ScrollPosition.y;
			}
			
			GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + beginPos, 288, 628 - endPos));
				
			GUI.color = new Color(1,1,1,1.0f);		
			
			for(int i=0; i<RankList.Count; ++i)
			{					
			    float distY = 15.0f;
				if( i > 19 )
					distY += 40.0f;
					
							
				cNetworkClient.arcadeRank_s RankInfo = RankList[i];					   
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
				if( RankInfo.rank != -1 )
				{
					if( i == 20 )		
						GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 2, 320, 17),m_MyRankBg);			
					
					// Here, as in the challenge lists, the selection background is drawn after the
					// row-20 background, so it stays visible on that row.
					if( i == m_SelectedIndex )
						GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 2, 320, 17),m_SelectedBg);
					
					GUI.Label(new Rect(0, (distY + (22 * i)), 60, 30),  RankInfo.rank.ToString());	
					
					GUI.skin.label.alignment = TextAnchor.UpperLeft;
					GUI.Label(new Rect(84, (distY + (22 * i)), 180, 30), RankInfo.name);
						
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					// Arcade rows show stage and score in the two right columns, under the round
					// and point headers.
					GUI.Label(new Rect(205, (distY + (22 * i)), 70, 30), RankInfo.stage.ToString());
					GUI.Label(new Rect(260, (distY + (22 * i)), 70, 30), RankInfo.score.ToString());
					
					GUI.DrawTexture(new Rect(62, (distY + (22 * i)) + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(RankInfo.country));	
				}
			}
			
			GUI.DrawTexture(new Rect(160, 467, 10, 10),m_DownArrowTexture);
			
			GUI.EndScrollView();
		}
		else if( m_Type == (int)UIType.challenge )
		{			
			// 100M and PARASAIL (the latter read from m_BalanceRank) share the time header and
			// show paramFloat.
			if( m_ChallengeType == gameID_e.eID_100M || m_ChallengeType == gameID_e.eID_PARASAIL )
			{			
				List<cNetworkClient.challengeRank_s> RankList;
				if( m_ChallengeType == gameID_e.eID_100M )
					RankList = cNetworkClient.instance.m_100MRank;
				else
					RankList = cNetworkClient.instance.m_BalanceRank;
							
				// Row if	
				GUI.DrawTexture(new Rect(m_Rect.x+(7), m_Rect.y-15, 80, 15), m_NoTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+104, m_Rect.y-15, 80, 15), m_NicknameTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+228, m_Rect.y-15, 75, 15), m_TimeTexture);		
				
				GUI.color = new Color(1,1,1,m_ScrollBarAlpha);
				
				float beginPos = 0;
			    float endPos = 0;
				if( 0 > m_ScrollPosition.y)
				{
					beginPos = m_ScrollPosition.y;
					endPos = m_ScrollPosition.y;
				}
				if( 471 < m_ScrollPosition.y )
				{
					endPos = (628-157) - m_ScrollPosition.y;
				}
				
				GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + beginPos, 288, 628 - endPos));
					
				GUI.color = new Color(1,1,1,1.0f);
				for(int i=0; i<RankList.Count; ++i)
				{					
				    float distY = 15.0f;
					if( i > 19 )
						distY += 40.0f;
					
					cNetworkClient.challengeRank_s RankInfo = RankList[i];
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					
					if( RankInfo.rank != -1 )
					{
						if( i == 20 )		
							GUI.DrawTexture(new Rect(0, ((distY) + (22 * i)) + 2, 320, 17),m_MyRankBg);				
						
						if( i == m_SelectedIndex )
							GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 2, 320, 17),m_SelectedBg);
						
						GUI.Label(new Rect(0, ((distY) + (22 * i)), 60, 30),  RankInfo.rank.ToString());	
						
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(84, ((distY) + (22 * i)), 180, 30), RankInfo.name);
						
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						// "n2" formats with two decimals and culture-dependent group separators,
						// so 9.5 is shown as 9.50.
						GUI.Label(new Rect(230, ((distY) + (22 * i)), 70, 30), RankInfo.paramFloat.ToString("n2"));
						
						GUI.DrawTexture(new Rect(62, ((distY) + (22 * i)) + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(RankInfo.country));				
					}
				}
				
				GUI.DrawTexture(new Rect(160, 467, 10, 10),m_DownArrowTexture);
				
				GUI.EndScrollView();
			}
			else if( m_ChallengeType == gameID_e.eID_JUMPROPE || m_ChallengeType == gameID_e.eID_OCTOPUS )
			{
				List<cNetworkClient.challengeRank_s> RankList;
				if( m_ChallengeType == gameID_e.eID_JUMPROPE )
					RankList = cNetworkClient.instance.m_JumpRopeRank;
				else
					RankList = cNetworkClient.instance.m_OctoRank;
				
				// Row if
				GUI.DrawTexture(new Rect(m_Rect.x+(7), m_Rect.y-15, 80, 15), m_NoTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+104, m_Rect.y-15, 80, 15), m_NicknameTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+228, m_Rect.y-15, 75, 15), m_CountTexture);		
				
				GUI.color = new Color(1,1,1,m_ScrollBarAlpha);
				
				float beginPos = 0;
			    float endPos = 0;
				if( 0 > m_ScrollPosition.y)
				{
					beginPos = m_ScrollPosition.y;
					endPos = m_ScrollPosition.y;
				}
				if( 471 < m_ScrollPosition.y )
				{
					endPos = (628-157) - m_ScrollPosition.y;
				}
				
				GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + beginPos, 288, 628 - endPos));			
				
				GUI.color = new Color(1,1,1, 1.0f);
				for(int i=0; i<RankList.Count; ++i)
				{					
				    float distY = 15.0f;
					if( i > 19 )
						distY += 40.0f;
					
					cNetworkClient.challengeRank_s RankInfo = RankList[i];					
					GUI.skin.label.alignment = TextAnchor.UpperCenter;		
					
					if( RankInfo.rank != -1 )
					{
						if( i == 20 )		
							GUI.DrawTexture(new Rect(0, ((distY) + (22 * i)) + 2, 320, 17),m_MyRankBg);							
						
						if( i == m_SelectedIndex )
							GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 2, 320, 17),m_SelectedBg);
						
						GUI.Label(new Rect(0, ((distY) + (22 * i)), 60, 30),  RankInfo.rank.ToString());	
						
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(84, ((distY) + (22 * i)), 180, 30), RankInfo.name);
						
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						GUI.Label(new Rect(230, ((distY) + (22 * i)), 70, 30), RankInfo.paramInt.ToString());
						
						GUI.DrawTexture(new Rect(62, ((distY) + (22 * i)) + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(RankInfo.country));	
					}
				}
				
				GUI.DrawTexture(new Rect(160, 467, 10, 10),m_DownArrowTexture);
				
				GUI.EndScrollView();
			}
			else if( m_ChallengeType == gameID_e.eID_RHINO )
			{		
				List<cNetworkClient.challengeRank_s> RankList = cNetworkClient.instance.m_RhinoRank;
					
				// Row if
				GUI.DrawTexture(new Rect(m_Rect.x+(7), m_Rect.y-15, 80, 15), m_NoTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+104, m_Rect.y-15, 80, 15), m_NicknameTexture);
				GUI.DrawTexture(new Rect(m_Rect.x+228, m_Rect.y-15, 75, 15), m_DistanceTexture);		
				
				GUI.color = new Color(1,1,1,m_ScrollBarAlpha);
				
				float beginPos = 0;
			    float endPos = 0;
				if( 0 > m_ScrollPosition.y)
				{
					beginPos = m_ScrollPosition.y;
					endPos = m_ScrollPosition.y;
				}
				if( 471 < m_ScrollPosition.y )
				{
					endPos = (628-157) - m_ScrollPosition.y;
				}
				
				GUI.BeginScrollView(m_Rect, m_ScrollPosition, new Rect(0, 15 + beginPos, 288, 628 - endPos));
									
				GUI.color = new Color(1,1,1,1.0f);
				for(int i=0; i<RankList.Count; ++i)
				{					
				    float distY = 15.0f;
					if( i > 19 )
						distY += 40.0f;
					
					cNetworkClient.challengeRank_s RankInfo = RankList[i];			
					
					GUI.skin.label.alignment = TextAnchor.UpperCenter;
					if( RankInfo.rank != -1 )
					{	
						if( i == 20 )		
							GUI.DrawTexture(new Rect(0, ((distY) + (22 * i)) + 2, 320, 17),m_MyRankBg);						
						
						if( i == m_SelectedIndex )
							GUI.DrawTexture(new Rect(0, (distY + (22 * i)) + 2, 320, 17),m_SelectedBg);
							
						GUI.Label(new Rect(0, ((distY) + (22 * i)), 60, 30),  RankInfo.rank.ToString());	
						
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(84, ((distY) + (22 * i)), 180, 30), RankInfo.name);
						
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						GUI.Label(new Rect(230, ((distY) + (22 * i)), 70, 30), RankInfo.paramInt.ToString());
						
						GUI.DrawTexture(new Rect(62, ((distY) + (22 * i)) + 4, 19.2f, 12.8f), cResourcesManager.getCountryTexture(RankInfo.country));				
					}
				}
				
				GUI.DrawTexture(new Rect(160, 467, 10, 10),m_DownArrowTexture);
				
				GUI.EndScrollView();
			}
		}
	}
	
	/// <summary>
	/// Setting the type resets the page target to 0 so the list eases back to the top. Value 2
	/// (challenge) shows the five game selectors and the game icon; any other value hides them.
	/// </summary>
	public int Type
	{
		set { m_Type = value; 
			  m_CurPage = 0;		
			  m_DistY = 0;		
			  
			  if( value == 2 )
			  {
			  	for(int i=0; i<5; ++i) m_Select[i].gameObject.active = true;
				m_ChallengeGameGT.gameObject.active = true;
			  }
			  else
			  {
			  	for(int i=0; i<5; ++i) m_Select[i].gameObject.active = false;
			  	m_ChallengeGameGT.gameObject.active = false;
			  }
			}		
		get { return m_Type; }
	}
	
	/// <summary>
	/// Dims all five selectors, highlights the chosen one, resets the page target and swaps the
	/// game icon. The value indexes m_Select directly, so it must lie in 0..4.
	/// </summary>
	public gameID_e ChallengeType
	{
		set { 				
				m_ChallengeType = value;	
				
				// reset color
				for(int i=0; i<5; ++i)
					m_Select[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,0.15f);
				
				// set
				m_Select[(int)value].guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);				
				
				m_CurPage = 0;				
				
				m_DistY = 0;
				
				switch( m_ChallengeType )
				{
				    case gameID_e.eID_100M:
				    	m_ChallengeGameGT.texture = cResourcesManager.get100MMidIcon();
				    	break;
				    case gameID_e.eID_JUMPROPE:
				    	m_ChallengeGameGT.texture = cResourcesManager.getJumpRopeMidIcon();
				    	break;
				    case gameID_e.eID_RHINO:
				    	m_ChallengeGameGT.texture = cResourcesManager.getRhinoMidIcon();
				    	break;
				    case gameID_e.eID_PARASAIL:
				    	m_ChallengeGameGT.texture = cResourcesManager.getBalanceMidIcon();
				    	break;
				    case gameID_e.eID_OCTOPUS:
				    	m_ChallengeGameGT.texture = cResourcesManager.getOctoMidIcon();
				    	break;
				}
			}		
		get { return m_ChallengeType; }
	}
}
