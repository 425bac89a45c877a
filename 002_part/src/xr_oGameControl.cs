/*
 * Drives the power button and the move-preview icons during play, and at startup prepares the
 * shared octo order and random-octo values in xr_GameData. FixedUpdate eases the button up or
 * down, advances its pulse effect and picks icons from the player's target state. Update reads
 * touches on the button and, when power is full, fires a detach. OnGUI draws only from the rects
 * and icons that FixedUpdate computed, so it shows values from the last physics step.
 */
using UnityEngine;

public class xr_oGameControl : MonoBehaviour {
	// Button
	private Vector2 m_ButtonSize = new Vector2(104f, 74f);
	public Texture2D m_ButtonKR;
	public Texture2D m_ButtonEN;
    private Texture2D m_Button;
	private Vector2 btnPos = Vector2.zero;
	/// <summary>
	/// btnEffect at 500 means no pulse; a press resets it to 1 and FixedUpdate grows it back toward
	/// 500, which both scales and fades the pulse copy of the button.
	/// </summary>
	private float btnEffect = 500f, btnEffect1 = 1f;
	private bool btnMoveUp, btnMoveDown;
	/// <summary>
	/// Set on a touch and cleared in FixedUpdate once btnEffect passes 10, so one press cannot fire
	/// again while its pulse is still young.
	/// </summary>
	private bool btnFlag;
	private float deltaFrame;
	private int frameCnt;

	// Icon
	public Texture2D rollSmall, rollLarge, slideSmall, slideLarge, verticalSmall, verticalLarge, randomSmall, randomLarge;
	private Texture2D smallIcon, largeIcon;

	private OCTOSTATE state = OCTOSTATE.sOCTO_STARTIDLE;
	private OCTOSTATE stateOld = OCTOSTATE.sOCTO_STARTIDLE;

	private Vector2 smallOffset = new Vector2(0f, -45f), smallSize = new Vector2(36f, 32f);
	private Vector2 largeOffset = new Vector2(0f, 40f), largeSize = new Vector2(128f, 128f);

	/// <summary>
	/// Fade clock for the large icon; any negative value hides both helper icons.
	/// </summary>
	private float alphaFrame = -1f;

	/// <summary>
	/// Counts fixed steps so the small icon can blink in 30-step phases.
	/// </summary>
	private int smallCnt;

    private bool changePrint;
    private float changePosX;

    private Rect screenRect1;
    private Rect screenRect2;
    private Rect screenRect3;
    private Rect screenRect4;

    void Start() {
		if (cDeviceManager.Language == LanguageType.GUK) {
            m_Button = m_ButtonKR;
        }
		else {
            m_Button = m_ButtonEN;
        }

        // 옥토순서초기화
        int rndNum = 0, rndTmp = 0;
        // In a networked game the first slot follows the shared scene order so every client starts
        // the same; otherwise it is random in 0..2.
        if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy) {
            xr_GameData.instance.octoOrder[0] = xr_OlympicOrder.instance.sceneOrderCurr - 1;
        }
        else {
            xr_GameData.instance.octoOrder[0] = Random.Range(0, 3);
        }
        xr_GameData.instance.octoOrder[1] = 0;
        xr_GameData.instance.octoOrder[2] = 1;
        xr_GameData.instance.octoOrder[3] = 2;

        // Slot 4 gets one of the two values that differ from slot 0, e.g. slot 0 = 1 gives slot 4
        // = 0 or 2.
        switch (xr_GameData.instance.octoOrder[0]) {
            case 0: {
                    if (Random.Range(0, 2) == 0) {
                        xr_GameData.instance.octoOrder[4] = 1;
                    }
                    else {
                        xr_GameData.instance.octoOrder[4] = 2;
                    }
                    break;
                }
            case 1: {
                    if (Random.Range(0, 2) == 0) {
                        xr_GameData.instance.octoOrder[4] = 0;
                    }
                    else {
                        xr_GameData.instance.octoOrder[4] = 2;
                    }
                    break;
                }
            case 2: {
                    if (Random.Range(0, 2) == 0) {
                        xr_GameData.instance.octoOrder[4] = 0;
                    }
                    else {
                        xr_GameData.instance.octoOrder[4] = 1;
                    }
                    break;
                }
        }

        // Swaps each of slots 1..4 with a random slot in 1..4 (the int upper bound is exclusive);
        // slot 0 is left fixed.
        for (int i = 1; i < 5; i++) {
            rndNum = Random.Range(1, 5);
            rndTmp = xr_GameData.instance.octoOrder[i];
            xr_GameData.instance.octoOrder[i] = xr_GameData.instance.octoOrder[rndNum];
            xr_GameData.instance.octoOrder[rndNum] = rndTmp;
        }

        xr_GameData.instance.randomOcto[0] = 0;
        xr_GameData.instance.randomOcto[1] = 0;

        // User index 2 keeps both values at 0. Otherwise Range(0,10) > 6 hits on 7, 8 or 9, a
        // 3-in-10 chance of a value in 2..4, and a miss stores -1. Slot 1 keeps a copy.
        if (cGlobalManager.instance.ActiveUserIndex != 2) {
            if (Random.Range(0, 10) > 6) { // 랜덤 확률 
                xr_GameData.instance.randomOcto[0] = Random.Range(2, 5);
            }
            if (xr_GameData.instance.randomOcto[0] == 0) {
                xr_GameData.instance.randomOcto[0] = -1;
            }
            xr_GameData.instance.randomOcto[1] = xr_GameData.instance.randomOcto[0];
        }
    }

    void FixedUpdate() {
        if (xr_GameData.instance.pause) {
            return;
        }

        // Button animation runs only in play and while the timer is not at its maximum, the same
        // gate used by Update and OnGUI.
        if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY && xr_GameData.instance.mainTimer != xr_GameData.instance.mainTimerMax) {
            if (btnMoveUp) {
                Vector2 diff = new Vector2(0, 120) - btnPos;
                if (Mathf.Abs(diff.magnitude) > 0.1f) {
                    // Each step closes about a third of the gap (0.2 × 1.6668), then snaps once
                    // within 0.1, so the y == 120 and y == 0 checks elsewhere become exact.
                    btnPos = Vector3.Lerp(btnPos, new Vector2(0, 120), 0.2f * 1.6668f);
                }
                else {
                    btnMoveUp = false;
                    btnPos = new Vector2(0, 120);
                }
            }

            if (btnMoveDown) {
                Vector2 diff = new Vector2(0, 0) - btnPos;
                if (Mathf.Abs(diff.magnitude) > 0.1f) {
                    btnPos = Vector3.Lerp(btnPos, new Vector2(0, 0), 0.1f * 1.6668f);
                }
                else {
                    btnMoveDown = false;
                    btnPos = new Vector2(0, 0);
                }
            }

            // 버튼 이펙트 크기 보간
            btnEffect = Mathf.Clamp(btnEffect += 0.06f * 1.6668f * 1.25f, 0f, 500f);
            // After a press btnEffect grows about 0.125 per step (0.06 × 1.6668 × 1.25), so it
            // takes about 72 steps to go from 1 past 10.
            if (btnEffect > 10f)
                btnFlag = false;

            // 버튼 흔들림 
            if (btnPos.y == 120f) {
                // Only a fully raised button wobbles: sin / 10 + 1 keeps the scale between 0.9 and
                // 1.1.
                btnEffect1 = Mathf.Sin(Time.realtimeSinceStartup * 2000 * Mathf.Deg2Rad) / 10 + 1;
            }
            else {
                btnEffect1 = 1f;
            }

            Vector2 rect;
            // Layout uses fixed 480-wide coordinates: the button is centred on x = 240, and its
            // centre rises from y = 380 as btnPos.y grows.
            rect = new Vector2(480 / 2 - m_ButtonSize.x * btnEffect1 / 2, 380 - btnPos.y - m_ButtonSize.y * btnEffect1 / 2);
            screenRect3 = new Rect(rect.x, rect.y, m_ButtonSize.x * btnEffect1, m_ButtonSize.y * btnEffect1);
            // The pulse copy is centred at (240, 270) and scaled by btnEffect itself.
            rect = new Vector2(480 / 2 - m_ButtonSize.x * btnEffect / 2, 270 - m_ButtonSize.y * btnEffect / 2);
            screenRect4 = new Rect(rect.x, rect.y, m_ButtonSize.x * btnEffect, m_ButtonSize.y * btnEffect);
        }

        state = xr_GameData.instance.player.oStateTarget;
        smallCnt++;

        // 이미지 투명도 초기화
        if (state != stateOld) {
            // A new target state restarts the large icon's fade.
            alphaFrame = 0f;
        }       

        // 타겟 프리뷰 이미지 설정
        switch (state) {
            case OCTOSTATE.sOCTO_ROLL: {
                    smallIcon = rollSmall;
                    largeIcon = rollLarge;
                    break;
                }
            case OCTOSTATE.sOCTO_SLIDE: {
                    smallIcon = slideSmall;
                    largeIcon = slideLarge;
                    break;
                }
            case OCTOSTATE.sOCTO_VERTICAL: {
                    smallIcon = verticalSmall;
                    largeIcon = verticalLarge;
                    break;
                }
            default: {
                    // Any other target state hides the helper icons until a known state returns.
                    alphaFrame = -1f;
                    break;
                }
        }

        // A value of 10 in randomOcto[0] replaces the chosen icons with the random pair.
        if (xr_GameData.instance.randomOcto[0] == 10) {
            smallIcon = randomSmall;
            largeIcon = randomLarge;
        }

        stateOld = state;
    }

    void Update() {
        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) {
            return;
        }
        if (xr_GameData.instance.mainTimer == xr_GameData.instance.mainTimerMax) {
            return;
        }
        if (xr_GameData.instance.pause) {
            return;
        }

		// 버튼 조작
		cInputManager.InputState sInput = cInputManager.instance.GetInputStateMulti(new Rect(190f, 0f, 100f, 100f));
		// powerRate above 0.99 counts as full power and is what raises the button.
		if (xr_GameData.instance.player.powerRate > 0.99f) {
			if (btnPos.y == 0f)
				btnMoveUp = true;

			if (!btnFlag) {
				if (sInput.Hit) {
					btnFlag = true;
					// Down is checked inside Hit, so only the press frame fires. It clears power
					// and the animation flags and starts the pulse at 1.
					if (sInput.Down) {
						deltaFrame = 0;
						btnEffect = 1f;
						btnMoveUp = false;
						btnMoveDown = false;
						btnPos = Vector2.zero;


						xr_GameData.instance.player.powerRate = 0f;
						xr_GameData.instance.player.oState = OCTOSTATE.sOCTO_DETACH;
                        // For user index 2 each press also resets the timer and cuts its limit by
                        // 0.5, within 5..60, e.g. 30 becomes 29.5. Other users gain a win.
                        if (cGlobalManager.instance.ActiveUserIndex == 2) {
                            xr_GameData.instance.record++; // 테스트 카운트
                            xr_GameData.instance.mainTimer = 0f;
                            xr_GameData.instance.mainTimerMax = Mathf.Clamp(xr_GameData.instance.mainTimerMax -= 0.5f, 5f, 60f);
                        }
                        else {
                            xr_GameData.instance.record++;
                            xr_GameData.instance.player.winCount++;
                        }
					}
				}
			}
		}
		else {
			// 버튼 효과 초기화
			if (btnEffect > 10f)
				btnEffect = 500f;

			// 버튼 하강
			if (btnPos.y == 120f)
				btnMoveDown = true;
		}
	}

    void OnGUI() {
        // Drawing only on Repaint keeps the once-per-repaint fade step from also running on layout
        // and input events.
        if (Event.current.type != EventType.Repaint) {
            return;
		}
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) {
			return;
		}
		if (xr_GameData.instance.mainTimer == xr_GameData.instance.mainTimerMax) {
			return;
		}
		if (xr_GameData.instance.pause) {
			return;
		}

		// 버튼 이미지 출력
		Graphics.DrawTexture(screenRect3, m_Button);
		// Pulse alpha is 0.6 - (btnEffect - 1) / 2, so at 1.5 it is 0.35 and it is invisible from
		// about 2.2 on.
		if (btnEffect != 1f && btnEffect < 500f)
			Graphics.DrawTexture(screenRect4, m_Button, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0, new Color(1f, 1f, 1f, 0.6f - (btnEffect - 1f) / 2));

		// 도우미 이미지 출력
		if (alphaFrame < 0f) {
			// Helper icons appear only while the player is in pain or in one of the three moves;
			// other states reset the fade.
			return;
		}
        if (xr_GameData.instance.player.oState != OCTOSTATE.sOCTO_PAIN
            && xr_GameData.instance.player.oState != OCTOSTATE.sOCTO_ROLL
            && xr_GameData.instance.player.oState != OCTOSTATE.sOCTO_SLIDE
            && xr_GameData.instance.player.oState != OCTOSTATE.sOCTO_VERTICAL) {
            alphaFrame = 0f;
            return;
        }

        // During pain the fade clock wraps after passing 5, so the large icon keeps fading in
        // again.
        if (xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_PAIN) {
			if (alphaFrame > 5f)
				alphaFrame = 0f;
        }

		// The clock advances 0.03 per repaint, so it depends on frame rate rather than on fixed
		// steps.
		alphaFrame += 0.03f;
        smallOffset = new Vector2(0f, -75f );

        // Icons are placed from the real screen centre in GUI coordinates, so the negative offset
        // puts the small icon 75 pixels above the centre.
        Rect smallIconRect = new Rect(Screen.width / 2 + smallOffset.x - smallSize.x / 2, Screen.height / 2 + smallOffset.y - smallSize.y / 2, smallSize.x, smallSize.y);

		// The small icon is drawn for 30 fixed steps, then hidden for 30.
		if (smallCnt / 30 % 2 == 0) {
			Graphics.DrawTexture(smallIconRect, smallIcon);
		}

		// 파워게이지 0.8
		if (xr_GameData.instance.player.powerRate > 0.8f)
			return;

		// 이펙트
		if (xr_GameData.instance.player.oStateTarget == OCTOSTATE.sOCTO_ROLL) {
			// The large icon is hidden above 0.8 power. The roll preview is drawn smaller than the
			// other moves.
			largeSize = new Vector2(150, 150);
		}
		else {
			largeSize = new Vector2(180, 180);
		}
        Rect largeIconRect = new Rect(Screen.width / 2 + largeOffset.x - largeSize.x / 2, Screen.height / 2 + largeOffset.y - largeSize.y / 2, largeSize.x, largeSize.y);
		// Alpha 1.25 - alphaFrame stays at full strength until 0.25, then reaches zero at 1.25,
		// about 42 repaints after a reset.
		Graphics.DrawTexture(largeIconRect, largeIcon, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0, new Color(1f, 1f, 1f, 1.25f - alphaFrame));
    }
}
