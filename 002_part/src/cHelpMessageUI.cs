/*
 * Shows this object's GUITexture as a hint that blinks and then hides. PlayerPrefs set its
 * visibility every frame: when a show key name is set, that key must hold 1, and a hide key
 * holding 1 hides it. While shown it toggles every 0.3 s, and after 11 toggles it stays hidden.
 */
using UnityEngine;

public class cHelpMessageUI : MonoBehaviour {
	
	public string m_HidePrefsName = null;
	
	public string m_ShowPrefsName = null;
	
	float m_TimeCnt = 0.0f;
	
	bool m_Show = true;
	
	bool m_BlinkShow = true;
	
	int m_BlinkCount = 0;
	
	private GUITexture m_GuiTexture = null;
	
	// Use this for initialization
	void Start ()
	{
		if ( string.Empty != m_ShowPrefsName ) {
			if ( PlayerPrefs.GetInt ( m_ShowPrefsName, 0 ) == 1 ) {
				m_Show = true;
			}
			else {
				m_Show = false;
			}
		}
		
		if ( PlayerPrefs.GetInt ( m_HidePrefsName, 0 ) == 1 ) {
			m_Show = false;
		}
		
		m_GuiTexture = guiTexture;
		m_GuiTexture.enabled = m_Show;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( string.Empty != m_ShowPrefsName ) {
			if ( PlayerPrefs.GetInt ( m_ShowPrefsName, 0 ) == 1 ) {
				m_Show = true;
			}
			else {
				m_Show = false;
			}
		}
		
		if ( PlayerPrefs.GetInt ( m_HidePrefsName, 0 ) == 1 ) {
			m_Show = false;
		}
		
		if ( true == m_Show ) {
		
			// The blink timer runs only while the hint is shown.
			if ( m_BlinkCount < 11 ) {
				m_TimeCnt += Time.deltaTime;
				
				if ( m_TimeCnt > 0.3f ) {
					m_BlinkShow = !m_BlinkShow;
					m_TimeCnt = 0.0f;
					m_BlinkCount++;
				}
			}
		}
		
		m_GuiTexture.enabled = m_Show && m_BlinkShow && m_BlinkCount < 11;
	}
	
}
