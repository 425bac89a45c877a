/*
 * Draws one side's character portrait, left or right according to m_isLeft, in a normal, run or
 * fall variant. The fall portrait shakes briefly, and outside training the side's player ID is
 * drawn too. Update lazily copies the three textures and a baby index from m_Creator, and the left
 * side takes the center set in training mode. FixedUpdate maps player and npc states into the
 * shared faceNumber1/faceNumber2 values and advances the shake offsets. When ActiveUserIndex is 1
 * the player is mapped to faceNumber2 instead. OnGUI draws this side's texture by its face number.
 */
using UnityEngine;

public class xr_uiFaceBalance : MonoBehaviour
{
	private Texture m_CharFace;
	private Texture m_CharFaceRun;
	private Texture m_CharFaceFall;
	
	private int m_HitFrameCnt1;
	private float m_HitOffsetX1;
	
	private int m_HitFrameCnt2;
	private float m_HitOffsetX2;
	
	public xr_bPlayerCreator m_Creator;
	public bool m_isLeft;
	public xr_uiPlayerID m_PlayerID;
	
	// Use this for initialization
	void Start () {
	
	}
		
	private Vector2 m_BarOffset = new Vector2(20, 20);
	private Vector2 m_FaceOffset = new Vector2(160, 0);
	
	private Vector2 m_BarSize = new Vector2(179, 45);
	private Vector2 m_FaceSize = new Vector2(120, 80);
	
	// Update is called once per frame
	private int m_BabyWho;
	void Update () {
		
		// Each texture is fetched on every frame until it is non-null, so values that m_Creator
		// fills in later are still picked up.
		if(null == m_CharFace){
			if(m_isLeft){
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
					m_CharFace = m_Creator.m_CenterTexture;
				else
					m_CharFace = m_Creator.m_LeftTexture;
		
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
					m_BabyWho = m_Creator.m_CenterBabyWho;
				else
					m_BabyWho = m_Creator.m_LeftBabyWho;
			}else{
				m_CharFace = m_Creator.m_RightTexture;
				m_BabyWho = m_Creator.m_RightBabyWho;
			}
			
			// A baby index of 4 moves the face 10 px higher.
			if(m_BabyWho == 4)
				this.m_FaceOffset = new Vector2(160, -10);
		}
		
		if(null == m_CharFaceRun){
			if(m_isLeft){
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
					m_CharFaceRun = m_Creator.m_CenterTextureRun;
				else
					m_CharFaceRun = m_Creator.m_LeftTextureRun;
			}else{
				m_CharFaceRun = m_Creator.m_RightTextureRun;
			}
		}
		
		if(null == m_CharFaceFall){
			if(m_isLeft){
				if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
					m_CharFaceFall = m_Creator.m_CenterTextureFall;
				else
					m_CharFaceFall = m_Creator.m_LeftTextureFall;
			}else{
				m_CharFaceFall = m_Creator.m_RightTextureFall;
			}
		}
	}
	
	void FixedUpdate(){		
		if(cGlobalManager.instance.ActiveUserIndex != 1){
			if(xr_GameData.instance.player.bState == BALASTATE.sBALA_WALK2){
				xr_GameData.instance.faceNumber1 = 1; //RUN
			}else if(xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL){
				xr_GameData.instance.faceNumber1 = 2; //FALL
			}else{
				xr_GameData.instance.faceNumber1 = 0; //NORMAL
			}
			
			if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_WALK2){
				xr_GameData.instance.faceNumber2 = 1;
			}else if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL){
				xr_GameData.instance.faceNumber2 = 2;
			}else{
				xr_GameData.instance.faceNumber2 = 0;
			}
		}else{
			// With ActiveUserIndex 1 the mapping is swapped: the player's state drives faceNumber2
			// and the npc's drives faceNumber1.
			if(xr_GameData.instance.player.bState == BALASTATE.sBALA_WALK2){
				xr_GameData.instance.faceNumber2 = 1; //RUN
			}else if(xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL){
				xr_GameData.instance.faceNumber2 = 2; //FALL;
			}else{
				xr_GameData.instance.faceNumber2 = 0; //NORMAL
			}
			
			if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_WALK2){
				xr_GameData.instance.faceNumber1 = 1;
			}else if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL){
				xr_GameData.instance.faceNumber1 = 2;
			}else{
				xr_GameData.instance.faceNumber1 = 0;
			}
		}
		
		// While falling, the offset cycles 0,-1,-2,-1,0,1,2,1 px per fixed step for 100 steps,
		// then holds the last value (step 99 → -1). The counter is never reset, so the shake plays
		// once per component.
		if(xr_GameData.instance.faceNumber1 == 2 && m_HitFrameCnt1 < 100){
			int[] offset = new int[]{0,-1,-2,-1,0,1,2,1};
			m_HitOffsetX1 = offset[m_HitFrameCnt1 % offset.Length];
			m_HitFrameCnt1++;
		}
		
		if(xr_GameData.instance.faceNumber2 == 2 && m_HitFrameCnt2 < 100){
			int[] offset = new int[]{0,-1,-2,-1,0,1,2,1};
			m_HitOffsetX2 = offset[m_HitFrameCnt2 % offset.Length];
			m_HitFrameCnt2++;
		}
	}
	
	void OnGUI(){
		
		if(Event.current.type != EventType.Repaint){return;}
		
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_END){return;}
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO){return;}
		
		if(m_isLeft){
			// Only m_CharFace is checked before drawing; the run and fall textures are drawn as
			// they are.
			if(null != m_CharFace){
				switch(xr_GameData.instance.faceNumber1){
				case 0:
					// The left face's right edge sits m_FaceOffset.x to the left of screen center;
					// on an 800-wide screen its x is 400 − 160 − 120 = 120.
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFace);
					break;
					
				case 1:
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFaceRun);
					break;
				
				case 2:
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 - m_FaceOffset.x - m_FaceSize.x + m_HitOffsetX1, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFaceFall);
					break;
				}
			}
			// The shared m_PlayerID is set to this side before renderGUI so it draws only this
			// side's label.
			if(cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING){
				m_PlayerID.ShowLeft = true;
				m_PlayerID.ShowRight = false;
				m_PlayerID.renderGUI();
			}
		}else{
			if(null != m_CharFace){
				switch(xr_GameData.instance.faceNumber2){
				case 0:
					// The right face mirrors the left one, starting m_FaceOffset.x to the right of
					// center.
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 + m_FaceOffset.x, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFace);
					break;
				
				case 1:
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 + m_FaceOffset.x, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFaceRun);
					break;
				
				case 2:
					Graphics.DrawTexture(	new Rect(	Screen.width / 2 + m_FaceOffset.x + m_HitOffsetX2, 
						m_FaceOffset.y,
						m_FaceSize.x, 
						m_FaceSize.y),
					m_CharFaceFall);
					break;
				}
			}
			if(cGlobalManager.instance.ActiveUserIndex != (int)ePacketUserIndex.ePU_TRAINING){
				m_PlayerID.ShowLeft = false;
				m_PlayerID.ShowRight = true;
				m_PlayerID.renderGUI();
			}
		}
		
	}
}
