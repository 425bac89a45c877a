/*
 * Sends chat messages over the network. Three preset buttons send chat ids 1 to 3, and the main
 * button opens the touch keyboard, whose text is sent as id 4 when typing is done. All input is
 * ignored and every button is reset while a scene fades, a window is open or there is no network
 * peer.
 */
using UnityEngine;

public class cChatUI : MonoBehaviour
{
	public cInputButton m_ChatBtn;
	public cInputButton m_ChatBtn1;
	public cInputButton m_ChatBtn2;
	public cInputButton m_ChatBtn3;

	TouchScreenKeyboard m_Keyboard;
	string m_CurText;
	
	// Update is called once per frame
	void Update()
	{
		if (cSceneManager.instance.Fading || cWindowManager.instance.WindowOn ||
			cNetworkClient.instance.PeerType == PeerType.NONE)
		{
			m_ChatBtn.ResetUpDown();
			m_ChatBtn1.ResetUpDown();
			m_ChatBtn2.ResetUpDown();
			m_ChatBtn3.ResetUpDown();
			return;
		}

		// 채팅 입력 창이 열려 있을 때...
		if (m_Keyboard != null)
		{
			// Text is capped at 24 bytes in the default encoding: a longer edit is put back to the
			// last text that fit.
			if (System.Text.Encoding.Default.GetByteCount(m_Keyboard.text) <= 24)
			{
				m_CurText = m_Keyboard.text;
			}
			else
			{
				m_Keyboard.text = m_CurText;
			}
			
			if (m_Keyboard.done)
			{
				// Finishing with empty text sends a chat state of false instead of a message,
				// which closes the typing state set when the keyboard opened.
				if (m_CurText == string.Empty)
				{
					cNetworkClient.instance.send_ChatState(false);
				}
				else
				{
					// The second argument is true when this peer is the server.
					cNetworkClient.instance.send_ReqChat(4,
						cNetworkClient.instance.PeerType == PeerType.SERVER,
						m_CurText);
				}

				// Clearing the keyboard reference lets the buttons be handled again on the next
				// frame.
				m_Keyboard = null;
			}
		}
		// 채팅 보내기
		else if (m_ChatBtn.ButtonUp)
		{
			m_Keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false);

			// Tells the other side that this player is typing.
			cNetworkClient.instance.send_ChatState(true);
			
			m_ChatBtn.ResetUpDown();
		}
		else if (m_ChatBtn1.ButtonUp)
		{
			cNetworkClient.instance.send_ReqChat(1,
				cNetworkClient.instance.PeerType == PeerType.SERVER,
				string.Empty);
			m_ChatBtn1.ResetUpDown();
		}
		else if (m_ChatBtn2.ButtonUp)
		{
			cNetworkClient.instance.send_ReqChat(2,
				cNetworkClient.instance.PeerType == PeerType.SERVER,
				string.Empty);
			m_ChatBtn2.ResetUpDown();
		}
		else if (m_ChatBtn3.ButtonUp)
		{
			cNetworkClient.instance.send_ReqChat(3,
				cNetworkClient.instance.PeerType == PeerType.SERVER,
				string.Empty);
			m_ChatBtn3.ResetUpDown();
		}
	}
	
	/// <summary>
	/// Drops the keyboard reference and the pending text without sending any chat state.
	/// </summary>
	public void SetOff()
	{
		m_Keyboard = null;
		m_CurText = string.Empty;
	}
}
