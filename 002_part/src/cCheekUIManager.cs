/*
 * Gathers the battle screen UI pieces. It spawns popups from prefabs and passes show, timer,
 * control-button and boss-talk settings on to child UI scripts. On each repaint it draws the
 * background strip, health bars, win counts, player IDs and the intro. Nothing here calls
 * process(), so the control and timer UIs advance only when a caller invokes it each frame.
 * Setting ShowUI to false stops all painting done in OnGUI.
 */
using UnityEngine;

public class cCheekUIManager : MonoBehaviour {
	//플레이어 체력바	
	public cCheekHealthBar m_HealthBarLeft;
	public cCheekHealthBar m_HealthBarRight;
	
	//제한시간 UI
	public cTimerUI m_TimerUI;
	public GameObject m_ReadyUIPrefab;
	public GameObject m_ResultUIPrefab;
	public GameObject m_StageUIPrefab;
	public GameObject m_TimeOverUIPrefab;	
	public GameObject m_PerfectUIPrefab;
	public GameObject m_HurryUpUIPrefab;
	GameObject m_ReadyUI;
	cReadyUI m_ReadyScript;
	GameObject m_ResultUI;
	cResultUI m_ResultScript;
	GameObject m_StageUI;
	cStageUI m_StageUIScript;
	GameObject m_TimeOverUI;
	
	//마지막 1대1 결과 팝업창
	public cArcadeResultUI m_ArcadeResultUI;
	//아케이드모드에 살아남은 스테이지 수
	public cWinCountUI m_WinCountLeft;
	public cWinCountUI m_WinCountRight;
	//조종 UI
	public cCheekControlUI m_ControlUI;
	//보스시 대사창
	public cBossTalkUI m_BossTalkUI;
	public cPlayerIDUI m_PlayerIDUI;
	public cInputButton m_SkipBtn;
	public cPauseUI m_PauseUI;
	public cIntroUI m_IntroUI;
	public xr_uiResultOlympic m_OlympicResultUI;
	//메인 UI Show Off 여부
	bool m_ShowUI = true;
	//배경 UI
	public Texture2D m_ArcadeUI;
	/// <summary>
	/// This is a fixed pixel rectangle for m_ArcadeUI and does not scale with the screen size.
	/// </summary>
	Rect m_Rect = new Rect(41, 20, 399, 44);
	
	/// <summary>
	/// ShowUI can only be set. The result script exists only after createResultUI, hence the null
	/// check. The pause UI's whole hierarchy is switched on or off rather than just flagged.
	/// </summary>
	public bool ShowUI {
		set {
			m_HealthBarLeft.ShowUI = value;
			m_HealthBarRight.ShowUI = value;
			m_TimerUI.ShowUI = value;
			
			if(null != m_ResultScript) {
				m_ResultScript.ShowUI = value;	
			}
			
			m_ArcadeResultUI.ShowUI = value;
			m_WinCountLeft.ShowUI = value;
			m_WinCountRight.ShowUI = value;
			m_PlayerIDUI.ShowUI = value;
			m_PauseUI.gameObject.SetActiveRecursively(value);
			m_ShowUI = value;	
		}
	}
	
	public void createReadyUI(){
		// The script reference is kept so that getReadyUI can return it. It stays null until this
		// method runs.
		m_ReadyUI =  Instantiate( m_ReadyUIPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject;
		m_ReadyScript = m_ReadyUI.GetComponent<cReadyUI>();
	}
	
	public cReadyUI getReadyUI(){
		return m_ReadyScript;	
	}
	
	/// <summary>
	/// Spawns the result popup and passes winnerIndex to it. From then on, the script also receives
	/// ShowUI changes.
	/// </summary>
	public void createResultUI(int winnerIndex){
		m_ResultUI = Instantiate( m_ResultUIPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		m_ResultScript = m_ResultUI.GetComponent<cResultUI>();
		m_ResultScript.setResult(winnerIndex);
	}
	
	/// <summary>
	/// The stage number and boss flag are set right after spawning. destroyStageUI removes the most
	/// recently created instance.
	/// </summary>
	public void createStageUI(int stage, bool bossStage){
		m_StageUI = Instantiate( m_StageUIPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		m_StageUIScript = m_StageUI.GetComponent<cStageUI>();
		m_StageUIScript.Stage = stage;
		m_StageUIScript.Boss = bossStage;
	}
	
	public void destroyStageUI(){
		Destroy( m_StageUI );
	}
	
	public void createTimeOverUI(){
		m_TimeOverUI = Instantiate( m_TimeOverUIPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject;		
	}
	
	/// <summary>
	/// The perfect and hurry-up popups keep no reference, so this class never destroys them.
	/// </summary>
	public void createPerfectUI(){
		Instantiate( m_PerfectUIPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);		
	}
	
	public void createHurryUpUI(){
		Instantiate( m_HurryUpUIPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);		
	}
	
	/// <summary>
	/// Does nothing if no time-over UI is stored.
	/// </summary>
	public void destroyTimeOverUI(){
		if(null != m_TimeOverUI)
			Destroy(m_TimeOverUI);
	}
	
	public void process() {
		m_ControlUI.process();
		m_TimerUI.process();
	}
	
	public void ShowArcadeResultUI(bool show) {
		m_ArcadeResultUI.ShowUI = show;
	}
	
	/// <summary>
	/// When isLeft is false, the right-hand counter is updated.
	/// </summary>
	public void setWinCount(bool isLeft, int count) {
		if(isLeft) {
			m_WinCountLeft.WinCount = count;
		}else {
			m_WinCountRight.WinCount = count;	
		}
	}
	
	public void StopWinCountBlink() {
		m_WinCountLeft.Blink = false;
		m_WinCountRight.Blink = false;
	}
	
	//조종 UI On/Off
	public bool ShowControlUI {
		set {
			m_ControlUI.ShowUI = value;	
		}	
	}
	
	//조종 버튼 Update on/off
	public bool UpdateControlUI {
		set {
			m_ControlUI.Process = value;	
		}	
	}
	
	//조종 UI 점점 보이기
	public void FadeInControlUI() {
		m_ControlUI.FadeIn();
	}
	
	//조종 UI 점점 안보이기
	public void FadeOutControlUI() {
		m_ControlUI.FadeOut();
	}
	
	//시간 카운트 재생 유무
	public bool PlayTimer {
		get {
			return m_TimerUI.PlayTimer;
		}
		set {
			m_TimerUI.PlayTimer = value;	
		}
	}
	
	//시간 재설정
	public void ResetTimer() {
		m_TimerUI.Reset();	
	}
	
	//시간 얻기
	public float CurTime {
		get {
			return m_TimerUI.CurTime;
		}	
	}
	
	//대화창 출력 유무
	public bool ShowBossTalkUI {
	    get {
			return m_BossTalkUI.Show;	
		}
		set {
			m_BossTalkUI.Show = value;	
		}
	}
	
	/// <summary>
	/// Hidden UI skips all drawing. Non-Repaint events such as Layout or input return early, so
	/// textures are painted once per frame.
	/// </summary>
	void OnGUI() {
		if(!m_ShowUI)
			return;
		
		if(Event.current.type != EventType.Repaint)
			return;
		
		Graphics.DrawTexture( m_Rect, m_ArcadeUI );
		
		// Health bars are skipped while their component is disabled. Win counts and player IDs are
		// drawn regardless.
		if(m_HealthBarLeft.enabled)
			m_HealthBarLeft.renderGUI();
		if(m_HealthBarRight.enabled)
			m_HealthBarRight.renderGUI();
		
		m_WinCountLeft.renderGUI();
		m_WinCountRight.renderGUI();
		m_PlayerIDUI.renderGUI();
		
		// The intro is optional and drawn last, after the other parts.
		if(null != m_IntroUI)
			m_IntroUI.renderGUI();
	}
}
