/*
 * Lists eight main states, sMAIN_NONE 0 through sMAIN_END 7; sMAIN_NUM equals 8.
 */
using UnityEngine;

public enum MAINSTATE
{
	sMAIN_NONE = 0, 
	sMAIN_INTRO, 
	sMAIN_START, 
	sMAIN_READY, 
	sMAIN_PLAY, 
	sMAIN_RESULT, 
	sMAIN_RESTART, 
	sMAIN_END, 
	sMAIN_NUM
}
