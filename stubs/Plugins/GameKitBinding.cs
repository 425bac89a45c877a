// Stand-in for the GameKit plug-in binding (iOS peer-to-peer over Bluetooth/Wi-Fi, native, not
// part of this build). There is never a peer: the session has no id and sent data goes nowhere.
public static class GameKitBinding
{
	public static string getPeerId()
	{
		return string.Empty;
	}

	public static void invalidateSession()
	{
	}

	public static void sendDataJW(bool reliable, byte[] data)
	{
	}
}
