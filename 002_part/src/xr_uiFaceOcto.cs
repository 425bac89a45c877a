/*
 * Draws one character's face beside the screen center in the octopus game, choosing one of four
 * expressions from that character's state. Update copies the normal, stuck, win and move textures
 * from the creator. FixedUpdate writes a code for the player and the npc into the shared
 * faceNumber1 and faceNumber2. OnGUI draws the texture matching its side's code. A left instance
 * reads faceNumber1 and a right one reads faceNumber2, and none of the expressions is offset or
 * animated.
 */
using UnityEngine;

public class xr_uiFaceOcto : MonoBehaviour
{
	private Vector2 m_BarOffset = new Vector2(20,20);
	/// <summary>
	/// Gap from the screen center to the face's inner edge, plus its top. With Screen.width 1280
	/// the left face covers x 360 to 480 and the right face 800 to 920.
	/// </summary>
	private Vector2 m_FaceOffset = new Vector2(160,0);
	private Vector2 m_BarSize = new Vector2(179,45);
	private Vector2 m_FaceSize = new Vector2(120,80);
	
	private Texture m_CharFace;
	private Texture m_CharFaceStuck;
	private Texture m_CharFaceWin;
	private Texture m_CharFaceMove;
	
	public xr_oPlayerCreator m_Creator;
	public bool m_isLeft;
	public xr_uiPlayerID m_PlayerID;
	
	int m_BabyWho;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This is retried each frame until the creator has a texture ready. After that the field
		// is never refreshed, so the first texture found stays for the life of this component.
		if( null == m_CharFace )
		{
			if( m_isLeft )
			{
				// ActiveUserIndex 2 makes the left slot use the creator's center set. The stuck,
				// win and move textures below follow the same rule.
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
			
			// This happens once, when the normal face is first taken, and raises the face 10
			// units.
			if(m_BabyWho == 4)
			{
				m_FaceOffset = new Vector2(160,-10);
			}
		}

		//	stuck
		if( null == m_CharFaceStuck )
		{
			// Each expression texture is fetched on its own check, so one that is still null does
			// not stop the others from being picked up.
			if( m_isLeft )
			{
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFaceStuck = m_Creator.m_CenterTextureStuck;
				}
				else
				{
					m_CharFaceStuck = m_Creator.m_LeftTextureStuck;
				}
			}
			else
			{
				m_CharFaceStuck = m_Creator.m_RightTextureStuck;
			}
		}
		
		//	win
		if( null == m_CharFaceWin )
		{
			if( m_isLeft )
			{
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFaceWin = m_Creator.m_CenterTextureWin;	
				}
				else
				{
					m_CharFaceWin = m_Creator.m_LeftTextureWin;
				}
			}
			else
			{
				m_CharFaceWin = m_Creator.m_RightTextureWin;
			}
		}
		

		//	Move
		if( null == m_CharFaceMove )
		{
			if( m_isLeft )
			{
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFaceMove = m_Creator.m_CenterTextureMove;	
				}
				else
				{
					m_CharFaceMove = m_Creator.m_LeftTextureMove;
				}
			}
			else
			{
				m_CharFaceMove = m_Creator.m_RightTextureMove;
			}
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// In the draw code, 1 maps to the stuck texture, 2 to the win texture, 3 to the move texture
	/// and 0 to the normal face. With ActiveUserIndex 1 the player's code is written to faceNumber2
	/// and the npc's to faceNumber1. Nothing depends on m_isLeft, so every instance writes the same
	/// values.
	/// </summary>
	void FixedUpdate()
	{
		//	1: pain, stuck 2: start 3: slide, roll, vertical
		if( cGlobalManager.instance.ActiveUserIndex != 1 )
		{ 		
			if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_PAIN || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ATTACH ) 		// pain
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_START )
			{
				xr_GameData.instance.faceNumber1 = 2;
			}
			else if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ROLL || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_SLIDE || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_VERTICAL ) 		// moving
			{
				xr_GameData.instance.faceNumber1 = 3;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
			
			// The npc's code is worked out separately from the player's, so the two faces can show
			// different expressions at the same time.
			if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_PAIN || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_ATTACH ) 		// pain
			{
				xr_GameData.instance.faceNumber2 = 1;
			}
			else if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_START )
			{
				xr_GameData.instance.faceNumber2 = 2;
			}
			else if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_ROLL || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_SLIDE || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_VERTICAL ) 		// moving
			{
				xr_GameData.instance.faceNumber2 = 3;
			}
			else
			{
				xr_GameData.instance.faceNumber2 = 0;
			}
		}
		else
		{
			// This uses the same state-to-code table as above, only with the player's result going
			// to the right-hand slot.
			if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_PAIN || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ATTACH ) 		// pain
			{
				xr_GameData.instance.faceNumber2 = 1;
			}
			else if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_START )
			{
				xr_GameData.instance.faceNumber2 = 2;
			}
			else if( xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_ROLL || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_SLIDE || xr_GameData.instance.player.oState == OCTOSTATE.sOCTO_VERTICAL ) 		// moving
			{
				xr_GameData.instance.faceNumber2 = 3;
			}
			else
			{
				xr_GameData.instance.faceNumber2 = 0;
			}
			
			if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_PAIN || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_ATTACH ) 		// pain
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_START )
			{
				xr_GameData.instance.faceNumber1 = 2;
			}
			else if( xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_ROLL || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_SLIDE || xr_GameData.instance.npc.oState == OCTOSTATE.sOCTO_VERTICAL ) 		// moving
			{
				xr_GameData.instance.faceNumber1 = 3;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
		}
	}	
			
		
	
	void OnGUI()
	{
		// Only Repaint events draw. During the intro and end main states neither faces nor IDs
		// appear.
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
				// Every case uses the same rectangle and only the texture changes. A code outside
				// 0 to 3 falls to default and draws nothing that frame.
				switch(xr_GameData.instance.faceNumber1)
				{
				case 0:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceStuck);
					break;
				case 2:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceWin);
					break;
				case 3:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceMove);
					break;
				default:
					break;
				}
			}

			// Both flags are set just before renderGUI so the ID lands on this face's side.
			// ActiveUserIndex 2 skips the ID entirely.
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
				// The right face begins m_FaceOffset.x right of center, mirroring the left
				// rectangle.
				switch(xr_GameData.instance.faceNumber2)
				{
				case 0:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceStuck);
					break;
				case 2:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceWin);
					break;
				case 3:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceMove);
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
