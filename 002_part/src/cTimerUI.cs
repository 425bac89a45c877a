/*
 * Countdown clock drawn at the top centre of the screen. Reset, run from Start, sets it to 35
 * seconds. Another component must call process each frame to count down while PlayTimer is on, and
 * the count stops at zero. OnGUI draws the remaining whole seconds from one strip texture.
 */
using UnityEngine;

public class cTimerUI : MonoBehaviour
{
	public Texture2D m_NumberTexture;
	public Texture2D m_TimeLimitTexture;

	public bool m_PlayTimer = false;

	public float m_CurTime = 0f;
	private float m_LimitTime = 35f;

	private float m_NumberGap = 12.5f;
	
	private bool m_ShowUI = true;

	// Use this for initialization
	void Start() 
	{
		Reset();
	}
	
    public void process()
	{
    	if(m_PlayTimer == false)
    		return;		
		
		m_CurTime -= Time.deltaTime;
		
		if( 0f > m_CurTime)
			m_CurTime = 0f;		
	}

	void OnGUI()
	{
		if (m_ShowUI == false)
			return;

		if (Event.current.type != EventType.Repaint)
			return;

		// Rounding up shows 1 until the time hits zero, so 0.2 left draws 1. The strip is read as
		// ten equal columns, with digit d at u = d/10 and width 0.1. Two digits sit 12.5 pixels
		// either side of centre.
		int curTime = Mathf.CeilToInt(m_CurTime);
		if ( 10 > curTime)
		{
			Graphics.DrawTexture(new Rect(Screen.width / 2 - 14.5f, 3f, 29f, 41f), m_NumberTexture, new Rect((curTime % 10) / 10f, 0f, 0.1f, 1f), 0, 0, 0, 0);
		}
		else
		{
			Graphics.DrawTexture(new Rect(Screen.width / 2 - 14.5f - m_NumberGap, 3f, 29f, 41f), m_NumberTexture, new Rect((curTime / 10 % 10) / 10f, 0f, 0.1f, 1f), 0, 0, 0, 0);
			Graphics.DrawTexture(new Rect(Screen.width / 2 - 14.5f + m_NumberGap, 3f, 29f, 41f), m_NumberTexture, new Rect((curTime % 10) / 10f, 0f, 0.1f, 1f), 0, 0, 0, 0);
		}
	}

	public void Reset()
	{
		m_CurTime = m_LimitTime;
	}
	
	public float CurTime
	{
		get { return m_CurTime; }
	}

	//-- Property
	public bool ShowUI
	{
		get { return m_ShowUI; }
		set { m_ShowUI = value; }
	}

	public bool PlayTimer
	{
		get { return m_PlayTimer; }
		set { m_PlayTimer = value; }
	}
}
