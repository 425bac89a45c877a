/*
 * Shows two win marks beside the screen centre, on the left or right side according to m_IsLeft.
 * Setting WinCount to 1 or 2 starts a coroutine that flashes the first or second mark every 0.1 s
 * until Blink is set to false, then leaves that mark on texture 1. Some other OnGUI has to call
 * renderGUI, which draws only when the UI is shown and only on Repaint.
 */
using UnityEngine;
using System.Collections;

public class cWinCountUI : MonoBehaviour 
{
		private Rect m_Rect1;
		private Rect m_Rect2;
	
		public Texture2D[] m_WinCountTextures = null;
		private Texture2D m_Tex1 = null;
		private Texture2D m_Tex2 = null;
	
		private float m_PosY = 35f;
		private float m_OffsetX = 40f;
		private float m_GapX = 2f;
	
		public bool m_IsLeft = false;
	
		private int m_WinCount = 0;
	
		private bool m_Blink = false;
	
		private bool m_ShowUI = true;
	
		// Use this for initialization
		void Start () {
				if( m_IsLeft )
				{
						// On the left side the marks are mirrored: the first mark sits closest to
						// the centre and the second lies farther left.
						m_Rect1 = new Rect( Screen.width / 2 - m_OffsetX - 19f, m_PosY, 19f, 22f );
						m_Rect2 = new Rect( Screen.width / 2 - m_OffsetX - m_GapX - 38f, m_PosY, 19f, 22f );
				}
				else
				{
						m_Rect1 = new Rect( Screen.width / 2 + m_OffsetX, m_PosY, 19f, 22f );
						m_Rect2 = new Rect( Screen.width / 2 + m_OffsetX + m_GapX + 19f, m_PosY, 19f, 22f );
				}
				
				m_Tex1 = m_Tex2 = m_WinCountTextures[0];
		}

		public void renderGUI()
		{
				if( !m_ShowUI ) return;
				
				if( Event.current.type != EventType.Repaint ) 
						return;
				
				Graphics.DrawTexture( m_Rect1, m_Tex1 );
				Graphics.DrawTexture( m_Rect2, m_Tex2 );
		}
	
		public int WinCount
		{
				set 
				{
						m_WinCount = value;
						m_Blink = true;
						StartCoroutine( BlinkWinCount( m_WinCount ));
				}
				
				get 
				{
						return m_WinCount;
				}
		}
	
		public bool Blink
		{
				set
				{
						m_Blink = value;
				}
				
				get
				{
						return m_Blink;
				}
		}
	
		/// <summary>
		/// Counts other than 1 or 2 leave at once and change neither mark.
		/// </summary>
		IEnumerator BlinkWinCount( int winCount )
		{
				while( m_Blink ) 
				{
						if( 1 == winCount )
						{
								m_Tex1 = m_WinCountTextures[1];
								yield return new WaitForSeconds( 0.1f );
								m_Tex1 = m_WinCountTextures[2];
								yield return new WaitForSeconds( 0.1f );
						}
						else if( 2 == winCount )
						{
								m_Tex2 = m_WinCountTextures[1];
								yield return new WaitForSeconds( 0.1f );
								m_Tex2 = m_WinCountTextures[2];
								yield return new WaitForSeconds( 0.1f );
						}
						else
						{
								break;
						}
				}
			
				if( 1 == winCount )
				{
						m_Tex1 = m_WinCountTextures[1];
				}
				else if( 2 == winCount )
				{
						m_Tex2 = m_WinCountTextures[1];
				}
		}
	
		public bool ShowUI
		{
				set 
				{
						m_ShowUI = value;
				}
				get 
				{
						return m_ShowUI;
				}
		}
	
}
