/*
 * Advances the shared mainTimer in xr_GameData during play and draws the remaining whole seconds.
 * Each digit is cut from a strip texture of ten equal cells. In single-user G2_JumpRope or
 * G5_Balance, an infinity image replaces the digits. Update stops counting once both player and
 * npc times are nonzero, or once the player's time is nonzero with ActiveUserIndex 2.
 */
using UnityEngine;

public class xr_uiMainTimer : MonoBehaviour {

	// private variable
	bool				m_ShowUI		= true;
	public bool			m_PlayTimer		= false;
	public	Texture2D	m_NumberTexture;
	public	Texture2D	m_Infinity;
	float				m_NumberGap		= 12.5f;

	// properties
	public bool ShowUI {
		get { return m_ShowUI; }
		set { m_ShowUI = value; }
	}
	public bool PlayTimer {
		get { return m_PlayTimer; }
		set { m_PlayTimer = value; }
	}

	//	==============================================================================================================
	void Start() {

	}

	//	==============================================================================================================
	void Update () {

		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY)						return;

		if (xr_GameData.instance.player.time != 0.0f && xr_GameData.instance.npc.time != 0.0f)	return;
		if (xr_GameData.instance.player.time != 0.0f && cGlobalManager.instance.ActiveUserIndex == 2)	return;
		if (xr_GameData.instance.pause)	return;

		xr_GameData.instance.mainTimer += Time.deltaTime;
		// The clamp keeps the remaining time from going below zero.
		if (xr_GameData.instance.mainTimerMax < xr_GameData.instance.mainTimer) {
			xr_GameData.instance.mainTimer = xr_GameData.instance.mainTimerMax;
		}
	}

	//	==============================================================================================================
	void OnGUI () {

		// check show-ui property
		if (!m_ShowUI)															return;

		// check rendering event
		if (Event.current.type != EventType.Repaint)							return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO)			return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)				return;

		// render infinite number
		if (Application.loadedLevelName == "G2_JumpRope" || Application.loadedLevelName == "G5_Balance") {
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				Graphics.DrawTexture (new Rect(211, 4, 62f, 40), m_Infinity);
				return;
			}
		}

		// main formula calculate
		int number	= Mathf.CeilToInt(xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer);
		if (10 > number) {
			// Digit d selects the cell starting at u = d/10 with width 0.1; for example, 7 reads
			// from u 0.7.
			Graphics.DrawTexture (new Rect(Screen.width / 2 - 14.5f, 3, 29, 41), m_NumberTexture, new Rect((number % 10) / 10.0f, 0.0f, 0.1f, 1.0f), 0, 0, 0, 0);
		} else {
			// The tens digit sits 12.5 px left of centre and the ones digit 12.5 px right. For 45,
			// the cells are at u 0.4 and 0.5. Values of 100 or more show only their last two
			// digits.
			Graphics.DrawTexture (new Rect(Screen.width / 2 - 14.5f - m_NumberGap, 3, 29, 41), m_NumberTexture, new Rect(((number / 10) % 10) / 10.0f, 0.0f, 0.1f, 1.0f), 0, 0, 0, 0);
			Graphics.DrawTexture (new Rect(Screen.width / 2 - 14.5f + m_NumberGap, 3, 29, 41), m_NumberTexture, new Rect((number % 10) / 10.0f, 0.0f, 0.1f, 1.0f), 0, 0, 0, 0);
		}
	}
}
