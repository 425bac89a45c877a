/// <summary>
/// Fifteen RHIN states numbered 0 to 14, including good and bad win-stand pairs; sRHIN_NUM equals
/// 15.
/// </summary>
public enum RHINSTATE
{
	sRHIN_IDLE = 0, 
	sRHIN_PULL1, 
	sRHIN_PULL2, 
	sRHIN_RETURN, 
	sRHIN_SHOOT, 
	sRHIN_SHOOTEND, 
	sRHIN_ROLLING, 
	sRHIN_WINSTAND_GOOD, 
	sRHIN_WINSTAND_GOOD_END, 
	sRHIN_WINSTAND_BAD, 
	sRHIN_WINSTAND_BAD_END,
	sRHIN_SLIDE,
	sRHIN_END, 
	sRHIN_LOSE, 
	sRHIN_WIN, 
	sRHIN_NUM
}
