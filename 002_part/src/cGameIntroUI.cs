/*
 * Zooms one game image in from nothing to 256 by 256 at the screen centre. Each frame, step 0
 * recentres the image and raises the scale ratio, clamped to 1, and OnGUI draws the image from
 * that centre and ratio. m_GameID stays 0 here, so the first texture is drawn.
 */
using UnityEngine;

public class cGameIntroUI : MonoBehaviour {
	
	public Texture2D[] m_RoundTexture = null;
	public Texture2D[] m_GameImageTexture = null;
	public Texture2D[] m_GameTextTextureLeft = null;
	public Texture2D[] m_GameTextTextureRight = null;
	
	private Vector2 m_RoundPos;
	private Vector2 m_RoundSize;
	private float m_RoundSizeRatio;
	
	private Vector2 m_GameImagePos;
	private Vector2 m_GameImageSize = new Vector2( 256.0f, 256.0f );
	private float m_GameImageSizeRatio;
	
	private Vector2 m_TextLeftPos;
	
	private Vector2 m_TextRightPos;
	
	private Vector2 m_TextSize;
	
	private float m_TextSizeRatio;
	
	public float m_ScaleSpeed = 1.0f;
	
	private long m_GameID;
	
	// Use this for initialization
	void Start () {
		m_GameID = 0;
	}
	
	private int m_ProcessStep = 0;
	
	// Update is called once per frame
	void Update () {
		
		switch ( m_ProcessStep ) {
		case 0: { processStep0(); break; }
		case 1: { break; }
		}
		
	}
	
	void processStep0()
	{
		m_GameImagePos = new Vector2( (float)Screen.width * 0.5f, (float)Screen.height * 0.5f );
		
		// The ratio reaches 1 after 1/m_ScaleSpeed seconds; at a ratio of 0.5 on an 800 by 480
		// screen the image is 128 square with its left edge at 336.
		m_GameImageSizeRatio += m_ScaleSpeed * Time.deltaTime;
		m_GameImageSizeRatio = Mathf.Clamp01( m_GameImageSizeRatio );
	}
	
	void OnGUI()
	{
		// Drawing only on Repaint keeps the texture from being drawn again for layout or input
		// events.
		if ( Event.current.type != EventType.Repaint ) {
			return;
		}
		
		Graphics.DrawTexture( new Rect( m_GameImagePos.x-m_GameImageSize.x*m_GameImageSizeRatio*0.5f, m_GameImagePos.y-m_GameImageSize.y*m_GameImageSizeRatio*0.5f
									, m_GameImageSize.x*m_GameImageSizeRatio, m_GameImageSize.y*m_GameImageSizeRatio), m_GameImageTexture[m_GameID] );
	}
	
}
