/*
 * Shows the end-of-round panel while the shared end state is sUI_PROCESS: a game-over banner for
 * any result other than WIN or COMPLETED, an animated Next or Retry button, and an Exit button.
 * FixedUpdate picks the button set, plays the game-over sound once, advances the animation frame
 * and eases two slide offsets toward zero. Update handles clicks only after the upper offset has
 * reached zero, and rebuilds the three centered rects. When resultPos is set, Update also shifts
 * the hit areas and buttons 80 px right and moves the camera. OnGUI draws the rects unless in
 * multiplayer.
 */
using UnityEngine;

public class xr_uiEnd : MonoBehaviour
{
	public Texture2D[] m_Next;
	public Texture2D[] m_Retry;
	public Texture2D m_GameOver;
	public Texture2D m_Exit;
	
	private Texture2D[] m_Button;
	
	// Use this for initialization
	void Start () {	
	}
	
	private Vector2 m_Offset1;
	private Vector2 m_Size1;
	private Rect screenRect1;
	
	private Vector2 m_Offset2;
	private Vector2 m_Size2;
	private Rect screenRect2;
	
	private Vector2 m_Offset3;
	private Vector2 m_Size3;
	private Rect screenRect3;
	
	private float x;

	/// <summary>
	/// Slide-in offsets that start 160 px off target in opposite directions: upTexture moves the
	/// buttons, downTexture moves the banner.
	/// </summary>
	private Vector2 upTexture = new Vector2(0, 160);
	private Vector2 downTexture = new Vector2(0, -160);	
	
	public AudioSource audioGameOver;	
	private bool soundOneShot;
		
	void FixedUpdate(){
		if(xr_GameData.instance.pause){
			return;
		}
		
		if(cSceneManager.instance.Fading){
			return;
		}
		
		if(xr_GameData.instance.end != UISTATE.sUI_PROCESS){
			frameCnt = 0;
			return;
		}
		
		// WIN or COMPLETED counts as success and gets the Next button. Any other result gets
		// Retry and plays the game-over sound once.
		if(xr_GameData.instance.win == RESULT.sRESULT_WIN || xr_GameData.instance.win == RESULT.sRESULT_COMPLETED){
			m_Button = m_Next;			
		}else{
			m_Button = m_Retry;
			if(!soundOneShot){
				soundOneShot = true;
				audioGameOver.Play();
			}
		}

		aniFrame++;
		
		// Each step closes 30% of the remaining distance (160, 112, 78.4, …). Below 0.1, about 21
		// steps in, it snaps to exactly zero, which enables clicks in Update.
		if(Mathf.Abs((new Vector2(0, 0) - upTexture).magnitude) > 0.1f){
			upTexture = Vector3.Lerp(upTexture, new Vector2(0, 0), 0.3f);	
		}else{
			upTexture = new Vector2(0, 0);
		}

		if(Mathf.Abs((new Vector2(0, 0) - downTexture).magnitude) > 0.1f){
			downTexture = Vector3.Lerp(downTexture, new Vector2(0, 0), 0.3f);	
		}else{
			downTexture = new Vector2(0, 0);
		}
	}	
	
	
	void Update(){
		
		if(xr_GameData.instance.pause){
			return;
		}
		
		if(xr_GameData.instance.end != UISTATE.sUI_PROCESS){return;}
		
		// This local x, not the field, moves the click areas 80 px right when resultPos is set, in
		// step with noffset used for drawing.
		float x = 0f;
		if(xr_GameData.instance.resultPos != Vector3.zero){
			x = 80f;
			// While the panel is active with a result position, the camera target and speed are
			// overwritten every frame.
			xr_GameData.instance.cameraMoveSpeed = 0.1f;
			xr_GameData.instance.cameraGap = xr_GameData.instance.resultPos;
		}
		
		if(upTexture == Vector2.zero ){
			
			if(Input.GetMouseButtonDown(0)){
				// Input.mousePosition is measured in fixed pixels from the bottom-left corner. The
				// upper button responds to x between 195 and 285 (plus the shift) and y between 60
				// and 150.
				if(Input.mousePosition.x > 195f + x){
					if(Input.mousePosition.x < 285f + x){
						if(Input.mousePosition.y > 60){
							if(Input.mousePosition.y < 150){
								// In training mode this button always reloads the current scene,
								// whatever the result.
								if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING){
									// 로드한 레벨 다시 로드
									cSceneManager.instance.LoadLevel(Application.loadedLevelName);	
								}
								else {
									// On success it advances the stage, raises SportsMaxRound if
									// the new stage exceeds it, and saves before starting the next
									// game. On any other result it reloads the scene.
									if(xr_GameData.instance.win == RESULT.sRESULT_WIN || xr_GameData.instance.win == RESULT.sRESULT_COMPLETED){
										// Next - 다음 올림픽 종목으로 이동
										cClientInfo.instance.SportsCurStage++;
										if (cClientInfo.instance.SportsMaxRound < cClientInfo.instance.SportsCurStage)
											cClientInfo.instance.SportsMaxRound = cClientInfo.instance.SportsCurStage;
										cClientInfo.instance.WriteOlympicDataFile();
					
										cGlobalManager.instance.StartGameSetting(true);
										
										xr_OlympicOrder.instance.changeOlympicGame();
									}
									else{
										// 로드한 레벨 다시 로드
										cSceneManager.instance.LoadLevel(Application.loadedLevelName);							
									}
								}
							}
						}
					}
				}
				// The Exit area lies just below the upper button (y 10.5–59.5) and is checked
				// separately, so a single click can match at most one of the two.
				if(Input.mousePosition.x > 195f + x){
					if(Input.mousePosition.x < 285f + x){
						if(Input.mousePosition.y > 10.5f){
							if(Input.mousePosition.y < 59.5f){
								// Exit - 스테이지 선택위치로 이동
								cSceneManager.instance.LoadLevel("stageScene");							
							}
						}
					}
				}				
			}
		}
		
		float noffset = 0f;
		if(xr_GameData.instance.resultPos != Vector3.zero){
			noffset = 80f;
		}
		// Each rect is centered on the screen center plus its offset, and the slide offset is
		// added so the element animates in.
		m_Offset1 = new Vector2(0 , -45f) + downTexture;
		m_Size1 = new Vector2(345, 51);

		screenRect1 = 
			new Rect(	Screen.width / 2 + m_Offset1.x - m_Size1.x / 2,
						Screen.height / 2 + m_Offset1.y - m_Size1.y / 2,
						m_Size1.x,
						m_Size1.y	);
		
		m_Offset2 = new Vector2( noffset, 50 + 5) + upTexture;
		m_Size2 = new Vector2(90, 90);
		
		screenRect2 = 
			new Rect(	Screen.width / 2 + m_Offset2.x - m_Size2.x / 2,
						Screen.height / 2 + m_Offset2.y - m_Size2.y / 2,
						m_Size2.x,
						m_Size2.y	);
		
		m_Offset3 = new Vector2( noffset, 125) + upTexture;
		m_Size3 = new Vector2(90, 49);
		
		screenRect3 = 
			new Rect(	Screen.width / 2 + m_Offset3.x - m_Size3.x / 2,
						Screen.height / 2 + m_Offset3.y - m_Size3.y / 2,
						m_Size3.x,
						m_Size3.y	);		
	}
	
	int aniFrame = 0;
	int frameCnt = 0;
	
	void OnGUI(){
		
		if(Event.current.type != EventType.Repaint){return;}
		
		if(xr_GameData.instance.end != UISTATE.sUI_PROCESS){return;}
		
		// In multiplayer nothing is drawn, although Update still processes clicks.
		if(cGlobalManager.instance.MultiPlay) return;
			
		if(xr_GameData.instance.win != RESULT.sRESULT_WIN && xr_GameData.instance.win != RESULT.sRESULT_COMPLETED){
			
			Graphics.DrawTexture(screenRect1, m_GameOver);
			
		}
		// m_Button stays null until FixedUpdate first assigns it. aniFrame/30 % 2 swaps between
		// elements 0 and 1 every 30 fixed steps, so the array needs at least two textures.
		if(m_Button != null)
		Graphics.DrawTexture(screenRect2, m_Button[aniFrame/30 % 2]);
			
		Graphics.DrawTexture( screenRect3, m_Exit);
	}
	
}
