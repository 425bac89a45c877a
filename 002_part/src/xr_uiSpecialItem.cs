/*
 * Draws and handles one item button for the local side (P) and one for the other side (N). Mode 0
 * uses the m_HPItem texture and mode 1 uses m_ATItem. settingItem makes sides visible and ready.
 * Update reads a touch in the local button's rect: when the side is ready it spends the item
 * through cClientInfo and marks it hit, and otherwise it starts a shake. FixedUpdate animates the
 * hit effect per mode, while getHitItemP/N let other code poll whether the item is active.
 * useItemNPC marks the other side's item used. If m_CheekLoop is assigned, its processing flag and
 * game state gate the updates. Otherwise xr_GameData's pause flag and main state do.
 */
using UnityEngine;

public class xr_uiSpecialItem : MonoBehaviour
{
    /// <summary>
    /// Button centres in GUI pixels with y down; Update mirrors y against 320 when building the
    /// input rectangles.
    /// </summary>
    Vector2 m_Offset1 = new Vector2(32, 139 - 33);
    Vector2 m_Offset2 = new Vector2(448, 139 - 33);

    Vector2 m_SizeP = new Vector2(70, 70);
    Vector2 m_SizeN = new Vector2(70, 70);

    /// <summary>
    /// Scale multipliers for the drawn rects, where 1 is the 70 by 70 base size.
    /// </summary>
    float m_EffectP = 1.0f;
    float m_EffectN = 1.0f;

    public Texture2D m_HPItem;
    public Texture2D m_ATItem;

    Texture2D m_ItemTexture;

    bool m_ShowP = false;
    bool m_ShowN = false;

    bool m_HitP = false;
    bool m_HitN = false;

    bool m_OneShotP = false;
    bool m_OneShotN = false;

    bool m_ReadyP = false;
    bool m_ReadyN = false;

    /// <summary>
    /// Remaining active seconds. Mode 1 counts down from 3 after a hit, while mode 0 sets it to 0
    /// on the first successful poll.
    /// </summary>
    float m_TimerP = 3.0f;
    float m_TimerN = 3.0f;

    public AudioClip audioBoost1;
    public AudioClip audioBoost2;
    int m_SoundCount = 0;    // 소리 관련
    int m_SoundGap = 8;     // 소리 QUANTITY

    int m_HitFrameCnt = 0;
    float m_HitOffsetX = 0;
    bool m_Impossible = false;

    int m_Mode = -1;

    public cCheekLoop m_CheekLoop = null;

    /// <summary>
    /// Only ever switches sides on, never off. A kind other than 0 or 1 still changes m_Mode but
    /// leaves the texture as it was.
    /// </summary>
    public void settingItem(int kind, bool player, bool npc)
    {
        if (player == true)
        {
            m_ShowP = true;
            m_ReadyP = true;
        }

        if (npc == true)
        {
            m_ShowN = true;
            m_ReadyN = true;
        }

        m_Mode = kind;

        switch (m_Mode)
        {
            case 0:
                m_ItemTexture = m_HPItem;
                break;

            case 1:
                m_ItemTexture = m_ATItem;
                break;
        }
        
    }

    // 서버에서 받는 정보 처리.
    public void setReadyP(bool flag)
    {
        m_ReadyP = flag;
    }

    /// <summary>
    /// Returns true while the local item is hit, shown and its timer is nonzero. In mode 0 the
    /// first true call zeroes the timer and plays audioBoost1, so it is true exactly once. In other
    /// modes it stays true until FixedUpdate runs the 3 second timer to 0.
    /// </summary>
    public bool getHitItemP()
    {
        if (m_HitP == true)
        {
            if (m_ShowP == true)
            {
                if (m_TimerP == 0.0f)
                {
                    return false;
                }

                switch (m_Mode)
                {
                    case 0:
                        m_TimerP = 0.0f;
                        cSoundManager.instance.playSound(audioBoost1);
                        break;
                    default:
                        {
                            // 소리 출력!!
                            if (m_SoundCount % m_SoundGap == 0)
                            {
                                // Every eighth call plays audioBoost2 at volume 3 - count * 0.015,
                                // clamped to 0 to 1: it stays at 1 until about count 133 and
                                // reaches 0 at count 200.
                                cSoundManager.instance.playSound(audioBoost2, Mathf.Clamp(3 - (m_SoundCount * 0.015f), 0.0f, 1.0f));
                            }

                            m_SoundCount++;
                            Debug.Log(Mathf.Clamp(3 - (m_SoundCount * 0.015f), 0.0f, 1.0f));
                            Debug.Log(m_SoundCount);
                        }
                        
                        break;
                }

                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Same polling rule as getHitItemP for the other side, without sound; in mode 0 it returns
    /// true once.
    /// </summary>
    public bool getHitItemN()
    {
        if (m_HitN == true)
        {
            if (m_ShowN == true)
            {
                if (m_TimerN == 0.0f)
                {
                    return false;
                }

                switch (m_Mode)
                {
                    case 0:
                        m_TimerN = 0.0f;
                        break;
                    case 1:

                        break;
                }
                return true;
            }
        }
        return false;
    }

    public void useItemNPC()
    {
        // The network counter is decremented only on the first use, so repeated calls do not spend
        // the other side's item twice.
        if (m_HitN == false)
        {
            if (cGlobalManager.instance.MultiPlay == true)
            {
                if (m_Mode == 0)
                {
                    cNetworkClient.instance.m_NetworkSkillEnergyUpCnt--;
                }
                else
                {
                    cNetworkClient.instance.m_NetworkSkillAutoTouchCnt--;
                }
            }
        }

        m_HitN = true;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With no m_CheekLoop the shared pause and play state gate input; otherwise the loop's own
        // processing flag and game state do.
        if (m_CheekLoop == null)
        {
            if (xr_GameData.instance.pause == true) return;
            if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        }
        else
        {
            if (m_CheekLoop.m_isProcessing == false) return;
            if (m_CheekLoop.GameState != cheekGameState_e.cgs_game) return;
        }
            cInputManager.InputState state;
            // Player index 1 listens on the right slot with the N size; any other index uses the
            // left slot.
            if (cGlobalManager.instance.ActiveUserIndex == 1)
            {
                state = cInputManager.instance.GetInputStateMulti(new Rect(m_Offset2.x - m_SizeN.x / 2, 320 - m_Offset2.y - m_SizeN.y / 2, m_SizeN.x, m_SizeN.y));
            }
            else
            {
                state = cInputManager.instance.GetInputStateMulti(new Rect(m_Offset1.x - m_SizeP.x / 2, 320 - m_Offset1.y - m_SizeP.y / 2, m_SizeP.x, m_SizeP.y));
            }

            // In G4_Rhino, playerOrder 0 always listens on the left slot, overriding the choice
            // above.
            if (Application.loadedLevelName == "G4_Rhino" && xr_GameData.instance.playerOrder == 0)
            {
                state = cInputManager.instance.GetInputStateMulti(new Rect(m_Offset1.x - m_SizeP.x / 2, 320 - m_Offset1.y - m_SizeP.y / 2, m_SizeP.x, m_SizeP.y));
            }
            if (state.Hit == true && state.Down == true)
            {
                if (m_ReadyP == true)
                {
                    // UseItem is sent only on the first press; later presses keep m_HitP set
                    // without spending again.
                    if (m_HitP == false)
                    {
                        if (m_Mode == 0)
                        {
                            cClientInfo.instance.UseItem(ItemType.skill_energy_up);       // 냉동 열회복 아이템.
                        }
                        else
                        {
                            cClientInfo.instance.UseItem(ItemType.skill_auto_touch);      // 송곳니 터치 아이템.
                        }
                    }
                    m_HitP = true;
                }
                else
                {
                    // Pressing before the side is ready starts the shake in FixedUpdate instead.
                    m_Impossible = true;
                }
            }
    }

    void FixedUpdate()
    {
        if (m_CheekLoop == null)
        {
            if (xr_GameData.instance.pause == true) return;
            if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        }
        else
        {
            if (m_CheekLoop.m_isProcessing == false) return;
            if (m_CheekLoop.GameState != cheekGameState_e.cgs_game) return;
        }


        // In mode 0 a hit makes the effect grow by 0.15 per step up to 500. In mode 1 the timer
        // counts down by fixedDeltaTime, and the effect pulses between about 0.79 and 1.51 (1.15 ±
        // 1/2.8). The pulse is multiplied by the clamped remaining time, so it shrinks to zero
        // over the last second.
        switch (m_Mode)
        {
            case 0:
                {
                    if (m_HitP == true)
                    {
                        m_EffectP = Mathf.Clamp(m_EffectP += 0.15f, 0.0f, 500.0f);
                    }

                    if (m_HitN == true)
                    {
                        m_EffectN = Mathf.Clamp(m_EffectN += 0.15f, 0.0f, 500.0f);
                    }   
                    break;
                }
	        case 1:
                {
                        if (m_HitP == true)
                        {
                            m_TimerP = Mathf.Clamp(m_TimerP - Time.fixedDeltaTime, 0.0f, int.MaxValue);

                            m_EffectP = ((Mathf.Sin(Time.realtimeSinceStartup * 3000.0f * Mathf.Deg2Rad) / 2.8f) + 1.15f) * Mathf.Clamp(m_TimerP - Time.fixedDeltaTime, 0.0f, 1.0f);
                        }
                        else
                        {
                            m_EffectP = 1.0f;
                        }

                        if (m_HitN == true)
                        {
                            m_TimerN = Mathf.Clamp(m_TimerN - Time.fixedDeltaTime, 0.0f, int.MaxValue);

                            m_EffectN = ((Mathf.Sin(Time.realtimeSinceStartup * 3000.0f * Mathf.Deg2Rad) / 2.8f) + 1.15f) * Mathf.Clamp(m_TimerN - Time.fixedDeltaTime, 0.0f, 1.0f);
                        }
                        else
                        {
                            m_EffectN = 1.0f;
                        }
                        break;
	            }
        }

        if (m_Impossible == true)
        {
            // The shake walks this eight-step pattern for 21 steps (counts 0 to 20). The last step
            // uses index 20 % 8 = 4, so the offset ends at 0. Only the P rect uses the offset.
            int[] offset = { 0, -1, -2, -1, 0, 1, 2, 1};
            m_HitOffsetX = offset[(m_HitFrameCnt % offset.Length)];
            m_HitFrameCnt++;
            if (m_HitFrameCnt > 20)
            {
                m_HitFrameCnt = 0;
                m_Impossible = false;
            }
        }
        else
        {
            m_HitFrameCnt = 0;
        }
    }

    void OnGUI()
    {
        if (Event.current.type != EventType.Repaint)
            return;

        if (m_CheekLoop == null)
        {
            if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;
        }
        else
        {
            if (m_CheekLoop.GameState != cheekGameState_e.cgs_game) return;
        }

        Vector2 P;
        Vector2 N;

        // In G4_Rhino both sides share the left slot, and only one is drawn according to
        // playerOrder; player index 1 swaps the slots.
        if (Application.loadedLevelName == "G4_Rhino")
        {
            P = m_Offset1;
            N = m_Offset1;
        }
        else if (cGlobalManager.instance.ActiveUserIndex == 1)
        {
            P = m_Offset2;
            N = m_Offset1;
        }
        else
        {
            P = m_Offset1;
            N = m_Offset2;
        }

        Rect RP = new Rect(P.x - (m_SizeP.x / 2) * m_EffectP + m_HitOffsetX, P.y - (m_SizeP.y / 2) * m_EffectP, m_SizeP.x * m_EffectP, m_SizeP.y * m_EffectP);
        Rect RN = new Rect(N.x - (m_SizeN.x / 2) * m_EffectN, N.y - (m_SizeN.y / 2) * m_EffectN, m_SizeN.x * m_EffectN, m_SizeN.y * m_EffectN);
        Rect CS = new Rect(0f, 0f, 1f, 1f);

        Color P_C = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        Color N_C = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        
        // In mode 0 the P alpha falls from 0.7 at effect 1 to 0 at effect 2.4, and N uses half
        // that. In mode 1, P stays at 0.5 and N at 0.35.
        if (m_Mode == 0)
        {
            P_C = new Color(0.5f, 0.5f, 0.5f, 0.7f - (m_EffectP - 1) / 2);
            N_C = new Color(0.5f, 0.5f, 0.5f, (0.7f - (m_EffectN - 1) / 2) * 0.5f);
        }
        else
        {
            N_C = new Color(0.5f, 0.5f, 0.5f, 0.35f);
        }

        if (m_ShowP == true)
        {
            
            if (Application.loadedLevelName != "G4_Rhino" || xr_GameData.instance.playerOrder == 0)
            {
                Graphics.DrawTexture(RP, m_ItemTexture, CS, 0, 0, 0, 0, P_C);
            }
        }

        if (m_ShowN == true)
        {
            if (Application.loadedLevelName != "G4_Rhino" || xr_GameData.instance.playerOrder == 1)
            {
                Graphics.DrawTexture(RN, m_ItemTexture, CS, 0, 0, 0, 0, N_C);
            }
        }
    }
}
