/*
 * Holds the player's combat state and a per-state tick counter advanced once per process() call,
 * and passes timing between the player and the punch-object manager. Key handlers move from idle
 * into attack or avoid; on the attack's hit tick the manager is told the player struck, and a
 * queued gesture message fires nine attack ticks after it is requested. Incoming punches arrive
 * through PunchDidAttack, which either knocks the player down or marks an avoid as successful
 * depending on the avoid tick. WaitAnimation and updateAnimation form a shared hit-stop counter
 * polled by the player's animator and the targets, and processColor flashes the skinned materials
 * or fades them back to white.
 */
using UnityEngine;

public class cPunchPlayer : MonoBehaviour
{
    // Player用ステート
    private PunchPlayerState_e m_State;

    // ステートの中のフレーム数
    private int m_FrameCnt;

    // PunchObjectとやり取りするオブジェクト
    public cPunchObjectManager m_PunchObjectManager;

    // アニメーションの停止処理
    private int m_AnimationWaitFrame;
    /// <summary>
    /// Ticks already consumed of m_AnimationWaitFrame; see updateAnimation.
    /// </summary>
    private int m_AnimationFrame;

    // 当たった時のエフェクト
    public GameObject m_SparkParticle;


    // コンボ決意させる時に回避の計算をするフレームの指定
    private int m_AttackHitFrame = 14;

    // アニメーションスピード
    private int m_AttackHitAniFrame = 14;       // 14

    // 回避状況取得
    private bool m_AvoidSuccess;

    // 回避成功するフレームの開始点終了点
    private int m_AvoidStartFrame = 2;
    /// <summary>
    /// An avoid succeeds when a punch lands on ps_avoid tick 2 through 22, both ends included.
    /// </summary>
    private int m_AvoidEndFrame = 22;

    // バウンドの強さ
    private float m_BouncePower = 6.0f;

    // どんぶりの時攻撃が当たる開始点
    public int m_DonburiAttackHitFrame = 19;

    // ゲームループ取得用
    public cPunchLoop m_GameLoop;

    /// <summary>
    /// -1 means no queued message; 0, 1 and 2 pick the pop-up and voice played at the gesture.
    /// </summary>
    private int m_MessageType = -1;
    /// <summary>
    /// Negative means no time pop-up; reset to -1 after every gesture.
    /// </summary>
    private float m_MessageTime = -1.0f;

    // 色による状態処理
    private SkinnedMeshRenderer m_Renderer;
    private Material[] m_Materials;

    private Color m_CurColor = Color.white;
    /// <summary>
    /// Colour processColor steps toward while flashing; setProcessBombColor replaces it before any
    /// flash starts.
    /// </summary>
    private Color m_DestColor = Color.red;

    // Use this for initialization
    void Start()
    {
        // BabyWho values not listed keep the field initializers: bounce 6, hit tick 14,
        // strike-pose frame 14.
        switch (cClientInfo.instance.BabyWho)
        {
            case 0:
                m_BouncePower = 6.0f;
                m_AttackHitAniFrame = 14;
                break;

            case 1:
                m_BouncePower = 4.0f;
                m_AttackHitFrame = 15;
                m_AttackHitAniFrame = 15;
                break;

            case 2:
                m_BouncePower = 6.0f;
                m_AttackHitAniFrame = 14;
                break;

            case 4:
                m_BouncePower = 9.0f;
                m_AttackHitFrame = 15;
                m_AttackHitAniFrame = 19;
                break;

            case 5:
                m_BouncePower = 7.0f;
                m_AttackHitAniFrame = 14;
                break;

            case 3:
                m_BouncePower = 4.0f;
                m_AttackHitAniFrame = 14;
                break;
        }

        cGlobalManager.instance.setBabyWho(0, cClientInfo.instance.BabyWho);

        m_Renderer = GetComponentInChildren<SkinnedMeshRenderer>();

        // If no skinned renderer exists yet, processColor looks it up again when a flash starts.
        if (null != m_Renderer)
        {
            m_Materials = m_Renderer.materials;
        }
    }

    public void process()
    {
        FixedUpdateState();
        processColor();
    }

    private void FixedUpdateState()
    {
        switch (m_State)
        {
            case PunchPlayerState_e.ps_attack:
                m_FrameCnt++;

                // Fires once per attack, on tick 14, or 15 for BabyWho 1 and 4, of ps_attack.
                if (m_AttackHitFrame == m_FrameCnt)
                {
                    m_PunchObjectManager.PlayerDidAttack();
                }

                // A requested gesture waits nine ticks, and those ticks advance only while the
                // player stays in ps_attack.
                if (m_GestureRequest == true)
                {
                    m_GestureFrameCnt++;

                    if (m_GestureFrameCnt == 9)
                    {
                        switch(m_MessageType)
                        {
                            case 0:
                                // イーグッジョブ！
                                m_GameLoop.m_UIManager.createPopMessage(0);
                                cSoundManager.instance.playSound(cResourcesManager.getVoiceGood());
                                break;
                            case 1:
                                // Greatーッ!!
                                m_GameLoop.m_UIManager.createPopMessage(1);
                                cSoundManager.instance.playSound(cResourcesManager.getVoiceGreat());
                                break;
                            case 2:
                                m_GameLoop.m_UIManager.createPopMessage(2);
                                cSoundManager.instance.playSound(cResourcesManager.getVoiceCool());
                                break;
                        }

                        if(m_MessageTime >= 0.0f)
                        {
                            m_GameLoop.m_UIManager.createPopTime(m_MessageTime);
                        }

                        m_MessageTime = -1.0f;

                        m_MessageType = -1;
                        m_GestureRequest = false;
                        m_GestureFrameCnt = 0;

                        // Going through PlayerState zeroes m_FrameCnt for the gesture; UpdateState
                        // in the animator returns to idle when the gesture clip ends.
                        PlayerState = PunchPlayerState_e.ps_gesture;
                    }
                }
                break;

            case PunchPlayerState_e.ps_avoid:
                m_FrameCnt++;
                break;


            // パンチしてぶら下がる
            case PunchPlayerState_e.ps_punch_down:
                m_FrameCnt++;
                // Camera shake and vibration come 20 ticks into a punch fall and 30 into a bomb
                // fall, counted from the state change that zeroed m_FrameCnt.
                if(m_FrameCnt == 20)
                {
                    m_GameLoop.ShakeCamera(m_BouncePower);
                    cDeviceManager.Vibrate();
                }
                break;

            // ボムでぶらさがる
            case PunchPlayerState_e.ps_bomb_down:
                m_FrameCnt++;
                if(m_FrameCnt == 30)
                {
                    m_GameLoop.ShakeCamera(m_BouncePower);
                    cDeviceManager.Vibrate();
                }
                break;

            // ジェスチャー
            case PunchPlayerState_e.ps_gesture:
                m_FrameCnt++;
                break;
        }
    }

    public void WaitAnimation(int waitFrame)
    {
        // Restarts the freeze count, replacing any wait in progress instead of adding to it.
        m_AnimationWaitFrame = waitFrame;
        m_AnimationFrame = 0;
    }

    public bool updateAnimation()
    {
        // Each call consumes one tick of the wait, so the length is counted in calls: after
        // WaitAnimation(3) the next three calls return false, the third also clearing the wait,
        // and the fourth returns true. Several pollers in one frame, such as the animator and the
        // targets, therefore shorten the freeze between them.
        if (0 < m_AnimationWaitFrame)
        {
            m_AnimationFrame++;
            if (m_AnimationWaitFrame <= m_AnimationFrame)
            {
                m_AnimationWaitFrame = 0;
            }
            return false;
        }

        return true;
    }

    public void AttackKeyDown()
    {
        // Input outside idle is ignored. The field is set directly, so m_FrameCnt is not zeroed
        // here; attack and avoid counts start at 0 because idle does not count and is entered
        // through PlayerState, which zeroes it.
        if (m_State == PunchPlayerState_e.ps_idle)
        {
            m_State = PunchPlayerState_e.ps_attack;
        }
    }

    public void AvoidKeyDown()
    {
        if (m_State == PunchPlayerState_e.ps_idle)
        {
            m_State = PunchPlayerState_e.ps_avoid;
        }
    }

    public void PunchDidAttack()
    {
        // 攻撃していなかったらすぐに攻撃
        if (m_State == PunchPlayerState_e.ps_idle || m_State == PunchPlayerState_e.ps_attack)
        {
            PlayerState = PunchPlayerState_e.ps_punch_down;
            WaitAnimation(3);
            // Freezes the player and the targets together for three polls.
            m_PunchObjectManager.WaitAnimation(3);

            Vector3 position = new Vector3(0.0f, 0.25f, -0.1f);

            Instantiate
                (
                    m_SparkParticle,
                    transform.position + position,
                    Quaternion.identity
                );

            cSoundManager.instance.playSound(cResourcesManager.getEggFungSound());
            cSoundManager.instance.playSound(cSoundManager.instance.getBabyVoiceDamage(0));

            Damage(10);
        }

        // 回避していたとき回避の成否チェック
        if (m_State == PunchPlayerState_e.ps_avoid)
        {
            // Example: pressing avoid one tick before the punch lands gives m_FrameCnt 1, below 2,
            // so the player is hit; landing on tick 22 still succeeds and tick 23 fails.
            if (m_AvoidStartFrame > m_FrameCnt || m_AvoidEndFrame < m_FrameCnt)
            {
                Vector3 position = new Vector3(0.0f, 0.25f, -0.1f);

                Instantiate
                    (
                        m_SparkParticle,
                        transform.position + position,
                        Quaternion.identity
                    );

                PlayerState = PunchPlayerState_e.ps_punch_down;
                WaitAnimation(3);
                m_PunchObjectManager.WaitAnimation(3);

                cSoundManager.instance.playSound(cResourcesManager.getEggFungSound());
                cSoundManager.instance.playSound(cSoundManager.instance.getBabyVoiceDamage(0));

                Damage(10);
            }
            else
            {
                // Only the flag is set; the state stays ps_avoid, and other code reads and clears
                // the flag through AvoidSuccess.
                m_AvoidSuccess = true;
            }
        }
    }

    public void Damage(int damage)
    {
    }

    public PunchPlayerState_e PlayerState
    {
        get
        {
            return m_State;
        }
        set
        {
            // Assigning the current state does nothing and keeps the tick count running; only a
            // real change zeroes it.
            if (m_State != value)
            {
                m_State = value;
                m_FrameCnt = 0;
            }
        }
    }

    public int AttackHitAniFrame
    {
        get
        {
            return m_AttackHitAniFrame;
        }
    }

    public bool AvoidSuccess
    {
        get
        {
            return m_AvoidSuccess;
        }

        set
        {
            m_AvoidSuccess = value;
        }
    }

    private Color m_ChangeColor1;
    private Color m_ChangeColor2;
    private int m_CurColorCount;
    private int m_MaxColorCount = 3;
    private float m_ColorSpeed = 0.04f;
    private bool m_ProcessColor;

    private void processColor()
    {
        // With no flash running, the colour drifts toward white by 4% of the remaining distance
        // per call.
        if(false == m_ProcessColor)
        {
            if(m_CurColor != Color.white)
            {
                m_CurColor = Color.Lerp(m_CurColor, Color.white, m_ColorSpeed);
                foreach (Material mat in m_Materials)
                {
                    mat.color = m_CurColor;
                }
            }
            return;
        }

        if(null == m_Renderer)
        {
            m_Renderer = GetComponentInChildren<SkinnedMeshRenderer>();
            m_Materials = m_Renderer.materials;
        }

        // Materials get this tick's colour before it is stepped, so what is shown lags the
        // stepping by one call.
        foreach(Material mat in m_Materials)
        {
            mat.color = m_CurColor;
        }

        // R
        if (m_CurColor.r < m_DestColor.r)
        {
            // Each of r, g and b moves at most m_ColorSpeed per call and is clamped onto the
            // target, so the equality test below can hold exactly; alpha is not stepped, so a
            // target must share the current alpha of 1.
            m_CurColor.r += m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.r > m_DestColor.r)
            {
                m_CurColor.r = m_DestColor.r;
            }
        }
        else if (m_CurColor.r > m_DestColor.r)
        {
            m_CurColor.r -= m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.r < m_DestColor.r)
            {
                m_CurColor.r = m_DestColor.r;
            }
        }

        // G
        if (m_CurColor.g < m_DestColor.g)
        {
            m_CurColor.g += m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.g > m_DestColor.g)
            {
                m_CurColor.g = m_DestColor.g;
            }
        }
        else if (m_CurColor.g > m_DestColor.g)
        {
            m_CurColor.g -= m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.g < m_DestColor.g)
            {
                m_CurColor.g = m_DestColor.g;
            }
        }

        // B
        if (m_CurColor.b < m_DestColor.b)
        {
            m_CurColor.b += m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.b > m_DestColor.b)
            {
                m_CurColor.b = m_DestColor.b;
            }
        }
        else if (m_CurColor.b > m_DestColor.b)
        {
            m_CurColor.b -= m_ColorSpeed;

            // 越えていたら修正
            if (m_CurColor.b < m_DestColor.b)
            {
                m_CurColor.b = m_DestColor.b;
            }
        }

        // 完了したら規定回数分点滅したら、色処理を抜ける
        if (m_CurColor == m_DestColor)
        {
            // Reaching colour 1 turns toward colour 2; reaching colour 2 turns back and counts one
            // flash. For the bomb, g and b fall from white to colour 1 in 13 calls, then climb to
            // colour 2 in 7; after the seventh arrival at colour 2 the flash ends and the white
            // fade takes over.
            if (m_ChangeColor1 == m_DestColor)
            {
                m_DestColor = m_ChangeColor2;
            }
            else
            {
                m_DestColor = m_ChangeColor1;

                m_CurColorCount++;
                if (m_CurColorCount == m_MaxColorCount)
                {
                    m_CurColorCount = 0;
                    m_ProcessColor = false;
                }
            }
        }
    }

    public void setProcessBombColor()
    {
        m_ProcessColor = true;

        m_ChangeColor1 = new Color(1.0f, 0.509804f, 0.490196f);
        m_ChangeColor2 = new Color(1.0f, 0.784314f, 0.764706f);

        m_DestColor = m_ChangeColor1;

        // The count stays 7 for later flashes; the field starts at 3.
        m_MaxColorCount = 7;
    }

    public bool GestureRequest
    {
        set
        {
            m_GestureRequest = value;
        }
        get
        {
            return m_GestureRequest;
        }
    }
    private bool m_GestureRequest;

    public int MessageType
    {
        set
        {
            m_MessageType = value;
        }
    }

    public float MessageTime
    {
        set
        {
            m_MessageTime = value;
        }
    }

    // グッド、グレート、おつかれ演出用
    private int m_GestureFrameCnt;
}
