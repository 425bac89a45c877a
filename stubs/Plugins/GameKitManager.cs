// Stand-in for the GameKit plug-in's event manager (iOS peer-to-peer, native, not part of this
// build). No peer ever connects, so its events never fire.
// The events are only subscribed to and cleared, never raised (CS0414).
#pragma warning disable 0414
public static class GameKitManager
{
	public delegate void PeerChangeEventHandler(string peerId);
	public delegate void PeerPickerCancelledEventHandler();

	public static event PeerChangeEventHandler				peerConnected;
	public static event PeerChangeEventHandler				peerDisconnected;
	public static event PeerPickerCancelledEventHandler		peerPickerCancelled;

	// Drops every handler.
	public static void ResetEventHandler()
	{
		peerConnected		= null;
		peerDisconnected	= null;
		peerPickerCancelled	= null;
	}
}
#pragma warning restore 0414
