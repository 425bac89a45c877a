/*
 * Drives a CPU-controlled cCheekPlayer by rolling random move and action choices and writing them
 * into the player's MoveDir, PlayerState and DashAttackOn. Awake sets a difficulty scale tt from
 * global stage settings. It then picks an action type and a move type from which baby the player
 * is, and SetAttackValue and SetMoveValue fill the rate and weight tables from those types once. A
 * caller must invoke process each step, since it is not a Unity message. process holds a move
 * direction for m_AIMoveCnt calls and rolls attack or avoid from range and enemy state, then
 * applies the results through the four Update*KeyState methods in a fixed order. CatchKey gates
 * all of this, and m_ControlEditor swaps in keyboard control.
 */
using UnityEngine;

[RequireComponent(typeof(cCheekPlayer))]
public class cCheekCpuController : MonoBehaviour
{
    public enum actionType_e
    {
        at_attack,
        at_deffence,
        at_normal
    }

    public enum moveType_e
    {
        mt_in,
        mt_out
    }

    private enum moveDir_e
    {
        md_front,
        md_back,
        md_stay
    }

    private cCheekPlayer m_Player;
    /// <summary>
    /// Copied from m_Player.m_EnemyPlayer in Awake; reassigning that field on the player later does
    /// not update this reference.
    /// </summary>
    private cCheekPlayer m_EnemyPlayer;

    // Key Catch.
    private bool m_CatchKey;

    // Key State
    private CheekPlayerMoveDirection_e m_AIMoveDir=CheekPlayerMoveDirection_e.pmd_nothing;

    // AI State
    private int m_AIMoveCnt;
    /// <summary>
    /// Per-call intents, cleared inside process before they are rolled and consumed by the
    /// Update*KeyState methods in the same call.
    /// </summary>
    private bool m_AIAttack;
    private bool m_AIAvoid;
    private bool m_AIDash;
    private bool m_AIDashAttack;
    /// <summary>
    /// Persists across calls: set once a dash-attack roll has been made during the current dash and
    /// cleared whenever the player is not dashing, so each dash gets at most one roll.
    /// </summary>
    private bool m_AICheckDashAttack;
    private bool m_AITaunt;
    
    private Transform m_Transform;

    

    // Temporary AI
    private actionType_e m_ActionType = actionType_e.at_deffence;
    private moveType_e m_MoveType;

    // temporary for multi
    private bool m_CheckEndTaunt;

    /// <summary>
    /// Difficulty scale multiplied into every attack and avoid rate; any inspector value is
    /// overwritten in Awake.
    /// </summary>
    public float tt = 0.2f;

    /// <summary>
    /// Percent chances compared against Random.Range(0, 100): dash when a new front or back move is
    /// rolled, dash attack once per dash, taunt when the conditions in process allow it.
    /// </summary>
    private int dash_ratio = 10;      // dash 확률
    private int dashAttack_ratio = 25;// dash Attack 확률
    private int taunt_ratio = 30;     // 도발 확률
    /// <summary>
    /// Read in process: when CurTime is under 10 and this player is not the stronger one, movement
    /// uses the weak_notime table.
    /// </summary>
    public cTimerUI m_TimerUI;
    /// <summary>
    /// Polled on every process call; each call where getHitItemN returns true adds 20 to the
    /// player's health rate.
    /// </summary>
    public xr_uiSpecialItem m_SPItem;

    // goroi data

    // 공격 버튼
    private float enemy_range_at_att_rate;	// 상대 : 내 사거리 내 : 공격중 : 공격
    private float enemy_range_at_def_rate;	// 상대 : 내 사거리 내 : 공격중 : 방어
    private float enemy_range_no_att_rate;	// 상대 : 내 사거리 내 : 대기중 : 공격
    private float enemy_range_no_def_rate;	// 상대 : 내 사거리 내 : 대기중 : 방어
    private float enemy_range_df_att_rate;	// 상대 : 내 사거리 내 : 방어중 : 공격
    private float enemy_range_df_def_rate;	// 상대 : 내 사거리 내 : 방어중 : 방어

    private float my_range_at_att_rate;		// 상대 : 내 사거리 밖 : 공격중 : 공격
    private float my_range_at_def_rate;		// 상대 : 내 사거리 밖 : 공격중 : 방어
    private float my_range_no_att_rate;		// 상대 : 내 사거리 밖 : 대기중 : 공격
    private float my_range_no_def_rate;		// 상대 : 내 사거리 밖 : 대기중 : 방어
    private float my_range_df_att_rate;		// 상대 : 내 사거리 밖 : 방어중 : 공격
    private float my_range_df_def_rate;		// 상대 : 내 사거리 밖 : 방어중 : 방어

    private float both_range_at_att_rate;	// 상대 : 모두 사거리 내 : 공격중 : 공격
    private float both_range_at_def_rate;	// 상대 : 모두 사거리 내 : 공격중 : 방어
    private float both_range_no_att_rate;	// 상대 : 모두 사거리 내 : 대기중 : 공격
    private float both_range_no_def_rate;	// 상대 : 모두 사거리 내 : 대기중 : 방어
    private float both_range_df_att_rate;	// 상대 : 모두 사거리 내 : 방어중 : 공격
    private float both_range_df_def_rate;	// 상대 : 모두 사거리 내 : 방어중 : 방어

    // 이동 버튼

    private int weak_notime_front;
    /// <summary>
    /// In each table the _front, _back and _stay values are percent weights summing to 100, and a
    /// chosen move lasts base plus Random.Range(0, rand) process calls.
    /// </summary>
    private int weak_notime_front_base;		// move staring point
    private int weak_notime_front_rand;		// move length

    private int weak_notime_back;
    private int weak_notime_back_base;
    private int weak_notime_back_rand;

    private int weak_notime_stay;
    private int weak_notime_stay_base;
    private int weak_notime_stay_rand;

    private int strong_front;
    private int strong_front_base;
    private int strong_front_rand;

    private int strong_back;
    private int strong_back_base;
    private int strong_back_rand;

    private int strong_stay;
    private int strong_stay_base;
    private int strong_stay_rand;

    private int weak_front;
    private int weak_front_base;
    private int weak_front_rand;

    private int weak_back;
    private int weak_back_base;
    private int weak_back_rand;

    private int weak_stay;
    private int weak_stay_base;
    private int weak_stay_rand;



    private void Awake()
    {
        // The cCheekPlayer is guaranteed by RequireComponent; the transform is cached for the
        // bounds check in process.
        m_Player = GetComponent<cCheekPlayer>();
        m_EnemyPlayer = m_Player.m_EnemyPlayer;
        m_Transform = transform;

        // TT Setting
        int rot = Mathf.Clamp(cGlobalManager.instance.Rotation, 0, 47);
        // rot starts as the global Rotation clamped to 0..47; a boss stage adds 3, so it can reach
        // 50.
        if (cGlobalManager.instance.BossStage)
        {
            rot += 3;
        }

        // Multi
        if (cGlobalManager.instance.MultiPlay)
        {
            // A dummy network opponent takes its difficulty straight from the network client,
            // replacing the clamped and boss-adjusted value without any clamping.
            if (cNetworkClient.instance.m_NetworkIsDummy)
            {
                rot = cNetworkClient.instance.m_NetworkDummyDifficulty;
            }
        }
        // tt rises by about 0.0265 per rot step from 0.2 at rot 1; for example rot 11 gives 0.2 +
        // 0.2653 = 0.4653, and rot 0 gives about 0.173.
        tt = 0.02653f*(rot-1) + 0.2f;

        // In single play, stages 1 and 2 replace the formula with fixed low scales of 0.10 and
        // 0.15.
        if (cGlobalManager.instance.MultiPlay == false)
        {
            if (cGlobalManager.instance.Stage == 1)
            {
                tt = 0.10f;
            }
            else if (cGlobalManager.instance.Stage == 2)
            {
                tt = 0.15f;
            }
        }

        // Set Cpu Type
        int babyWho = cGlobalManager.instance.getBabyWho(m_Player.Index);
        // A babyWho outside 0..5 leaves the field defaults: at_deffence actions and mt_in
        // movement, which is the first moveType_e value.
        switch (babyWho)
        {
            case 0: // BN
                m_ActionType = actionType_e.at_attack;
                m_MoveType = moveType_e.mt_in;
                break;
            case 1: // DS
                m_ActionType = actionType_e.at_deffence;
                m_MoveType = moveType_e.mt_out;
                break;
            case 2: // BS
                m_ActionType = actionType_e.at_deffence;
                m_MoveType = moveType_e.mt_in;
                break;
            case 3: // DN
                m_ActionType = actionType_e.at_normal;
                m_MoveType = moveType_e.mt_out;
                break;
            case 4: // AS
                m_ActionType = actionType_e.at_attack;
                m_MoveType = moveType_e.mt_out;
                break;
            case 5: // AN
                m_ActionType = actionType_e.at_normal;
                m_MoveType = moveType_e.mt_in;
                break;
        }

        // Both table fillers read m_ActionType and m_MoveType, so they must run after the switch
        // above.
        SetAttackValue();
        SetMoveValue();
    }

    /// <summary>
    /// One AI step. Move rolling, the dash-attack roll, the bounds override and the action roll run
    /// in sequence and feed the flags that the four Update*KeyState calls at the end apply to the
    /// player.
    /// </summary>
    public void process()
    {
        // While keys are not caught, the player is forced idle and the end-of-round taunt check is
        // rearmed, so a later round can taunt again.
        if (m_CatchKey == false)
        {
            m_Player.PlayerState = CheekPlayerState_e.ps_idle;
            m_CheckEndTaunt = false;
            return;
        }

        // Keyboard control replaces the AI completely, skipping the flag resets and leaving the
        // move counter untouched.
        if (m_ControlEditor == true)
        {
            ControlInEditor();
            return;
        }

        // 전체 초기화..
        m_AIDash = false;
        // Clearing these here makes dash and stay taunts one-call requests: they can only be asked
        // for on the call that rolls a new move.
        m_AIDashAttack = false;
        m_AITaunt = false;

        // move 값 만들기
        if (m_AIMoveCnt == 0)
        {
            // A new move is rolled only when the counter is 0; m_AIMoveCnt starts at 0, so the
            // first call always rolls.
            moveDir_e newMoveDir = moveDir_e.md_stay;
            int r = Random.Range(0, 100);

            // Uses the strong table when the enemy's health rate divided by its max health is
            // below this player's; equal fractions fall into the weak branch.
            if (m_EnemyPlayer.getHealthRate() / m_EnemyPlayer.getMaxHealth() < m_Player.getHealthRate() / m_Player.getMaxHealth())
            {
                // r is tested against cumulative weights: with mt_in strong weights 40/25/35, r
                // 0-39 gives front, 40-64 gives back and 65-99 gives stay.
                if (r < strong_front)
                {
                    newMoveDir = moveDir_e.md_front;
                    // For example, base 16 and rand 32 give a duration of 16 to 47 calls, because
                    // the int form of Random.Range excludes its upper bound.
                    m_AIMoveCnt = Random.Range(0, strong_front_rand) + strong_front_base;
                }

                else if (r < strong_front + strong_back)
                {
                    newMoveDir = moveDir_e.md_back;
                    m_AIMoveCnt = Random.Range(0, strong_back_rand) + strong_back_base;
                }

                else
                {
                    newMoveDir = moveDir_e.md_stay;
                    m_AIMoveCnt = Random.Range(0, strong_stay_rand) + strong_stay_base;

                    // A taunt here needs a stay roll, inTauntRange and a 30% roll.
                    if (m_Player.inTauntRange() == true)
                    {
                        int taunt = Random.Range(0, 100);
                        if (taunt < taunt_ratio)
                        {
                            m_AITaunt = true;
                        }
                    }

                }
            }

            else
            {
                // The notime table never picks back, because its back weight is 0 in both move
                // types.
                if (m_TimerUI.CurTime < 10.0f)
                {
                    if (r < weak_notime_front)
                    {
                        newMoveDir = moveDir_e.md_front;
                        m_AIMoveCnt = Random.Range(0, weak_notime_front_rand) + weak_notime_front_base;
                    }

                    else if (r < weak_notime_front + weak_notime_back)
                    {
                        newMoveDir = moveDir_e.md_back;
                        m_AIMoveCnt = Random.Range(0, weak_notime_back_rand) + weak_notime_back_base;
                    }

                    else
                    {
                        newMoveDir = moveDir_e.md_stay;
                        m_AIMoveCnt = Random.Range(0, weak_notime_stay_rand) + weak_notime_stay_base;
                    }
                }

                else
                {
                    if (r < weak_front)
                    {
                        newMoveDir = moveDir_e.md_front;
                        m_AIMoveCnt = Random.Range(0, weak_front_rand) + weak_front_base;
                    }

                    else if (r < weak_front + weak_back)
                    {
                        newMoveDir = moveDir_e.md_back;
                        m_AIMoveCnt = Random.Range(0, weak_back_rand) + weak_back_base;
                    }

                    else
                    {
                        newMoveDir = moveDir_e.md_stay;
                        m_AIMoveCnt = Random.Range(0, weak_stay_rand) + weak_stay_base;
                    }
                }
            }

            // A dash is rolled only for front or back moves, and succeeds 10% of the time.
            if (newMoveDir != moveDir_e.md_stay)
            {
                int dash = Random.Range(0, 100);
                if (dash < dash_ratio)
                {
                    m_AIDash = true;
                }
            }

            // Front and back are relative to the player's side: front is right for the left player
            // and left for the right one, and stay maps to pmd_stopWait.
            if (m_Player.isLeft == true)
            {
                // change
                if (newMoveDir == moveDir_e.md_front)
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_right;
                else if (newMoveDir == moveDir_e.md_back)
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_left;
                else
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_stopWait;
            }

            else
            {
                if (newMoveDir == moveDir_e.md_front)
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_left;
                else if (newMoveDir == moveDir_e.md_back)
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_right;
                else
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_stopWait;
            }
        }

        // dash Attack 값 만들기
        if (m_Player.PlayerState == CheekPlayerState_e.ps_dash)
        {
            // A dash attack is considered only while dashing toward the front and while the enemy
            // reports inDashAttackRange.
            if ((m_Player.isLeft == true && m_AIMoveDir == CheekPlayerMoveDirection_e.pmd_right) ||
                (m_Player.isLeft == false && m_AIMoveDir == CheekPlayerMoveDirection_e.pmd_left))
            {
                if (m_AICheckDashAttack == false && m_EnemyPlayer.inDashAttackRange() == true)
                {
                    int dashAttack = Random.Range(0, 100);
					CobDebug.Log("DashAttackRand : "+ dashAttack);

                    if (dashAttack < dashAttack_ratio)
                    {
                        m_AIDashAttack = true;
                    }

                    // Marked even when the roll fails, so the 25% chance is taken once per dash
                    // rather than on every call.
                    m_AICheckDashAttack = true;
                }
            }
        }
        else
        {
            m_AICheckDashAttack = false;
        }

        // out of bounds
        if (Mathf.Abs(m_Transform.position.x) > 1.5f)
        {
            // Beyond |x| 1.5 the held direction is overwritten on every call. Random.Range(0, 3)
            // yields 0, 1 or 2, so two calls in three push front and one stops.
            if (Random.Range(0, 3) != 0)
            {
                if (m_Player.isLeft == true)
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_right;
                else
                    m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_left;
            }

            else
            {
                m_AIMoveDir = CheekPlayerMoveDirection_e.pmd_stopWait;
            }
        }

        // Counts down once per call, and the next call rolls a new move when it reaches 0; any
        // bounds override stays in m_AIMoveDir until then.
        --m_AIMoveCnt;

        // action 값 만들기
        m_AIAttack = false;
        m_AIAvoid = false;

        // The range case picks the table: both_range_* when both players are in range,
        // enemy_range_* when only m_Player.inAttackRange is true, my_range_* when only the enemy's
        // is true; with neither, attack and avoid stay false.
        if (m_Player.inAttackRange() && m_EnemyPlayer.inAttackRange())
        {
            // Within each case the enemy's state picks the row: attack or dashAttack uses at,
            // avoid uses df, and anything else uses no.
            if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_attack ||
                m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_dashAttack)
            {
                int r = Random.Range(0, 100);
                // Rates are scaled by tt, truncated, then tested in sequence. With at_attack and
                // tt 0.2, 10*0.2 = 2 and 22.5*0.2 truncates to 4, so r 0-1 attacks, r 2-3 avoids
                // and r 4-99 does nothing.
                if (r < (int)(both_range_at_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(both_range_at_def_rate*tt))
                    m_AIAvoid = true;
            }

            else if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_avoid)
            {
                int r = Random.Range(0, 100);
                if (r < (int)(both_range_df_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(both_range_df_def_rate*tt))
                    m_AIAvoid = true;
            }

            else
            {
                int r = Random.Range(0, 100);
                if (r < (int)(both_range_no_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(both_range_no_def_rate*tt))
                    m_AIAvoid = true;
            }
        }

		else if (m_Player.inAttackRange() && !m_EnemyPlayer.inAttackRange())
        {
            if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_attack ||
                m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_dashAttack)
            {
                int r = Random.Range(0, 100);
                // The enemy_range att rates are 0 in every action type, so this case can only
                // produce an avoid, and the df row does nothing since its def rate is also 0.
                if (r < (int)(enemy_range_at_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(enemy_range_at_def_rate*tt))
                    m_AIAvoid = true;
            }

            else if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_avoid)
            {
                int r = Random.Range(0, 100);
                if (r < (int)(enemy_range_df_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(enemy_range_df_def_rate*tt))
                    m_AIAvoid = true;
            }

            else
            {
                int r = Random.Range(0, 100);
                if (r < (int)(enemy_range_no_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(enemy_range_no_def_rate*tt))
                    m_AIAvoid = true;
            }
        }

		else if (!m_Player.inAttackRange() && m_EnemyPlayer.inAttackRange())
        {
            if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_attack ||
                m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_dashAttack)
            {
                int r = Random.Range(0, 100);
                // In every my_range row the att and def rates are equal, so the def threshold
                // never exceeds the att one and only an attack can result here.
                if (r < (int)(my_range_at_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(my_range_at_def_rate*tt))
                    m_AIAvoid = true;
            }

            else if (m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_avoid)
            {
                int r = Random.Range(0, 100);
                if (r < (int)(my_range_df_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(my_range_df_def_rate*tt))
                    m_AIAvoid = true;
            }

            else
            {
                int r = Random.Range(0, 100);
                if (r < (int)(my_range_no_att_rate*tt))
                    m_AIAttack = true;
                else if (r < (int)(my_range_no_def_rate*tt))
                    m_AIAvoid = true;
            }
        }

        // Once the enemy's health rate is 0 or less, attack and avoid are suppressed. In
        // multiplayer, the first call that finds the enemy down while this player is idle or
        // walking rolls a 30% taunt and sets the flag, so this happens once.
        if(m_EnemyPlayer.getHealthRate() <= 0.0f )
        {
            if (m_CheckEndTaunt == false && m_EnemyPlayer.PlayerState == CheekPlayerState_e.ps_down ){
                if( m_Player.PlayerState == CheekPlayerState_e.ps_idle || m_Player.PlayerState == CheekPlayerState_e.ps_walk ){
				    if (cGlobalManager.instance.MultiPlay ){
                        int taunt = Random.Range(0, 100);
                        if ( taunt < taunt_ratio ){
                            m_AITaunt = true;
                        }
					    m_CheckEndTaunt = true;
				    }
                }
            }
            m_AIAttack = false;
            m_AIAvoid = false;
        }

        // The order matters: UpdateMoveKeyState may set walk, dash or idle, UpdateActionKeyState
        // reads that state, and the dash-attack check needs the dash state.
        UpdateMoveKeyState();
        UpdateActionKeyState();
        UpdateDashAttackKeyState();
        UpdateItemKeyState();
    }

    /// <summary>
    /// Steers only from idle or walk, so other states such as attack, avoid or dash continue
    /// untouched. A left or right intent walks, or dashes when requested and CanUseDash allows it;
    /// any other direction sets idle.
    /// </summary>
    void UpdateMoveKeyState()
    {
        if (m_Player.PlayerState != CheekPlayerState_e.ps_idle && m_Player.PlayerState != CheekPlayerState_e.ps_walk)
            return;

        // process
		if (m_AIMoveDir == CheekPlayerMoveDirection_e.pmd_left || m_AIMoveDir == CheekPlayerMoveDirection_e.pmd_right)
        {
			m_Player.MoveDir = m_AIMoveDir;
			if (m_AIDash == true && m_Player.CanUseDash == true) { m_Player.PlayerState = CheekPlayerState_e.ps_dash; }
			else { m_Player.PlayerState = CheekPlayerState_e.ps_walk; }
        }
		else { m_Player.PlayerState = CheekPlayerState_e.ps_idle; }
    }

    /// <summary>
    /// From idle or walk, attack takes priority over avoid, which takes priority over a taunt
    /// allowed by CanUseTaunt. During an attack or avoid, a new attack or avoid request is applied
    /// only when CanAttackWhileAttack is true.
    /// </summary>
    void UpdateActionKeyState()
    {
        // When player is idle or move
        if (m_Player.PlayerState == CheekPlayerState_e.ps_idle || m_Player.PlayerState == CheekPlayerState_e.ps_walk)
        {
            if (m_AIAttack == true){ m_Player.PlayerState = CheekPlayerState_e.ps_attack; }
            else if (m_AIAvoid == true) { m_Player.PlayerState = CheekPlayerState_e.ps_avoid; }
            else if (m_AITaunt == true && m_Player.CanUseTaunt == true){ m_Player.PlayerState = CheekPlayerState_e.ps_taunt;}
        }

        // When player is attack or avoid
        else if (m_Player.PlayerState == CheekPlayerState_e.ps_attack || m_Player.PlayerState == CheekPlayerState_e.ps_avoid)
        {
            if (m_AIAttack == true)
            {
                if (m_Player.CanAttackWhileAttack == true){ m_Player.PlayerState = CheekPlayerState_e.ps_attack; }
                return;
            }

            if (m_AIAvoid == true)
            {
                if (m_Player.CanAttackWhileAttack == true) { m_Player.PlayerState = CheekPlayerState_e.ps_avoid; }
                return;
            }
        }
    }

    /// <summary>
    /// Sets DashAttackOn only when the player allows dash attacks, this call rolled one, and the
    /// player is still dashing after UpdateMoveKeyState.
    /// </summary>
    void UpdateDashAttackKeyState()
    {
        // Can Use Dash Attack
        if (m_Player.CanUseDashAttack == false) return;

        // CatchKey?
        if (m_AIDashAttack == false) return;

        if (m_Player.PlayerState == CheekPlayerState_e.ps_dash)
        {
            m_Player.DashAttackOn = true;
        }
    }

    void UpdateItemKeyState()
    {
        if (m_SPItem.getHitItemN() == true)
        {
            m_Player.AddHealthRate(20.0f);
        }
    }

    /// <summary>
    /// Set from outside; false makes process hold the player idle.
    /// </summary>
    public bool CatchKey
    {
        get { return m_CatchKey; }
        set { m_CatchKey = value; }
    }

    /// <summary>
    /// When true, process hands control to ControlInEditor instead of the AI.
    /// </summary>
    public bool m_ControlEditor;
    /// <summary>
    /// Uses the same idle-or-walk guard as the AI. G and H walk while held, otherwise the player
    /// goes idle. J, K and L then set attack, avoid and taunt on the frame they are pressed, in
    /// that order, so the later key wins when several are pressed together.
    /// </summary>
    private void ControlInEditor()
    {
        // Baby are moving...
        if (m_Player.PlayerState != CheekPlayerState_e.ps_idle && m_Player.PlayerState != CheekPlayerState_e.ps_walk)
            return;

        if (Input.GetKey(KeyCode.G))
        {
            m_Player.MoveDir = CheekPlayerMoveDirection_e.pmd_left;
			m_Player.PlayerState = CheekPlayerState_e.ps_walk;
        }

        else if (Input.GetKey(KeyCode.H))
        {
            m_Player.MoveDir = CheekPlayerMoveDirection_e.pmd_right;
			m_Player.PlayerState = CheekPlayerState_e.ps_walk;
        }

        else
        {
			m_Player.PlayerState = CheekPlayerState_e.ps_idle;
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            m_Player.PlayerState = CheekPlayerState_e.ps_attack;
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            m_Player.PlayerState = CheekPlayerState_e.ps_avoid;
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            m_Player.PlayerState = CheekPlayerState_e.ps_taunt;
        }


    }

    /// <summary>
    /// Fills the 18 rate fields for the action type; each value is a percent before tt scaling in
    /// process. Attack rates are highest for at_attack and lowest for at_deffence, except the
    /// enemy_range ones, which are 0 in all three types.
    /// </summary>
    void SetAttackValue()
    {
        switch (m_ActionType)
        {
            case actionType_e.at_attack:
                enemy_range_at_att_rate = 0; enemy_range_at_def_rate = 17.5f;
                enemy_range_no_att_rate = 0; enemy_range_no_def_rate = 13.75f;
                enemy_range_df_att_rate = 0; enemy_range_df_def_rate = 0.0f;

                my_range_at_att_rate = 16.25f; my_range_at_def_rate = 16.25f;
                my_range_no_att_rate = 20; my_range_no_def_rate = 20;
                my_range_df_att_rate = 16.25f; my_range_df_def_rate = 16.25f;

                both_range_at_att_rate = 10; both_range_at_def_rate = 22.5f;
                both_range_no_att_rate = 17.5f; both_range_no_def_rate = 22.5f;
                both_range_df_att_rate = 10; both_range_df_def_rate = 10;
                break;

            case actionType_e.at_deffence:
                enemy_range_at_att_rate = 0; enemy_range_at_def_rate = 20;
                enemy_range_no_att_rate = 0; enemy_range_no_def_rate = 16.25f;
                enemy_range_df_att_rate = 0; enemy_range_df_def_rate = 0.0f;

                my_range_at_att_rate = 11.25f; my_range_at_def_rate = 11.25f;
                my_range_no_att_rate = 17.5f; my_range_no_def_rate = 17.5f;
                my_range_df_att_rate = 11.25f; my_range_df_def_rate = 11.25f;

                both_range_at_att_rate = 5; both_range_at_def_rate = 22.5f;
                both_range_no_att_rate = 12.5f; both_range_no_def_rate = 22.5f;
                both_range_df_att_rate = 5; both_range_df_def_rate = 5;
                break;

            case actionType_e.at_normal:
                enemy_range_at_att_rate = 0; enemy_range_at_def_rate = 18.75f;
                enemy_range_no_att_rate = 0; enemy_range_no_def_rate = 15.0f;
                enemy_range_df_att_rate = 0; enemy_range_df_def_rate = 0.0f;

                my_range_at_att_rate = 15; my_range_at_def_rate = 15;
                my_range_no_att_rate = 18.75f; my_range_no_def_rate = 18.75f;
                my_range_df_att_rate = 15; my_range_df_def_rate = 15;

                both_range_at_att_rate = 7.5f; both_range_at_def_rate = 22.5f;
                both_range_no_att_rate = 15.5f; both_range_no_def_rate = 22.5f;
                both_range_df_att_rate = 7.5f; both_range_df_def_rate = 7.5f;
                break;
        }
    }

    /// <summary>
    /// Fills move weights and durations for the move type. When strong, mt_in leans front (40
    /// front, 25 back) and mt_out leans back (25 front, 45 back). The weak tables are 45/25 for
    /// mt_in and 35/35 for mt_out, and notime front weights are 90 and 80.
    /// </summary>
    void SetMoveValue()
    {


        switch (m_MoveType)
        {
            case moveType_e.mt_in:
                // only notime
                weak_notime_front = 90; weak_notime_back = 0; weak_notime_stay = 10;
                weak_notime_front_base = 16; weak_notime_back_base = 0; weak_notime_stay_base = 8;
                weak_notime_front_rand = 32; weak_notime_back_rand = 0; weak_notime_stay_rand = 16;

                // strong at notime
                strong_front = 40; strong_back = 25; strong_stay = 35;
                strong_front_base = 16; strong_back_base = 16; strong_stay_base = 16;
                strong_front_rand = 32; strong_back_rand = 16; strong_stay_rand = 32;

                // weak at all range
                weak_front = 45; weak_back = 25; weak_stay = 30;
                weak_front_base = 16; weak_back_base = 16; weak_stay_base = 16;
                weak_front_rand = 32; weak_back_rand = 16; weak_stay_rand = 32;
                break;

            case moveType_e.mt_out:
                // only notime
                weak_notime_front = 80; weak_notime_back = 0; weak_notime_stay = 20;
                weak_notime_front_base = 16; weak_notime_back_base = 0; weak_notime_stay_base = 8;
                weak_notime_front_rand = 32; weak_notime_back_rand = 0; weak_notime_stay_rand = 16;

                // strong at notime
                strong_front = 25; strong_back = 45; strong_stay = 30;
                strong_front_base = 16; strong_back_base = 16; strong_stay_base = 16;
                strong_front_rand = 16; strong_back_rand = 32; strong_stay_rand = 32;

                // weak at all range
                weak_front = 35; weak_back = 35; weak_stay = 30;
                weak_front_base = 16; weak_back_base = 16; weak_stay_base = 16;
                weak_front_rand = 32; weak_back_rand = 32; weak_stay_rand = 32;
                break;
        }
    }
}
