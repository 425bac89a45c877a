/*
 * Lists eight BALA states numbered 0 to 7; sBALA_NUM equals 8, their count.
 */
using UnityEngine;

public enum BALASTATE
{
	sBALA_IDLE = 0, 
	sBALA_WALK, 
    sBALA_WALK2, 
	sBALA_JUMP, 
	sBALA_FALL, 
	sBALA_END, 
	sBALA_WIN, 
	sBALA_LOSE, 
	sBALA_NUM
}
