/*
 * Moves a button on to the next texture in a list each time its input button reports a release,
 * and records that a change happened until ResetChanged is called.
 */
using UnityEngine;

public class cToggleButton : MonoBehaviour {
	private GUITexture m_GuiTexture;
	public Texture2D[] m_Textures;
	private int m_CurTexture = 0;
	private bool m_Changed = false;

	private cInputButton m_InputButton = null;
	void Awake()
	{
		m_GuiTexture = GetComponent<GUITexture>();
		m_InputButton = GetComponent<cInputButton>();
	}
	// Update is called once per frame
	void Update () {
		if(m_InputButton.ButtonUp) {
			m_Changed = true;
			setTexture((m_CurTexture+1) % m_Textures.Length);
			m_InputButton.ResetUpDown();
		}
	}

	public void setTexture(int curTex) {
		// Looking the components up here lets setTexture be called before Awake has run.
		if(null == m_GuiTexture) {
			m_GuiTexture = GetComponent<GUITexture>();
			m_InputButton = GetComponent<cInputButton>();
		}
		m_CurTexture = curTex;
		m_GuiTexture.texture = m_Textures[curTex];
		// Up and down are set to the same texture, so the input button shows no change when
		// pressed.
		m_InputButton.m_UpTexture = m_Textures[curTex];
		m_InputButton.m_DownTexture = m_Textures[curTex];
	}

	public int CurIndex {
		get{return m_CurTexture;}
	}

	public bool Changed {
		get{return m_Changed;}
	}

	public void ResetChanged() {
		m_Changed = false;
	}
}
