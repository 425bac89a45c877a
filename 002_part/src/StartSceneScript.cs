/*
 * Runs the opening splash. Start sets up the hub, Facebook, optional Tapjoy, Flurry and the store
 * once. FixedUpdate then steps a state machine in m_State: it fades the logo in, holds, fades a
 * white backdrop in, swaps the logo texture, fades both out, plays the opening movie and loads
 * StartMenu2. A tap in Update skips ahead, jumping from states 0–2 to state 3 or from states 3–6
 * to state 7. m_FrameCnt counts fixed steps inside the current state and is reset at every
 * transition.
 */
using UnityEngine;

public class StartSceneScript : MonoBehaviour {
	public GUITexture m_Logo;
	public GUITexture m_WhiteBG;
	public Texture2D m_Lorbedor;
	
	/// <summary>
	/// Step 0 is logo fade-in, 1 hold, 2 backdrop fade-in, 3 hold, 4 backdrop fade-out, 5 hold, 6
	/// logo fade-out, 7 movie and scene load, and 8 done, which no case handles.
	/// </summary>
	int m_State = 0;
	float m_Alpha = 0.0f;
	int m_FrameCnt = 0;

	private void Start()
	{
		GalraRexBinding.InitializeHub(GalrarexManager.HUB_GAME_CODE_INT);
		GalraRexBinding.SetHubOrientation(true);
		
		GalraRexBinding.InitializeFacebook(GalrarexManager.FACEBOOK_APP_API_KEY,GalrarexManager.FACEBOOK_APP_SECRET_CODE);
		GalraRexBinding.SetOrientationFacebook(true);
		
		if (cClientInfo.isTapjoyEnable()) {
			GalraRexBinding.InitializeTapjoy(GalrarexManager.TAPJOY_APP_ID,GalrarexManager.TAPJOY_APP_SECRET_KEY);
		}

		FlurryBinding.StartSession(GalrarexManager.FLURRY_APP_ID);
		FlurryBinding.SetUserID(cClientInfo.instance.UserIndex.ToString());
		
		cStatisticManager.instance.SendTimeData();
		
		GalraRexBinding.DownloadCheck(GalrarexManager.HUB_GAME_CODE);
		
		// Korean builds, or a device set to Korean, turn on the user-agreement UI before
		// ActiveUserStart.
		if (cClientInfo.isKoreanVersion() || cDeviceManager.Language == LanguageType.GUK) {
			GalraRexBinding.ActiveUserSetEnableUserAgreeUI();
		}
		
		GalraRexBinding.ActiveUserStart();
		
		StoreKitManager.InitStore();
		
		CobDebug.Log("StartScene StartEnd");
	}
	
	private void Update()
	{
		switch (m_State) {
		case 0 :
		case 1 :
		case 2 :
		if (Input.GetMouseButtonDown(0)) {
			m_FrameCnt = 0;
			// This resumes as if state 2 had finished normally. The backdrop would have reached
			// about 0.52 (31 steps × 1/60), and the reset frame count gives state 3 its full hold.
			m_Alpha = 0.5f;
			m_WhiteBG.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			m_State = 3;
			m_Logo.texture = m_Lorbedor;
		}
			break;
		case 3 :
		case 4 :
		case 5 :
		case 6 :
		if (Input.GetMouseButtonDown(0)) {
			m_State = 7;
			m_Alpha = 0.0f;
			m_Logo.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			m_WhiteBG.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
		}
			break;
		}
	}
	
	private void FixedUpdate() {
		m_FrameCnt++;
		switch (m_State) {
		case 0 :
			// m_FrameCnt runs from 1 to 31 before the exit, so alpha gains 31 × 1/60 and ends near
			// 0.52.
			m_Alpha += 0.016666668f;
			m_Logo.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			if (m_FrameCnt > 30) {
				m_FrameCnt = 0;
				m_State = 1;
			}
			break;
		case 1 :
			if (m_FrameCnt > 60) {
				m_FrameCnt = 0;
				m_State = 2;
				m_Alpha = 0.0f;
			}
			break;
		case 2 :
			m_Alpha += 0.016666668f;
			m_WhiteBG.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			if (m_FrameCnt > 30) {
				m_FrameCnt = 0;
				m_State = 3;
				m_Logo.texture = m_Lorbedor;
			}
			break;
		case 3 :
			if (m_FrameCnt > 30) {
				m_FrameCnt = 0;
				m_State = 4;
			}
			break;
		case 4 :
			m_Alpha -= 0.016666668f;
			m_WhiteBG.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			if (m_FrameCnt > 30) {
				m_FrameCnt = 0;
				m_State = 5;
			}
			break;
		case 5 :
			if (m_FrameCnt > 60) {
				m_FrameCnt = 0;
				m_State = 6;
				// The logo fade-out in state 6 starts from 0.5 and loses 31 × 1/60, ending near
				// -0.02.
				m_Alpha = 0.5f;
			}
			break;
		case 6 :
			m_Alpha -= 0.016666668f;
			m_Logo.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
			if (m_FrameCnt > 30) {
				m_FrameCnt = 0;
				m_State = 7;
			}
			break;
		case 7 :
			// Setting state 8 first keeps this case from running on later steps before the scene
			// change.
			m_State = 8;
			PlayMovie();
			Application.LoadLevel("StartMenu2");
			break;
		}
	}
	
	void PlayMovie()
	{
		// Rotation is switched off before the movie, and CancelOnInput lets a tap end playback
		// early.
		cDeviceManager.instance.enableRotation = false;
		Handheld.PlayFullScreenMovie("Opening.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
	}
}
