/*
 * Draws two bottom corner buttons and a drag arrow during play, in a layout hard-coded for a
 * 320-pixel-high screen. Update lights each button while multi-touch input reports a press in its
 * 120 px corner square. While the player's jState is idle, jump or jump-roll, a press elsewhere
 * below y 250 anchors the arrow and dragging upward stretches it. OnGUI draws the rects Update
 * built, and hides the arrow outside those three states.
 */
using UnityEngine;

public class xr_uiJumpArrow : MonoBehaviour {

	// texture
	public Texture2D	m_Arrow1;
	public Texture2D	m_Arrow2;
	public Texture2D	m_Arrow3;
	public Texture2D	m_Arrow4;
	Texture2D			m_ArrowLeft;
	Texture2D			m_ArrowRight;

	// touch detect
	bool				touchLeft;
	bool				touchRight;

	// arrow function
	Vector2				m_Arrow34Size		= new Vector2(80.0f, 80.0f);
	Vector2				m_Arrow1Offset		= new Vector2(0.0f, 0.0f);
	Vector2				m_Arrow1Size		= new Vector2(65.0f, 79.0f);
	Vector2				m_Arrow2Offset		= new Vector2(0.0f, 0.0f);
	Vector2				m_Arrow2Size		= new Vector2(65.0f, 42.0f);
	/// <summary>
	/// Alpha starts at 0, so the arrow is invisible until the first press sets it to 0.35.
	/// </summary>
	Color				m_ArrowColor		= new Color(0.5f, 0.5f, 0.5f, 0.0f);
	float				m_ArrowHeight		= 0;

	// rect [left-down]
	Rect				screenRect1;
	Rect				screenRect2;
	Rect				screenRect3;
	Rect				screenRect4;

	//	==============================================================================================================
 	void Start () {

	}

	//	==============================================================================================================
	void Update () {

		// check pause
		if (xr_GameData.instance.pause)										return;
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY)			return;

		// button position
		Vector2		LeftTouch			= new Vector2(32.0f, 106.0f);
		Vector2		RightTouch			= new Vector2(448.0f, 106.0f);
		Vector2		leftTouchSize		= new Vector2(70f, 70f);
		Vector2		rightTouchSize		= new Vector2(70f, 70f);

		// touch detect
		cInputManager.InputState inputMulti = cInputManager.instance.GetInputStateMulti(new Rect(0.0f, 0.0f, 120, 120));
		cInputManager.InputState inputMulti2 = cInputManager.instance.GetInputStateMulti(new Rect(360.0f, 0.0f, 120, 120));

		Rect leftTouchRect;
		// Presses inside this rect cannot start an arrow. ActiveUserIndex 1 moves it to the
		// right-hand position, and 320 minus y converts each centre to top-down coordinates.
		if (cGlobalManager.instance.ActiveUserIndex == 1) {
			leftTouchRect = new Rect(RightTouch.x - leftTouchSize.x / 2, 320-RightTouch.y - leftTouchSize.y / 2, leftTouchSize.x, leftTouchSize.y);
		} else {
			leftTouchRect = new Rect(LeftTouch.x - leftTouchSize.x / 2, 320-LeftTouch.y - leftTouchSize.y / 2, leftTouchSize.x, leftTouchSize.y);
		}
		// A button stays lit from Down until Up, and drops as soon as its area reports no hit.
		if (inputMulti.Hit) {
			if (inputMulti.Down)							touchLeft = true;
			if (inputMulti.Up)								touchLeft = false;
		} else {
			touchLeft = false;
		}

		if (inputMulti2.Hit) {
			if(inputMulti2.Down)							touchRight = true;
			if (inputMulti2.Up)								touchRight = false;
		} else {
			touchRight = false;
		}

		// arrow interface
		if (touchLeft)	m_ArrowLeft = m_Arrow4;
		else			m_ArrowLeft = m_Arrow3;
		Vector2 leftTouchOffset = new Vector2(60 + m_Arrow34Size.x / 2, 270 - m_Arrow34Size.y / 2);
		// The negative width mirrors m_Arrow3/m_Arrow4 so one texture serves both sides. The left
		// button spans x 20..100 at y 230, and the right one spans 380..460.
		screenRect3 = new Rect(leftTouchOffset.x, leftTouchOffset.y, -m_Arrow34Size.x, m_Arrow34Size.y);
		if (touchRight)	m_ArrowRight = m_Arrow4;
		else			m_ArrowRight = m_Arrow3;
		Vector2 rightTouchOffset = new Vector2(420 - m_Arrow34Size.x / 2, 270 - m_Arrow34Size.y / 2);
		screenRect4 = new Rect(rightTouchOffset.x, rightTouchOffset.y, m_Arrow34Size.x, m_Arrow34Size.y);

		// arrow interface
		if (xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_IDLE && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMP && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMPROLL) {
			m_ArrowHeight = 0;
			// Outside the jump states, the arrow fades by 0.02 per frame, so 0.35 reaches zero
			// after about 18 frames.
			if (m_ArrowColor.a > 0.0f)	m_ArrowColor.a -= 0.02f;
		} else {
			// click event update
			if (Input.GetMouseButtonDown(0)) {
				// Input.mousePosition is bottom-up. The anchor is taken only below y 250, outside
				// both corner squares and outside leftTouchRect.
				if (Input.mousePosition.y < 250.0f) {
					if (!(Input.mousePosition.x < 120 && Input.mousePosition.y < 120)) {
						if (!(Input.mousePosition.x > 360 && Input.mousePosition.y < 120)) {
							if (!(Input.mousePosition.x > leftTouchRect.xMin && Input.mousePosition.x < leftTouchRect.xMax && Input.mousePosition.y > leftTouchRect.yMin && Input.mousePosition.y < leftTouchRect.yMax)) {
								m_Arrow1Offset		= Input.mousePosition;
								// The head is anchored 42 px above the shaft anchor, which equals
								// the head texture's height.
								m_Arrow2Offset		= (Input.mousePosition + new Vector3(0.0f, 42.0f, 0.0f));
								m_ArrowColor		= new Color(0.5f, 0.5f, 0.5f, 0.35f);
							}
						}
					}
				}
			}
			if (Input.GetMouseButton(0)) {
				if (Input.mousePosition.y < 250.0f && !inputMulti.Hit && !inputMulti2.Hit) {
					// The height is the upward drag distance; a downward drag goes negative and is
					// clamped to 25 below.
					m_ArrowHeight = (Input.mousePosition.y - m_Arrow1Offset.y);
				}
			} else {
				if (m_ArrowColor.a > 0.0f)	m_ArrowColor.a -= 0.02f;
			}
		}
		// 79 equals the shaft texture's height, so the shaft never exceeds its texture.
		m_ArrowHeight = Mathf.Clamp(m_ArrowHeight, 25.0f, 79.0f);

		// full screen
		Vector2 screenOffset	= new Vector2(m_Arrow1Offset.x - m_Arrow1Size.x / 2, 320-m_Arrow1Offset.y - m_ArrowHeight);
		screenRect1 = new Rect(screenOffset.x, screenOffset.y, m_Arrow1Size.x, m_ArrowHeight);
		// The head rises with the shaft: 320-142-50 = 128, with height 42, ends at 170, the
		// shaft's top.
		screenOffset			= new Vector2(m_Arrow2Offset.x - m_Arrow2Size.x / 2, 320-m_Arrow2Offset.y - m_ArrowHeight);
		screenRect2 = new Rect(screenOffset.x, screenOffset.y, m_Arrow2Size.x, m_Arrow2Size.y);

		// arrow interface
		if (xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_IDLE && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMP && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMPROLL) {
			m_ArrowLeft = m_Arrow3;
			m_ArrowRight = m_Arrow3;
		}
	}

	//	==============================================================================================================
	void OnGUI () {

		// check rendering event
		if (Event.current.type != EventType.Repaint)								return;
		if (xr_GameData.instance.pause)												return;
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY)					return;

		// render arrow button
		Graphics.DrawTexture (screenRect3, m_ArrowLeft);
		Graphics.DrawTexture (screenRect4, m_ArrowRight);

		// main render - arrow
		if (xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_IDLE && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMP && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_JUMPROLL)	return;
		// The source height m_ArrowHeight/79 crops the shaft texture, e.g. 50/79 ≈ 0.63, instead
		// of stretching it.
		Graphics.DrawTexture (screenRect1, m_Arrow1, new Rect(0, 0, 1, m_ArrowHeight/79), 0, 0, 0, 0, m_ArrowColor);
		Graphics.DrawTexture (screenRect2, m_Arrow2, new Rect(0, 0, 1, 1), 0, 0, 0, 0, m_ArrowColor);
	}
}
