/// <summary>
/// Two scene states, run 0 and rope 1; sSCENE_NUM equals 2.
/// </summary>
public enum SCENESTATE
{
	sSCENE_RUN = 0, 
	sSCENE_ROPE, 
	sSCENE_NUM
}
