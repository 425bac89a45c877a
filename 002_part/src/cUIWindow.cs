/*
 * Base for sliding GUI windows. m_Rect holds the window centre and size, and the vertical offset
 * AddY moves it away from its home rect m_InitRect. FixedUpdate runs a state machine through
 * pt_in, pt_inEnd, pt_out and pt_outEnd, easing the offset in and out and destroying the object at
 * the end. SetIn and SetOut start a slide, the Rect setter sets the home position, and OnGUI draws
 * a nine-part frame around the centre. m_Res starts at -1, and derived windows write a result code
 * into it.
 */
using UnityEngine;

public class cUIWindow : MonoBehaviour
{
	// Public
	public Texture2D	m_LeftTexture;
	public Texture2D	m_BottomTexture;
	public Texture2D	m_MidTexture;
	public Texture2D	m_VertexTexture;
	public Rect			m_Rect;
	public Font			m_CommonFont;
	
	private Rect		m_InitRect;
	public processType_e m_Type;
	public int			m_Res = -1;
	public int			m_Depth = -1;
	/// <summary>
	/// Starts at -320, matching the 320-pixel lift the Rect setter applies, so a window first
	/// appears above its home position.
	/// </summary>
	private float		AddY = -320;
	
	
	public enum processType_e
	{
		pt_in,
		pt_inEnd,
		
		pt_out,
		pt_outEnd
	};
	
	
	private void Awake()
	{
		cSoundManager.instance.PlayWindowInSound();
	}
	
	public virtual void FixedUpdate()
	{
		switch( m_Type )
		{
		case processType_e.pt_in:		processIn();		break;
		case processType_e.pt_inEnd:	/*do nothing*/			break;
		
		case processType_e.pt_out:		processOut();		break;
		case processType_e.pt_outEnd:
			
			DestroyImmediate( gameObject );
			break;
		}
	}
	
	public void SetIn()
	{
		m_Type = processType_e.pt_in;
		m_Rect = new Rect( m_InitRect.x, m_InitRect.y + AddY, m_Rect.width, m_Rect.height );
	}
	
	public void SetOut()
	{
		m_Type = processType_e.pt_out;
		m_Rect = new Rect( m_InitRect.x, m_InitRect.y + AddY, m_Rect.width, m_Rect.height );
	}
	
	public virtual void processIn()
	{
		// Each step covers 20% of the remaining gap: -320, -256, -204.8 and so on. After 37 steps
		// the offset passes -0.1, snaps to 0, and the state becomes pt_inEnd.
		AddY = Mathf.Lerp( AddY, 0.0f, 0.2f );
		if( AddY > -0.1f )
		{
			AddY = 0.0f;
			m_Type = processType_e.pt_inEnd;
		}
		
		KeepInitRect();
		// The (int) cast keeps the window on whole pixels while it slides.
		m_Rect = new Rect( m_InitRect.x, m_InitRect.y + (int)AddY, m_Rect.width, m_Rect.height );
	}
	
	public virtual void processOut()
	{
		// The slide out starts from the current offset and moves toward a full screen height up,
		// so the window leaves through the top of the screen before pt_outEnd destroys it.
		AddY = Mathf.Lerp( AddY, -Screen.height, 0.2f );
		if( AddY < -Screen.height + 0.1f )
		{
			AddY = -Screen.height;
			m_Type = processType_e.pt_outEnd;
		}
		
		KeepInitRect();
		m_Rect = new Rect( m_InitRect.x, m_InitRect.y + (int)AddY, m_Rect.width, m_Rect.height );
	}
	
	// This is a fallback for windows placed via the inspector without the Rect setter: the rect
	// they start with becomes the home position. A zero width means it is unset.
	private void KeepInitRect()
	{
		if( m_InitRect.width == 0 )
		{
			m_InitRect = m_Rect;
		}
	}
	
	public virtual void OnGUI()
	{
		KeepInitRect();
		
		GUI.depth = m_Depth;
		GUI.skin.label.font = m_CommonFont;
		
		// Negative widths and heights mirror the single corner texture into each corner and the
		// side and edge textures onto the opposite sides. The middle texture fills the inner area.
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f, m_Rect.y - m_Rect.height * 0.5f + m_VertexTexture.height,
		                           m_VertexTexture.width, -m_VertexTexture.height ), m_VertexTexture );
		
		GUI.DrawTexture( new Rect( m_Rect.x + m_Rect.width * 0.5f, m_Rect.y - m_Rect.height * 0.5f + m_VertexTexture.height,
		                           -m_VertexTexture.width, -m_VertexTexture.height ), m_VertexTexture );
		
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_VertexTexture.height,
		                           m_VertexTexture.width, +m_VertexTexture.height ), m_VertexTexture );
	
		GUI.DrawTexture( new Rect( m_Rect.x + m_Rect.width * 0.5f, m_Rect.y + m_Rect.height * 0.5f - m_VertexTexture.height,
		                           -m_VertexTexture.width, +m_VertexTexture.height ), m_VertexTexture );
		
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f, m_Rect.y - m_Rect.height * 0.5f + m_LeftTexture.height,
		                           m_LeftTexture.width, m_Rect.height - m_VertexTexture.height * 2 ), m_LeftTexture );
		
		GUI.DrawTexture( new Rect( m_Rect.x + m_Rect.width * 0.5f, m_Rect.y - m_Rect.height * 0.5f + m_LeftTexture.height,
		                           -m_LeftTexture.width, m_Rect.height - m_VertexTexture.height * 2 ), m_LeftTexture );
		
		
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f + m_VertexTexture.width, m_Rect.y - m_Rect.height * 0.5f + m_VertexTexture.height,
		                           m_Rect.width - m_VertexTexture.width * 2, -m_BottomTexture.height ), m_BottomTexture );
		
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f + m_VertexTexture.width, m_Rect.y + m_Rect.height * 0.5f - m_VertexTexture.height,
		                           m_Rect.width - m_VertexTexture.width * 2, +m_BottomTexture.height ), m_BottomTexture );
		
		
		GUI.DrawTexture( new Rect( m_Rect.x - m_Rect.width * 0.5f + m_VertexTexture.width, m_Rect.y - m_Rect.height * 0.5f + m_VertexTexture.height,
		                           m_Rect.width - m_VertexTexture.width * 2, m_Rect.height - m_VertexTexture.height * 2 ), m_MidTexture );
	}
	
	public Rect Rect
	{
		set
		{
			m_InitRect = value;
			// Uses the same 320 offset as AddY's starting value, so the first slide in ends
			// exactly at the given rect.
			m_Rect = new Rect( m_InitRect.x, m_InitRect.y - 320.0f, m_InitRect.width, m_InitRect.height );
		}
	}
}
