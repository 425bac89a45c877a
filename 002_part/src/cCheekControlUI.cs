/*
 * Turns on-screen touch buttons into a per-frame key record for the player controller each time
 * process is called. Left and right act on the held state and are applied to the controller at
 * once, while attack, avoid and taunt count only on a fresh press, and the item comes from
 * m_SPItem. In single play the record goes straight to the controller. In multiplayer, records are
 * queued in two rolling lists and sent on a frame schedule, and m_KeyArray2 can be resent through
 * SendKeyState. setPlayer must be called before process runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCheekControlUI : MonoBehaviour {
	cCheekPlayerController m_ControlPlayer;
    public cInputButtonMulti m_LeftButton;
    public cInputButtonMulti m_RightButton;
    public cInputButtonMulti m_AttackButton;
    public cInputButtonMulti m_AvoidButton;
    public cInputButtonMulti m_TauntButton;
    public xr_uiSpecialItem m_SPItem;

	bool m_ShowUI;
    bool m_Process;
    /// <summary>
    /// Indexed by cheekKey_e; the loops use ck_max, so this size must be at least ck_max.
    /// </summary>
    bool[] m_KeyState = new bool[(int)cheekKey_e.ck_max];
    /// <summary>
    /// m_KeyArray holds the recent records for the scheduled sends, and m_KeyArray2 holds a
    /// separately sized history for SendKeyState; the same record objects are added to both.
    /// </summary>
    List<CheekKey_s> m_KeyArray = new List<CheekKey_s>(); 
	List<CheekKey_s> m_KeyArray2 = new List<CheekKey_s>(); 
    /// <summary>
    /// Counter for the record being built. As a short, it wraps to a negative value after 32767
    /// under default unchecked arithmetic.
    /// </summary>
    short m_FrameCnt = 0;

    public GUITexture m_LeftTeaseHelpGT;
    public GUITexture m_RightTeaseHelpGT;
    public cHelpMessageUI m_LeftTeaseHelp;
    public cHelpMessageUI m_RightTeaseHelp;

	// Use this for initialization
	void Start () {
        ShowUI = false;
        // The taunt button sits on the left for user index 0 and on the right otherwise, matching
        // which tease help message is shown below.
        if (0 == cGlobalManager.instance.ActiveUserIndex)
        {
            m_TauntButton.guiTexture.pixelInset = new Rect(-240.0f, 240.0f, 80.0f, 80.0f);            
        }
        else
        {
            m_TauntButton.guiTexture.pixelInset = new Rect(160.0f, 240.0f, 80.0f, 80.0f);            
        }
        // ShowUI does not cover the taunt button, so its texture is disabled here separately.
        m_TauntButton.guiTexture.enabled = false;
        m_LeftButton.guiTexture.enabled = false;
        m_RightButton.guiTexture.enabled = false;
        m_AttackButton.guiTexture.enabled = false;
        m_AvoidButton.guiTexture.enabled = false;

        if (true == cClientInfo.instance.CanUseTaunt)
        {
            if (0 == cGlobalManager.instance.ActiveUserIndex)
            {
                m_LeftTeaseHelp.gameObject.active = true;
            }
            else
            {
                m_RightTeaseHelp.gameObject.active = true;
            }
        }
	}

    public short FrameCnt {
    	get {
    		return m_FrameCnt;
    	} set {
    		m_FrameCnt = value;
    	}
    }

    public void  process() {
        // While hidden or paused, the counter returns to 0 and held keys are dropped, so the next
        // active multiplayer call starts again with the initial burst.
        if (false == m_ShowUI || false == m_Process)
        {
            m_FrameCnt = 0;
            m_ControlPlayer.immediateApplyNone();            
            resetKeyState();
            return; 
        } 
        // Direction buttons use the held state on each call, while the buttons below use the press
        // edge, which ResetUpDown clears so that one press gives one entry.
        if (m_LeftButton.ButtonState) {
            m_KeyState[(int)cheekKey_e.ck_left] = true;
            m_LeftButton.ResetUpDown();
            m_ControlPlayer.immediateApplyLeftKey();
        }
        if (m_RightButton.ButtonState) {
            m_KeyState[(int)cheekKey_e.ck_right] = true;
            m_RightButton.ResetUpDown();
            m_ControlPlayer.immediateApplyRightKey();
        }
        if (m_AttackButton.ButtonDown) {
            m_KeyState[(int)cheekKey_e.ck_attack] = true;            
            m_AttackButton.ResetUpDown();
        }
        if (m_AvoidButton.ButtonDown) {
            m_KeyState[(int)cheekKey_e.ck_avoid] = true;
            m_AvoidButton.ResetUpDown();        
        }
        if (m_TauntButton.ButtonDown) {
            m_KeyState[(int)cheekKey_e.ck_taunt] = true;            
            m_TauntButton.ResetUpDown();
            // Records in player preferences that the taunt has been used.
            PlayerPrefs.SetInt("HELP_TEASE", 1);
        }
        if (m_SPItem.getHitItemP()) {
            m_KeyState[(int)cheekKey_e.ck_item] = true;
        }
        // Releasing both directions stops movement at once rather than waiting for the record.
        if (!m_KeyState[(int)cheekKey_e.ck_left] && !m_KeyState[(int)cheekKey_e.ck_right]) {
            m_ControlPlayer.immediateApplyNone();
        }

        if (cGlobalManager.instance.MultiPlay) {
            bool mineP = false;
            // mineP is true only for user index 0, and it is passed on with every send.
            if (0 == cGlobalManager.instance.ActiveUserIndex) {
                mineP = true;
            }
            // At counter 0, a burst of INIT_SEND_NUM records is queued and sent at once, and the
            // counter advances by 2 per record in half-frame mode or by 1 otherwise. With
            // INIT_SEND_NUM 3 and half-frame on, records are built for counter values 0, 2 and 4,
            // and the counter ends at 6. The current input is neither recorded nor cleared in this
            // call.
            if (0 == m_FrameCnt) {
                for (int i = 0; i < cGlobalManager.instance.INIT_SEND_NUM; i++) {
                    m_KeyArray.Add(new CheekKey_s(m_FrameCnt));
                    m_KeyArray2.Add(new CheekKey_s(m_FrameCnt));
                    if (cGlobalManager.instance.HALF_FRAME) {
                        m_FrameCnt += 2;
                    } else {
                        m_FrameCnt++;
                    }
                }
                cCheekNetworkManager.instance.send_KeyState(m_KeyArray, mineP, true);
                ++cGlobalManager.instance.PACKET_SEND_COUNT;
            } else {
                // In half-frame mode, only even counter values produce a record. On odd values the
                // key state is not reset, so presses carry into the next even frame's record.
                if (0 == (m_FrameCnt % 2) || false == cGlobalManager.instance.HALF_FRAME) {                    
                    CheekKey_s nextKey = new CheekKey_s();
                    nextKey.frame = m_FrameCnt;
                    nextKey.key = new bool[(int)cheekKey_e.ck_max];
                    for (int i = 0; i < (int)cheekKey_e.ck_max; i++) {
                        nextKey.key[i] = m_KeyState[i];
                    }
                    m_KeyArray.Add(nextKey);
                    m_KeyArray2.Add(nextKey);
                    // Both lists keep only their newest entries: SEND_DATA_NUM for the scheduled
                    // send and SEND_DATA_DISCON for the resend list.
                    while(cGlobalManager.instance.SEND_DATA_NUM < m_KeyArray.Count) {
                        m_KeyArray.RemoveAt(0);
                    }
					while(cGlobalManager.instance.SEND_DATA_DISCON < m_KeyArray2.Count) {
						m_KeyArray2.RemoveAt(0);
					}
                    // The schedule counts recorded frames from 1. With half-frame on and
                    // SEND_FRAME_DELAY 2, counter 2 gives 2 and sends, 4 gives 3 and does not, and
                    // 6 gives 4 and sends. Without half-frame and with delay 3, counters 2, 5 and
                    // 8 send.
                    int frameCal = m_FrameCnt + 1;
                    if (cGlobalManager.instance.HALF_FRAME) {
                        frameCal = m_FrameCnt / 2 + 1;
                    }
                    if (0 == (frameCal % cGlobalManager.instance.SEND_FRAME_DELAY)) {
                        cCheekNetworkManager.instance.send_KeyState(m_KeyArray, mineP, true);
                        ++cGlobalManager.instance.PACKET_SEND_COUNT;
                    }
                    resetKeyState();
                }
                m_FrameCnt++;
            }
        } else {
            // Single play hands the current key array to the controller directly and then clears
            // it.
            m_ControlPlayer.setKeyState(m_KeyState);
            resetKeyState();
            m_FrameCnt++;
        }
    }

	/// <summary>
	/// Sends the m_KeyArray2 history with false as the last argument, where the scheduled sends
	/// pass true.
	/// </summary>
	public void SendKeyState() {
		cCheekNetworkManager.instance.send_KeyState(m_KeyArray2, 0 == cGlobalManager.instance.ActiveUserIndex, false);	
	}
	
	/// <summary>
	/// Clearing the lists does not reset the counter, and the burst at counter 0 appends to
	/// whatever the lists already hold.
	/// </summary>
	public void ResetKeyArray() {
		m_KeyArray.Clear();
		m_KeyArray2.Clear();
	}

    void resetKeyState() {
        for (int i = 0; i < (int)cheekKey_e.ck_max; i++) {
            m_KeyState[i] = false;
        }
    }

    /// <summary>
    /// Shows or hides the four movement and action buttons and both tease help messages together.
    /// </summary>
    public bool ShowUI
    {
    	get {
    		return m_ShowUI;
    	}
    	set {
    		m_ShowUI = value;
            m_LeftButton.ShowUI = m_ShowUI;
            m_RightButton.ShowUI = m_ShowUI;
            m_AttackButton.ShowUI = m_ShowUI;
            m_AvoidButton.ShowUI = m_ShowUI;
			m_LeftTeaseHelp.enabled = m_ShowUI;
			m_LeftTeaseHelpGT.enabled = m_ShowUI;
			m_RightTeaseHelp.enabled = m_ShowUI;
			m_RightTeaseHelpGT.enabled = m_ShowUI;
    	}
    }

    public bool Process
    {
        get {
            return m_Process;
        }
        set {
            m_Process = value;
        }
    }

    /// <summary>
    /// Starts each button's fade coroutine on this object and re-enables both help messages at
    /// once.
    /// </summary>
    public void FadeIn() {
        StartCoroutine(m_LeftButton.FadeIn());
        StartCoroutine(m_RightButton.FadeIn());
        StartCoroutine(m_AttackButton.FadeIn());
        StartCoroutine(m_AvoidButton.FadeIn());
		m_LeftTeaseHelp.enabled = true;
		m_LeftTeaseHelpGT.enabled = true;
		m_RightTeaseHelp.enabled = true;
		m_RightTeaseHelpGT.enabled = true;
    }

    public void FadeOut() {
        StartCoroutine(m_LeftButton.FadeOut());
        StartCoroutine(m_RightButton.FadeOut());
        StartCoroutine(m_AttackButton.FadeOut());
        StartCoroutine(m_AvoidButton.FadeOut());
		m_LeftTeaseHelp.enabled = false;
		m_LeftTeaseHelpGT.enabled = false;
		m_RightTeaseHelp.enabled = false;
		m_RightTeaseHelpGT.enabled = false;
    }

    public void setPlayer(cCheekPlayerController playerController) {
        m_ControlPlayer = playerController;
    }
}
