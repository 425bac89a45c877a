/*
 * Builds the player characters for a match from equipped shop parts. For each built player it also
 * makes two off-screen head-only clones, each with a camera on the head bone that renders into a
 * render texture. Start reads cGlobalManager.instance.ActiveUserIndex. Index 2 builds one center
 * character from the local client; any other value builds a left and a right character, each from
 * the local client when the index matches (0 left, 1 right), otherwise from the network peer or
 * the CPU settings. Start copies head-type parts into separate arrays for the CreateFace methods,
 * and Update later finishes the clones once the screen width is 480.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_sPlayerCreator : MonoBehaviour {
	/// <summary>
	/// Base prefabs indexed by the character number (BabyWho) and handed to
	/// cCharacterGenerator.CreateCharacter; every number a player can be given must have an entry
	/// here, for both the full body and the head clones.
	/// </summary>
	public GameObject[] m_CobChar;
	
	// player
	public GameObject m_LeftPlayer;
	public GameObject m_RightPlayer;
	public GameObject m_CenterPlayer;
	
	// char obj
	private Transform m_LeftChar;
	private Transform m_RightChar;
	private Transform m_CenterChar;
	
	// head obj
	private Transform m_LeftCharHead;
	private Transform m_RightCharHead;
	private Transform m_CenterCharHead;
	
	/// <summary>
	/// Second head clones built from the same parts; only these get their eye and mouth replaced
	/// with the m_RunTexture entry in Update, so they are what renders into the Run textures.
	/// </summary>
	private Transform m_LeftCharHeadRun;
	private Transform m_RightCharHeadRun;
	private Transform m_CenterCharHeadRun;
	
	// camera
	private Camera m_LeftHeadCam;
	private Camera m_RightHeadCam;
	private Camera m_CenterHeadCam;
	
	private Camera m_LeftHeadCamRun;
	private Camera m_RightHeadCamRun;
	private Camera m_CenterHeadCamRun;
	
	/// <summary>
	/// Targets for the head cameras; any left unassigned is created by the matching CreateFace
	/// method as a 512 by 512 ARGB32 texture with a 24-bit depth buffer.
	/// </summary>
	public RenderTexture m_LeftTexture;
	public RenderTexture m_RightTexture;
	public RenderTexture m_CenterTexture;
	
	public RenderTexture m_LeftTextureRun;
	public RenderTexture m_RightTextureRun;
	public RenderTexture m_CenterTextureRun;
	
	/// <summary>
	/// Indexed by character number, like m_CobChar; Update passes the same entry to both changeEye
	/// and changeMouth.
	/// </summary>
	public Texture2D[] m_RunTexture;

	/// <summary>
	/// Character numbers chosen in Start and read later by the CreateFace methods and Update to
	/// index m_CobChar and m_RunTexture.
	/// </summary>
	public int m_LeftBabyWho;
	public int m_RightBabyWho;
	public int m_CenterBabyWho;
	
	/// <summary>
	/// Same length as the equip list but filled only at indices whose part is HAIR, HAT, FACE, EYES
	/// or GLASSES, so other indices stay null. Example: three equipped items with the HAT at index
	/// 1 give [null, hat, null].
	/// </summary>
	private GameObject[] m_LeftPartsHead;
	private cStringHolder[] m_LeftHolderHead;
	
	private GameObject[] m_RightPartsHead;
	private cStringHolder[] m_RightHolderHead;
	
	private GameObject[] m_CenterPartsHead;
	private cStringHolder[] m_CenterHolderHead;
	
	/// <summary>
	/// Set when any equipped part is a HAT; Update then skips the eye and mouth swap and destroys
	/// that player's clones on its first qualifying frame.
	/// </summary>
	private bool m_LeftHasHelmet = false;
	private bool m_RightHasHelmet = false;
	private bool m_CenterHasHelmet = false;
	
	/// <summary>
	/// Scratch value shared by the left and right blocks of Start: true when the side being built
	/// belongs to the local user, then copied into that character's xr_sCharControl.isLeft.
	/// </summary>
	private bool isLeft;
	
	public GameObject SC_GlobalManager;   // sandbox app test on device
	public int SC_ActiveUserIndex = 2;   // C3
	private int m_FrameCnt;
	
	/// <summary>
	/// Each flag becomes true once Update has finished that player's head clones; the CreateFace
	/// methods set it false, and Update returns early once the relevant flags are true.
	/// </summary>
	private bool m_CreateHeadImageLeft = false;
	private bool m_CreateHeadImageRight = false;
	private bool m_CreateHeadImageCenter = false;
	
	void Start() {
		
        // When the scene starts within 5 seconds of app launch, the global manager prefab is
        // instantiated, the active user index is taken from the inspector and the last game
        // setting is restored; this happens before any singleton is read below.
        if (Time.realtimeSinceStartup < 5.0f)
        {
			Instantiate(SC_GlobalManager);  // sandbox app test on device
			
			cGlobalManager.instance.ActiveUserIndex = SC_ActiveUserIndex;  // sandbox app test on device
			
			cArcadeManager.instance.StartLastGameSetting();  // sandbox app test on device
		}
		
        // Index 2 builds only the center character from the local client; every other index builds
        // both a left and a right character.
        if (cGlobalManager.instance.ActiveUserIndex == 2)
        {
			
			int num_01 = cClientInfo.instance.BabyWho;
			var equip_01  = cClientInfo.instance.Equip[num_01];
			var parts_01  = new GameObject[equip_01.Count];
			var holder_01 = new cStringHolder[equip_01.Count];
			
			m_CenterPartsHead  = new GameObject[equip_01.Count];
			m_CenterHolderHead = new cStringHolder[equip_01.Count];
			
			// For each equipped item the part object and bone holder go into the full-body arrays
			// at the same index as the equip entry, and GetPartsInfo is queried again for each
			// type compared.
			for (var c=0; c<equip_01.Count; c++){
				parts_01[c] = cShopItem.instance.GetPartsObject(num_01, equip_01[c]);
				holder_01[c] = cShopItem.instance.GetPartsBoneHolder(num_01, equip_01[c]);
				if ( 
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAIR)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.FACE)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.EYES)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.GLASSES) 
					){
						m_CenterPartsHead[c]  = parts_01[c];
						m_CenterHolderHead[c] = holder_01[c];
						
						if( cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT ){
							m_CenterHasHelmet = true;
						}
					}
			}
			
			// The body is built from all parts, while the head-only arrays gathered above are kept
			// for CreateFaceCenter.
			m_CenterChar = cCharacterGenerator.CreateCharacter(m_CobChar[num_01], parts_01, holder_01).transform;
			m_CenterChar.transform.parent        = m_CenterPlayer.transform;
			m_CenterChar.transform.localPosition = Vector3.zero;
			m_CenterChar.transform.localRotation = Quaternion.identity;
			m_CenterChar.transform.localScale    = Vector3.one;
			
			// big head logic
			if (cGlobalManager.instance.ActiveUserIndex == 2) {
				if ( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ) {
					m_CenterChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}
			
			// The center character is always flagged as the local side.
			m_CenterChar.GetComponent<xr_sCharControl>().isLeft = true;
			
			// center who info save
			m_CenterBabyWho = num_01;
			
			// center image create
			CreateFaceCenter();
			
		}else{
			
			int num_01;
			List<int> equip_01;
			GameObject[] parts_01;
			cStringHolder[] holder_01;
			
			// create left player
			if (cGlobalManager.instance.ActiveUserIndex == 0) {
				num_01 = cClientInfo.instance.BabyWho;
			
				equip_01 = cClientInfo.instance.Equip[num_01];
				
				parts_01 = new GameObject[equip_01.Count];
				holder_01 = new cStringHolder[equip_01.Count];
				
				m_LeftPartsHead = new GameObject[equip_01.Count];
				m_LeftHolderHead = new cStringHolder[equip_01.Count];
				
				// left player true
				isLeft = true;
			
			}else{
				
				// right player false
				if(cGlobalManager.instance.MultiPlay){
					num_01 = cNetworkClient.instance.m_NetworkBabyWho;
					equip_01 = cNetworkClient.instance.m_NetworkEquip;
				}else{
					num_01 = (int) cArcadeManager.instance.CpuBabyWho;
					equip_01 = cArcadeManager.instance.CpuEquip;
				}
							
				parts_01 = new GameObject[equip_01.Count];
				holder_01 = new cStringHolder[equip_01.Count];
					
				m_LeftPartsHead = new GameObject[equip_01.Count];
				m_LeftHolderHead = new cStringHolder[equip_01.Count];
				
				// left player false
				isLeft = false;
				
			}

			// Same head-part filter as the center branch, filling the left head arrays and the
			// left helmet flag.
			for (var c=0; c<equip_01.Count; c++){
				parts_01[c] = cShopItem.instance.GetPartsObject(num_01, equip_01[c]);
				holder_01[c] = cShopItem.instance.GetPartsBoneHolder(num_01, equip_01[c]);
				if(
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAIR)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.FACE)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.EYES)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.GLASSES) 
					){
						m_LeftPartsHead[c]  = parts_01[c];
						m_LeftHolderHead[c] = holder_01[c];
						
						if( cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT ){
							m_LeftHasHelmet = true;
						}
					}
			}
			
			m_LeftChar = cCharacterGenerator.CreateCharacter(m_CobChar[num_01], parts_01, holder_01).transform;
			m_LeftChar.transform.parent = m_LeftPlayer.transform;
			m_LeftChar.transform.localPosition = Vector3.zero;
			m_LeftChar.transform.localRotation = Quaternion.identity;
			m_LeftChar.transform.localScale = Vector3.one;
			
			m_LeftChar.GetComponent<xr_sCharControl>().isLeft = isLeft;
			
			// big head logic
			if (cGlobalManager.instance.ActiveUserIndex == 0) {
				if ( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ) {
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}else{
				if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead){
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}
			
			// left who info save
			m_LeftBabyWho = num_01;
			
			// create right player
			if (cGlobalManager.instance.ActiveUserIndex == 1) {
				num_01 = cClientInfo.instance.BabyWho;
			
				equip_01 = cClientInfo.instance.Equip[num_01];
			
				parts_01 = new GameObject[equip_01.Count];
				holder_01 = new cStringHolder[equip_01.Count];
				
				m_RightPartsHead = new GameObject[equip_01.Count];
				m_RightHolderHead = new cStringHolder[equip_01.Count];
				
				// left player true
				isLeft = true;
			
			}else{
				
				// right player false
				if(cGlobalManager.instance.MultiPlay){
					num_01 = cNetworkClient.instance.m_NetworkBabyWho;
					equip_01 = cNetworkClient.instance.m_NetworkEquip;
				}else{
					num_01 = (int) cArcadeManager.instance.CpuBabyWho;
					equip_01 = cArcadeManager.instance.CpuEquip;
				}
							
				parts_01 = new GameObject[equip_01.Count];
				holder_01 = new cStringHolder[equip_01.Count];
			
				m_RightPartsHead = new GameObject[equip_01.Count];
				m_RightHolderHead = new cStringHolder[equip_01.Count];
				
				// left player false
				isLeft = false;
				
			}
			
			// num_01 and equip_01 now hold the right player's values, so m_LeftBabyWho has to be
			// saved before this point.
			for (var c=0; c<equip_01.Count; c++){
				parts_01[c] = cShopItem.instance.GetPartsObject(num_01, equip_01[c]);
				holder_01[c] = cShopItem.instance.GetPartsBoneHolder(num_01, equip_01[c]);
				if(
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAIR)   ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.FACE)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.EYES)  ||
					(cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.GLASSES) 
					){
						m_RightPartsHead[c]  = parts_01[c];
						m_RightHolderHead[c] = holder_01[c];
						
						if( cShopItem.instance.GetPartsInfo(num_01,equip_01[c]).type == partsType_e.HAT ){
							m_RightHasHelmet = true;
						}
					}
			}
			
			// create char
			m_RightChar = cCharacterGenerator.CreateCharacter(m_CobChar[num_01], parts_01, holder_01).transform;
			m_RightChar.transform.parent = m_RightPlayer.transform;
			m_RightChar.transform.localPosition = Vector3.zero;
			m_RightChar.transform.localRotation = Quaternion.identity;
			m_RightChar.transform.localScale = Vector3.one;
			
			m_RightChar.GetComponent<xr_sCharControl>().isLeft = isLeft;
			
			// big head logic
			if (cGlobalManager.instance.ActiveUserIndex == 1) {
				if ( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ) {
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}else{
				if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead){
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}
			
			// right who info save
			m_RightBabyWho = num_01;

			// left image create
			CreateFaceLeft();
			
			// right image create
			CreateFaceRight();
		}
	}

	// left
	// left
	// left
	// left
	// left
	// left
	// left
	// left
	// left
	// left
	void CreateFaceLeft(){
		
		// The clone is built from the head-part arrays, placed far from the play area at (-300, 0,
		// -300) and given the left player's rotation, and its xr_sCharControl is disabled.
		m_LeftCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
		m_LeftCharHead.position = new Vector3(-300, 0, -300);
		m_LeftCharHead.rotation = m_LeftPlayer.transform.rotation;
		
		cCharacterBoneController ccLchar1 = m_LeftCharHead.GetComponent<cCharacterBoneController>();
		
		m_LeftCharHead.GetComponent<xr_sCharControl>().enabled = false;
		
		// 이제 캠을 붙인다.
		GameObject objCamHead1 = new GameObject("HEAD_CAMERA");
		// Parenting the camera to the clone's head bone makes it follow the head's pose; the small
		// offset and fixed angles aim it at the face.
		objCamHead1.transform.parent = ccLchar1.m_Head;
		objCamHead1.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
		objCamHead1.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCam = (Camera)objCamHead1.AddComponent( typeof(Camera) );
    	
		// A texture assigned in the inspector is reused; only a null field gets a newly created
		// one.
		if ( null == m_LeftTexture ) {
			m_LeftTexture = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTexture.Create();
		}

    	m_LeftHeadCam.fov = 45.0f;
		m_LeftHeadCam.nearClipPlane = 0.001f;
		// int.MinValue sets only bit 31, so this camera draws only objects on layer 31.
		m_LeftHeadCam.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		m_LeftHeadCam.targetTexture = m_LeftTexture;
		
		// Clearing to a colour with zero alpha leaves every pixel the head does not cover
		// transparent in the ARGB32 target.
		m_LeftHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCam.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.
		
		m_LeftCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
		// The run clone sits at (-400, 0, -400), apart from the first clone, and gets its own
		// camera set up the same way.
		m_LeftCharHeadRun.position = new Vector3(-400, 0, -400);
		m_LeftCharHeadRun.rotation = m_LeftPlayer.transform.rotation;
		
		cCharacterBoneController ccLchar2 = m_LeftCharHeadRun.GetComponent<cCharacterBoneController>();
		
		m_LeftCharHeadRun.GetComponent<xr_sCharControl>().enabled = false;
		
		// 이제 캠을 붙인다.
		GameObject objCamHead = new GameObject("HEAD_CAMERA");
		objCamHead.transform.parent = ccLchar2.m_Head;
		objCamHead.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
		objCamHead.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCamRun = (Camera)objCamHead.AddComponent( typeof(Camera) );
    	
		if ( null == m_LeftTextureRun ) {
			m_LeftTextureRun = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTextureRun.Create();
		}

    	m_LeftHeadCamRun.fov = 45.0f;
		m_LeftHeadCamRun.nearClipPlane = 0.001f;
		m_LeftHeadCamRun.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		// Update changes this clone's eye and mouth, so only this texture shows the m_RunTexture
		// face.
		m_LeftHeadCamRun.targetTexture = m_LeftTextureRun;
    	
		m_LeftHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamRun.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.
		
		m_CreateHeadImageLeft = false;
	}

	// right
	// right
	// right
	// right
	// right
	// right
	// right
	// right
	// right
	// right
	void CreateFaceRight(){
		
		// Mirrors CreateFaceLeft for the right player, using positions (300, 0, 300) and (400, 0,
		// 400).
		m_RightCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
		m_RightCharHead.position = new Vector3(300, 0, 300);
		m_RightCharHead.rotation = m_RightPlayer.transform.rotation;
		
		cCharacterBoneController ccRchar1 = m_RightCharHead.GetComponent<cCharacterBoneController>();
		
		m_RightCharHead.GetComponent<xr_sCharControl>().enabled = false;
		
		// 이제 캠을 붙인다.
		GameObject objCamHead1 = new GameObject("HEAD_CAMERA");
		objCamHead1.transform.parent = ccRchar1.m_Head;
		// A positive z offset and the 197 and 286 angles mirror the left camera for the right
		// character.
		objCamHead1.transform.localPosition = new Vector3(-0.016f, 0.07f, 0.015f);
		objCamHead1.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCam = (Camera)objCamHead1.AddComponent( typeof(Camera) );
    	
		if ( null == m_RightTexture ) {
			m_RightTexture = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTexture.Create();
		}

    	m_RightHeadCam.fov = 45.0f;
		m_RightHeadCam.nearClipPlane = 0.001f;
		m_RightHeadCam.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		m_RightHeadCam.targetTexture = m_RightTexture;
    	
		m_RightHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCam.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.
		
		m_RightCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
		m_RightCharHeadRun.position = new Vector3(400, 0, 400);
		m_RightCharHeadRun.rotation = m_RightPlayer.transform.rotation;
		
		cCharacterBoneController ccRchar2 = m_RightCharHeadRun.GetComponent<cCharacterBoneController>();
		
		m_RightCharHeadRun.GetComponent<xr_sCharControl>().enabled = false;
		
		
		// 이제 캠을 붙인다.
		GameObject objCamHead = new GameObject("HEAD_CAMERA");
		objCamHead.transform.parent = ccRchar2.m_Head;
		objCamHead.transform.localPosition = new Vector3(-0.016f, 0.07f, 0.015f);
		objCamHead.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCamRun = (Camera)objCamHead.AddComponent( typeof(Camera) );
    	
		if ( null == m_RightTextureRun ) {
			m_RightTextureRun = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTextureRun.Create();
		}

    	m_RightHeadCamRun.fov = 45.0f;
		m_RightHeadCamRun.nearClipPlane = 0.001f;
		m_RightHeadCamRun.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		m_RightHeadCamRun.targetTexture = m_RightTextureRun;
    	
		m_RightHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamRun.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.

		m_CreateHeadImageRight = false;
	}

	void CreateFaceCenter(){
		
		// The center clones use the same positions as the right clones; in center mode
		// CreateFaceRight is not called, so the two never exist together.
		m_CenterCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
		m_CenterCharHead.position = new Vector3(300, 0, 300);
		m_CenterCharHead.rotation = m_CenterPlayer.transform.rotation;
		
		cCharacterBoneController ccCchar1 = m_CenterCharHead.GetComponent<cCharacterBoneController>();
		
		m_CenterCharHead.GetComponent<xr_sCharControl>().enabled = false;
		
		// 이제 캠을 붙인다.
		GameObject objCamHead1 = new GameObject("HEAD_CAMERA");
		objCamHead1.transform.parent = ccCchar1.m_Head;
		objCamHead1.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
		objCamHead1.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f); // 왼쪽은 343, 오른쪽은 197
		m_CenterHeadCam = (Camera)objCamHead1.AddComponent( typeof(Camera) );
    	
		if ( null == m_CenterTexture ) {
			m_CenterTexture = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTexture.Create();
		}

    	m_CenterHeadCam.fov = 45.0f;
		m_CenterHeadCam.nearClipPlane = 0.001f;
		m_CenterHeadCam.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		m_CenterHeadCam.targetTexture = m_CenterTexture;
		
		m_CenterHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCam.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.
		
		m_CenterCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
		m_CenterCharHeadRun.position = new Vector3(400, 0, 400);
		m_CenterCharHeadRun.rotation = m_CenterPlayer.transform.rotation;
		
		cCharacterBoneController ccCchar2 = m_CenterCharHeadRun.GetComponent<cCharacterBoneController>();
		
		m_CenterCharHeadRun.GetComponent<xr_sCharControl>().enabled = false;
		
		// 이제 캠을 붙인다.
		GameObject objCamHead = new GameObject("HEAD_CAMERA");
		objCamHead.transform.parent = ccCchar2.m_Head;
		objCamHead.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
		objCamHead.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f); // 왼쪽은 343, 오른쪽은 197
		m_CenterHeadCamRun = (Camera)objCamHead.AddComponent( typeof(Camera) );
    	
		if ( null == m_CenterTextureRun ) {
			m_CenterTextureRun = new RenderTexture (512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTextureRun.Create();
		}

    	m_CenterHeadCamRun.fov = 45.0f;
		m_CenterHeadCamRun.nearClipPlane = 0.001f;
		m_CenterHeadCamRun.cullingMask = int.MinValue; // layer에 해당하는 bit만 enable, 0은 bulttin종류인듯, enable된 layer/bit만 carmera에 보여짐
		m_CenterHeadCamRun.targetTexture = m_CenterTextureRun;
    	
		m_CenterHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamRun.backgroundColor = new Color (0, 0, 0, 0);
		// end 이제 캠을 붙인다.
		
		m_CreateHeadImageCenter = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Center mode: nothing is done once the center is finished or while the screen width is
		// not 480, so until then the clones and their cameras remain.
		if(cGlobalManager.instance.ActiveUserIndex == 2){   // center player
			if(m_CreateHeadImageCenter == true){
				return;
			}
			
			if( Screen.width != 480 ){
				return;
			}
			if(m_CenterHasHelmet == true){
				
				// Animation is disabled first, and the clones, with their child cameras, are
				// destroyed 0.1 seconds later.
				m_CenterCharHead.animation.enabled = false;
				m_CenterCharHeadRun.animation.enabled = false;
				
				DestroyObject(m_CenterCharHead.gameObject, 0.1f);
				DestroyObject(m_CenterCharHeadRun.gameObject, 0.1f);
				
				m_CreateHeadImageCenter = true;
			}else{
				// Without a helmet the code waits frame by frame until the run clone's
				// cCommonAnimationEvents reports both eye and mouth materials ready; changeEye and
				// changeMouth are only called after both flags are true.
				cCommonAnimationEvents comAnimEvtC1 = m_CenterCharHeadRun.GetComponent<cCommonAnimationEvents>();
				
				if ( (true == comAnimEvtC1.initEyeMat) && (true == comAnimEvtC1.initMouthMat) ) {
					
					comAnimEvtC1.changeEye(m_RunTexture[m_CenterBabyWho]);
	        		comAnimEvtC1.changeMouth(m_RunTexture[m_CenterBabyWho]);

					m_CenterCharHead.animation.enabled = false;
					m_CenterCharHeadRun.animation.enabled = false;
					
					DestroyObject(m_CenterCharHead.gameObject, 0.1f);
					DestroyObject(m_CenterCharHeadRun.gameObject, 0.1f);
					
					m_CreateHeadImageCenter = true;
				}
			}
		}else{
			// Update stops early only when both sides are finished; each side below is checked on
			// its own, so one can finish frames before the other.
			if( ( m_CreateHeadImageLeft == true )  && ( m_CreateHeadImageRight == true ) ){
				return;
			}		
			
			if( Screen.width != 480 ){
				return;
			}	
			
			// The empty branch passes over a left side that is already finished.
			if(m_CreateHeadImageLeft == true){
			}else if(m_LeftHasHelmet == true){
				
				m_LeftCharHead.animation.enabled = false;
				m_LeftCharHeadRun.animation.enabled = false;
				
				DestroyObject(m_LeftCharHead.gameObject, 0.1f);
				DestroyObject(m_LeftCharHeadRun.gameObject, 0.1f);
				
				m_CreateHeadImageLeft = true;
				
			}else{
				
				// Same readiness wait as the center, indexing m_RunTexture with m_LeftBabyWho.
				cCommonAnimationEvents comAnimEvtL1 = m_LeftCharHeadRun.GetComponent<cCommonAnimationEvents>();
				
				if ( (true == comAnimEvtL1.initEyeMat) && (true == comAnimEvtL1.initMouthMat) ) {
					
					comAnimEvtL1.changeEye(m_RunTexture[m_LeftBabyWho]);
	        		comAnimEvtL1.changeMouth(m_RunTexture[m_LeftBabyWho]);

					m_LeftCharHead.animation.enabled = false;
					m_LeftCharHeadRun.animation.enabled = false;
					
					DestroyObject(m_LeftCharHead.gameObject, 0.1f);
					DestroyObject(m_LeftCharHeadRun.gameObject, 0.1f);
					
					m_CreateHeadImageLeft = true;
				}
				
			}
			
			// The right side is checked in the same frame, independently of the left result.
			if(m_CreateHeadImageRight == true){
			}else if(m_RightHasHelmet == true){
				
				m_RightCharHead.animation.enabled = false;
				m_RightCharHeadRun.animation.enabled = false;
				
				DestroyObject(m_RightCharHead.gameObject, 0.1f);
				DestroyObject(m_RightCharHeadRun.gameObject, 0.1f);
				
				m_CreateHeadImageRight = true;
				
			}else{
				
				// Same readiness wait for the right, indexing m_RunTexture with m_RightBabyWho.
				cCommonAnimationEvents comAnimEvtR1 = m_RightCharHeadRun.GetComponent<cCommonAnimationEvents>();
				
				if ( (true == comAnimEvtR1.initEyeMat) && (true == comAnimEvtR1.initMouthMat) ) {
					
					comAnimEvtR1.changeEye(m_RunTexture[m_RightBabyWho]);
	        		comAnimEvtR1.changeMouth(m_RunTexture[m_RightBabyWho]);
	        		
					m_RightCharHead.animation.enabled = false;
					m_RightCharHeadRun.animation.enabled = false;
					
					DestroyObject(m_RightCharHead.gameObject, 0.1f);
					DestroyObject(m_RightCharHeadRun.gameObject, 0.1f);
					
					m_CreateHeadImageRight = true;
				}
				
			}
		
		}		
	}
	
	void OnApplicationPause (bool pasue)
    {
    }

}
