/*
 * Shows one player's match result as a framed panel: rank, points and con count on the first page,
 * and on an expandable second page a level progress bar plus either five stat values or three
 * per-game rows. Start loads the digit and game textures, then SetUserInfo or SetUserInfoOlympic
 * stores the figures and looks up the level, country and level-name resources that OnGUI reads
 * each frame. Update toggles between the two pages with the arrow button; SetOpen and SetClose
 * grow or shrink the GUITexture frame by 100 pixels downward. FixedUpdate drives the blink flag
 * that flashes the rank and point changes, and SetPosition moves every frame piece together.
 */
using UnityEngine;

public class cUserResultInfo : MonoBehaviour 
{
		public GUIText m_UserName = null;
		private int m_Country = 183;
		
		/// <summary>
		/// Position and size of the text block, added to the top-left corner of m_LT in OnGUI; all
		/// labels and icons are laid out from this rect.
		/// </summary>
		public Rect m_Rect = new Rect(5, 10, 180f, 55f);
		
		public GUITexture m_LB = null;
		public GUITexture m_RB = null;
		public GUITexture m_LT = null;
		public GUITexture m_RT = null;
		
		public GUITexture m_Left = null;
		public GUITexture m_Right = null;
		public GUITexture m_Top = null;
		public GUITexture m_Bottom = null;
		public GUITexture m_Mid = null;
		
		public GUITexture m_Line = null;
		public GUITexture m_Line2 = null;
		public GUITexture m_Line3 = null;
		
		public GUITexture m_ArrowGT = null;
		public cInputButton m_ArrowBtn = null;
	
		public Texture2D m_ExpBarBG;
		public Texture2D m_ExpBarContent;
		private int m_Exp;
		private int m_Level;
		private int m_Rank;
		private int m_ExpDiff;
		private int m_RankDiff;
		private int m_GotCon;
		private int m_WinBonus;
		private int m_Attack;
		private int m_Dodge;
		private int m_Time;
		private int m_Health;
		/// <summary>
		/// Number of decimal digits in m_GotCon, never below 1, so that a con count of zero still
		/// draws a single digit.
		/// </summary>
		private int m_ConCipher = 0;
		/// <summary>
		/// Scroll step per page: Update sets m_ScrollPosition.y to m_CurPage times this value.
		/// </summary>
		private float m_OnePage = 55f;
		/// <summary>
		/// Extra offset applied only to the country and level icons drawn at the top of the panel,
		/// not to the text block.
		/// </summary>
		public Vector2 m_Position = new Vector2(0f,0f);
		private Texture2D m_ConTexture;
		private Texture2D[] m_ConNumTextures;
		
		/// <summary>
		/// The three arrays below hold one entry per game, three in all, and are filled only by
		/// SetUserInfoOlympic; OnGUI reads them only while m_OlympicMode is true.
		/// </summary>
		private gameID_e[] m_OlympicGameID;
		private int[] m_OlympicPoint;
		private MatchResult[] m_OlympicResult;
	
		private Texture2D m_NextLevelTexture;
	
		private string m_LevelString;
		private string m_NextLevelString;
	
		private Texture2D[] m_WhiteText;
		private Texture2D m_WhiteSlashTexture;
		
		private Vector2 m_ScrollPosition = new Vector2(0,0);
		public GUISkin m_Skin;
		public Texture2D m_WinBonusTex;
		public Texture2D m_AttackTex;
		public Texture2D m_DodgeTex;
		public Texture2D m_TimeTex;
		public Texture2D m_HealthTex;
		public Texture2D m_RankTex;
		public Texture2D m_PointTex;
		public Texture2D m_MedalTex;
		public Texture2D m_UpTex;
		public Texture2D m_DownTex;
		public Texture2D m_UpBtnTex;
		public Texture2D m_DownBtnTex;
	
		private Texture2D m_100mTexture;
		private Texture2D m_JumpRopeTexture;
		private Texture2D m_RhinoTexture;
		private Texture2D m_OctoTexture;
		private Texture2D m_BalanceTexture;
		private Texture2D m_CheekTexture;
		public Texture2D m_WinTexture;
		public Texture2D m_LoseTexture;
		public Texture2D m_DrawTexture;
		
		private Vector2 m_MousePrevPos = new Vector2(0, 0);
		private Vector2 m_ScrollSpeed = new Vector2(0, 0);
		/// <summary>
		/// 0 while the panel is closed and 1 while it is open; OnGUI draws the second page only
		/// when this is 1, and Update uses it to choose SetOpen or SetClose.
		/// </summary>
		private int m_CurPage = 0;
		private float m_ScrollBarAlpha = 0;
		
		private Texture2D m_LevelTexture = null;
		
		private Texture2D m_CountryTexture;
		private bool m_OlympicMode = false;
		
		/// <summary>
		/// Fixed-step counter and the flag it toggles; OnGUI draws the rank and point changes only
		/// while m_Blink is true, which makes them flash.
		/// </summary>
		private int m_ScoreFrameCnt;
		private bool m_Blink;
		
		void Start() 
		{
				// Name text is forced to black regardless of the material's colour set in the
				// scene.
				m_UserName.material.color = Color.black;
				
				m_ConTexture = cResourcesManager.getConTexture();
				// Ten entries, one per decimal digit, so the digit values 0 to 9 worked out in
				// OnGUI always index within range; m_WhiteText below follows the same rule.
				m_ConNumTextures = new Texture2D[10];
				
				for( int i=0;i<10;++i ) {
						m_ConNumTextures[i] = cResourcesManager.getConNumTextures( i );
				}
				
				m_100mTexture = cResourcesManager.get100mMatchupText();
				m_JumpRopeTexture = cResourcesManager.getJumpRopeMatchupText();
				m_RhinoTexture = cResourcesManager.getRhinoMatchupText();
				m_OctoTexture = cResourcesManager.getOctoMatchupText();
				m_BalanceTexture = cResourcesManager.getBalanceMatchupText();
				m_CheekTexture = cResourcesManager.getCheekMatchupText();
				
				m_WhiteText = new Texture2D[10];
				
				for( int i=0;i<10;++i ) {
						m_WhiteText[i] = cResourcesManager.getCashNumTexture( i );
				}
				
				m_WhiteSlashTexture = cResourcesManager.getCashNumSlashTexture();
		}
		
		/// <summary>
		/// Stores the non-per-game result and derives the level from the point total through
		/// cClientInfo, then resolves the textures and level strings for this level and the next.
		/// It leaves m_CurPage unchanged, so the panel stays closed until the arrow button is
		/// pressed.
		/// </summary>
		public void SetUserInfo( string userName, int country, int point, int rank, int pointDiff, int rankDiff, 
														 int gotCon, int winbonus, int attack, int dodge, int time, int health )
		{
				m_UserName.text = userName;
				m_Country = country;
				m_Exp = point;
				m_Level = cClientInfo.instance.GetLevelByExp( m_Exp );
				m_Rank = rank;
				m_ExpDiff = pointDiff;
				m_RankDiff = rankDiff;
				m_GotCon = gotCon;
				m_WinBonus = winbonus;
				m_Attack = attack;
				m_Dodge = dodge;
				m_Time = time;
				m_Health = health;
				
				// Digit count is floor(log10) + 1: for example 250 gives log10 of about 2.39,
				// which becomes 2 and then 3 digits; zero skips the logarithm and ends up as 1.
				if( m_GotCon != 0 ) {
						m_ConCipher = (int)Mathf.Log10( m_GotCon );
				} else {
						m_ConCipher = 0;
				}
				
				m_ConCipher++;
				m_LevelTexture = cResourcesManager.getLevelTextures( m_Level );
				// The next level's texture can be null; OnGUI checks this and then skips the
				// right-hand level icon and label.
				m_NextLevelTexture = cResourcesManager.getLevelTextures( m_Level + 1);
				
				m_CountryTexture = cResourcesManager.getCountryTexture( m_Country );
				
				m_LevelString = cTextManager.instance.GetString( gameString_e.STR_LEVEL ) + cClientInfo.getLevelGradeLevel( m_Level );
				// Both strings are the localised level word followed by the grade that cClientInfo
				// gives for the level.
				m_NextLevelString = cTextManager.instance.GetString( gameString_e.STR_LEVEL ) + cClientInfo.getLevelGradeLevel( m_Level + 1 );
				
				m_OlympicMode = false;
				
				return;
		}
		
		/// <summary>
		/// Same steps as SetUserInfo, but it stores three game ID, point and result triples instead
		/// of the five stats, switches to per-game mode and opens the panel at once. The stat
		/// fields keep whatever values they had before, which is harmless because OnGUI does not
		/// draw them in this mode.
		/// </summary>
		public void SetUserInfoOlympic( string userName, int country, int point, int rank, int pointDiff, int rankDiff, 
																		int gotCon, gameID_e gameID_1, int point_1, MatchResult result_1, gameID_e gameID_2, int point_2, MatchResult result_2,
																		gameID_e gameID_3, int point_3, MatchResult result_3 )
		{
				m_UserName.text = userName;
				m_Country = country;
				m_Exp = point;
				m_Level = cClientInfo.instance.GetLevelByExp( m_Exp );
				m_Rank = rank;
				m_ExpDiff = pointDiff;
				m_RankDiff = rankDiff;
				m_GotCon = gotCon;
				m_OlympicGameID = new gameID_e[3];
				m_OlympicGameID[0] = gameID_1;
				m_OlympicGameID[1] = gameID_2;
				m_OlympicGameID[2] = gameID_3;
				m_OlympicPoint = new int[3];
				m_OlympicPoint[0] = point_1;
				m_OlympicPoint[1] = point_2;
				m_OlympicPoint[2] = point_3;
				m_OlympicResult = new MatchResult[3];
				m_OlympicResult[0] = result_1;
				m_OlympicResult[1] = result_2;
				m_OlympicResult[2] = result_3;
				
				if( m_GotCon != 0 ) {
						m_ConCipher = (int)Mathf.Log10( m_GotCon );
				} else {
						m_ConCipher = 0;
				}
				
				m_ConCipher++;
				m_LevelTexture = cResourcesManager.getLevelTextures( m_Level );
				m_NextLevelTexture = cResourcesManager.getLevelTextures( m_Level + 1);
				
				m_CountryTexture = cResourcesManager.getCountryTexture( m_Country );
				
				m_LevelString = cTextManager.instance.GetString( gameString_e.STR_LEVEL ) + cClientInfo.getLevelGradeLevel( m_Level );
				m_NextLevelString = cTextManager.instance.GetString( gameString_e.STR_LEVEL ) + cClientInfo.getLevelGradeLevel( m_Level + 1 );
				
				m_OlympicMode = true;
				
				// Opens the second page right away, so the per-game rows can be seen without
				// pressing the arrow.
				SetOpen();
				
				return;
		}
		
		void Update() {
				// 자세히 버튼 누름
				if( m_ArrowBtn.ButtonUp ) {
						// The button state is reset before the toggle so that one release leads to
						// only one page change.
						m_ArrowBtn.ResetUpDown();
						
						cSoundManager.instance.PlayButtonSound();
						
						if( 0 == m_CurPage ) {
								SetOpen();
						} else {
								SetClose();
						}
						
						// Keeps the scroll offset in step with the page just chosen: 0 when
						// closed, 55 when open.
						m_ScrollPosition.y = m_CurPage * m_OnePage;
				}
		}
		
		void FixedUpdate() 
		{
				// The flag flips when the counter passes 15, so it toggles once every 16 fixed
				// steps; at Unity's default 0.02 s timestep that is about 0.32 s on and 0.32 s
				// off.
				m_ScoreFrameCnt++;
				if( 15 < m_ScoreFrameCnt ) {
						m_Blink = !m_Blink;
						m_ScoreFrameCnt = 0;
				}
		}
		
		void OnGUI () 
		{
				// Graphics.DrawTexture is called only during the Repaint event. Both icons are
				// placed from m_LT's pixelInset, which the code treats as an offset from the
				// screen centre with y pointing up; subtracting y and height from the half height
				// gives the top of m_LT in GUI coordinates, where y points down.
				if( Event.current.type == EventType.Repaint ) {
						Graphics.DrawTexture( new Rect( Screen.width * 0.5f + m_LT.pixelInset.x + m_Position.x + 146f, Screen.height * 0.5f - m_LT.pixelInset.y - m_LT.pixelInset.height + m_Position.y, 24f, 16f ), m_CountryTexture );
						Graphics.DrawTexture( new Rect( Screen.width * 0.5f + m_LT.pixelInset.x + m_Position.x, Screen.height * 0.5f - m_LT.pixelInset.y - m_LT.pixelInset.height + m_Position.y, 18f, 18f ), m_LevelTexture );
				}
				
				GUI.skin = m_Skin;
				// This alpha is overwritten a few lines below, before anything is drawn with it.
				GUI.color = new Color(1,1,1, m_ScrollBarAlpha);
		
				// Anchor for all the text. For example, on an 800x480 screen with m_LT at inset
				// (-90, 40, 10, 10) and the default m_Rect, x = 400 - 90 + 5 = 315 and y = 240 -
				// 40 - 10 + 10 = 200.
				Rect rect = new Rect( Screen.width * 0.5f + m_LT.pixelInset.x + m_Rect.x, Screen.height * 0.5f - m_LT.pixelInset.y - m_LT.pixelInset.height + m_Rect.y, m_Rect.width, m_Rect.height );
				
				GUI.color = new Color(1,1,1, 1);
				
				GUI.skin.label.normal.textColor = Color.black;
				GUI.skin.label.font = cFontManager.instance.Font14English;
				GUI.skin.label.alignment = TextAnchor.LowerLeft;
				
				GUI.DrawTexture( new Rect( rect.x, rect.y + 2, 76f, 14f ), m_RankTex );
				GUI.Label( new Rect( rect.x + 66f, rect.y, 100, 20 ), m_Rank.ToString() );
				GUI.DrawTexture( new Rect( rect.x, rect.y + 20, 76f, 14f ), m_PointTex );
				GUI.Label( new Rect( rect.x + 66f, rect.y + 18, 100, 20), m_Exp.ToString() );
				GUI.DrawTexture( new Rect( rect.x, rect.y + 38, 76f, 14f ), m_MedalTex );
				
				// A positive rank change is shown with the down arrow in blue, and a negative one
				// with the up arrow in red as its absolute value; both the arrow and the number
				// are drawn only on blink-on frames.
				if( 0 != m_RankDiff ) {
						if( 0 < m_RankDiff ) {
								if( m_Blink ) {
										GUI.DrawTexture( new Rect( rect.x + 118f, rect.y + 5, 9f, 8f ), m_DownTex );
								}
								
								GUI.skin.label.normal.textColor = Color.blue;
								if( m_Blink ) {
										GUI.Label( new Rect( rect.x + 128f, rect.y, 100, 20), m_RankDiff.ToString() );
								}
						} else {
								if( m_Blink ) {
										GUI.DrawTexture( new Rect( rect.x + 118f, rect.y + 5, 9f, 8f ), m_UpTex );
								}
								
								GUI.skin.label.normal.textColor = Color.red;
								if( m_Blink ) {
										GUI.Label( new Rect( rect.x + 128f, rect.y, 100, 20), Mathf.Abs( m_RankDiff ).ToString() );
								}
						}
				}
				
				// The red colour set here is also still active for the next label drawn, since the
				// skin is shared state.
				GUI.skin.label.normal.textColor = Color.red;
				// The point gain is drawn only when it is nonzero and only on blink-on frames.
				if( 0 != m_ExpDiff && m_Blink ) {
						GUI.Label( new Rect( rect.x + 118f, rect.y + 18, 100, 20), "+" + m_ExpDiff.ToString() );
				}
				
				GUI.DrawTexture( new Rect( rect.x + 66f, rect.y + 38, 16f, 15f ), m_ConTexture );
		
				// 콘 스코어
				float posX = 18f;
				
				int scoreIdx;
				// Draws the con count digit by digit, from the most significant, at 0.75 scale.
				// For 250 with 3 digits: 250/100%10 = 2, 250/10%10 = 5, 250/1%10 = 0. Each digit
				// advances posX by its own scaled width, starting 18 px right of the con icon.
				for( int i=0;i<m_ConCipher;++i ) {
						scoreIdx = ( m_GotCon / (int)Mathf.Pow( 10, m_ConCipher - i - 1 ) ) % 10; 
						GUI.DrawTexture( new Rect( rect.x + posX + 66f, rect.y + 38 + 1, 0.75f * m_ConNumTextures[scoreIdx].width, 0.75f * m_ConNumTextures[scoreIdx].height ), m_ConNumTextures[scoreIdx] );
						posX += ( m_ConNumTextures[scoreIdx].width * 0.75f );
				}
				
				
				if( 1 == m_CurPage ) {
						GUI.skin.label.normal.textColor = Color.black;
						GUI.skin.label.font = cFontManager.instance.Font14English;
						GUI.skin.label.alignment = TextAnchor.LowerLeft;
						// The second page starts 100 px below the anchor, the same distance
						// SetOpen extends the frame.
						float fromY = 100f;
						
						GUI.DrawTexture( new Rect( rect.x + 5f, rect.y + fromY - 38, 18f, 18f), m_LevelTexture );
						GUI.Label( new Rect( rect.x + 25f, rect.y + fromY - 38, 100, 20), m_LevelString );
						
						if( null != m_NextLevelTexture ) {
							GUI.skin.label.alignment = TextAnchor.LowerRight;
							GUI.DrawTexture( new Rect( rect.x + 155f, rect.y + fromY - 38, 18f, 18f ), m_NextLevelTexture );
							GUI.Label( new Rect( rect.x + 55f, rect.y + fromY - 38, 100, 20), m_NextLevelString );
						}
						
						//레벨업 게이지
						float diff = 0f;
						int downLevelLimit = 0;
	
						// Fill ratio is the progress from this level's point limit toward the next
						// level's. For example, with limits of 1000 and 1500 and 1200 points,
						// (1200-1000)/(1500-1000) = 0.4, which gives a 69.2 px bar out of 173.
						// From the next-to-last level upward the bar is full, and the limit shown
						// is this level's own.
						if( m_Level < cClientInfo.getMaxLevel() - 1 ) {
								downLevelLimit = cClientInfo.getLevelLimit( m_Level + 1 );
								diff = (float)(m_Exp - cClientInfo.getLevelLimit(m_Level)) / (float)(downLevelLimit - cClientInfo.getLevelLimit(m_Level));
						} else {
								downLevelLimit = cClientInfo.getLevelLimit( m_Level );
								diff = 1f;
						}

						// Only the upper end is clamped; points above the next limit would
						// otherwise draw a bar wider than its background.
						if( diff > 1f) {
								diff = 1f;
						}
						
						Graphics.DrawTexture(new Rect( rect.x + 5f, rect.y + fromY - 18, 173, 14 ), m_ExpBarBG);
						// The source rect crops the texture to the same fraction as the width, so
						// the fill is cut off rather than stretched.
						Graphics.DrawTexture(new Rect( rect.x + 5f, rect.y + fromY - 18, 173 * diff, 14 ), m_ExpBarContent,
																 new Rect(0.0f, 0.0f, diff, 1.0f), 0,0,0,0);

						// 레벨 텍스트
						int totalWidth_1 = 0, scoreDigit_1 = 0, plusWidth_1 = 0;
						// Draws "points/limit" centred on the bar in two passes: the first adds up
						// the digit and slash widths, and the second draws them left to right,
						// starting half that total to the left of the bar centre (5 + 86.5, half
						// of 173). The digit count is floor(log10) + 1, or 1 when the points are
						// zero or negative.
						int totalUpperScoreDigit_1 = ( 0 < m_Exp ) ? 1 + (int)Mathf.Log10( m_Exp ) : 1;

						for( int i=0;i<totalUpperScoreDigit_1;++i ) {
								scoreDigit_1 = (m_Exp / (int)Mathf.Pow( 10, totalUpperScoreDigit_1 - i - 1 )) % 10;
								totalWidth_1 += m_WhiteText[scoreDigit_1].width;
						}

						totalWidth_1 += m_WhiteSlashTexture.width;

						int totalLowerScoreDigit_1 = 1 + (int)Mathf.Log10( downLevelLimit );

						for( int i=0;i<totalLowerScoreDigit_1;++i ) {
								scoreDigit_1 = (downLevelLimit / (int)Mathf.Pow( 10, totalLowerScoreDigit_1 - i - 1 )) % 10;
								totalWidth_1 += m_WhiteText[scoreDigit_1].width;
						}

						for( int i=0;i<totalUpperScoreDigit_1;++i ) {
								scoreDigit_1 = (m_Exp / (int)Mathf.Pow( 10, totalUpperScoreDigit_1 - i - 1 )) % 10;
								Graphics.DrawTexture( new Rect( rect.x + 5f + 86.5f - totalWidth_1 * 0.5f + plusWidth_1, rect.y + fromY - 17, m_WhiteText[scoreDigit_1].width, m_WhiteText[scoreDigit_1].height ), m_WhiteText[scoreDigit_1] );  	
								plusWidth_1 += m_WhiteText[scoreDigit_1].width;
						}

						Graphics.DrawTexture( new Rect( rect.x + 5f + 86.5f - totalWidth_1 * 0.5f + plusWidth_1, rect.y + fromY - 17, m_WhiteSlashTexture.width, m_WhiteSlashTexture.height ), m_WhiteSlashTexture );
						plusWidth_1 += m_WhiteSlashTexture.width;

						for( int i=0;i<totalLowerScoreDigit_1;++i ) {
								scoreDigit_1 = (downLevelLimit / (int)Mathf.Pow( 10, totalLowerScoreDigit_1 - i - 1 )) % 10;
								Graphics.DrawTexture( new Rect( rect.x + 5f + 86.5f - totalWidth_1 * 0.5f + plusWidth_1, rect.y + fromY - 17, m_WhiteText[scoreDigit_1].width, m_WhiteText[scoreDigit_1].height ), m_WhiteText[scoreDigit_1] );  	
								plusWidth_1 += m_WhiteText[scoreDigit_1].width;
						}
						
						GUI.skin.label.alignment = TextAnchor.LowerLeft;
						
						// Each game row is 18 px below the one before. A row whose game ID has no
						// matching texture is skipped entirely, including its points and result
						// icon.
						if( m_OlympicMode ) {
								for( int i=0;i<3;++i ) {
										Texture2D gameModeTex = getGameModeTexture( m_OlympicGameID[i] );
										Texture2D gameResultTex = getGameResultTexture( m_OlympicResult[i] );
										
										if( null != gameModeTex ) {
												GUI.DrawTexture( new Rect( rect.x + 5f, rect.y + fromY + 2 + 18 * i, 91f, 17f), gameModeTex );
												GUI.Label( new Rect( rect.x + 102f, rect.y + fromY + 18 * i, 100, 20), m_OlympicPoint[i].ToString() );
												GUI.DrawTexture( new Rect( rect.x + 125f, rect.y + fromY + 2 + 18 * i, 33f, 13f), gameResultTex );
										}
								}
						
						} else {
								GUI.DrawTexture( new Rect( rect.x, rect.y + fromY + 2, 76f, 14f ), m_WinBonusTex );
								GUI.Label( new Rect( rect.x + 72f, rect.y + fromY, 100, 20), m_WinBonus.ToString() );
								GUI.DrawTexture( new Rect( rect.x, rect.y + fromY + 20, 76f, 14f ), m_AttackTex );
								GUI.Label( new Rect( rect.x + 72f, rect.y + fromY + 18, 100, 20), m_Attack.ToString() );
								GUI.DrawTexture( new Rect( rect.x, rect.y + fromY + 38, 76f, 14f ), m_DodgeTex );
								GUI.Label( new Rect( rect.x + 72f, rect.y + fromY + 36, 100, 20), m_Dodge.ToString() );
								
								GUI.DrawTexture( new Rect( rect.x + 85, rect.y + fromY + 2, 76f, 14f ), m_TimeTex );
								GUI.Label( new Rect( rect.x + 157, rect.y + fromY, 100, 20), m_Time.ToString() );
								GUI.DrawTexture( new Rect( rect.x + 85, rect.y + fromY + 20, 76f, 14f ), m_HealthTex );
								GUI.Label( new Rect( rect.x + 157, rect.y + fromY + 18, 100, 20), m_Health.ToString() );
						}
				}
		}
		
		
		/// <summary>
		/// Moves the whole panel so that the bottom-left piece m_LB lands at pos. The offset is
		/// measured from m_LB's current inset and added to every frame piece, to the name text's
		/// pixelOffset and to the arrow, so their layout relative to each other is kept.
		/// </summary>
		public void SetPosition( Vector2 pos ) {	
			CobDebug.Log( "SertPosition" );
			
				float vecX = pos.x - m_LB.pixelInset.x;
				float vecY = pos.y - m_LB.pixelInset.y;
				
				m_LB.pixelInset = new Rect( m_LB.pixelInset.x + vecX, m_LB.pixelInset.y + vecY, m_LB.pixelInset.width, m_LB.pixelInset.height );
				m_RB.pixelInset = new Rect( m_RB.pixelInset.x + vecX, m_RB.pixelInset.y + vecY, m_RB.pixelInset.width, m_RB.pixelInset.height );
				m_LT.pixelInset = new Rect( m_LT.pixelInset.x + vecX, m_LT.pixelInset.y + vecY, m_LT.pixelInset.width, m_LT.pixelInset.height );
				m_RT.pixelInset = new Rect( m_RT.pixelInset.x + vecX, m_RT.pixelInset.y + vecY, m_RT.pixelInset.width, m_RT.pixelInset.height );
				
				m_Left.pixelInset = new Rect( m_Left.pixelInset.x + vecX, m_Left.pixelInset.y + vecY, m_Left.pixelInset.width, m_Left.pixelInset.height );
				m_Right.pixelInset = new Rect( m_Right.pixelInset.x + vecX, m_Right.pixelInset.y + vecY, m_Right.pixelInset.width, m_Right.pixelInset.height );
				m_Top.pixelInset = new Rect( m_Top.pixelInset.x + vecX, m_Top.pixelInset.y + vecY, m_Top.pixelInset.width, m_Top.pixelInset.height );
				m_Bottom.pixelInset = new Rect( m_Bottom.pixelInset.x + vecX, m_Bottom.pixelInset.y + vecY, m_Bottom.pixelInset.width, m_Bottom.pixelInset.height );
				m_Mid.pixelInset = new Rect( m_Mid.pixelInset.x + vecX, m_Mid.pixelInset.y + vecY, m_Mid.pixelInset.width, m_Mid.pixelInset.height );
				
				m_Line.pixelInset = new Rect( m_Line.pixelInset.x + vecX, m_Line.pixelInset.y + vecY, m_Line.pixelInset.width, m_Line.pixelInset.height );
				m_Line2.pixelInset = new Rect( m_Line2.pixelInset.x + vecX, m_Line2.pixelInset.y + vecY, m_Line2.pixelInset.width, m_Line2.pixelInset.height );
				m_Line3.pixelInset = new Rect( m_Line3.pixelInset.x + vecX, m_Line3.pixelInset.y + vecY, m_Line3.pixelInset.width, m_Line3.pixelInset.height );
				
				m_UserName.pixelOffset = new Vector2( m_UserName.pixelOffset.x + vecX, m_UserName.pixelOffset.y + vecY );
				
				// In SetPosition, SetOpen and SetClose alike, the arrow's inset is changed between
				// the SetInitRect and ResetInitRect calls of its cButtonAnimation; keep this
				// bracket whenever the arrow is moved.
				cButtonAnimation animControl =  m_ArrowGT.GetComponent<cButtonAnimation>();
				animControl.SetInitRect();
				m_ArrowGT.pixelInset = new Rect( m_ArrowGT.pixelInset.x + vecX, m_ArrowGT.pixelInset.y + vecY, m_ArrowGT.pixelInset.width, m_ArrowGT.pixelInset.height );
				animControl.ResetInitRect();
		}
		
		/// <summary>
		/// Extends the frame 100 px downward. pixelInset y points up, so the bottom pieces are
		/// lowered by 100 and the side and middle pieces are lowered and made 100 taller, which
		/// keeps the top edge fixed. It also shows the two extra divider lines and gives the arrow
		/// the up-button texture.
		/// </summary>
		void SetOpen() {
				CobDebug.Log( "SetOpen" );
				
				m_CurPage = 1;
				
				float vecY = 100f;
				
				m_LB.pixelInset = new Rect( m_LB.pixelInset.x, m_LB.pixelInset.y - vecY, m_LB.pixelInset.width, m_LB.pixelInset.height );
				m_RB.pixelInset = new Rect( m_RB.pixelInset.x, m_RB.pixelInset.y - vecY, m_RB.pixelInset.width, m_RB.pixelInset.height );
				
				m_Bottom.pixelInset = new Rect( m_Bottom.pixelInset.x, m_Bottom.pixelInset.y - vecY, m_Bottom.pixelInset.width, m_Bottom.pixelInset.height );
				m_Left.pixelInset = new Rect( m_Left.pixelInset.x, m_Left.pixelInset.y - vecY, m_Left.pixelInset.width, m_Left.pixelInset.height + vecY );
				m_Right.pixelInset = new Rect( m_Right.pixelInset.x, m_Right.pixelInset.y - vecY, m_Right.pixelInset.width, m_Right.pixelInset.height + vecY );
				m_Mid.pixelInset = new Rect( m_Mid.pixelInset.x, m_Mid.pixelInset.y - vecY, m_Mid.pixelInset.width, m_Mid.pixelInset.height + vecY );
				
				cButtonAnimation animControl =  m_ArrowGT.GetComponent<cButtonAnimation>();
				animControl.SetInitRect();
				m_ArrowGT.pixelInset = new Rect( m_ArrowGT.pixelInset.x, m_ArrowGT.pixelInset.y - vecY, m_ArrowGT.pixelInset.width, m_ArrowGT.pixelInset.height );
				animControl.ResetInitRect();
				
				m_Line2.enabled = true;
				m_Line3.enabled = true;
				
				m_ArrowBtn.m_UpTexture = m_UpBtnTex;
				m_ArrowBtn.m_DownTexture = m_UpBtnTex;
		}
		
		/// <summary>
		/// Reverses exactly what SetOpen applies, so the two must alternate for the frame to return
		/// to its original size and place.
		/// </summary>
		void SetClose() {
				m_CurPage = 0;
				
				float vecY = 100f;
				
				m_LB.pixelInset = new Rect( m_LB.pixelInset.x, m_LB.pixelInset.y + vecY, m_LB.pixelInset.width, m_LB.pixelInset.height );
				m_RB.pixelInset = new Rect( m_RB.pixelInset.x, m_RB.pixelInset.y + vecY, m_RB.pixelInset.width, m_RB.pixelInset.height );
				
				m_Bottom.pixelInset = new Rect( m_Bottom.pixelInset.x, m_Bottom.pixelInset.y + vecY, m_Bottom.pixelInset.width, m_Bottom.pixelInset.height );
				m_Left.pixelInset = new Rect( m_Left.pixelInset.x, m_Left.pixelInset.y + vecY, m_Left.pixelInset.width, m_Left.pixelInset.height - vecY );
				m_Right.pixelInset = new Rect( m_Right.pixelInset.x, m_Right.pixelInset.y + vecY, m_Right.pixelInset.width, m_Right.pixelInset.height - vecY );
				m_Mid.pixelInset = new Rect( m_Mid.pixelInset.x, m_Mid.pixelInset.y + vecY, m_Mid.pixelInset.width, m_Mid.pixelInset.height - vecY );
				
				cButtonAnimation animControl =  m_ArrowGT.GetComponent<cButtonAnimation>();
				animControl.SetInitRect();
				m_ArrowGT.pixelInset = new Rect( m_ArrowGT.pixelInset.x, m_ArrowGT.pixelInset.y + vecY, m_ArrowGT.pixelInset.width, m_ArrowGT.pixelInset.height );
				animControl.ResetInitRect();
				
				m_Line2.enabled = false;
				m_Line3.enabled = false;
				
				m_ArrowBtn.m_UpTexture = m_DownBtnTex;
				m_ArrowBtn.m_DownTexture = m_DownBtnTex;
		}
		
		/// <summary>
		/// Maps the six known game IDs to their name textures; any other ID gives null, and OnGUI
		/// then skips that row.
		/// </summary>
		private Texture2D getGameModeTexture( gameID_e gameID )
		{
				switch( gameID )
				{
				case global::gameID_e.eID_100M:
						return m_100mTexture;
				case global::gameID_e.eID_JUMPROPE:
						return m_JumpRopeTexture;
				case global::gameID_e.eID_RHINO:
						return m_RhinoTexture;
				case global::gameID_e.eID_OCTOPUS:
						return m_OctoTexture;
				case global::gameID_e.eID_PARASAIL:
						return m_BalanceTexture;
				case global::gameID_e.cheek:
						return m_CheekTexture;
				}
				
				return null;
		}
		
		/// <summary>
		/// Gives the result icon for one per-game row; Lose and Draw each have their own texture.
		/// </summary>
		private Texture2D getGameResultTexture( MatchResult gameResult )
		{
				switch( gameResult )
				{
				// Win, perfect and walkover all count as a win; any other result gives null.
				case MatchResult.Win:
				case MatchResult.Perfect:
				case MatchResult.Walkover:
				{
						return m_WinTexture;
				}
				case MatchResult.Lose:
				{
						return m_LoseTexture;
				}
				case MatchResult.Draw:
				{
						return m_DrawTexture;
				}
				}
				
				return null;
		}
}
