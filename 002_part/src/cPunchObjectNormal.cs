/*
 * Drives one pop-up target through rise, stay, retreat or knocked-down phases, one process() call
 * per tick, with each phase handler deciding when to move m_State on and which clip to play. A
 * target whose Result was set true skips all of that and loops the "end" clip in ps_result, a
 * state process() has no case for. Hit() is the only way into ps_hit: it freezes the target and
 * the player for six frames, spawns sparks and plays a sound, then the object destroys itself when
 * its knocked-down clip ends. HitTimeCnt reports how many seconds the target has spent inside its
 * hittable window.
 */
using UnityEngine;

public class cPunchObjectNormal : cPunchObject
{
    private bool m_Result;
    /// <summary>
    /// Seconds accumulated while Hit() would succeed, that is after 0.1 s of the rise clip and for
    /// the whole stay; nothing here resets it.
    /// </summary>
    private float m_HitTimeCnt;

    public float HitTimeCnt
    {
        get
        {
            return m_HitTimeCnt;
        }
    }

    // Use this for initialization
    void Start()
    {
        // m_Result is read only here, so Result must be assigned before Start runs, for example
        // straight after Instantiate in the same frame.
        if(m_Result)
        {
            State = cPunchObject.PunchState_e.ps_result;

            m_CurAniName = "end";
            animation.Play(m_CurAniName);
            animation["end"].wrapMode = WrapMode.Loop;
        }
        else
        {
            State = cPunchObject.PunchState_e.ps_up;

            m_CurAniName = "rightup";
            animation.Play(m_CurAniName);
            // Only "stay" is made to loop; the rise, retreat and hit clips have to end on their
            // own, because the phase handlers wait for IsPlaying to turn false before moving on.
            animation["stay"].wrapMode = WrapMode.Loop;

            cSoundManager.instance.playSound(cResourcesManager.getPunchSound());
        }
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
        // Pauses the clip on the first tick the player's updateAnimation() reports false and
        // restarts it on the first tick it reports true; m_PrevUpdate makes each switch happen
        // once per edge, and the restore to speed 1 assumes the clip normally runs at 1.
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
        // Same 0.1 s threshold as Hit(), so the count starts exactly when the target becomes
        // hittable.
        if(animation[m_CurAniName].time > 0.1f)
        {
            m_HitTimeCnt += Time.deltaTime;
        }

        if (false == animation.IsPlaying(m_CurAniName))
        {
            m_CurAniName = "stay";
            animation.Play(m_CurAniName);

            m_State = cPunchObject.PunchState_e.ps_stay;
        }

        if (m_Type == cPunchObjectManager.PunchType_e.pt_punch)
        {
            // Only for an attacking pt_punch target, which the manager never builds with this class:
            // counts every frame of the rise; at frame 15 the player is told it was attacked, once
            // only because the count keeps rising past 15.
            m_FrameCnt++;

            // 待機アニメーションが始まったら攻撃開始
            if (m_FrameCnt == 15)
            {
                m_Player.PunchDidAttack();
            }
        }
    }

    private void FixedUpdateStay()
    {
        // In stay every tick counts toward HitTimeCnt, matching Hit() accepting any stay tick.
        m_HitTimeCnt += Time.deltaTime;

        m_CurTime += Time.deltaTime;

        if (m_CurTime > m_StayTime)
        {
            m_State = cPunchObject.PunchState_e.ps_down;

            m_CurAniName = "rightdown";
            animation.Play(m_CurAniName);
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
        // Hits count while standing or once the rise clip is past 0.1 s; a target already in
        // ps_hit or ps_down fails both tests, so repeat hits are ignored.
        if(m_State == cPunchObject.PunchState_e.ps_stay || (m_State == cPunchObject.PunchState_e.ps_up && animation[m_CurAniName].time > 0.1f))
        {
            m_State = cPunchObject.PunchState_e.ps_hit;

            m_CurAniName = "leftdown";
            animation.Play(m_CurAniName);

            // Freezes the target's clip and the player's shared hit-stop for six ticks so the blow
            // lands with a pause.
            WaitAnimation(6);
            m_Player.WaitAnimation(6);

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

    public bool Result
    {
        set
        {
            m_Result = value;
        }
    }
}
