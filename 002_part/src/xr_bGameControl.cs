/*
 * Draws the touch arrows and a bouncing mark over the player, turns screen touches into jump
 * requests, and animates background props. Update computes rects, textures and touch state during
 * play, and OnGUI draws them on repaint from those cached fields. FixedUpdate moves the
 * helicopter, background and line independently of the rest.
 */
using UnityEngine;

public class xr_bGameControl : MonoBehaviour {
	
	public Transform subHeli;
	public Transform subBG;
	public Transform subLine;
	
	private int lineCnt = 0;
	private int lineDir = 0;
	private bool lineCome = false;
	
	public bool angleBG = true;
	
	public Texture2D m_Arrow1;
	public Texture2D m_Arrow2;
	private Texture2D m_ArrowLeft;
	private Texture2D m_ArrowRight;
	public Texture2D m_Mark;
	
	private bool touchLeft = false;
	private bool touchRight = false;
	
	public Transform playerL;
	public Transform playerR;
	private Transform player;
	
	private Vector2 m_ArrowSize = new Vector2(80, 80);
	private Vector2 m_MarkSize = new Vector2(28, 23);
	
	private int jumpCnt;
	
	/// <summary>
	/// The mark follows a child transform picked by user index; user index 2 never uses it.
	/// </summary>
	void Start(){
		switch(cGlobalManager.instance.ActiveUserIndex){
			case 0 : player = playerL.GetChild(0).GetChild(2); break;
			case 1 : player = playerR.GetChild(0); break;
		}
	}
	
	void Update(){
		if(xr_GameData.instance.pause) return;
		
		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
		
		Vector2 screenPos;
		
		if(cGlobalManager.instance.ActiveUserIndex != 2) {
			// Vertical offsets for the mark over a 20-step bounce: jumpCnt starts at 1 when the
			// player enters sBALA_JUMP, advances each frame and wraps to 0 at 20.
			float[] arrayCnt = new float[20]{0.0f, -4.0f, -8.0f, -12.0f, -16.0f, -20.0f, -21.0f, -22.0f, -21.0f, -20.0f, -16.0f, -12.0f, -8.0f, -4.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
			screenPos = new Vector2(Camera.mainCamera.WorldToScreenPoint (player.position).x - 27.5f + m_MarkSize.x / 2, Camera.mainCamera.WorldToScreenPoint (player.position).y - 15.0f + arrayCnt[jumpCnt] - m_MarkSize.y / 2);
			screenRect0 = new Rect(screenPos.x, screenPos.y, m_MarkSize.x, m_MarkSize.y);
			
			if(jumpCnt != 0) jumpCnt++;
			if(jumpCnt == 20) jumpCnt = 0;
			if(xr_GameData.instance.player.bState == BALASTATE.sBALA_JUMP && jumpCnt == 0) jumpCnt = 1;
		}

		
		Vector2 arrowLeft = new Vector2(32, 106);
		Vector2 arrowRight = new Vector2(448, 106);
		
		Vector2 arrowLeftSize = new Vector2(70.0f, 70.0f);
		Vector2 arrowRightSize = new Vector2(70.0f, 70.0f);

		// Left and right halves of a 480×240 area each count as a jump touch.
		cInputManager.InputState touchLeftState = cInputManager.instance.GetInputStateMulti(new Rect(0.0f, 0.0f, 240.0f, 240.0f));
		cInputManager.InputState touchRightState = cInputManager.instance.GetInputStateMulti(new Rect(240.0f, 0.0f, 240.0f, 240.0f));
		
		cInputManager.InputState touchState01;
		// A touch on the arrow area (y flipped against 320) skips the half-screen checks, leaving
		// touchLeft and touchRight unchanged.
		if(cGlobalManager.instance.ActiveUserIndex == 1) touchState01 = cInputManager.instance.GetInputStateMulti(new Rect(arrowRight.x - arrowRightSize.x / 2.0f, 320.0f - arrowRight.y - arrowRightSize.y / 2.0f, arrowRightSize.x, arrowRightSize.y));
		else touchState01 = cInputManager.instance.GetInputStateMulti(new Rect(arrowLeft.x - arrowLeftSize.x / 2.0f, 320.0f - arrowLeft.y - arrowLeftSize.y / 2.0f, arrowLeftSize.x, arrowLeftSize.y));

		if(!touchState01.Hit) {
			if(touchLeftState.Hit) {
				if(touchLeftState.Down) {
					touchLeft = true;
					xr_GameData.instance.readyRun = true;
				}
				if(touchLeftState.Up) {
					touchLeft = false;
				}
			}
			else {
				touchLeft = false;
			}
		
			if(touchRightState.Hit) {
				if(touchRightState.Down) {
					touchRight = true;
					xr_GameData.instance.readyRun = true;
				}
				if(touchRightState.Up) {
					touchRight = false;
				}
			}
			else {
				touchRight = false;
			}
		}
		
		if(touchLeft){
			 m_ArrowLeft = m_Arrow2;
		}
		else{
			 m_ArrowLeft = m_Arrow1;
		}
		screenPos = new Vector2(60.0f + m_ArrowSize.x / 2, 270.0f - m_ArrowSize.y / 2); //270 : ArrowY
		// Negative width makes this rect span leftward from x = 100 to 20; the right arrow covers
		// 380–460.
		screenRect1 = new Rect(screenPos.x, screenPos.y, -m_ArrowSize.x, m_ArrowSize.y);
		
		if(touchRight){
			 m_ArrowRight = m_Arrow2;
		}
		else{
			 m_ArrowRight = m_Arrow1;
		}
		screenPos = new Vector2(420.0f - m_ArrowSize.x / 2, 270.0f - m_ArrowSize.y / 2); //270 : ArrowY
		screenRect2 = new Rect(screenPos.x, screenPos.y, m_ArrowSize.x, m_ArrowSize.y);

		// Outside the idle, walk and jump states both arrows show unpressed.
		if(xr_GameData.instance.player.bState != BALASTATE.sBALA_IDLE 
		&& xr_GameData.instance.player.bState != BALASTATE.sBALA_WALK 
		&& xr_GameData.instance.player.bState != BALASTATE.sBALA_WALK2 
		&& xr_GameData.instance.player.bState != BALASTATE.sBALA_JUMP){
			m_ArrowLeft = m_Arrow1;
			m_ArrowRight = m_Arrow1;
		}
	}
	
	void OnGUI(){
		// Drawing happens only on repaint, using rects cached by the last Update.
		if(Event.current.type != EventType.Repaint) return;
			
		if(xr_GameData.instance.pause) return;
		
		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
		
		if(cGlobalManager.instance.ActiveUserIndex != 2) {
			if(cGlobalManager.instance.MultiPlay){
				// The mark shows only for a matching BabyWho, while the player has not fallen, and
				// under camera types 4 to 6.
				if(cClientInfo.instance.BabyWho == cNetworkClient.instance.m_NetworkBabyWho && xr_GameData.instance.player.bState != BALASTATE.sBALA_FALL && xr_GameData.instance.player.bState != BALASTATE.sBALA_END) {
					if(xr_GameData.instance.cameraType == 4 || xr_GameData.instance.cameraType == 5 || xr_GameData.instance.cameraType == 6) {
						Graphics.DrawTexture(screenRect0, m_Mark);
					}
				}
			}
			else {
				if(cClientInfo.instance.BabyWho == (int)cArcadeManager.instance.CpuBabyWho && xr_GameData.instance.player.bState != BALASTATE.sBALA_FALL && xr_GameData.instance.player.bState != BALASTATE.sBALA_END) {
					if(xr_GameData.instance.cameraType == 4 || xr_GameData.instance.cameraType == 5 || xr_GameData.instance.cameraType == 6) {
						Graphics.DrawTexture(screenRect0, m_Mark);
					}
				}
			}
		}
		
		// Arrows are hidden below 0.3 power, while setJump needs only more than 0.2.
		if(xr_GameData.instance.player.powerRate < 0.3f) return;

		Graphics.DrawTexture(screenRect1, m_ArrowLeft);
		Graphics.DrawTexture(screenRect2, m_ArrowRight);
	}
	
	Rect screenRect0;
	Rect screenRect1;
	Rect screenRect2;
	
	void FixedUpdate(){
		if(xr_GameData.instance.pause) return;
		if(!angleBG) return;
		
		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_INTRO && xr_GameData.instance.mainState != MAINSTATE.sMAIN_START){
			// The helicopter bobs with a sine of real time, and the background turns 0.1 degrees
			// per step.
			subHeli.localPosition += new Vector3(0.0f, -(Mathf.Sin(Time.realtimeSinceStartup) * 0.2f), 0.0f);
			subBG.localEulerAngles += new Vector3(0.0f, 0.1f, 0.0f);

			if(lineCnt == 0){
				if(lineCome){
					if(subLine.localEulerAngles.z < 180.0f){
						subLine.localEulerAngles -= new Vector3(0.0f, 0.0f, 0.05f);
					}
					if(subLine.localEulerAngles.z > 180.0f){
						subLine.localEulerAngles += new Vector3(0.0f, 0.0f, 0.05f);
					}
					if(subLine.localEulerAngles.z > 359.0f || subLine.localEulerAngles.z < 1.0f) lineCome = false;
				}
				else {
					// The line swings one way for 75–124 steps; ~ toggles lineDir between 0 and
					// −1. lineCome then swings it back 0.05 degrees per step toward whichever of 0
					// or 360 is nearer, stopping within 1 degree.
					lineCnt = Random.Range(0, 50) + 75;
					lineDir = ~lineDir;
				}
			}
			else {
				lineCnt--;
				if(lineCnt == 0) lineCome = true;
				if(lineDir == 0) {
					subLine.localEulerAngles -= new Vector3(0.0f, 0.0f, 0.05f);
				}
				else {
					subLine.localEulerAngles += new Vector3(0.0f, 0.0f, 0.05f);
				}
			}
		}
	}
}
