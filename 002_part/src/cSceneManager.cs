/*
 * Moves between scenes by way of an intermediate "emptyScene". LoadLevel stores the target and
 * starts a star fade-out on the main camera's cCameraCommonScript. Update waits until that fade
 * ends plus 0.15 s, sets the orientation flags and loads emptyScene; there it shows the loading UI
 * and loads the target asynchronously. OnLevelWasLoaded then fades the new scene in, may spawn the
 * orientation UI, unloads unused assets and asks cDeviceManager to open an activity.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Security.Cryptography;

public class cSceneManager : MonoBehaviour
{	
	private cCameraCommonScript m_Camera = null;
	private static cSceneManager s_Instance = null;
	public static cSceneManager instance
	{
		// Returns the cached instance, else one found in the scene, else a new GameObject with
		// this component added.
		get
		{
			if( null == s_Instance )
			{
				s_Instance = FindObjectOfType( typeof( cSceneManager ) ) as cSceneManager;
				
			}
			
			if( null == s_Instance )
			{
				GameObject obj = new GameObject( "cSceneManager" );
				s_Instance = obj.AddComponent( typeof( cSceneManager ) ) as cSceneManager;
			}
			
			return s_Instance;
		}
	}
	
	public GameObject		m_LoadingUIPrefab;
	public GameObject		m_OrientationUIPrefab;
	private string 			m_LoadLevelName = string.Empty;
	private bool			m_NeedOrientationUI = false;
	private bool			m_Fading = false;
	private float			m_FadeEndTime = 0.0f; // フェード終了検知後しばらくしてから遷移させてあげる用
	private Object[]		m_SceneObjects;
	// Use this for initialization
	void Start ()
	{
		CobDebug.Log( "cSceneManager Start" );
		this.m_Camera = null;
		if( null != Camera.main )
		{
			this.m_Camera = Camera.main.GetComponent< cCameraCommonScript >();
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		if( "emptyScene" == Application.loadedLevelName )
		{
			return;
		}
		this.m_Camera = null;
		this.m_Camera = Camera.main.GetComponent< cCameraCommonScript >();
		
		// 読み込み先の名前をクリア
		this.m_LoadLevelName = string.Empty;
		
		if( null != this.m_Camera )
		{
			this.m_Camera.setOut( cCameraCommonScript.FadeType.ft_star );
			// Invoke finds the method by name, so the string must stay equal to CallCameraFadeIn;
			// the 0.1 s delay lets the setOut state apply first.
			this.Invoke( "CallCameraFadeIn", 0.1f );
		}
		
		this.m_Fading = false;
		this.m_FadeEndTime = 0.0f;
		
		// Set by Update only for a switch between stageScene and punchScene; punchScene gets a
		// vertical orientation UI.
		if( this.m_NeedOrientationUI )
		{
			GameObject orientationUI = GameObject.Instantiate( m_OrientationUIPrefab ) as GameObject;
			cOrientationUI OS = orientationUI.GetComponent< cOrientationUI >();
			
			if( Application.loadedLevelName == "punchScene" )
			{
				OS.Vertical = true;
			}
			else
			{
				OS.Vertical = false;
			}
		}
		
		// もういらないはずだから開放するよん
		Resources.UnloadUnusedAssets();
		
		// JAVAを経由して画面の向きを変えてあげる
		// セットした後でorientation情報を元に戻してあげる
		if( "punchScene" == Application.loadedLevelName )
		{
			cDeviceManager.instance.Invoke( "openEmptyActivityPortrait", 0.0f );
		}
		else
		{
			cDeviceManager.instance.Invoke( "openEmptyActivity", 0.0f );
		}
	}
	
	void CallCameraFadeIn()
	{
		if( null != this.m_Camera )
		{
			this.m_Camera.fadeIn( cCameraCommonScript.FadeType.ft_star );
		}
	}
	
	public void LoadLevel( string name )
	{
		// m_Camera must be non-null here; m_Fading stays true until OnLevelWasLoaded resets it.
		this.m_LoadLevelName = name;
		this.m_Camera.fadeOut( cCameraCommonScript.FadeType.ft_star );
		this.m_Fading = true;
	}
	// Update is called once per frame
	void Update ()
	{
		// 空のシーンだったら読み込み先のシーンを読み込んでいく
		if( "emptyScene" == Application.loadedLevelName )
		{
			if( string.Empty != this.m_LoadLevelName )
			{
				GameObject loadingObj = GameObject.Instantiate( this.m_LoadingUIPrefab ) as GameObject;
				Application.LoadLevelAsync( this.m_LoadLevelName );
				// Cleared at once so the async load starts only on the first emptyScene frame.
				this.m_LoadLevelName = string.Empty;
			}
		}
		else
		{
			if( string.Empty != this.m_LoadLevelName && this.m_Camera.FadeEnd )
			{
				// The timer grows only after FadeEnd; at 60 fps each frame adds about 0.0167 s, so
				// the 0.15 s threshold is passed after about ten frames.
				this.m_FadeEndTime += Time.deltaTime;
				if( 0.15f < this.m_FadeEndTime )
				{
					// シーン遷移する場合
					if( this.m_LoadLevelName == "punchScene" )
					{
						cDeviceManager.LandScpaeMode = false;
					}
					else
					{
						// Every target except punchScene runs in landscape.
						cDeviceManager.LandScpaeMode = true;
						
					}
					
					// ここで向き変えるフラグを立てておく
					if( ( Application.loadedLevelName == "stageScene" && this.m_LoadLevelName == "punchScene" ) ||
						( Application.loadedLevelName == "punchScene" && this.m_LoadLevelName == "stageScene" ))
					{
						this.m_NeedOrientationUI = true;
					}
					else
					{
						this.m_NeedOrientationUI = false;
					}
					
					// m_LoadLevelName is left set so that Update, running in emptyScene, finds it
					// and starts the real load.
					Application.LoadLevel( "emptyScene" );
				}
			}
		}		
	}
	
	/// <summary>
	/// True from LoadLevel until the next scene's OnLevelWasLoaded.
	/// </summary>
	public bool Fading
	{
		get { return this.m_Fading; }
	}
}
