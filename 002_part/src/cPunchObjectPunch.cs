/*
 * Runs a punching target: it rises, holds for a difficulty-set delay, plays its attack clip and,
 * ten ticks into that clip, tells the player it was struck. m_UpState splits the ps_up phase into
 * those three steps, while m_FrameCnt and m_CurTime are reused as per-step counters and zeroed at
 * each hand-off. On its first stay tick it checks the player's state: if the strike did not leave
 * the player in a punch fall, hang or tremble, it retreats at once; otherwise it waits m_StayTime
 * seconds first. Both retreat paths end with the object destroying itself when the retreat clip
 * finishes.
 */
using UnityEngine;

public class cPunchObjectPunch : cPunchObject
{
    // 上がる→停止→発射→停止→下がるの順番
    int m_UpState;  // 上がる動作のどの位置にいるか

    // Use this for initialization
    void Start()
    {
        State = cPunchObject.PunchState_e.ps_up;

        m_CurAniName = "rightup";
        animation.Play(m_CurAniName);
        animation["stay"].wrapMode = WrapMode.Loop;
        animation["upstay"].wrapMode = WrapMode.Loop;

        cSoundManager.instance.playSound(cResourcesManager.getPunchSound());
    }

    public override void process()
    {
        switch (m_State)
        {
            case PunchState_e.ps_up:
                FixedUpdateUp();
                break;
            case PunchState_e.ps_stay:
                FixedUpdateStay();
                break;
            case PunchState_e.ps_down:
                FixedUpdateDown();
                break;
            case PunchState_e.ps_hit:
                FixedUpdateHit();
                break;
        }

        FixedUpdateAnimation();
    }

    private void FixedUpdateAnimation()
    {
        if (m_Player.updateAnimation() == false)
        {
            if (m_PrevUpdate == true)
            {
                animation[m_CurAniName].speed = 0.0f;
                m_PrevUpdate = false;
            }
        }
        else
        {
            if (m_PrevUpdate == false)
            {
                animation[m_CurAniName].speed = 1.0f;
                m_PrevUpdate = true;
            }
        }
    }

    private void FixedUpdateUp()
    {
        switch (m_UpState)
        {
            // 上がる動作
            case 0:
                // Counts rise ticks so the shot sound can fire on tick 35; the count is zeroed
                // when the rise ends, so a rise shorter than 35 ticks plays no shot sound.
                m_FrameCnt++;

                // 上がり終わったら待機に入る
                if (false == animation.IsPlaying(m_CurAniName))
                {
                    m_CurAniName = "upstay";
                    animation.Play(m_CurAniName);

                    m_UpState = 1;
                    m_FrameCnt = 0;
                }

                if (m_FrameCnt == 35)
                {
                    cSoundManager.instance.playSound(m_PunchShotSound);
                }
                break;

            // 待機
            case 1:
                m_CurTime += Time.deltaTime;

                // Waits the shared difficulty's attack delay, in seconds, in the looping "upstay"
                // pose.
                if (m_CurTime > cPunchDifficulty.instance.m_AttackStayTime)
                {
                    m_CurAniName = "attack";
                    animation.Play(m_CurAniName);

                    m_UpState = 2;
                    m_CurTime = 0;
                }
                break;

            // 攻撃
            case 2:
                m_FrameCnt++;

                if (false == animation.IsPlaying(m_CurAniName))
                {
                    m_CurAniName = "stay";
                    animation.Play(m_CurAniName);

                    m_State = cPunchObject.PunchState_e.ps_stay;
                    m_FrameCnt = 0;
                    m_CurTime = 0.0f;
                }

                // The count restarts at 1 on the first attack tick, so the strike goes out on the
                // tenth; if the attack clip ends first, the count is zeroed above and no strike is
                // sent.
                if (m_FrameCnt == 10)
                {
                    m_Player.PunchDidAttack();
                }
                break;
        }
    }

    private void FixedUpdateStay()
    {
        // m_FrameCnt was zeroed when the attack ended, so this block runs on the first stay tick
        // only; the increment blocks every later tick.
        if (m_FrameCnt == 0)
        {
            m_FrameCnt++;

            // These three states mean the strike landed; any other state, such as the player still
            // in ps_avoid after a successful dodge, makes the target drop at once.
            if
            (
                m_Player.PlayerState != PunchPlayerState_e.ps_punch_down
                && m_Player.PlayerState != PunchPlayerState_e.ps_punch_tremble 
                && m_Player.PlayerState != PunchPlayerState_e.ps_punch_stand
            )
            {
                m_CurAniName = "rightdown";
                animation.Play(m_CurAniName);

                m_State = cPunchObject.PunchState_e.ps_hit;
            }
        }

        m_CurTime += Time.deltaTime;

        // Still checked on the tick that chose ps_hit; ps_hit and ps_down are handled alike in
        // this class, so either label leads to the same destroy when "rightdown" ends.
        if (m_CurTime > m_StayTime)
        {
            m_CurAniName = "rightdown";
            animation.Play(m_CurAniName);

            m_State = cPunchObject.PunchState_e.ps_down;
        }
    }

    private void FixedUpdateDown()
    {
        if (false == animation.IsPlaying(m_CurAniName))
        {
            DestroyObject(this.gameObject);
        }
    }

    private void FixedUpdateHit()
    {
        if (false == animation.IsPlaying(m_CurAniName))
        {
            DestroyObject(this.gameObject);
        }
    }
}
