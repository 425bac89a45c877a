using UnityEngine;

/// <summary>
/// Player states in the punch event; unlike the others this enum has no count entry.
/// </summary>
public enum PunchPlayerState_e
{
	ps_idle = 0,
	ps_attack,
	ps_avoid,
	ps_damage,
	ps_down,
	ps_bomb_down,
	ps_bomb_stand,
	ps_bomb_tremble,
	ps_punch_down,
	ps_punch_stand,		// 펀치 다운 NPC 갯수 유지
	ps_punch_tremble,	
	ps_gesture,			// 어필을 하고 싶을때
    ps_enter,
    ps_win,
    ps_lose,
}

/// <summary>
/// Stages of a punch match, in the same order as cheekGameState_e.
/// </summary>
enum punchGameState_e
{
	pgs_start,			// 초기화
	pgs_wait,			// 입장하기전 기다린다.s
	pgs_enter,			// 입장
	pgs_stage_info,         // 스테이지 정보
    pgs_ready,          // 게임시작준비
	pgs_game,
	pgs_semiEnd,        // 게임을 끓내야 할때
	pgs_end,
    pgs_result          // 결과표 만들기
}
