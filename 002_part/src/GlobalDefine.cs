/// <summary>
/// Build switches and the P2P packet ids. The ids are the numbers the send_ functions of
/// cNetworkClient write into cPacketP2P.packetID, and DispatchP2PPacket switches on them.
/// </summary>
public static class GlobalDefine
{
	// false: cNetworkClient.Awake uses the live server name, never the fixed test address.
	public static readonly bool USE_TEST_SERVER		= false;
	// true: cash purchases go through StoreKitManager billing (false would grant them unpaid).
	public static readonly bool USE_IN_APP_PURCHASE	= true;

	public const int PACKET_ID_CONNECT_REQ			= 1000;
	public const int PACKET_ID_CONNECT_RES			= 1001;
	public const int PACKET_ID_DISCONNECT_REQ		= 1002;
	public const int PACKET_ID_READY				= 1003;
	public const int PACKET_ID_START_GAME			= 1004;
	public const int PACKET_ID_MY_INFO				= 1005;
	public const int PACKET_ID_MY_RESULT			= 1006;
	public const int PACKET_ID_RESULT_READY			= 1007;
	public const int PACKET_ID_REQ_REMATCH			= 1008;
	public const int PACKET_ID_RES_REMATCH			= 1009;
	public const int PACKET_ID_REJ_REMATCH			= 1010;
	public const int PACKET_ID_CANCEL_REMATCH		= 1011;
	public const int PACKET_ID_FORCE_DISCONNECT		= 1016;
	public const int PACKET_ID_MISSION_POWER_SPEED	= 1019;
	public const int PACKET_ID_PLAYER_ITEM_INFO		= 1020;
	public const int PACKET_ID_CHAT					= 1021;
}
