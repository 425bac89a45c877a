/*
 * Dims the whole screen at half alpha and cycles a centred waiting image through three textures.
 * Neither FixedUpdate nor OnGUI calls the base class, so no slide runs and no frame is drawn. The
 * object is destroyed as soon as it is set to pt_out.
 */
using UnityEngine;

public class cUIWaitingWindow : cUIWindow
{
	public Texture2D   m_BlackTexture;
	public Texture2D   m_WaitingTexture0;
	public Texture2D   m_WaitingTexture1;
	public Texture2D   m_WaitingTexture2;
	
	private Texture2D  m_CurTexture;
	private int        m_FrameCnt;

	void Start()
	{
		m_CurTexture = m_WaitingTexture0;
	}
	
	public override void FixedUpdate()
	{
		// Counter steps 1 to 20 keep the current texture, 21 to 40 show texture 1 and 41 to 60
		// show texture 2. At 61 it wraps to 0 with texture 0, giving a 61-step cycle.
		m_FrameCnt++;
		if( m_FrameCnt > 60 )
		{
			m_FrameCnt = 0;
			m_CurTexture = m_WaitingTexture0;
		}
		else if( m_FrameCnt > 40 )
		{
			m_CurTexture = m_WaitingTexture2;
		}
		else if( m_FrameCnt > 20 )
		{
			m_CurTexture = m_WaitingTexture1;
		}
		
		
		if( m_Type == processType_e.pt_out )
		{
			DestroyImmediate( gameObject );
		}
	}
	
	public override void OnGUI()
	{
		GUI.depth = m_Depth;
		
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 0.5f );
		GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), m_BlackTexture );
		GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1.0f );
		
		GUI.DrawTexture( new Rect( Screen.width * 0.5f - m_CurTexture.width * 0.5f, Screen.height * 0.5f - m_CurTexture.height * 0.5f, m_CurTexture.width, m_CurTexture.height ), m_CurTexture );
	}
}
