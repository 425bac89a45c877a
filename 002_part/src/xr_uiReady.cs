/*
 * Plays the ready/go intro. Two halves of an image grow from the centre, overshoot, settle back,
 * then slide apart. FixedUpdate runs the steps in readyState and hands control to the game by
 * setting mainState to sMAIN_PLAY and ready to sUI_DONE. OnGUI only draws from m_CurSize and
 * m_SplitPosX while mainState is sMAIN_READY.
 */
using UnityEngine;

public class xr_uiReady : MonoBehaviour
{
	Vector2 m_TextureSize = new Vector2(168, 105);
	
	float m_ScaleRatio;
	Vector2 m_CurSize = new Vector2(0, 0);
	
	void Start()
	{
		
	}
	
	float m_SplitTime = 1;
	float m_SplitSpeed = 35;
	float m_SplitPosX;
	void FixedUpdate()
	{
		if (xr_GameData.instance.pause)	return;

		// While ready waits (until the intro starts, and again when a round resets it), every
		// animation field is reset so the intro can replay.
		if (xr_GameData.instance.ready == UISTATE.sUI_WAIT)
		{
			m_ScaleRatio = 0;
			m_CurSize = new Vector2(0, 0);
			m_SplitTime = 1;
			m_SplitPosX = 0;
			m_SplitSpeed = 35;
			readyState = 0;
			m_CurrTime = 0;
			soundOneShot = true;
		}

		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_READY)
			return;

		switch (readyState)
		{
		case 0:
			if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_READY)
			{
				cSoundManager.instance.playSound(audioReady);
				soundOneShot = false;
				// Start time for the one-second hold in state 3, so the hold includes the grow and
				// settle steps.
				m_CurrTime = Time.realtimeSinceStartup;
				readyState = 1;
			}
			break;
		case 1:
			// Fixed growth per step. 0.066672 x 15 is the first total above 1, so after 15 steps
			// the scale jumps to 1.3 as an overshoot.
			m_ScaleRatio += 0.066672f;
			
			if (m_ScaleRatio > 1)
			{
				m_ScaleRatio = 1.3f;
				readyState = 2;
			}
			break;
		case 2:
			// 1.3 - 12 x 0.025002 is just under 1, so the scale settles after 12 steps.
			m_ScaleRatio -= 0.025001999f;
			
			if (m_ScaleRatio <= 1)
			{
				m_ScaleRatio = 1;
				readyState = 3;

			}
			break;
		case 3:
			if(Time.realtimeSinceStartup - m_CurrTime > 1)
			{
				readyState = 4;
				cSoundManager.instance.playSound(audioGo);
				soundOneShot = true;
			}
			break;
		case 4:
			// Each step moves the halves about 29.2 px further apart. Inside FixedUpdate,
			// Time.deltaTime is the fixed step, so m_SplitTime drops below 0.75 after about 0.3 s
			// of fixed time.
			m_SplitPosX += m_SplitSpeed*0.8334f;
			m_SplitTime -= Time.deltaTime*0.8334f;
			
			if (m_SplitTime < 0.75f)
			{
				xr_GameData.instance.mainState = MAINSTATE.sMAIN_PLAY;
				xr_GameData.instance.ready = UISTATE.sUI_DONE;
			}
			break;
		}
		
		m_CurSize = m_TextureSize * m_ScaleRatio;
	}
	
	
	public Texture2D m_LeftImage;
	public Texture2D m_RightImage;

	int readyState = 0;
	float m_CurrTime;
	public AudioClip audioReady;
	public AudioClip audioGo;

	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_READY)
			return;

		// The left half's right edge sits m_SplitPosX to the left of centre, and the right half
		// mirrors it. Both halves are centred vertically.
		Rect rect = new Rect(Screen.width/2 - m_CurSize.x - m_SplitPosX, Screen.height/2 - m_CurSize.y/2, m_CurSize.x, m_CurSize.y);
		Graphics.DrawTexture(rect, m_LeftImage);
		
		rect = new Rect(Screen.width/2 + m_SplitPosX, Screen.height/2 - m_CurSize.y/2, m_CurSize.x, m_CurSize.y);
		Graphics.DrawTexture(rect, m_RightImage);
	}

	bool soundOneShot = true;
}
