/*
 * Draws a per-level banner and one or two health bars at the top of the screen from the powerRate
 * values in xr_GameData. Update assigns the two rates to the bars and, in G2_JumpRope and
 * G5_Balance, eases each displayed value toward its target while flickering the bar. It then
 * rebuilds every screen and source rect. OnGUI only draws those rects on Repaint, so while paused
 * it keeps showing the last computed ones.
 */
using UnityEngine;

public class xr_uiHealthBar : MonoBehaviour {

	// texture
	public Texture2D	m_HealthBarFrame;
	public Texture2D	m_HealthBar;
	public Texture2D	m_CharFace;
	public Texture2D	m_Sprint1p;
	public Texture2D	m_Sprint2p;
	public Texture2D	m_JumpRope1p;
	public Texture2D	m_JumpRope2p;
	public Texture2D	m_Rhino;

	// rect [left-down]
	Rect				screenRect;
	Rect				screenRect1;
	Rect				screenRect2;
	Rect				screenRect3;
	Rect				screenRect1_1;
	Rect				screenRect2_1;
	Rect				screenRect3_1;
	Rect				sourceRect1;
	Rect				sourceRect2;
	Rect				sourceRect3;

	// health bar offset
	Vector2				m_BarOffset			= new Vector2(20.0f, 18.5f);
	Vector2				m_FaceOffset		= new Vector2(160.0f, -20.0f);
	Vector2				m_BarSize			= new Vector2(179, 45);
	Vector2				m_FaceSize			= new Vector2(90, 90);

	// health bar function
	float				m_HealthBarSpeed	= 1.0f;
	/// <summary>
	/// Public, but Update overwrites it from powerRate every frame in the two easing levels.
	/// </summary>
	public float		m_DestHealth1		= 1.0f;
	float				m_CurHealth1		= 1.0f;
	/// <summary>
	/// Chooses which half of m_HealthBar is sampled; flipping it each frame makes a moving bar
	/// flash between the two halves.
	/// </summary>
	bool				m_ToggleColor1		= true;
	public float		m_DestHealth2		= 1.0f;
	float				m_CurHealth2		= 1.0f;
	bool				m_ToggleColor2		= true;

	//	==============================================================================================================
	void Start () {

	}

	//	==============================================================================================================
	void Update () {

		// check pause
		if (xr_GameData.instance.pause)	return;

		// update health bar
		float health1;
		float health2;
		if (Application.loadedLevelName == "G4_Rhino") {
			health1 = xr_GameData.instance.player.powerRate;
			health2 = xr_GameData.instance.npc.powerRate;
		} else {
			// ActiveUserIndex 1 swaps the sources so the npc's rate drives bar 1 and the player's
			// drives bar 2.
			if (cGlobalManager.instance.ActiveUserIndex == 1) {
				health1 = xr_GameData.instance.npc.powerRate;
				health2 = xr_GameData.instance.player.powerRate;
			} else {
				health1 = xr_GameData.instance.player.powerRate;
				health2 = xr_GameData.instance.npc.powerRate;
			}
		}

		// jump rope mode
		if (Application.loadedLevelName == "G2_JumpRope") {
			// The shown value moves both ways at m_HealthBarSpeed and is clamped so it never
			// overshoots. Example: current 1.0, target 0.5 and deltaTime 0.1 give 0.9, reaching
			// 0.5 after five frames.
			m_DestHealth1 = health1;
			if (m_CurHealth1 > m_DestHealth1) {
				m_CurHealth1 -= m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth1 < m_DestHealth1)	m_CurHealth1 = m_DestHealth1;
			} else if (m_CurHealth1 < m_DestHealth1) {
				m_CurHealth1 += m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth1 > m_DestHealth1)	m_CurHealth1 = m_DestHealth1;
			}
			health1 = m_CurHealth1;			// lerp - first player
			// While the bar is still moving, the flag flips every frame; once it arrives, it
			// settles on true.
			if (m_CurHealth1 != m_DestHealth1) {
				m_ToggleColor1 = !m_ToggleColor1;
			} else {
				m_ToggleColor1 = true;
			}
			m_DestHealth2 = health2;
			if (m_CurHealth2 > m_DestHealth2) {
				m_CurHealth2 -= m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth2 < m_DestHealth2)	m_CurHealth2 = m_DestHealth2;
			} else if (m_CurHealth2 < m_DestHealth2) {
				m_CurHealth2 += m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth2 > m_DestHealth2)	m_CurHealth2 = m_DestHealth2;
			}
			health2 = m_CurHealth2;			// lerp - second player
			if (m_CurHealth2 != m_DestHealth2) {
				m_ToggleColor2 = !m_ToggleColor2;
			} else {
				m_ToggleColor2 = true;
			}
		}
		if (Application.loadedLevelName == "G5_Balance") {
			m_DestHealth1 = health1;
			// Balance eases only upward; any drop, or a gap of 0.001 or less, snaps straight to
			// the target.
			if (m_DestHealth1 - m_CurHealth1 > 0.001f) {
				m_CurHealth1 += m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth1 > m_DestHealth1)	m_CurHealth1 = m_DestHealth1;
			} else {
				m_CurHealth1 = m_DestHealth1;
			}
			health1 = m_CurHealth1;			// lerp - first player
			if (m_CurHealth1 != m_DestHealth1) {
				m_ToggleColor1 = !m_ToggleColor1;
			} else {
				m_ToggleColor1 = true;
			}
			m_DestHealth2 = health2;
			if (m_DestHealth2 - m_CurHealth2 > 0.001f) {
				m_CurHealth2 += m_HealthBarSpeed * Time.deltaTime;
				if (m_CurHealth2 > m_DestHealth2)	m_CurHealth2 = m_DestHealth2;
			} else {
				m_CurHealth2 = m_DestHealth2;
			}
			health2 = m_CurHealth2;			// lerp - second player
			if (m_CurHealth2 != m_DestHealth2) {
				m_ToggleColor2 = !m_ToggleColor2;
			} else {
				m_ToggleColor2 = true;
			}
		}

		// calculate rect
		screenRect		= new Rect(38.5f, 3.5f, 431f, 61f);
		screenRect1		= new Rect(Screen.width / 2 - m_BarOffset.x - m_BarSize.x, m_BarOffset.y, m_BarSize.x, m_BarSize.y);
		screenRect2		= new Rect(Screen.width / 2 - m_BarOffset.x - m_BarSize.x, m_BarOffset.y, m_BarSize.x, m_BarSize.y);
		screenRect3		= new Rect(Screen.width / 2 + m_BarOffset.x + m_BarSize.x, m_BarOffset.y, -m_BarSize.x, m_BarSize.y);
		// The width is 10 px plus 169 px per unit of health, so 10 at zero and 179 (the full bar
		// size) at 1. The right edge stays at Screen.width/2 - 19, so the bar shrinks away from
		// the centre. On a 480 screen at 0.5 health, x = 126.5 and width = 94.5.
		screenRect1_1	= new Rect(Screen.width / 2 - m_BarOffset.x - health1 * 169.0f - 9.0f, m_BarOffset.y, 10.0f + health1 * 169.0f, (int)m_BarSize.y);
		screenRect2_1	= new Rect(Screen.width / 2 - m_BarOffset.x - health2 * 169.0f - 9.0f, m_BarOffset.y, 10.0f + health2 * 169.0f, (int)m_BarSize.y);
		// A negative width mirrors the texture. The bar spans from Screen.width/2 + 23 out to
		// Screen.width/2 + 33 + 169*health, growing rightward.
		screenRect3_1	= new Rect(Screen.width / 2 + m_BarOffset.x + 13.0f + 169.0f * health2, m_BarOffset.y, -(10.0f + health2 * 169.0f), (int)m_BarSize.y);
		if (m_ToggleColor1) {
			// The source takes the rightmost fraction of the texture that matches the drawn width,
			// so the bar is cropped, not stretched. At 0.5 health, 94.5/179 ≈ 0.528 gives x ≈
			// 0.472.
			sourceRect1 = new Rect(1.0f - ((10.0f + health1 * 169.0f) / 179.0f), 0.5f, (10.0f + health1 * 169.0f) / 179.0f, 0.5f);
		} else {
			sourceRect1 = new Rect(1.0f - ((10.0f + health1 * 169.0f) / 179.0f), 0.0f, (10.0f + health1 * 169.0f) / 179.0f, 0.5f);
		}
		if (m_ToggleColor2) {
			sourceRect2 = new Rect(1.0f - ((10.0f + health2 * 169.0f) / 179.0f), 0.5f, (10.0f + health2 * 169.0f) / 179.0f, 0.5f);
			// Bars 2 and 3 share one source; they differ only in where on screen they are drawn.
			sourceRect3 = new Rect(1.0f - ((10.0f + health2 * 169.0f) / 179.0f), 0.5f, (10.0f + health2 * 169.0f) / 179.0f, 0.5f);
		} else {
			sourceRect2 = new Rect(1.0f - ((10.0f + health2 * 169.0f) / 179.0f), 0.0f, (10.0f + health2 * 169.0f) / 179.0f, 0.5f);
			sourceRect3 = new Rect(1.0f - ((10.0f + health2 * 169.0f) / 179.0f), 0.0f, (10.0f + health2 * 169.0f) / 179.0f, 0.5f);
		}
	}

	//	==============================================================================================================
	void OnGUI () {

		// check rendering event
		if (Event.current.type != EventType.Repaint)					return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO)	return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)		return;

		// display sprite family image
		if (Application.loadedLevelName == "G1_Sprint") {
			// ActiveUserIndex 2 selects the 1p banner; any other index selects the 2p one.
			// G3_Octopus reuses the jump-rope banners, and G5_Balance mixes one sprint banner with
			// one jump-rope banner.
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				Graphics.DrawTexture (screenRect, m_Sprint1p);
			} else {
				Graphics.DrawTexture (screenRect, m_Sprint2p);
			}
		}
		if (Application.loadedLevelName == "G2_JumpRope") {
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				Graphics.DrawTexture (screenRect, m_JumpRope1p);
			} else {
				Graphics.DrawTexture (screenRect, m_JumpRope2p);
			}
		}
		if (Application.loadedLevelName == "G3_Octopus") {
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				Graphics.DrawTexture (screenRect, m_JumpRope1p);
			} else {
				Graphics.DrawTexture (screenRect, m_JumpRope2p);
			}
		}
		if (Application.loadedLevelName == "G4_Rhino") {
			Graphics.DrawTexture (screenRect, m_Rhino);
		}
		if (Application.loadedLevelName == "G5_Balance") {
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				Graphics.DrawTexture (screenRect, m_Sprint1p);
			} else {
				Graphics.DrawTexture (screenRect, m_JumpRope2p);
			}
		}

		// display health bar
		if (Application.loadedLevelName == "G4_Rhino") {
			// Rhino shows a single left-side bar, bar 1 for playerOrder 0 and bar 2 otherwise.
			if (xr_GameData.instance.playerOrder == 0) {
				Graphics.DrawTexture (screenRect1_1, m_HealthBar, sourceRect1, 0, 0, 0, 0);
			} else {
				Graphics.DrawTexture (screenRect2_1, m_HealthBar, sourceRect2, 0, 0, 0, 0);
			}
		}
		else {
			Graphics.DrawTexture (screenRect1_1, m_HealthBar, sourceRect1, 0, 0, 0, 0);
			// With ActiveUserIndex 2, only the left bar is drawn.
			if (cGlobalManager.instance.ActiveUserIndex != 2) {
				Graphics.DrawTexture (screenRect3_1, m_HealthBar, sourceRect3, 0, 0, 0, 0);
			}
		}
	}
}
