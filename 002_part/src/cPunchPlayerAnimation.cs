/*
 * Plays the player's legacy Animation clips from the cPunchPlayer state on its parent object and
 * moves some of those states on when their clip finishes. Each process() call first asks the
 * player whether the shared hit-stop is active; while it is, the current clip is frozen and pinned
 * and nothing else runs. Otherwise UpdateAnimation cross-fades to a new clip only when the state
 * has changed, then UpdateState sends finished attack, avoid, gesture, stand and fall states to
 * idle or to a hanging pose. pauseAnimation and resumeAnimation are a separate freeze with their
 * own saved speed.
 */
using UnityEngine;

public class cPunchPlayerAnimation : MonoBehaviour
{
    // プレイヤー
    private cPunchPlayer m_Player;

    // アニメーション用
    private string m_CurAniName = "idle";
    private PunchPlayerState_e m_PrevState;
    private bool m_PrevUpdate = true;
    private float m_PrevUpdateSpeed = 1.0f;
    private float m_AniTime;

    // Use this for initialization
    void Start()
    {
        animation["idle"].wrapMode = WrapMode.Loop;
        animation["idle"].speed = 1.0f;

        // Clips whose end UpdateState waits for use ClampForever, which holds the last frame
        // instead of stopping, so their time can reach length.
        animation["attackR"].wrapMode = WrapMode.ClampForever;
        animation["avoid"].wrapMode = WrapMode.ClampForever;
        animation["win"].wrapMode = WrapMode.Loop;
        animation["lose"].wrapMode = WrapMode.Loop;
        animation["bomb_down"].wrapMode = WrapMode.ClampForever;
        animation["bomb_stand"].wrapMode = WrapMode.ClampForever;
        animation["bomb_tremble"].wrapMode = WrapMode.Loop;
        animation["punch_down"].wrapMode = WrapMode.ClampForever;
        animation["punch_stand"].wrapMode = WrapMode.ClampForever;
        animation["dieL"].wrapMode = WrapMode.Loop;
        animation["gesture"].wrapMode = WrapMode.ClampForever;
        animation["right_down"].wrapMode = WrapMode.ClampForever;
        animation["right_stand"].wrapMode = WrapMode.ClampForever;
        animation["dieR"].wrapMode = WrapMode.Loop;



        // Expects to sit on a child of the object carrying cPunchPlayer; otherwise m_Player stays
        // null and process() does nothing.
        m_Player = transform.parent.GetComponent<cPunchPlayer>();
        if (cClientInfo.instance.BabyWho == 4)
        {
            // The speed saved in process() keeps this 1.2 across hit-stops.
            animation["attackR"].speed = 1.2f;
        }
        animation.Play(m_CurAniName);
    }

    public void process()
    {
        if (null == m_Player)
        {
            return;
        }

        if (false == m_Player.updateAnimation())
        {
            if (m_PrevUpdate == true)
            {
                // The speed is saved rather than assumed to be 1, so a faster clip such as attackR
                // at 1.2 resumes at its own rate.
                m_PrevUpdateSpeed = animation[m_CurAniName].speed;
                animation[m_CurAniName].speed = 0.0f;
                m_PrevUpdate = false;
            }

            if ("attackL" == m_CurAniName || "attackR" == m_CurAniName)
            {
                // Attack clips are pinned at the strike pose: a 1/60 s frame times AttackHitAniFrame.
                // At 60 fps and 14 frames that is about 0.233 s.
                animation[m_CurAniName].time = (1.0f / 60.0f) * (float)m_Player.AttackHitAniFrame;
            }
            else
            {
                // m_AniTime is only ever set to 0, on each clip change, so other clips are held at
                // their start while frozen.
                animation[m_CurAniName].time = m_AniTime;
            }

            return;
        }
        else
        {
            if (m_PrevUpdate == false)
            {
                animation[m_CurAniName].speed = m_PrevUpdateSpeed;
                m_PrevUpdate = true;
            }
        }

        // The clip is chosen before the state check, so a state changed by UpdateState gets its
        // clip on the next call.
        UpdateAnimation();
        UpdateState();
    }

    private void UpdateState()
    {
        PunchPlayerState_e state = m_Player.PlayerState;

        switch (state)
        {
            case PunchPlayerState_e.ps_attack:
            case PunchPlayerState_e.ps_avoid:
            case PunchPlayerState_e.ps_bomb_stand:
            case PunchPlayerState_e.ps_punch_stand:
                // アニメーションが完了したらＩｄｌｅに移行する
                if (animation[m_CurAniName].time >= animation[m_CurAniName].length)
                {
                    m_Player.PlayerState = PunchPlayerState_e.ps_idle;
                }
                break;

            case PunchPlayerState_e.ps_gesture:
            case PunchPlayerState_e.ps_enter:
                // グレートアニメーションが完了したらＩｄｌｅに移行する
                if (animation[m_CurAniName].time >= animation[m_CurAniName].length)
                {
                    m_Player.PlayerState = PunchPlayerState_e.ps_idle;
                }

                break;


            // Falls lead to a hanging pose rather than idle; ps_punch_stand and ps_bomb_stand then
            // return to idle when their own clip ends, while the tremble, win and lose states have
            // no exit here.
            case PunchPlayerState_e.ps_bomb_down:
                // アニメーションが完了したらぶら下がりに移行する
                if (animation[m_CurAniName].time >= animation[m_CurAniName].length)
                {
                    m_Player.PlayerState = PunchPlayerState_e.ps_bomb_stand;
                }
                break;


            case PunchPlayerState_e.ps_punch_down:
                // アニメーションが完了したらぶら下がりに移行する
                if (animation[m_CurAniName].time >= animation[m_CurAniName].length)
                {
                    m_Player.PlayerState = PunchPlayerState_e.ps_punch_stand;
                }
                break;

        }
    }

    private void UpdateAnimation()
    {
        PunchPlayerState_e state = m_Player.PlayerState;

        // Only a change of state restarts a clip; staying in one state never replays it.
        if (m_PrevState == state)
        {
            return;
        }

        // Default fade of 0.1 s; action clips use 0 and switch at once.
        float timer = 0.1f;

        switch (state)
        {
            case PunchPlayerState_e.ps_idle:
                m_CurAniName = "idle";
                break;

            case PunchPlayerState_e.ps_attack:
                m_CurAniName = "attackR";
                timer = 0.0f;
                break;

            case PunchPlayerState_e.ps_avoid:
                m_CurAniName = "avoid";
                timer = 0.0f;
                break;


            case PunchPlayerState_e.ps_bomb_down:
                m_CurAniName = "bomb_down";
                timer = 0.0f;
                break;

            case PunchPlayerState_e.ps_bomb_stand:
                m_CurAniName = "bomb_stand";
                break;

            case PunchPlayerState_e.ps_bomb_tremble:
                m_CurAniName = "bomb_tremble";
                break;

            case PunchPlayerState_e.ps_punch_down:
                // SideHitObject picks the right-side fall, hang and tremble variants.
                if (m_Player.m_PunchObjectManager.SideHitObject)
                {
                    m_CurAniName = "right_down";
                }
                else
                {
                    m_CurAniName = "punch_down";
                }
                break;

            case PunchPlayerState_e.ps_punch_stand:
                if (m_Player.m_PunchObjectManager.SideHitObject)
                {
                    m_CurAniName = "right_stand";
                }
                else
                {
                    m_CurAniName = "punch_stand";
                }
                break;

            case PunchPlayerState_e.ps_punch_tremble:
                if (m_Player.m_PunchObjectManager.SideHitObject)
                {
                    m_CurAniName = "dieR";
                }
                else
                {
                    m_CurAniName = "dieL";
                }
                break;

            case PunchPlayerState_e.ps_gesture:
                m_CurAniName = "gesture";
                timer = 0.1f;
                break;

            case PunchPlayerState_e.ps_win:
                m_CurAniName = "win";
                timer = 0.0f;
                break;

            case PunchPlayerState_e.ps_lose:
                m_CurAniName = "lose";
                timer = 0.0f;
                break;

            case PunchPlayerState_e.ps_enter:
                // The entrance reuses the gesture clip, and UpdateState sends ps_enter to idle
                // when it ends.
                m_CurAniName = "gesture";
                break;
        }

        m_AniTime = 0.0f;

        animation.CrossFade(m_CurAniName, timer);
        m_PrevState = state;
    }

    private bool m_PrevPause;
    private float m_PrevPauseSpeed;

    public void pauseAnimation()
    {
        // Saves the speed once; repeated calls keep the first saved value until resumeAnimation
        // runs.
        if(false == m_PrevPause)
        {
            m_PrevPauseSpeed = animation[m_CurAniName].speed;
            animation[m_CurAniName].speed = 0.0f;
            m_PrevPause = true;
        }
    }

    public void resumeAnimation()
    {
        if (m_PrevPause == true)
        {
            // The speed is restored onto whatever clip m_CurAniName names now, which is the paused
            // clip only if no state change came in between.
            animation[m_CurAniName].speed = m_PrevPauseSpeed;
            m_PrevPause = false;
        }
    }
}
