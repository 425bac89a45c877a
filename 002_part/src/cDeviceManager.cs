/*
 * Sets up the device once at startup and keeps the object across scene loads. It fixes a 480x320
 * fullscreen landscape resolution, sets 60 fps, disables keyboard autorotation and, on Android,
 * asks the current activity to open an empty activity. LandScpaeMode switches between landscape
 * and portrait at runtime, and onResume reapplies whichever mode is stored after a one-second
 * delay. Language reads the device locale once and caches the result.
 */
using UnityEngine;

public class cDeviceManager : MonoBehaviour {
	static cDeviceManager s_Instance;
	public bool enableRotation = true;
	
	/// <summary>
	/// Uses the existing component in the scene if there is one, and otherwise creates a GameObject
	/// named cDeviceManager. The first access can therefore create the manager.
	/// </summary>
	public static cDeviceManager instance
	{
        get
        {
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(cDeviceManager)) as cDeviceManager;
            }

            if (null == s_Instance)
            {// 없을경우 씬에 생성
                GameObject container = new GameObject("cDeviceManager");
                s_Instance = container.AddComponent(typeof(cDeviceManager)) as cDeviceManager;
            }

            return s_Instance;
        }
	}

    static LanguageType m_Language = LanguageType.None;
    bool m_PrevVisible;

    public static LanguageType Language
    {
        get
        {
            // None marks "not yet resolved", so the locale is read only once per run. For example,
            // "ko" gives GUK, and "en" or any other code such as "fr" gives English.
            if (m_Language == LanguageType.None)
            {
                switch (cDeviceLocaleInfo.GetLanguageCode())
                {
                    case "en":
                        m_Language = LanguageType.English;
                        break;
                    case "ko":
                        m_Language = LanguageType.GUK;
                        break;
                    default:
                        m_Language = LanguageType.English;
                        break;
                }
            }
            return m_Language;
        }
    }

    void Awake()
    {
        CobDebug.Log("cDeviceManager Awake");
        // Keeps this object alive across scene loads, so the static instance stays valid after
        // level changes.
        DontDestroyOnLoad(gameObject);

        Screen.SetResolution(480, 320, true);
        // Invoke calls the method by its string name, so renaming openEmptyActivity would silently
        // stop this call without a compile error.
        Invoke("openEmptyActivity", 0.0f);    
        
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = 0;

        TouchScreenKeyboard.autorotateToPortrait = false;
        TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
        TouchScreenKeyboard.autorotateToLandscapeRight = false;
        TouchScreenKeyboard.autorotateToLandscapeLeft = false;

        Com2uSBinding.SetHubOrientation(true);
    }

    public void openEmptyActivity()
    {
        m_OpenedEmptyActivity = true;
        // Only Android calls into Java; other platforms only set the flag. The current activity
        // must define a method with this exact name.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("openEmptyActivity");
                }
            }
        }
    }

	public void openEmptyActivityPortrait()
    {
        m_OpenedEmptyActivity = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("openEmptyActivityPortrait");
                }
            }
        }
    }

	int width, height;

	/// <summary>
	/// width and height start at 0, so the first frame always logs; after that, a line is logged
	/// only when the resolution changes.
	/// </summary>
	void Update()
	{
		if (width != Screen.currentResolution.width || height != Screen.currentResolution.height)
        {
			CobDebug.Log(Screen.currentResolution.width + " , " + Screen.currentResolution.height);
			width = Screen.currentResolution.width;
			height = Screen.currentResolution.height;
		}
	}

	/// <summary>
	/// Starts as true to match the landscape resolution that Awake applies.
	/// </summary>
	static bool m_LandScapeMode = true;

	public static bool LandScpaeMode {
		// The orientation is reassigned on every set, but the resolution change and the Android
		// call happen only when the mode actually changes. Setting true twice therefore does
		// nothing extra the second time.
		set {
			if (value) {
				Screen.orientation = ScreenOrientation.Landscape;
			}
			else {
				Screen.orientation = ScreenOrientation.Portrait;
			}
			if (m_LandScapeMode != value) {
				if (value) {
					Screen.SetResolution(480, 320, true);
					instance.Invoke("openEmptyActivity", 0.0f);
				}
				else {
					Screen.SetResolution(320, 480, true);
					instance.Invoke("openEmptyActivityPortrait", 0.0f);
				}
			}
			// The value is stored after the comparison above, so the change check uses the old
			// mode.
			m_LandScapeMode = value;
		}
		get {
			return m_LandScapeMode;
		}
	}
    
	// 진동 1이 on 0이 off
    public static void Vibrate()
    {
        // Vibrates only when the saved vibration setting equals saveData_e.On.
        if (cClientInfo.instance.Vibration == (int)saveData_e.On)
        { // 진동on 상태이면 바로 발생
            Handheld.Vibrate();            
        }
    }

    bool m_OpenedEmptyActivity;
	/// <summary>
	/// Reapplies the resolution for the stored mode and reopens the matching empty activity one
	/// second later.
	/// </summary>
	void onResume()
	{
		if (m_LandScapeMode) {
			Screen.SetResolution(480, 320, true);
			Invoke("openEmptyActivity", 1.0f);
		}
		else {
			Screen.SetResolution(320, 480, true);
			Invoke("openEmptyActivityPortrait", 1.0f);
		}
	}

    void onResumeEmptyActivity()
    {
        // Both openEmpty methods set this flag to true; only this method sets it back to false.
        m_OpenedEmptyActivity = false;
    }
}
