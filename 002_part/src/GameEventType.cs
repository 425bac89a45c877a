/// <summary>
/// Server event ids held in cClientInfo.EventList. 1 to 3 are the events that come with
/// parameters (cNetworkClient.receive_ResEventParam); the free-baby event has none.
/// </summary>
public enum GameEventType
{
	FreebabyEvent = 4
}
