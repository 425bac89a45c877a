/*
 * Runs a punching target that rises, holds for the difficulty's attack delay, strikes the player
 * ten ticks into its attack clip, then stays for m_StayTime seconds before dropping out. It never
 * checks whether its strike landed, and it can itself be hit: Hit() accepts blows while it stays
 * or once the ps_up counter passes 56, then knocks it down, freezes it and the player for six
 * ticks and spawns sparks. m_UpState sequences the rise, wait and attack inside ps_up. ps_down and
 * ps_hit both end by destroying the object once the playing clip finishes.
 */
using UnityEngine;

public class cPunchObjectPunch2 : cPunchObject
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
        // m_PrevUpdate keeps the last answer, so speed is written only on the tick the hit-stop
        // starts or ends, and the clip resumes at speed 1.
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
                // Rise ticks; zeroed when the rise clip ends, so tick 35 and its shot sound are
                // reached only by a rise at least that long.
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

                // m_CurTime is zeroed on leaving so the attack step and the stay timer after it
                // start from 0.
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

                // Counting restarts at 1 on the first attack tick, so the strike goes out on the
                // tenth, unless the attack clip ended first and the count was just zeroed.
                if (m_FrameCnt == 10)
                {
                    m_Player.PunchDidAttack();
                }
                break;
        }
    }

    private void FixedUpdateStay()
    {
        // Unlike the ps_up steps, stay has no early exit here; only a hit or the m_StayTime timer
        // ends it.
        m_CurTime += Time.deltaTime;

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

    public override void Hit()
    {
        // m_FrameCnt is zeroed when the rise ends and does not move during "upstay", so above 56
        // can only be met by a rise or attack clip lasting past 56 ticks; in stay any hit counts.
        // A target in ps_hit or ps_down fails both tests, so it is knocked down at most once.
        if (m_State == cPunchObject.PunchState_e.ps_stay || (m_State == cPunchObject.PunchState_e.ps_up && m_FrameCnt > 56))
        {
            m_State = cPunchObject.PunchState_e.ps_hit;

            // Starting a new clip makes FixedUpdateHit wait for "leftdown" to finish before
            // destroying the object.
            m_CurAniName = "leftdown";
            animation.Play(m_CurAniName);

            WaitAnimation(6);
            m_Player.WaitAnimation(6);

            // Sparks appear 0.25 above and 0.1 along negative z from the target's pivot.
            Vector3 position = new Vector3(0.0f, 0.25f, -0.1f);

            Instantiate
                (
                    m_Player.m_SparkParticle,
                    transform.position + position,
                    Quaternion.identity
                );

            Instantiate
                (
                    m_Creator.m_SparkEffectPrefab,
                    transform.position + position,
                    Quaternion.identity
                );

            cSoundManager.instance.playSound(cResourcesManager.getEggFungSound());
        }
    }
}
