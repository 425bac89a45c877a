/*
 * Spawns and configures the punch minigame's temporary UI prefabs, and passes show, update and
 * fade requests on to the score, health bar, pause and control UI components held in its fields.
 * Each create method instantiates a prefab, gets one component from it and sets fields on it. The
 * ready and stage instances are kept so they can be returned or destroyed later; pop messages, pop
 * times and the perfect UI are not tracked afterwards.
 */
using UnityEngine;

public class cPunchUIManager : MonoBehaviour {
	public GameObject	m_ReadyUIPrefab;
	public GameObject	m_StageUIPrefab;
	public GameObject	m_LevelUIPrefab;
	public GameObject	m_PerfectUIPrefab;
	public GameObject	m_PopMessagePrefab;
	public GameObject	m_PopTimePrefab;
	public Texture2D	m_GreateTexture;
	public Texture2D	m_GoodTexture;
	public Texture2D	m_CoolTexture;
	public cPunchScoreUI		m_ScoreUI;
	public cPunchControlUI		m_ControlUI;
	public cPunchHealthBar		m_HealthBar;
	public cMiniGameResultUI	m_MiniGameResultUI;
	public GUITexture	m_CompletedUI;
	public GUITexture	m_GameOverUI;
	public cPauseUI		m_PauseUI;
	private GameObject	m_ReadyUI;
	private cReadyUI	m_ReadyScript;
	private GameObject	m_StageUI;
	private cStageUI	m_StageUIScript;
	private GameObject	m_PerfectUI;
	
	public void createReadyUI()
	{
		// The ready UI is placed at (0.5, 0.5), then its texture size is cut to 90% of the prefab
		// value, so 100 becomes 90.
		m_ReadyUI = Instantiate(m_ReadyUIPrefab, new Vector3(0.5f, 0.5f, 0f), Quaternion.identity) as GameObject;
		m_ReadyScript = m_ReadyUI.GetComponent<cReadyUI>();
		m_ReadyScript.m_TextureSize *= 0.9f;
	}
	
	public cReadyUI	getReadyUI()
	{
		return m_ReadyScript;
	}			
	
	public void createStageUI()
	{
		// When ActualMode is true the stage prefab is used, otherwise the level prefab; both must
		// carry cStageUI, because the same component is fetched below.
		if(cGlobalManager.instance.ActualMode)
			m_StageUI = Instantiate(m_StageUIPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		else
			m_StageUI = Instantiate(m_LevelUIPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		m_StageUIScript = m_StageUI.GetComponent<cStageUI>();
		m_StageUIScript.Stage = cGlobalManager.instance.Stage;
		m_StageUIScript.Boss = false;	
	}
	
	public void destroyStageUI()
	{
		// Destroys the instance from the most recent createStageUI call; earlier instances are no
		// longer referenced.
		Destroy(m_StageUI);
	}			
	
	public void createPopMessage(int type)
	{
		GameObject obj = Instantiate(m_PopMessagePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		cPopMessageUI popUI = obj.GetComponent<cPopMessageUI>();
		// Type 0 gives the good texture, 1 the great one and 2 the cool one; any other value
		// leaves the prefab's own texture.
		switch(type)
		{
		case 0:
			popUI.m_Texture = m_GoodTexture;
			break;
		case 1:
			popUI.m_Texture = m_GreateTexture;
			break;
		case 2:
			popUI.m_Texture = m_CoolTexture;
			break;
		}
	}
	
	public void createPopTime(float time)
	{
		GameObject obj = Instantiate(m_PopTimePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		cPopTimeUI popUI = obj.GetComponent<cPopTimeUI>();
		popUI.m_Time = time;	
	}
	
	public void createPerfectUI()
	{
		m_PerfectUI = Instantiate(m_PerfectUIPrefab, new Vector3(0.5f, 0.6f, 0f), Quaternion.identity) as GameObject;
		cUIBlinkAnimation blink = m_PerfectUI.GetComponent<cUIBlinkAnimation>();
		// The blink count is set after instantiation, so it replaces whatever count the prefab
		// holds.
		blink.m_BlinkCount = 4;
	}
	
	public bool ShowUI{
		set{
			m_HealthBar.ShowUI = value;
			m_ScoreUI.ShowUI = value;
			// The pause UI is switched through its GameObject and all its children, not through a
			// ShowUI property.
			m_PauseUI.gameObject.SetActiveRecursively(value);
		}
	}
	
	public bool ShowControlUI{
		set{
			m_ControlUI.ShowUI = value;
		}
	}
	
	/// <summary>
	/// This sets the control UI's Process flag, which is separate from its visibility set by
	/// ShowControlUI.
	/// </summary>
	public bool UpdateControlUI{
		set{
			m_ControlUI.Process = value;
		}
	}
	
	public void FadeInControlUI()
	{
		m_ControlUI.FadeIn();
	}
	
	public void FadeOutControlUI()
	{
		m_ControlUI.FadeOut();
	}	
}
