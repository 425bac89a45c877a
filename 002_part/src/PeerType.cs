/// <summary>
/// This client's role in the P2P match: NONE while no peer is linked (the default), SERVER for
/// the left/host side (ActiveUserIndex 0), CLIENT for the right side.
/// </summary>
public enum PeerType
{
	NONE = 0,
	SERVER,
	CLIENT
}
