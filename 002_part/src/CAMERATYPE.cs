/// <summary>
/// Camera sites of the jump-rope game (xr_GameData.cameraType, an index into
/// xr_CameraMove.cameraSite). As in the other sports games, 8 looks at the record when the round is
/// decided and 9 is the closing result view.
/// </summary>
public enum CAMERATYPE
{
	eCam_Record = 8,
	eCam_Result = 9
}
