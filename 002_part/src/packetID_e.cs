/// <summary>
/// P2P packet ids of the in-game key exchange (cCheekNetworkManager and xr_Network). They must
/// differ from the GlobalDefine.PACKET_ID_* ids, because cNetworkClient.DispatchP2PPacket passes
/// on only the ids it does not know itself.
/// </summary>
public enum packetID_e
{
	PID_P2P_READY = 2000,
	PID_P2P_ALLREADY,
	PID_P2P_KEYSTATE,
	PID_P2P_KEYSTATE_BAD,
	PID_P2P_SUSPEND,
	PID_P2P_RESUME
}
