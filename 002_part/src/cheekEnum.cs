/*
 * Declares four cheek move directions (pmd_max equals 4) and fifteen cheek player states (ps_max
 * equals 15).
 */
using UnityEngine;

public enum CheekPlayerMoveDirection_e
{
    pmd_left = 0,
    pmd_right,
    pmd_stopWait,
    pmd_nothing,
    pmd_max
}

public enum CheekPlayerState_e
{
	ps_idle,
	ps_walk,
	ps_backwalk,
	ps_attack,
	ps_avoid,
	ps_damage,
	ps_down,
	ps_die,
	ps_dash,
	ps_dashAttack,
	ps_getup,
	ps_win,
	ps_lose,
    ps_enter,
    ps_taunt,
	ps_max
}
