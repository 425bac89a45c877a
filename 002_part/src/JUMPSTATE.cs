/*
 * Lists nine JUMP states numbered 0 to 8; sJUMP_NUM equals 9.
 */
using UnityEngine;

public enum JUMPSTATE
{
	sJUMP_IDLE = 0, 
	sJUMP_JUMP, 
	sJUMP_JUMPROLL, 
	sJUMP_DOWN, 
	sJUMP_SHOCK, 
	sJUMP_STAND, 
	sJUMP_TREMBLE, 
	sJUMP_WIN, 
	sJUMP_LOSE, 
	sJUMP_NUM
}
