/*
 * Draws a character face portrait next to the top centre of the screen; its picture follows the
 * target player's state. While the player is knocked down or standing up from a punch or bomb, a
 * hit face shakes sideways; during a gesture a taunt face shows; otherwise the normal face is
 * drawn. Update copies the left-side textures and BabyWho value from the creator until they are
 * available, FixedUpdate advances the shake, and OnGUI draws only on Repaint events.
 */
using UnityEngine;

//-----------------------------------------------------------------------
// Desc : 펀치하는 캐릭터 얼굴 UI
//-----------------------------------------------------------------------
public class cPunchHealthBar : MonoBehaviour {
	
	
	public cPunchPlayer m_TargetPlayer;
	
	Texture m_CharFace;
	Texture m_CharFaceHit;
	Texture m_CharFaceTaunt;
	
	int m_HitFrameCnt = 0;
	float m_HitOffsetX = 0;
	float m_HitOffsetY = 0;
	
	/// <summary>
	/// The portrait's right edge sits m_FaceOffset.x pixels left of screen centre. On a screen 1024
	/// wide, x = 512 - 80 - 120 = 312; y = -45 lets the 180-pixel image start above the top edge.
	/// </summary>
	Vector2 m_FaceOffset = new Vector2(80,-45);
	Vector2 m_FaceSize = new Vector2(120,180);
	
	bool m_ShowUI = true;
	
	public cPunchPlayerCreator m_Creator;
	
	int m_BabyWho;
	
	void Update()
	{
		// Each texture is fetched in Update until it is non-null, so the creator may supply it
		// after this component starts.
		if( null == m_CharFace )
		{
			m_CharFace = m_Creator.m_LeftTexture;
			m_BabyWho = m_Creator.m_LeftBabyWho;
			
			if( m_BabyWho == 4 )
			{
				m_FaceOffset = new Vector2(80,-55);
			}
		}
			
		if( null == m_CharFaceHit )
		{
			m_CharFaceHit = m_Creator.m_LeftTextureHit;
		}
		
		if( null == m_CharFaceTaunt )
		{
			m_CharFaceTaunt = m_Creator.m_LeftTextureTaunt;
		}
		
		m_HitOffsetY = 0;
	}
	
	
	void FixedUpdate()
	{
		if( m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_punch_down ||  
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_bomb_down || 
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_punch_stand ||
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_bomb_stand ) {
			// The offset cycles 0,-1,-2,-1,0,1,2,1 pixels, one step per fixed update. The counter
			// resets when the state ends, so the next shake starts at 0.
			int[] HitTable = { 0,-1,-2,-1,0,1,2,1 };
			m_HitOffsetX = HitTable[ m_HitFrameCnt % HitTable.Length ];
			m_HitFrameCnt++;
		}
		else
		{
			m_HitFrameCnt = 0;
		}
	}
	
	void OnGUI() {
		
		if( !m_ShowUI )
			return;
		
		if( Event.current.type != EventType.Repaint ) return;
		
		if( m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_punch_down ||  
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_bomb_down || 
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_punch_stand ||
		    m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_bomb_stand ) {
			if( null != m_CharFaceHit ) {
				Graphics.DrawTexture( new Rect( (Screen.width / 2) - m_FaceOffset.x - m_FaceSize.x + m_HitOffsetX , m_FaceOffset.y + m_HitOffsetY , m_FaceSize.x , m_FaceSize.y ) , m_CharFaceHit );
			}
		}
		else if( m_TargetPlayer.PlayerState == PunchPlayerState_e.ps_gesture )
		{
			if( null != m_CharFaceTaunt ) {
				Graphics.DrawTexture( new Rect( (Screen.width / 2) - m_FaceOffset.x - m_FaceSize.x , m_FaceOffset.y + m_HitOffsetY , m_FaceSize.x , m_FaceSize.y ) , m_CharFaceTaunt );
			}
		}
		else
		{
			if( m_CharFace != null ) {
				Graphics.DrawTexture( new Rect( (Screen.width / 2) - m_FaceOffset.x - m_FaceSize.x , m_FaceOffset.y , m_FaceSize.x , m_FaceSize.y ) , m_CharFace );
			}
		}
	}
	
	public bool ShowUI {
		
		get {
			return m_ShowUI;
		}
		
		set {
			m_ShowUI = value;
		}
		
	}
	
}
