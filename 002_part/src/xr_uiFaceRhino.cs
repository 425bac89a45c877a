/*
 * Draws the face of whichever side is currently acting in the rhino game, using one shared code.
 * FixedUpdate reads the player's state when playerOrder is 0 and the npc's otherwise, writes
 * faceNumber1, and advances a shake for the hit face. OnGUI picks the player ID side and lets only
 * the instance matching playerOrder draw. Update takes the textures from the creator's left or
 * right set, with no center set.
 */
using UnityEngine;

public class xr_uiFaceRhino : MonoBehaviour
{
	private Vector2 m_BarOffset = new Vector2(20,20);
	private Vector2 m_FaceOffset = new Vector2(160,0);
	private Vector2 m_BarSize = new Vector2(179,45);
	private Vector2 m_FaceSize = new Vector2(120,80);
	
	private Texture m_CharFace;
	private Texture m_CharFaceHit;
	private Texture m_CharFacePull;
	
	public xr_rPlayerCreator m_Creator;
	public bool m_isLeft;
	public xr_uiPlayerID m_PlayerID;
	
	int m_BabyWho;
	
	// on hit
	private int m_HitFrameCnt;
	/// <summary>
	/// This holds the horizontal shake applied to the hit face, taken from an 8-step cycle.
	/// </summary>
	private float m_HitOffsetX;
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( null == m_CharFace )
		{
			if( m_isLeft )
			{
				m_CharFace = m_Creator.m_LeftTexture;
				m_BabyWho = m_Creator.m_LeftBabyWho;
			}
			else
			{
				m_CharFace = m_Creator.m_RightTexture;
				m_BabyWho = m_Creator.m_RightBabyWho;
			}
			
			// This runs only when the face is first fetched, and lifts it 10 units.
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
				m_CharFaceHit = m_Creator.m_LeftTextureHit;
			}
			else
			{
				m_CharFaceHit = m_Creator.m_RightTextureHit;
			}
		}
	
		//	pull
		if( null == m_CharFacePull )
		{
			if( m_isLeft )
			{
				m_CharFacePull = m_Creator.m_LeftTexturePull;
			}
			else
			{
				m_CharFacePull = m_Creator.m_RightTexturePull;
			}
		}
	
	}
	
	
	
	
	
	void FixedUpdate()
	{
		// Pull1 and pull2 give 2 (pull texture), slide gives 1 (hit texture with shake), and
		// anything else gives 0. Only faceNumber1 is ever written here.
		if( xr_GameData.instance.playerOrder == 0 )		// hit
		{
			if( xr_GameData.instance.player.rState == RHINSTATE.sRHIN_PULL1 || xr_GameData.instance.player.rState == RHINSTATE.sRHIN_PULL2 )
			{
				xr_GameData.instance.faceNumber1 = 2;
			}
			else if( xr_GameData.instance.player.rState == RHINSTATE.sRHIN_SLIDE )
			{
				xr_GameData.instance.faceNumber1 = 1;
			}
			else
			{
				xr_GameData.instance.faceNumber1 = 0;
			}

		}
		else
		{
			if( xr_GameData.instance.npc.rState == RHINSTATE.sRHIN_PULL1 || xr_GameData.instance.npc.rState == RHINSTATE.sRHIN_PULL2 )
			{
				xr_GameData.instance.faceNumber1 = 2;
			}
			else if( xr_GameData.instance.npc.rState == RHINSTATE.sRHIN_SLIDE )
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
			// Offsets repeat every 8 fixed steps: 0, -1, -2, -1, 0, 1, 2, 1. The reset below makes
			// each new slide start at 0.
			int[] arr = new int[8] {0, -1, -2, -1, 0, 1, 2, 1};
			m_HitOffsetX = arr[m_HitFrameCnt % arr.Length];
			++m_HitFrameCnt;
		}
		else {
			m_HitFrameCnt = 0;
		}
	}
	
	void OnGUI()
	{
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
	
		
		// playerOrder 0 with ActiveUserIndex 0 puts the ID left, and any other index puts it
		// right. playerOrder 1 reverses both cases. These flags are set even when this instance
		// goes on to draw nothing.
		if( xr_GameData.instance.playerOrder == 0 )
		{
			if( cGlobalManager.instance.ActiveUserIndex == 0 )
			{
				m_PlayerID.ShowLeft = true;
				m_PlayerID.ShowRight = false;
			}
			else
			{
				m_PlayerID.ShowLeft = false;
				m_PlayerID.ShowRight = true;
			}
		}
		else
		{
			if( cGlobalManager.instance.ActiveUserIndex == 0 )
			{
				m_PlayerID.ShowLeft = false;
				m_PlayerID.ShowRight = true;
			}
			else
			{
				m_PlayerID.ShowLeft = true;
				m_PlayerID.ShowRight = false;
			}
		}
	
		
		// The left instance draws only while playerOrder is not 1, and the right only while it is
		// not 0. With any other value both instances draw.
		if( m_isLeft )			//	Left Hit
		{
			if( xr_GameData.instance.playerOrder == 1 )
			{
				return;
			}

		}
		else					//	Right Hit
		{
			if( xr_GameData.instance.playerOrder == 0 )
			{
				return;
			}
		}
		
		//	face
		if( null != m_CharFace )
		{
			// Whichever instance draws, the rectangle subtracts the offset and width, so the face
			// always sits left of center.
			switch(xr_GameData.instance.faceNumber1)
			{
			case 0:
				Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFace);
				break;
			case 1:
				Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x + m_HitOffsetX, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFaceHit);
				break;
			case 2:
				Graphics.DrawTexture( new Rect(Screen.width/2 - m_FaceOffset.x - m_FaceSize.x, m_FaceOffset.y, m_FaceSize.x, m_FaceSize.y), m_CharFacePull);
				break;
			default:
				break;
			}
			
			
			// The ID is rendered only when a face texture exists and ActiveUserIndex is not 2.
			if( cGlobalManager.instance.ActiveUserIndex != 2 )
			{
				//	player ID
				m_PlayerID.renderGUI();
			}
		}
		
	}
}
