/// <summary>
/// Saved on/off value: the vibration option (cClientInfo.Vibration) and the "help seen" PlayerPrefs
/// flags store 1 for on.
/// </summary>
public enum saveData_e
{
	On = 1
}
