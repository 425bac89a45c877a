/*
 * Draws one character's face beside the screen center and shakes it while that character is hit in
 * the jump rope game. Update copies the normal and hit textures from the creator once they exist.
 * FixedUpdate turns the player and npc jump states into the shared faceNumber1 and faceNumber2
 * codes and advances the shake. OnGUI then draws the texture for its side's code. A left instance
 * reads faceNumber1 and a right instance reads faceNumber2.
 */
using UnityEngine;

public class xr_uiFaceJumpRope : MonoBehaviour
{
	private Vector2 m_BarOffset = new Vector2(20,20);
	/// <summary>
	/// Gap from the screen center to the face's inner edge, plus the face's top. With Screen.width
	/// 1280 the left face spans x 360 to 480 and the right face spans 800 to 920.
	/// </summary>
	private Vector2 m_FaceOffset = new Vector2(160,0);
	private Vector2 m_BarSize = new Vector2(179,45);
	private Vector2 m_FaceSize = new Vector2(120,80);
	
	private Texture m_CharFace;
	private Texture m_CharFaceHit;
	
	public xr_jPlayerCreator m_Creator;
	public bool m_isLeft;
	public xr_uiPlayerID m_PlayerID;
	
	int m_BabyWho;
	
	/// <summary>
	/// Shake counters and offsets are kept per slot, so the two faces shake independently.
	/// </summary>
	int m_HitFrameCnt1;
	float m_HitOffsetX1;
	
	int m_HitFrameCnt2;
	float m_HitOffsetX2;
	
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This is retried every frame until the creator supplies a texture. Once the field is set
		// it is never read again, so the first non-null texture stays.
		if( null == m_CharFace )
		{
			if( m_isLeft )
			{
				// With ActiveUserIndex 2 the left slot shows the creator's center character
				// instead of its left one. The hit texture below follows the same choice.
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFace = m_Creator.m_CenterTexture;
					m_BabyWho = m_Creator.m_CenterBabyWho;
				}
				else 
				{
					m_CharFace = m_Creator.m_LeftTexture;
					m_BabyWho = m_Creator.m_LeftBabyWho;
				}
			}
			else
			{
				m_CharFace = m_Creator.m_RightTexture;
				m_BabyWho = m_Creator.m_RightBabyWho;
			}
			
			// This runs only when the face texture is first taken, and moves the face 10 units up.
			if(m_BabyWho == 4)
			{
				m_FaceOffset = new Vector2(160,-10);
			}
		}
	
		//	hit
		if( null == m_CharFaceHit )
		{
			if( m_isLeft )
			{
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFaceHit = m_Creator.m_CenterTextureHit;
				}
				else
				{
					m_CharFaceHit = m_Creator.m_LeftTextureHit;
				}
			}
			else
			{
				m_CharFaceHit = m_Creator.m_RightTextureHit;
			}
		}
	}
	
	
	
	/// <summary>
	/// Shock, tremble and down count as hit (code 1), and every other state gives 0. With
	/// ActiveUserIndex 1 the player's code goes to faceNumber2 and the npc's to faceNumber1.
	/// Nothing here depends on m_isLeft, so both instances write the same values.
	/// </summary>
	void FixedUpdate()
	{
		//	Face
		if( cGlobalManager.instance.ActiveUserIndex != 1 )
		{
			if( xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_SHOCK || xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_TREMBLE || xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_DOWN ) 
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
			
			if( xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_SHOCK || xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_TREMBLE || xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_DOWN ) 
			{
				xr_GameData.instance.faceNumber2 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber2 = 0;
			}
		}
		else
		{
			if( xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_SHOCK || xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_TREMBLE || xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_DOWN ) 
			{
				xr_GameData.instance.faceNumber2 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber2 = 0;
			}
			
			if( xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_SHOCK || xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_TREMBLE || xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_DOWN ) 
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
		}
		
		
		//	on Hit
		if(xr_GameData.instance.faceNumber1 == 1) {
			// The offset cycles every 8 fixed steps: step 2 gives -2, step 6 gives +2, and step 8
			// returns to 0. The counter resets whenever the face is not hit, so each new hit
			// starts at 0.
			int[] arr = new int[8] {0, -1, -2, -1, 0, 1, 2, 1};
			m_HitOffsetX1 = arr[m_HitFrameCnt1 % arr.Length];
			++m_HitFrameCnt1;
		}
		else {
			m_HitFrameCnt1 = 0;
		}
		
		if(xr_GameData.instance.faceNumber2 == 1) {
			int[] arr = new int[8] {0, -1, -2, -1, 0, 1, 2, 1};
			m_HitOffsetX2 = arr[m_HitFrameCnt2 % arr.Length];
			++m_HitFrameCnt2;
		}
		else {
			m_HitFrameCnt2 = 0;
		}		
	}
	
	void OnGUI()
	{
		// Drawing happens only in Repaint events. In the intro and end main states neither the
		// face nor the player ID is drawn.
		if( Event.current.type != EventType.Repaint )
			return;
		
		
		if( xr_GameData.instance.mainState == MAINSTATE.sMAIN_END )
		{
			return;
		}
		
		if( xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO )
		{
			return;
		}	
		

		if( m_isLeft )
		{
			//	face
			if( null != m_CharFace )
			{
				switch(xr_GameData.instance.faceNumber1)
				{
				case 0:
					// The left face is right-aligned m_FaceOffset.x left of center, so both the
					// offset and the width are subtracted.
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x + m_HitOffsetX1, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceHit);
					break;
				default:
					break;
				}
			}

			// The flags are set right before renderGUI because they choose the side the ID appears
			// on. With ActiveUserIndex 2 no ID is drawn.
			if( cGlobalManager.instance.ActiveUserIndex != 2 )
			{
				//	player ID
				m_PlayerID.ShowLeft = true;
				m_PlayerID.ShowRight = false;
				m_PlayerID.renderGUI();
			}
		}
		else
		{
			//	face
			if( null != m_CharFace )
			{
				switch(xr_GameData.instance.faceNumber2)
				{
				case 0:
					// The right face starts m_FaceOffset.x right of center, mirroring the left
					// one.
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x + m_HitOffsetX2, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceHit);
					break;
				default:
					break;
				}
			}
			
			if( cGlobalManager.instance.ActiveUserIndex != 2 )
			{
				//	player ID
				m_PlayerID.ShowLeft = false;
				m_PlayerID.ShowRight = true;
				m_PlayerID.renderGUI();
			}
		}
	}
}
