/*
 * Plays the failure banner sequence. After a start delay it plays the failure sounds once, shrinks
 * the banner from three times its size down to normal, holds it, fades it, and then marks the
 * shared failed state done. FixedUpdate drives the timers and that state. Update turns currSize
 * into a centered rectangle, and OnGUI draws it only while the state is in process.
 */
using UnityEngine;

public class xr_uiFailed : MonoBehaviour
{
	public Texture2D m_Failed;
	
	private Vector2 m_FailedOffset = new Vector2(0,-50);
	private Vector2 m_FailedSize = new Vector2(224.25f,72);
	
	private float frameCnt;
	
	public AudioClip audioFailed;
	public AudioClip audioFailed2;
	
	//ピープル達の反対？ブーイング(ヘボイ)
	public AudioClip audioPeopleBoo;
	
	
	private bool soundOneShot = false;
	
	private Vector2 size;
	private float currSize = 3f;
	private float ratio = 0.915f;
	
	private Rect screenRect;
	
	private Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	private float waitTime = 1f;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void FixedUpdate()
	{
		if( xr_GameData.instance.pause == true )
		{
			return;
		}
		
		// While failed is waiting, all animation state is reset every step, so the next process
		// run starts fresh. The G4_Rhino scene gets no delay.
		if( xr_GameData.instance.failed == UISTATE.sUI_WAIT )
		{
			if( Application.loadedLevelName == "G4_Rhino" )
			{			
				waitTime = 0f;
			}
			else
			{
				waitTime = 1f;
			}
				
			currSize = 3f;
			ratio = 0.915f;
			frameCnt = 0f;
			
			soundOneShot = false;
			m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		// The delay counts down at 0.8334 of fixed time and stops while paused. With a 0.02 s
		// fixed step, waitTime 1 runs out after 60 steps.
		waitTime -= Time.fixedDeltaTime*0.8334f;
		if( waitTime > 0f ) return;

		// failed
		if(xr_GameData.instance.failed == UISTATE.sUI_PROCESS) {
			if( !soundOneShot ) {
				soundOneShot = true;

				if( Application.loadedLevelName == "G4_Rhino" )
				{
					if( xr_GameData.instance.playerOrder == 0 )
					{
						//	hit
						cSoundManager.instance.playSound(audioFailed);
					}
					else
					{
						//	pull
						cSoundManager.instance.playSound(audioFailed2);
					}
				}
				else
				{
					cSoundManager.instance.playSound(audioFailed);
				}
				
				//ピープル達の反対？ブーイング(ヘボイ)
				if( audioPeopleBoo != null )
					cSoundManager.instance.playSound(audioPeopleBoo);
			}
			
			// Starting at 3, multiplying by 0.915 each step first drops below 1 on step 13 (about
			// 0.95). The size is then clamped to 1 and the hold timer starts.
			currSize *= ratio;
			
			if( currSize < 1f )
			{	
				currSize = 1f;
				// Inside FixedUpdate, Time.deltaTime equals the fixed step. Past 1 the alpha falls
				// by about 0.5/12 per step, and past 2 the state becomes done.
				frameCnt += Time.deltaTime*0.8334f;
			}
			
			if( frameCnt > 1f )
			{
				if(m_Color.a > 0f) {
					m_Color.a -= 0.04167f;
				}
			}
			
			if(frameCnt > 2f) {
				xr_GameData.instance.failed = UISTATE.sUI_DONE;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( xr_GameData.instance.pause == true )
		{
			return;
		}
		
		// At currSize 3 the banner is 672.75 by 216, centered 50 units above the screen middle.
		size = m_FailedSize * currSize;
		screenRect	= new Rect(
			Screen.width/2+m_FailedOffset.x-size.x/2,
			Screen.height/2+m_FailedOffset.y-size.y/2,
			size.x, size.y);
	}
	
	void OnGUI()
	{
		if( Event.current.type != EventType.Repaint )
			return;
		
		if( xr_GameData.instance.failed != UISTATE.sUI_PROCESS )
		{
			return;
		}
		
		// Nothing is drawn during the delay, matching the timing of the sounds.
		if( waitTime > 0f ) return;
		
		Graphics.DrawTexture( screenRect, m_Failed, new Rect(0, 0, 1f, 1f), 0, 0, 0, 0,m_Color);	
	}
}
