/*
 * In free builds, keeps a cInputButton's textures showing enabled unless the linked cStageButtons
 * is in Olympic mode and the sports mode is unbought. Start and Update run the same check. They
 * compare both inputs with the values last seen and repaint only on a change. Paid builds never
 * touch the textures.
 */
using UnityEngine;

public class cFreePaidDiffButton : MonoBehaviour {
	public cStageButtons m_StageButtons;
	public Texture2D m_EnableTexture;
	public Texture2D m_DisableTexture;
	
	cInputButton m_InputButton;
	
	bool m_PrevOlympicMode;
	bool m_PrevSportsModeBought;
	
	private void Start()
	{
		m_InputButton = GetComponent<cInputButton>();
		
		if (cClientInfo.isFreeVersion()) {
			// Both remembered values start false. So at Start the textures are set only if Olympic
			// mode or the purchase is already true; otherwise the button keeps its own textures.
			if (m_PrevOlympicMode != m_StageButtons.m_OlympicMode) {
				if (!m_StageButtons.m_OlympicMode || cClientInfo.instance.SportsModeBought) {
					m_InputButton.m_UpTexture = m_EnableTexture;
					m_InputButton.m_DownTexture = m_EnableTexture;
				}
				else {
					m_InputButton.m_UpTexture = m_DisableTexture;
					m_InputButton.m_DownTexture = m_DisableTexture;
				}
				
				m_PrevOlympicMode = m_StageButtons.m_OlympicMode;
			}
			
			if (m_PrevSportsModeBought != cClientInfo.instance.SportsModeBought) {
				// Either check repaints from the current values of both inputs. Example: Olympic
				// on and unbought shows disabled, and buying then shows enabled.
				if (!m_StageButtons.m_OlympicMode || cClientInfo.instance.SportsModeBought) {
					m_InputButton.m_UpTexture = m_EnableTexture;
					m_InputButton.m_DownTexture = m_EnableTexture;
				}
				else {
					m_InputButton.m_UpTexture = m_DisableTexture;
					m_InputButton.m_DownTexture = m_DisableTexture;
				}
				
				m_PrevSportsModeBought = cClientInfo.instance.SportsModeBought;
			}
		}
	}
	
	private void Update()
	{
		if (cClientInfo.isFreeVersion()) {
			if (m_PrevOlympicMode != m_StageButtons.m_OlympicMode) {
				if (!m_StageButtons.m_OlympicMode || cClientInfo.instance.SportsModeBought) {
					m_InputButton.m_UpTexture = m_EnableTexture;
					m_InputButton.m_DownTexture = m_EnableTexture;
				}
				else {
					m_InputButton.m_UpTexture = m_DisableTexture;
					m_InputButton.m_DownTexture = m_DisableTexture;
				}
				
				m_PrevOlympicMode = m_StageButtons.m_OlympicMode;
			}
			
			if (m_PrevSportsModeBought != cClientInfo.instance.SportsModeBought) {
				if (!m_StageButtons.m_OlympicMode || cClientInfo.instance.SportsModeBought) {
					m_InputButton.m_UpTexture = m_EnableTexture;
					m_InputButton.m_DownTexture = m_EnableTexture;
				}
				else {
					m_InputButton.m_UpTexture = m_DisableTexture;
					m_InputButton.m_DownTexture = m_DisableTexture;
				}
				
				m_PrevSportsModeBought = cClientInfo.instance.SportsModeBought;
			}
		}
	}
}
