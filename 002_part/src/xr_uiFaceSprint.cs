/*
 * Draws one character's face beside the screen center in the sprint game, swapping to a running
 * face while that character runs. Update copies the normal and run textures from the creator.
 * FixedUpdate sets the shared faceNumber1 and faceNumber2 codes from the player and npc states.
 * OnGUI draws the texture for its side, with a left instance reading faceNumber1 and a right one
 * reading faceNumber2.
 */
using UnityEngine;

public class xr_uiFaceSprint : MonoBehaviour
{
	private Vector2 m_BarOffset = new Vector2(20,20);
	private Vector2 m_FaceOffset = new Vector2(160,0);
	private Vector2 m_BarSize = new Vector2(179,45);
	private Vector2 m_FaceSize = new Vector2(120,80);
	
	private Texture m_CharFace;
	private Texture m_CharFaceRun;
	
	public xr_sPlayerCreator m_Creator;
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
		// This is retried until the creator provides a texture. After that the choice never
		// changes.
		if( null == m_CharFace )
		{
			if( m_isLeft )
			{
				// With ActiveUserIndex 2 the left slot uses the creator's center character, for
				// the run texture too.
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
			
			// This runs once, at first fetch, and raises the face 10 units.
			if(m_BabyWho == 4)
			{
				m_FaceOffset = new Vector2(160,-10);
			}
		}

		//	running
		if( null == m_CharFaceRun )
		{
			if( m_isLeft )
			{
				if( cGlobalManager.instance.ActiveUserIndex == 2 )
				{
					m_CharFaceRun = m_Creator.m_CenterTextureRun;
				}
				else
				{
					m_CharFaceRun = m_Creator.m_LeftTextureRun;
				}
			}
			else
			{
				m_CharFaceRun = m_Creator.m_RightTextureRun;
			}
		}
	

		
		
	}
	
	
	
	/// <summary>
	/// The code is 1 only in the run state and 0 otherwise. With ActiveUserIndex 1 the player feeds
	/// faceNumber2 and the npc feeds faceNumber1. Both instances compute identical values.
	/// </summary>
	void FixedUpdate()
	{
		if( cGlobalManager.instance.ActiveUserIndex != 1 )
		{
			//	player
			if( xr_GameData.instance.player.state == SPRISTATE.sSPRI_RUN )
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
			
			//	npc
			if( xr_GameData.instance.npc.state == SPRISTATE.sSPRI_RUN )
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
			//	player
			if( xr_GameData.instance.player.state == SPRISTATE.sSPRI_RUN )
			{
				xr_GameData.instance.faceNumber2 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber2 = 0;
			}
			
			//	npc
			if( xr_GameData.instance.npc.state == SPRISTATE.sSPRI_RUN )
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}
		}
		
	}			
		
	
	void OnGUI()
	{
		// Only Repaint events draw. The intro and end main states show nothing.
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
				// Code 1 draws the running texture in the same rectangle. Any code other than 0 or
				// 1 draws nothing.
				switch(xr_GameData.instance.faceNumber1)
				{
				case 0:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceRun);
					break;
				default:
					break;
				}
			}
			
			// The side flags are set immediately before rendering so the ID follows this face.
			// ActiveUserIndex 2 shows no ID.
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
					// The right face starts m_FaceOffset.x right of center, mirroring the left.
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
					break;
				case 1:
					Graphics.DrawTexture( new Rect(Screen.width/2 + m_FaceOffset.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceRun);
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
