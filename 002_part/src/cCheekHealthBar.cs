/*
 * Draws one fighter's health bar and face portrait, on the left or right half of the screen, when
 * another component calls renderGUI. Update eases a displayed health value toward the player's
 * current health rate, makes the bar flicker while the two differ, and copies face textures from
 * the creator once they are available. FixedUpdate shakes the face while the player is hurt, down,
 * dying or getting up. On the right side it also cycles a boss-stage badge animation.
 */
using UnityEngine;

public class cCheekHealthBar : MonoBehaviour {
    public Texture2D m_HealthBar;

    private Vector2 m_BarOffset = new Vector2(20f, 20f);
    private Vector2 m_FaceOffset = new Vector2(160f, 0f);
    private Vector2 m_BarSize = new Vector2(179f, 45f);
    private Vector2 m_FaceSize = new Vector2(120f, 80f);

    public cCheekPlayer m_TargetPlayer;
    private float m_HealthBarSpeed = 100f;
    /// <summary>
    /// Target for the displayed health, refreshed each Update from getHealthRate.
    /// </summary>
    public float m_DestHealth = 100f;
    private float m_MaxHealth = 100f;
    /// <summary>
    /// Displayed health, moved toward m_DestHealth at m_HealthBarSpeed units per second.
    /// </summary>
    private float m_CurHealth = 100f;
    private float m_HealthRatio = 1f;
    /// <summary>
    /// When true, the top half of the bar texture is drawn; when false, the bottom half.
    /// </summary>
    private bool m_ToggleColor = true;
    public bool m_isLeft = false;

    private Texture m_CharFace;
    private Texture m_CharFaceHit;
    private Texture m_CharFaceTaunt;
    private int m_HitFrameCnt = 0;
    private float m_HitOffsetX = 0;
    private float m_HitOffsetY = 0;
    private bool m_ShowUI = true;
    public cCheekPlayerCreator m_Creator;
    public Texture2D[] m_BossStageTextures;
    private int m_BossFrameCnt = 0;
    private int m_BossCurIndex = 0;
    /// <summary>
    /// Read from the creator; a value of 4 moves the face up by 10 pixels.
    /// </summary>
    private int m_BabyWho = 0;

	void Start () {
        m_MaxHealth = m_TargetPlayer.getMaxHealth();
        m_CurHealth = m_TargetPlayer.getMaxHealth();
        m_DestHealth = m_TargetPlayer.getMaxHealth();
	}

	void Update () {
        m_MaxHealth = m_TargetPlayer.getMaxHealth();
        // Each texture is fetched again while it is still null, so a creator that assigns it late
        // is picked up on a later frame.
        if (null == m_CharFace) {
            if (m_isLeft) {
                m_CharFace = m_Creator.m_LeftTexture;
                m_BabyWho = m_Creator.m_LeftBabyWho;
            } else {
                m_CharFace = m_Creator.m_RightTexture;
                m_BabyWho = m_Creator.m_RightBabyWho;
            }
            if (m_BabyWho == 4) {
                m_FaceOffset = new Vector2(160f, -10f);
            }
        }
        if (null == m_CharFaceHit) {
            if (m_isLeft) {
                m_CharFaceHit = m_Creator.m_LeftTextureHit;
            } else {
                m_CharFaceHit = m_Creator.m_RightTextureHit;
            }
        }
        if (null == m_CharFaceTaunt) {
            if (m_isLeft) {
                m_CharFaceTaunt = m_Creator.m_LeftTextureTaunt;
            } else {
                m_CharFaceTaunt = m_Creator.m_RightTextureTaunt;
            }
        }



        m_DestHealth = m_TargetPlayer.getHealthRate();
        // A reset request snaps the displayed value to the target instead of easing toward it, and
        // clears the flag so this happens only once.
        if (m_TargetPlayer.ResetHealth) {
            m_CurHealth = m_DestHealth;
            m_TargetPlayer.ResetHealth = false;
        }
        // Easing is clamped at the target so it never overshoots. At speed 100 and 60 frames per
        // second, a drop from 100 to 40 takes 36 frames.
        if (m_CurHealth > m_DestHealth) {
            m_CurHealth -= m_HealthBarSpeed * Time.deltaTime;
            if (m_CurHealth < m_DestHealth) {
                m_CurHealth = m_DestHealth;
            }
        } else if (m_CurHealth < m_DestHealth) {
            m_CurHealth += m_HealthBarSpeed * Time.deltaTime;
            if (m_CurHealth > m_DestHealth) {
                m_CurHealth = m_DestHealth;
            }
        }
        // The ratio sets the bar width, for example 50 of a maximum of 100 gives 0.5.
        m_HealthRatio = m_CurHealth / m_MaxHealth;
        // While the value is still easing, the colour half switches every frame, which makes the
        // bar flicker.
        if (m_CurHealth != m_DestHealth) {
            m_ToggleColor = !m_ToggleColor;
        } else {
            m_ToggleColor = true;
        }
        m_HitOffsetY = 0f;
	}

    void FixedUpdate() {
        if (m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_damage ||
            m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_down ||
            m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_die ||
            m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_getup) {
            // An eight-step sideways wobble of up to 2 pixels that repeats, indexed by the hit
            // frame counter.
            int[] hitOffsetX = { 0, -1, -2, -1, 0, 1, 2, 1 };
            m_HitOffsetX = hitOffsetX[m_HitFrameCnt % hitOffsetX.Length];
            m_HitFrameCnt++;
        } else {
            // Restarts the wobble from its first entry the next time the player is hurt.
            m_HitFrameCnt = 0;
        }

        // Only the right-side bar draws the boss badge, so only it advances the badge, one picture
        // every five fixed steps.
        if (false == m_isLeft) {
            m_BossFrameCnt++;
            if (m_BossFrameCnt > 4) {
                m_BossCurIndex = (m_BossCurIndex + 1) % m_BossStageTextures.Length;
                m_BossFrameCnt = 0;
            }
        }
    }

    public void renderGUI() {
        if (false == m_ShowUI) {
            return;
        }
        // Draws only during the Repaint event and skips the layout and input passes.
        if (Event.current.type != EventType.Repaint) {
            return;
        }
        if (m_isLeft) {
            if (m_ToggleColor) {
                // Bar width is 10 pixels plus 169 times the ratio, and the bar grows leftward with
                // its right end 19 pixels left of centre. The source rect takes the same fraction
                // from the texture's right edge. For example, ratio 0.5 gives width 94.5 and a
                // source width of about 0.528.
                Graphics.DrawTexture(new Rect(Screen.width / 2 - m_BarOffset.x - m_HealthRatio * 169f - 9f, m_BarOffset.y, (10f + m_HealthRatio * 169f), (int)m_BarSize.y), m_HealthBar, new Rect(1f - (10f + m_HealthRatio * 169f) / 179f, 0.5f, (10f + m_HealthRatio * 169f) / 179f, 0.5f), 0, 0, 0, 0);
            } else {
                Graphics.DrawTexture(new Rect(Screen.width / 2 - m_BarOffset.x - m_HealthRatio * 169f - 9f, m_BarOffset.y, (10f + m_HealthRatio * 169f), (int)m_BarSize.y), m_HealthBar, new Rect(1f - (10f + m_HealthRatio * 169f) / 179f, 0f, (10f + m_HealthRatio * 169f) / 179f, 0.5f), 0, 0, 0, 0);
            }
            if (m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_damage ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_down ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_die ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_getup) {
                if (null != m_CharFaceHit) {
                    // The hurt portrait adds the wobble offset; the taunt and idle portraits are
                    // drawn without it.
                    Graphics.DrawTexture(new Rect(Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x + m_HitOffsetX, m_FaceOffset.y + m_HitOffsetY, m_FaceSize.x, m_FaceSize.y), m_CharFaceHit);
                }
            } else if (m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_taunt) {
                if (null != m_CharFaceTaunt) {
                    Graphics.DrawTexture(new Rect(Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceTaunt);
                }
            } else {
                if (null != m_CharFace) {
                    Graphics.DrawTexture(new Rect(Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
                }
            }
        } else {
            if (m_ToggleColor) {
                // A negative width mirrors the same texture slice, so the right bar grows
                // rightward from 19 pixels right of centre.
                Graphics.DrawTexture(new Rect(Screen.width / 2 + m_BarOffset.x + 9f + 169f * m_HealthRatio, m_BarOffset.y, -(10f + m_HealthRatio * 169f), (int)m_BarSize.y), m_HealthBar, new Rect(1f - (10f + m_HealthRatio * 169f) / 179f, 0.5f, (10f + m_HealthRatio * 169f) / 179f, 0.5f), 0, 0, 0, 0);
            } else {
                Graphics.DrawTexture(new Rect(Screen.width / 2 + m_BarOffset.x + 9f + 169f * m_HealthRatio, m_BarOffset.y, -(10f + m_HealthRatio * 169f), (int)m_BarSize.y), m_HealthBar, new Rect(1f - (10f + m_HealthRatio * 169f) / 179f, 0f, (10f + m_HealthRatio * 169f) / 179f, 0.5f), 0, 0, 0, 0);
            }
            if (m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_damage ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_down ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_die ||
                m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_getup) {
                if (null != m_CharFaceHit) {
                    Graphics.DrawTexture(new Rect(Screen.width / 2 + m_FaceOffset.x + m_HitOffsetX, m_FaceOffset.y + m_HitOffsetY, m_FaceSize.x, m_FaceSize.y), m_CharFaceHit);
                }
            } else if (m_TargetPlayer.PlayerState == CheekPlayerState_e.ps_taunt) {
                if (null != m_CharFaceTaunt) {
                    Graphics.DrawTexture(new Rect(Screen.width / 2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceTaunt);
                }
            } else {
                if (null != m_CharFace) {
                    Graphics.DrawTexture(new Rect(Screen.width / 2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
                }
            }
            if (cGlobalManager.instance.BossStage) {
                // The boss badge sits over the right portrait, partly above the top of the screen
                // at y -15.
                Graphics.DrawTexture(new Rect(Screen.width / 2 + m_FaceOffset.x + 5f, -15f, 61f, 47f), m_BossStageTextures[m_BossCurIndex]);
            }
        }
    }

    public bool ShowUI {
        get { return m_ShowUI; }
        set { m_ShowUI = value; }
    }
}
