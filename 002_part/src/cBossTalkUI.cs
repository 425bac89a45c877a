/*
 * Shows a boss's speech panel on boss stages. Start finds the boss by id and picks one of three
 * lines at random. FixedUpdate grows the background past full size and shrinks it back, and only
 * after that enables the text. OnGUI then draws the boss name from letter textures. Setting Show
 * turns this object, the background and the text on or off together, and a click while shown hides
 * them and marks the talk as skipped.
 */
using UnityEngine;

public class cBossTalkUI : MonoBehaviour {
    public GUITexture m_BG;
    public GUIText m_Text;
    private bool m_Show;
    private bool m_Skip;
    private string m_BossName;
    private Vector2 m_NamePos = new Vector2(90f, 245f);
    public cPlayerIDUI m_IDUI;
    private Vector2 m_TextureSize = new Vector2(340f, 91f);
    private Vector2 m_CurSize = new Vector2(0f, 0f);
    private float m_ScaleRatio = 0f;
    private int m_ProcessIndex = 1;

	void Start () {
        if (cGlobalManager.instance.BossStage) {
            for (int id = 0; id < cArcadeManager.instance.m_BossInfo.Count; ++id) {
                if (cArcadeManager.instance.m_BossInfo[id].id == cGlobalManager.instance.BossId) {
                    cArcadeManager.bossInfo_s bossInfo = cArcadeManager.instance.m_BossInfo[id];
                    m_BossName = bossInfo.nameEnglish;
                    // Range with int bounds excludes the max, so talkIndex is 0, 1 or 2.
                    int talkIndex = UnityEngine.Random.Range(0, 3);
                    if (talkIndex == 0) {
                        m_Text.text = bossInfo.say1;
                    } else if (talkIndex == 1) {
                        m_Text.text = bossInfo.say2;
                    } else if (talkIndex == 2) {
                        m_Text.text = bossInfo.say3;
                    }
                    break;
                }
            }
        }
        // The text stays hidden until the scale animation reaches its third step.
        m_Text.material.color = Color.black;
        m_Text.enabled = false;
	}

	void Update () {
        if (false == m_Show) {
            return;
        }
        // Releasing the left mouse button ends the talk early, and Skip lets callers tell this
        // apart from other hides.
        if (Input.GetMouseButtonUp(0)) {
            m_Skip = true;
            Show = false;
        }
	}

    void FixedUpdate() {
        if (false == m_Show) {
            return;
        }
        // Step 1 grows the ratio by 0.08 each fixed step until it passes 1, then jumps to 1.3.
        // Step 2 shrinks it by 0.03 until it reaches 1, settles there and shows the text, which
        // gives an overshoot pop. For example, after 13 steps the ratio is 1.04, so it becomes 1.3
        // and settles about ten steps later.
        switch (m_ProcessIndex) {
            case 1: {
                    m_ScaleRatio += 0.08f;
                    if (1f < m_ScaleRatio) {
                        m_ProcessIndex++;
                        m_ScaleRatio = 1.3f;
                    }
                }
                break;
            case 2: {
                    m_ScaleRatio -= 0.03f;
                    if (1f >= m_ScaleRatio) {
                        m_ProcessIndex++;
                        m_ScaleRatio = 1f;
                        m_Text.enabled = true;
                    }
                }
                break;
        }
        m_CurSize = m_TextureSize * m_ScaleRatio;
        // The inset is centred on the GUITexture's position and moved 100 pixels down.
        m_BG.pixelInset = new Rect(-m_CurSize.x * 0.5f, -m_CurSize.y * 0.5f - 100f, m_CurSize.x, m_CurSize.y);
    }

    void OnGUI() {
        if (false == m_Show) {
            return;
        }
        if (Event.current.type != EventType.Repaint) {
            return;
        }
        // The name appears only once the panel has settled at step 3.
        if (m_ProcessIndex != 3) {
            return;
        }
        float offset = 0f;
        // Each letter or digit is drawn from the matching texture in m_IDUI and moves the pen on
        // by its width less one pixel, so glyphs overlap slightly. A space adds 5 pixels, and any
        // other character is skipped.
        for (int i = 0; i < m_BossName.Length; ++i) {
            if (m_BossName[i] >= 'a' && m_BossName[i] <= 'z') {
                int lowerIndex = (int)m_BossName[i] - (int)'a';
                Graphics.DrawTexture(new Rect(m_NamePos.x + offset, m_NamePos.y, m_IDUI.m_LowerCase[lowerIndex].width, m_IDUI.m_LowerCase[lowerIndex].height), m_IDUI.m_LowerCase[lowerIndex]);
                offset += m_IDUI.m_LowerCase[lowerIndex].width - 1;
            } else if (m_BossName[i] >= 'A' && m_BossName[i] <= 'Z') {
                int upperIndex = (int)m_BossName[i] - (int)'A';
                Graphics.DrawTexture(new Rect(m_NamePos.x + offset, m_NamePos.y, m_IDUI.m_UpperCase[upperIndex].width, m_IDUI.m_UpperCase[upperIndex].height), m_IDUI.m_UpperCase[upperIndex]);
                offset += m_IDUI.m_UpperCase[upperIndex].width - 1;
            } else if (m_BossName[i] >= '0' && m_BossName[i] <= '9') {
                int numberIndex = (int)m_BossName[i] - (int)'0';
                Graphics.DrawTexture(new Rect(m_NamePos.x + offset, m_NamePos.y, m_IDUI.m_Numbers[numberIndex].width, m_IDUI.m_Numbers[numberIndex].height), m_IDUI.m_Numbers[numberIndex]);
                offset += m_IDUI.m_Numbers[numberIndex].width - 1;
            } else if (m_BossName[i] == ' ') {
                offset += 5f;
            }
        }
    }

    public bool Show {
        get { return m_Show  ; }
        set {
            // The talk sound plays only when the panel changes from hidden to shown, not when true
            // is set again.
            if (true == value && false == m_Show) {
                cSoundManager.instance.playBossTalkSound();
            }
            m_Show = value;
            this.gameObject.active = value;
            m_BG.gameObject.active = value;
            m_Text.gameObject.active = value;
        }
    }

    public bool Skip {
        get { return m_Skip; }
    }
}
