/// <summary>
/// Eight GORIL states, 0 to 7, with right and left variants of idle, turn and move.
/// </summary>
public enum GORIL_STATE
{
	GS_IDLE = 0, 
	GS_IDLE_R, 
	GS_IDLE_L, 
	GS_TURN_R, 
	GS_TURN_L, 
	GS_MOVE_R, 
	GS_MOVE_L, 
	GS_FALL
}
