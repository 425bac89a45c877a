/*
 * Turns the player's touches and an NPC opponent into power gains and shoot flags for the pull
 * game, and draws the touch HUD. FixedUpdate runs the player's auto play and, when playerOrder is
 * not 0 during play in single player or on a dummy network, simulates the NPC's taps and shoot
 * button from a difficulty level. Update reads three touch regions when playerOrder is not 1, adds
 * power on each press, raises rhinoBtn1 or rhinoBtn2 and slides the shoot button up or down. OnGUI
 * draws the waiting text, palms, button and press ring from the flags and positions Update leaves.
 */
using UnityEngine;

public class xr_rGameControl : MonoBehaviour
{
    int alwaysPlus = 0;
    /// <summary>
    /// Drives the blinking of the waiting text; OnGUI resets it once the NPC leaves the pull phase.
    /// </summary>
    int frameCnt = 0;

    Vector2 m_PalmSize = new Vector2(80f, 80f);
    Vector2 m_ButtonSize = new Vector2(104f, 74f);
    public Texture2D m_Palm1, m_Palm2;
    public Texture2D m_waitingKR;
    public Texture2D m_waitingEN;

    private Texture2D m_waiting;
    Texture2D m_Palm;

    Texture2D m_Button;
    public Texture2D m_ButtonKR;
    public Texture2D m_ButtonEN;

    bool touchLeft = false;
    bool touchRight = false;

    /// <summary>
    /// Scale of the ring drawn after a button press: set to 1 on press, grows 0.15 per Update up to
    /// 100, and is drawn only below 100.
    /// </summary>
    float btnEffect = 100f;
    float btnEffect1 = 1f;
    /// <summary>
    /// Only y is used: 0 is the lowered button, 120 the raised one.
    /// </summary>
    Vector2 btnPos = Vector2.zero;
    bool btnMoveUp = false;
    bool btnMoveDown = false;
    bool btnFlag = false;

    float deltaFrame = 0f;

    float addPower = 0.09f;
	
	int autoCountP = 0;

    void Start()
    {
        if (cDeviceManager.Language == LanguageType.GUK)
        {
            m_waiting = m_waitingKR;
            m_Button = m_ButtonKR;
        }
        else
        {
            m_waiting = m_waitingEN;
            m_Button = m_ButtonEN;
        }
    }

    void FixedUpdate()
    {
        if (xr_GameData.instance.pause) return;

        alwaysPlus++;
        // Wraps the counters, so 100000 becomes 1.
        if (alwaysPlus > 99999) alwaysPlus -= 99999;
        frameCnt++;
        if (frameCnt > 99999) frameCnt -= 99999;

        if (xr_GameData.instance.player.autoPlay == true)
        {
            autoCountP++;
            deltaFrame = 0f;

            // Auto play taps on every third tick, and the palm shown alternates every 5 ticks:
            // autoCountP 0 to 4 shows left, 5 to 9 right.
            if (autoCountP % 3 == 0)
            {
                xr_GameData.instance.rhinoBtn1 = 1;
                xr_GameData.instance.player.powerRate += addPower;
            }

            if ((autoCountP / 5 % 2) == 0)
            {
                touchLeft = true;
                touchRight = false;
            }
            else
            {
                touchRight = true;
                touchLeft = false;
            }
        }

        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        if (xr_GameData.instance.playerOrder == 0) return;

        // NPC gain is 0.1 times (stSpeed times 0.002 plus 1), so stSpeed 50 gives 0.11.
        addPower = 0.1f * (xr_GameData.instance.npc.stSpeed * 20f * 0.0001f + 1f);

        if (cGlobalManager.instance.MultiPlay == false || cNetworkClient.instance.m_NetworkIsDummy == true)
        {
            // Integer division sets the level. With a top record of 365 and mainTimerMax 320, (365
            // - 300) / 10 is 6, the lower bound (320 - 300) / 10 is 2, and the cap is 10, so the
            // level is 6.
            int sLevel = Mathf.Clamp(Mathf.FloorToInt(Mathf.Max(xr_GameData.instance.rhinoRecord) - 300f) / 10, Mathf.FloorToInt(xr_GameData.instance.mainTimerMax - 300f) / 10, 10);

            if (xr_GameData.instance.npc.autoPlay == true) sLevel = 9;
            
            // The NPC taps on ticks that are multiples of 4 plus the truncated (1.2 - level times
            // 0.1 - power), with a 24 in 25 chance. Level 6 at power 0.3 gives 0.3, which
            // truncates to 0, so every 4th tick; level 0 at power 0 gives 1, so every 5th.
            if ((int)xr_GameData.instance.npc.rState < 4 && 
                alwaysPlus % (4 + (int)((1.2f - sLevel * 0.1f) - xr_GameData.instance.npc.powerRate)) == 0 &&
                UnityEngine.Random.Range(0, 25) != 0)
            {
                deltaFrame = 0f;
                xr_GameData.instance.rhinoBtn1 = 1;
                xr_GameData.instance.npc.powerRate += addPower;
            }

            // The shoot needs a floor angle inside a window that narrows with level, high power, a
            // tick multiple and a random draw. At level 6 that is an angle between 18.5 and 23.2,
            // power above 0.78, every 7th tick, and a 1 in 3 chance.
            if (xr_GameData.instance.floorAngle < 25f - Mathf.Min(sLevel, 9) * 0.3f && 
                xr_GameData.instance.floorAngle > 12.5f + Mathf.Min(sLevel, 9) * 1f &&
                xr_GameData.instance.npc.powerRate > 0.6f + sLevel * 0.03f &&
                (int)xr_GameData.instance.npc.rState < 4 &&
                alwaysPlus % (16 - Mathf.CeilToInt(sLevel * 1.5f)) == 0 && UnityEngine.Random.Range(0, 6 - Mathf.CeilToInt(sLevel * 0.5f)) == 0)
            {
                xr_GameData.instance.rhinoBtn2 = 1;
            }
        }
    }

    void Update()
    {
        if (xr_GameData.instance.pause) return;
        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        if (xr_GameData.instance.playerOrder == 1) return;

        cInputManager.InputState leftSquare = cInputManager.instance.GetInputStateMulti(new Rect(0f, 0f, 120f, 120f));
        cInputManager.InputState rightSquare = cInputManager.instance.GetInputStateMulti(new Rect(360f, 0f, 120f, 120f));
        cInputManager.InputState buttonSquare = cInputManager.instance.GetInputStateMulti(new Rect(190f, 0f, 100f, 100f));

        addPower = 0.11f * (xr_GameData.instance.player.stSpeed * 20f * 0.0001f + 1f);

        if ((int)xr_GameData.instance.player.rState < 4)
        {
            // Power is added only on the Down edge; a held touch keeps the palm pressed, and
            // leaving the region releases it.
            if (leftSquare.Hit == true)
            {
                if (leftSquare.Down == true)
                {                   
                    deltaFrame = 0f;
                    xr_GameData.instance.rhinoBtn1 = 1;
                    xr_GameData.instance.player.powerRate += addPower;
                    touchLeft = true;
                }
                if (leftSquare.Up == true)
                {
                    touchLeft = false;
                }
            }
            else
            {
                touchLeft = false;
            }

            if (rightSquare.Hit == true)
            {
                if (rightSquare.Down == true)
                {
                    deltaFrame = 0f;
                    xr_GameData.instance.rhinoBtn1 = 1;
                    xr_GameData.instance.player.powerRate += addPower;
                    touchRight = true;
                }
                if (rightSquare.Up == true)
                {
                    touchRight = false;
                }
            }
            else
            {
                touchRight = false;
            }
        }

        // Above 0.6 power the button rises from 0, and btnFlag lets it react once. A press snaps
        // it back to 0, so the next frame clears btnFlag and starts a new rise.
        if (xr_GameData.instance.player.powerRate > 0.6f && (int)xr_GameData.instance.player.rState < 4)
        {
            if (btnPos.y == 0f)
            {
                btnMoveUp = true;
                btnEffect = 100f;
                btnFlag = false;
            }

            if (btnFlag == false)
            {
                if (buttonSquare.Hit == true)
                {
                    btnFlag = true;
                    if (buttonSquare.Down == true)
                    {
                        deltaFrame = 0f;
                        btnEffect = 1f;
                        btnPos = Vector2.zero;
                        btnMoveUp = false;
                        btnMoveDown = false;
                        xr_GameData.instance.rhinoBtn2 = 1;
                    }
                }
            }
        }
        else
        {
            // The slide down starts only once the button is fully raised.
            if (btnPos.y == 120f)
            {
                btnMoveDown = true;
            }
        }

        if (btnMoveUp == true)
        {
            // Each frame closes 40% of the gap, so from 120 away the gap falls under 0.1 after 14
            // frames and then snaps.
            if (Mathf.Abs((new Vector2(0, 120) - btnPos).magnitude) > 0.1f)
            {
                btnPos = Vector3.Lerp(btnPos, new Vector2(0, 120), 0.4f);
            }
            else
            {
                btnMoveUp = false;
                btnPos = new Vector2(0, 120);
            }
        }

        if (btnMoveDown == true)
        {
            if (Mathf.Abs((new Vector2(0, 0) - btnPos).magnitude) > 0.1f)
            {
                btnPos = Vector3.Lerp(btnPos, new Vector2(0, 0), 0.4f);
            }
            else
            {
                btnMoveDown = false;
                btnPos = new Vector2(0, 0);
            }
        }

        // The ring grows 0.15 per frame until it stops at 100.
        btnEffect = Mathf.Clamp(btnEffect += 0.15f, 0, 100);
    }

    void OnGUI()
    {
        // Drawing happens only on repaint events, so each texture is drawn once per frame.
        if (Event.current.type != EventType.Repaint) return;
        if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO) return;

        if ((int)xr_GameData.instance.npc.rState < 4)
        {
            if (xr_GameData.instance.playerOrder == 1)
            {
                // The waiting text shows for 15 ticks and hides for 15.
                if ((frameCnt / 15) % 2 == 0)
                {
                    Rect m_Rect = new Rect(155, 256, 170, 33);
                    Graphics.DrawTexture(m_Rect, m_waiting);
                }
            }
        }
        else
        {
            frameCnt = 0;
        }

        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        
        if (xr_GameData.instance.playerOrder == 0)
        {
            if ((int)xr_GameData.instance.player.rState < 4)
            {
                if (touchLeft == true) m_Palm = m_Palm2;
                else m_Palm = m_Palm1;

                Vector2 origin = new Vector2(60 + m_PalmSize.x / 2, 270 - m_PalmSize.y / 2);
                // The negative width draws the left palm mirrored, centred on x 60; the right palm
                // is centred on x 420.
                Rect m_Rect = new Rect(origin.x, origin.y, -m_PalmSize.x, m_PalmSize.y);
                Graphics.DrawTexture(m_Rect, m_Palm);

                if (touchRight == true) m_Palm = m_Palm2;
                else m_Palm = m_Palm1;

                origin = new Vector2(420 - m_PalmSize.x / 2, 270 - m_PalmSize.y / 2);
                m_Rect = new Rect(origin.x, origin.y, m_PalmSize.x, m_PalmSize.y);
                Graphics.DrawTexture(m_Rect, m_Palm);
            }

            if (btnPos.y == 120)
            {
                // While fully raised, the button pulses between 0.9 and 1.1 of its size, at 2000
                // degrees per second.
                btnEffect1 = Mathf.Sin(Time.realtimeSinceStartup * 2000f * Mathf.Deg2Rad) / 10f + 1f;
            }
            else
            {
                btnEffect1 = 1f;
            }
            // The button is centred on x 240 and rises from y 390 as btnPos.y grows.
            Vector2 originButton = new Vector2(240 - (m_ButtonSize.x * btnEffect1) / 2, 390 - btnPos.y - (m_ButtonSize.y * btnEffect1) / 2);
            Rect m_rectButton = new Rect(originButton.x, originButton.y, m_ButtonSize.x * btnEffect1, m_ButtonSize.y * btnEffect1);
            Graphics.DrawTexture(m_rectButton, m_Button);

            originButton = new Vector2(240 - (m_ButtonSize.x * btnEffect) / 2, 280 - (m_ButtonSize.y * btnEffect) / 2);
            m_rectButton = new Rect(originButton.x, originButton.y, m_ButtonSize.x * btnEffect, m_ButtonSize.y * btnEffect);

            if (btnEffect < 100f)
            {
                // Ring alpha is 0.6 at scale 1 and reaches 0 at scale 2.2, that is 8 Updates after
                // a press.
                Graphics.DrawTexture(m_rectButton, m_Button, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0, new Color(1f, 1f, 1f, 0.6f - (btnEffect - 1f) / 2f));
            }
        }
    }
}
