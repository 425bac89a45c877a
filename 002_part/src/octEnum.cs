/*
 * Declares eighteen OCTO states with sOCTO_NUM equal to 18, the cheek game's phases in their
 * listed order from start to result, and six cheek input keys with ck_max equal to 6.
 */
using UnityEngine;

public enum OCTOSTATE
{
	sOCTO_IDLE = 0, 
	sOCTO_JUMP, 
	sOCTO_LOSE, 
	sOCTO_PAIN, 
	sOCTO_ROLL, 
	sOCTO_SHAKE, 
	sOCTO_SLIDE, 
	sOCTO_STAND, 
	sOCTO_START, 
	sOCTO_TREMBLE, 
	sOCTO_TUMBLE, 
	sOCTO_VERTICAL, 
	sOCTO_WIN, 
	sOCTO_STARTIDLE, 
	sOCTO_ENDIDLE, 
	sOCTO_BASE, 
	sOCTO_ATTACH, 
	sOCTO_DETACH,
	sOCTO_NUM
};

public enum cheekGameState_e
{
	cgs_start,			// 초기화
	cgs_wait,			// 입장하기전 기다린다.s
	cgs_enter,			// 입장
    cgs_stage_info,     // 스테이지 정보
    cgs_ready,          // 게임시작준비
	cgs_game,
    cgs_semiEnd,        // 게임을 끓내야 할때
	cgs_end,
    cgs_result          // 결과표 만들기
}

public enum cheekKey_e
{
    ck_left,
    ck_right,
    ck_avoid,
    ck_attack,
    ck_taunt,
    ck_item,
    ck_max
}
