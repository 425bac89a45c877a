/// <summary>
/// Declares RESULT with five outcomes and SPRISTATE with six states, each ending in a NUM count.
/// </summary>
public enum RESULT
{
	sRESULT_WIN = 0, 
	sRESULT_LOSE, 
	sRESULT_DRAW, 
	sRESULT_COMPLETED, 
	sRESULT_FAILED, 
	sRESULT_NUM
}

public enum SPRISTATE
{
	sSPRI_IDLE = 0, 
	sSPRI_WALK, 
	sSPRI_RUN, 
	sSPRI_BREATH, 
	sSPRI_WIN, 
	sSPRI_LOSE, 
	sSPRI_NUM
}
