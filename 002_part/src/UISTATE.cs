/// <summary>
/// Three UI phases, wait 0, process 1, done 2; sUI_NUM equals 3.
/// </summary>
public enum UISTATE
{
	sUI_WAIT = 0, 
	sUI_PROCESS, 
	sUI_DONE, 
	sUI_NUM
}
