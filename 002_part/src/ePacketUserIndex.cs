/// <summary>
/// Values of cGlobalManager.ActiveUserIndex: the left and the right player of a two-player match,
/// and the single player of a training or sports challenge, who plays in the centre.
/// </summary>
public enum ePacketUserIndex
{
	ePU_PLAYER1 = 0,
	ePU_PLAYER2 = 1,
	ePU_TRAINING = 2
}
