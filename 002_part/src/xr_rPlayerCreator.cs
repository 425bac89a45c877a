/*
 * Builds the playable characters and, for each side, three off-screen copies of the same character
 * that carry only its head parts. Each copy has a camera fixed to its head bone that draws into a
 * 512x512 render texture. Start reads the equipped parts and builds the character under m_Player1,
 * plus one under m_Player2 unless the active user index is 2. It then calls
 * CreateFaceLeft/CreateFaceRight, which need the head-part arrays and BabyWho fields filled first.
 * Update polls each frame until the copies are ready, swaps in expression textures, schedules the
 * copies for destruction, and sets a per-side done flag so each side is handled once.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_rPlayerCreator : MonoBehaviour {
	
	/// <summary>
	/// Character prefabs indexed by BabyWho; every BabyWho read in Start, including the CPU or
	/// network opponent's, must be a valid index here.
	/// </summary>
	public GameObject[] m_CobChar;
	
	/// <summary>
	/// Parents for the left and right playable characters; each built character is placed at its
	/// parent's origin with no rotation.
	/// </summary>
	public GameObject m_Player1;
	public GameObject m_Player2;
	
	private Transform m_Char1;
	private Transform m_Char2;
	
	/// <summary>
	/// Three head-only copies per side: the plain copy, the Hit copy that later gets the hit eye
	/// and mouth textures, and the Pull copy that gets the pull texture.
	/// </summary>
	private Transform m_LeftCharHead;
	private Transform m_RightCharHead;

	private Transform m_LeftCharHeadHit;
	private Transform m_RightCharHeadHit;

	private Transform m_LeftCharHeadPull;
	private Transform m_RightCharHeadPull;
	
	// 要素のカメラの作成
	private Camera m_LeftHeadCam;
	private Camera m_RightHeadCam;

	private Camera m_LeftHeadCamHit;
	private Camera m_RightHeadCamHit;

	private Camera m_LeftHeadCamPull;
	private Camera m_RightHeadCamPull;

	// テクスチャの作成
	public RenderTexture m_LeftTexture;
	/// <summary>
	/// Any of these left unassigned is created in CreateFaceLeft/CreateFaceRight as a 512x512
	/// ARGB32 texture with a 24-bit depth buffer; an assigned texture is kept and rendered into
	/// instead.
	/// </summary>
	public RenderTexture m_RightTexture;
	
	public RenderTexture m_LeftTextureHit;
	public RenderTexture m_RightTextureHit;
	
	public RenderTexture m_LeftTexturePull;
	public RenderTexture m_RightTexturePull;
	
	/// <summary>
	/// Character index of each side; set in Start before the CreateFace calls and used in Update to
	/// pick the expression textures.
	/// </summary>
	public int m_LeftBabyWho;
	public int m_RightBabyWho;
	
	/// <summary>
	/// Same length as the side's equip list; slots whose part is not a FACE, HAT, GLASSES, HAIR or
	/// EYES part stay null, so the head copies receive only head parts, in their original slots.
	/// </summary>
	private GameObject[] m_LeftPartsHead;
	private cStringHolder[] m_LeftHolderHead;
	
	private GameObject[] m_RightPartsHead;
	private cStringHolder[] m_RightHolderHead;

	/// <summary>
	/// Set when any equipped head part is a HAT; Update then skips the expression swap for that
	/// side and only destroys its copies.
	/// </summary>
	private bool m_LeftHasHelmet;
	private bool m_RightHasHelmet;

	/// <summary>
	/// Copied into cGlobalManager only when Start runs within the first five seconds after launch;
	/// the value 2 selects the single-side path in Start and Update.
	/// </summary>
	public int SC_ActiveUserIndex = 2;
	public GameObject SC_GlobalManager;

	// ターゲットテクスチャ
	public Texture2D[] m_HitEyeTexture;
	/// <summary>
	/// All three arrays are indexed by BabyWho; the Pull texture is applied to both the eyes and
	/// the mouth of the Pull copy.
	/// </summary>
	public Texture2D[] m_HitMouthTexture;
	
	public Texture2D[] m_PullTexture;

	/// <summary>
	/// Scratch flag in Start, true while the left character is built and false for the right, then
	/// copied into each character's xr_rCharControl.
	/// </summary>
	private bool isLeft;

	private int m_FrameCnt;

	/// <summary>
	/// Per-side done flags: false after CreateFace runs, true once Update has handled that side,
	/// after which Update does nothing more for it.
	/// </summary>
	private bool m_CreateHeadImageLeft;
	private bool m_CreateHeadImageRight;
	private bool m_CreateHeadImageCenter;
	
	// Use this for initialization
	void Start () {
		
		// Only when this runs within five seconds of application start does it instantiate the
		// global manager prefab, push SC_ActiveUserIndex into it and call StartLastGameSetting;
		// later starts use the manager that already exists.
		if(Time.realtimeSinceStartup<5.0f){
			Instantiate( SC_GlobalManager );
			cGlobalManager.instance.ActiveUserIndex = SC_ActiveUserIndex;
			cArcadeManager.instance.StartLastGameSetting();
		}
		
		// Index 2 builds only the local player's character on the left; any other value builds the
		// local player on the left and an opponent on the right.
		if(cGlobalManager.instance.ActiveUserIndex==2) {

			int xBabyWho;
			List<int> xEquip;

			xBabyWho = cClientInfo.instance.BabyWho;
			xEquip = cClientInfo.instance.Equip[xBabyWho];
				
			// xPartsObj holds every equipped part for the full character, while m_LeftPartsHead
			// keeps only head parts at matching indices. Example: an equip list of three entries
			// where only the second is HAIR gives m_LeftPartsHead = {null, hair, null}.
			GameObject[] xPartsObj = new GameObject[xEquip.Count];
			cStringHolder[] xPartsHolder = new cStringHolder[xEquip.Count];
				
			m_LeftPartsHead = new GameObject[xEquip.Count];
			m_LeftHolderHead = new cStringHolder[xEquip.Count];
				
			for(int i=0;i<xEquip.Count;i++) {
				xPartsObj[i] = cShopItem.instance.GetPartsObject(xBabyWho,xEquip[i]);
				xPartsHolder[i] = cShopItem.instance.GetPartsBoneHolder(xBabyWho,xEquip[i]);
				var xparts_type = cShopItem.instance.GetPartsInfo(xBabyWho,xEquip[i]).type;
				if( xparts_type==partsType_e.FACE ||
					xparts_type==partsType_e.HAT ||
					xparts_type==partsType_e.GLASSES ||
					xparts_type==partsType_e.HAIR ||
					xparts_type==partsType_e.EYES ){
					m_LeftPartsHead[i] = xPartsObj[i];
					m_LeftHolderHead[i] = xPartsHolder[i];
					if( xparts_type==partsType_e.HAT ){
						m_LeftHasHelmet = true;
					}
				}
			}
				
			// The character is parented, then reset to local zero position, identity rotation and
			// a uniform scale of 80, so its placement comes entirely from m_Player1.
			m_Char1 = cCharacterGenerator.CreateCharacter(m_CobChar[xBabyWho],xPartsObj,xPartsHolder).transform;
				
			m_Char1.transform.parent = m_Player1.transform;
				
			m_Char1.transform.localPosition = Vector3.zero;
			m_Char1.transform.localRotation = Quaternion.identity;
			m_Char1.transform.localScale = Vector3.one*80.0f;
			
			// The big head scale applies only when the local client has the big_head item
			// equipped.
			if(cGlobalManager.instance.ActiveUserIndex==2 && cClientInfo.instance.isEquippedItem(ItemType.big_head)){
				m_Char1.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
				
			m_Char1.GetComponent<xr_rCharControl>().isLeft = true;
			
			m_LeftBabyWho = xBabyWho;

			// CreateFaceLeft reads m_LeftBabyWho and the head arrays, so it must come after they
			// are set above.
			CreateFaceLeft();
			
		} else {
				
			int xBabyWho;
			List<int> xEquip;

			xBabyWho = cClientInfo.instance.BabyWho;
			xEquip = cClientInfo.instance.Equip[xBabyWho];
			
			GameObject[] xPartsObj = new GameObject[xEquip.Count];
			cStringHolder[] xPartsHolder = new cStringHolder[xEquip.Count];
			
			m_LeftPartsHead = new GameObject[xEquip.Count];
			m_LeftHolderHead = new cStringHolder[xEquip.Count];
			
			isLeft = true;
			
			for(int i=0;i<xEquip.Count;i++) {
				xPartsObj[i] = cShopItem.instance.GetPartsObject(xBabyWho,xEquip[i]);
				xPartsHolder[i] = cShopItem.instance.GetPartsBoneHolder(xBabyWho,xEquip[i]);
				var xparts_type = cShopItem.instance.GetPartsInfo(xBabyWho,xEquip[i]).type;
				if( xparts_type==partsType_e.FACE ||
					xparts_type==partsType_e.HAT ||
					xparts_type==partsType_e.GLASSES ||
					xparts_type==partsType_e.HAIR ||
					xparts_type==partsType_e.EYES ){
					m_LeftPartsHead[i] = xPartsObj[i];
					m_LeftHolderHead[i] = xPartsHolder[i];
					if( xparts_type==partsType_e.HAT ){
						m_LeftHasHelmet = true;
					}
				}
			}
			
			m_Char1 = cCharacterGenerator.CreateCharacter(m_CobChar[xBabyWho],xPartsObj,xPartsHolder).transform;
			
			m_Char1.transform.parent = m_Player1.transform;
			
			m_Char1.transform.localPosition = Vector3.zero;
			m_Char1.transform.localRotation = Quaternion.identity;
			m_Char1.transform.localScale = Vector3.one*80.0f;
			
			m_Char1.GetComponent<xr_rCharControl>().isLeft = isLeft;
			
			if(cClientInfo.instance.isEquippedItem(ItemType.big_head)){
				m_Char1.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			m_LeftBabyWho = xBabyWho;
			
			// The right side's parts come from the network opponent in multiplayer and from the
			// arcade CPU settings otherwise; the right head arrays are sized to that list.
			if(cGlobalManager.instance.MultiPlay){
				xBabyWho = cNetworkClient.instance.m_NetworkBabyWho;
				xEquip = cNetworkClient.instance.m_NetworkEquip;
				
				xPartsObj = new GameObject[xEquip.Count];
				xPartsHolder = new cStringHolder[xEquip.Count];
				
				m_RightPartsHead = new GameObject[xEquip.Count];
				m_RightHolderHead = new cStringHolder[xEquip.Count];
			} else {
				xBabyWho = (int)cArcadeManager.instance.CpuBabyWho;
				xEquip = cArcadeManager.instance.CpuEquip;
				
				xPartsObj = new GameObject[xEquip.Count];
				xPartsHolder = new cStringHolder[xEquip.Count];
				
				m_RightPartsHead = new GameObject[xEquip.Count];
				m_RightHolderHead = new cStringHolder[xEquip.Count];
			}
			
			isLeft = false;
			
			for(int i=0;i<xEquip.Count;i++) {
				xPartsObj[i] = cShopItem.instance.GetPartsObject(xBabyWho,xEquip[i]);
				xPartsHolder[i] = cShopItem.instance.GetPartsBoneHolder(xBabyWho,xEquip[i]);
				var xparts_type = cShopItem.instance.GetPartsInfo(xBabyWho,xEquip[i]).type;
				if( xparts_type==partsType_e.FACE ||
					xparts_type==partsType_e.HAT ||
					xparts_type==partsType_e.GLASSES ||
					xparts_type==partsType_e.HAIR ||
					xparts_type==partsType_e.EYES ){
					m_RightPartsHead[i] = xPartsObj[i];
					m_RightHolderHead[i] = xPartsHolder[i];
					if( xparts_type==partsType_e.HAT ){
						m_RightHasHelmet = true;
					}
				}
			}
			
			m_Char2 = cCharacterGenerator.CreateCharacter(m_CobChar[xBabyWho],xPartsObj,xPartsHolder).transform;
			
			m_Char2.transform.parent = m_Player2.transform;
			
			m_Char2.transform.localPosition = Vector3.zero;
			m_Char2.transform.localRotation = Quaternion.identity;
			m_Char2.transform.localScale = Vector3.one*80.0f;
			
			m_Char2.GetComponent<xr_rCharControl>().isLeft = isLeft;
			
			// The right character gets the big head only in multiplayer when the network reports
			// the opponent has it; the CPU opponent is left at normal scale here.
			if(cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead){
				m_Char2.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
			}
			
			m_RightBabyWho = xBabyWho;

			// Both face setups run only after both BabyWho values and head-part arrays exist.
			CreateFaceLeft();			
			CreateFaceRight();
		}
	
	}
	
	/// <summary>
	/// Builds three head-only copies of the left character at (-300,0,-300), (-400,0,-400) and
	/// (-500,0,-500), turned 180 degrees about Y. Each has its control script and animation
	/// disabled, and a head-bone camera rendering into m_LeftTexture, m_LeftTextureHit and
	/// m_LeftTexturePull respectively.
	/// </summary>
	void CreateFaceLeft(){
		
		m_LeftCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho],m_LeftPartsHead,m_LeftHolderHead).transform;
		m_LeftCharHead.position = new Vector3(-300.0f,0.0f,-300.0f);
		m_LeftCharHead.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		var controller = m_LeftCharHead.GetComponent<cCharacterBoneController>();
		m_LeftCharHead.GetComponent<xr_rCharControl>().enabled = false;
		m_LeftCharHead.animation.enabled = false;
		
		// The camera is a child of the head bone, so it follows the head and is destroyed with the
		// copy; its local offset and angles fix the framing of the face.
		var camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_LeftHeadCam = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_LeftTexture){
			// Created only when no texture was assigned: 512x512, with a 24-bit depth buffer and
			// an alpha channel.
			m_LeftTexture = new RenderTexture(512,512,24, RenderTextureFormat.ARGB32);
		    m_LeftTexture.Create();
		}
		
		m_LeftHeadCam.fieldOfView = 45.0f;
		m_LeftHeadCam.nearClipPlane = 0.001f;
		// The mask has only its highest bit set, so this camera draws just the objects on that
		// single layer rather than the whole scene.
		m_LeftHeadCam.cullingMask = -2147483648;
		m_LeftHeadCam.targetTexture = m_LeftTexture;
		
		// Clearing to fully transparent black leaves everything outside the drawn objects with
		// zero alpha in the texture.
		m_LeftHeadCam.clearFlags = CameraClearFlags.Color;
		m_LeftHeadCam.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		m_LeftCharHeadHit = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho],m_LeftPartsHead,m_LeftHolderHead).transform;
		m_LeftCharHeadHit.position = new Vector3(-400.0f,0.0f,-400.0f);
		m_LeftCharHeadHit.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		controller = m_LeftCharHeadHit.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadHit.GetComponent<xr_rCharControl>().enabled = false;
		m_LeftCharHeadHit.animation.enabled = false;
		
		camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_LeftHeadCamHit = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_LeftTextureHit){
			m_LeftTextureHit = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
		    m_LeftTextureHit.Create();
		}
		
		m_LeftHeadCamHit.fieldOfView = 45.0f;
		m_LeftHeadCamHit.nearClipPlane = 0.001f;
		m_LeftHeadCamHit.cullingMask = -2147483648;
		m_LeftHeadCamHit.targetTexture = m_LeftTextureHit;
		
		m_LeftHeadCamHit.clearFlags = CameraClearFlags.Color;
		m_LeftHeadCamHit.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		m_LeftCharHeadPull = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho],m_LeftPartsHead,m_LeftHolderHead).transform;
		m_LeftCharHeadPull.position = new Vector3(-500.0f,0.0f,-500.0f);
		m_LeftCharHeadPull.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		controller = m_LeftCharHeadPull.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadPull.GetComponent<xr_rCharControl>().enabled = false;
		m_LeftCharHeadPull.animation.enabled = false;
		
		camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_LeftHeadCamPull = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_LeftTexturePull){
			m_LeftTexturePull = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
		    m_LeftTexturePull.Create();
		}
		
		m_LeftHeadCamPull.fieldOfView = 45.0f;
		m_LeftHeadCamPull.nearClipPlane = 0.001f;
		m_LeftHeadCamPull.cullingMask = -2147483648;
		m_LeftHeadCamPull.targetTexture = m_LeftTexturePull;
		
		m_LeftHeadCamPull.clearFlags = CameraClearFlags.Color;
		m_LeftHeadCamPull.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		// Resets the done flag so Update processes this side again.
		m_CreateHeadImageLeft = false;
	}
	
	/// <summary>
	/// Mirror of CreateFaceLeft for the right side, placing the copies at (300,0,300), (400,0,400)
	/// and (500,0,500) and rendering into the Right textures.
	/// </summary>
	void CreateFaceRight(){
		
		m_RightCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho],m_RightPartsHead,m_RightHolderHead).transform;
		m_RightCharHead.position = new Vector3(300.0f,0.0f,300.0f);
		m_RightCharHead.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		var controller = m_RightCharHead.GetComponent<cCharacterBoneController>();
		m_RightCharHead.GetComponent<xr_rCharControl>().enabled = false;
		m_RightCharHead.animation.enabled = false;
		
		var camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_RightHeadCam = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_RightTexture){
			m_RightTexture = new RenderTexture(512,512,24, RenderTextureFormat.ARGB32);
		    m_RightTexture.Create();
		}
		
		m_RightHeadCam.fieldOfView = 45.0f;
		m_RightHeadCam.nearClipPlane = 0.001f;
		m_RightHeadCam.cullingMask = -2147483648;
		m_RightHeadCam.targetTexture = m_RightTexture;
		
		m_RightHeadCam.clearFlags = CameraClearFlags.Color;
		m_RightHeadCam.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		m_RightCharHeadHit = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho],m_RightPartsHead,m_RightHolderHead).transform;
		m_RightCharHeadHit.position = new Vector3(400.0f,0.0f,400.0f);
		m_RightCharHeadHit.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		controller = m_RightCharHeadHit.GetComponent<cCharacterBoneController>();
		m_RightCharHeadHit.GetComponent<xr_rCharControl>().enabled = false;
		m_RightCharHeadHit.animation.enabled = false;
		
		camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_RightHeadCamHit = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_RightTextureHit){
			m_RightTextureHit = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
		    m_RightTextureHit.Create();
		}
		
		m_RightHeadCamHit.fieldOfView = 45.0f;
		m_RightHeadCamHit.nearClipPlane = 0.001f;
		m_RightHeadCamHit.cullingMask = -2147483648;
		m_RightHeadCamHit.targetTexture = m_RightTextureHit;
		
		m_RightHeadCamHit.clearFlags = CameraClearFlags.Color;
		m_RightHeadCamHit.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		m_RightCharHeadPull = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho],m_RightPartsHead,m_RightHolderHead).transform;
		m_RightCharHeadPull.position = new Vector3(500.0f,0.0f,500.0f);
		m_RightCharHeadPull.eulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		controller = m_RightCharHeadPull.GetComponent<cCharacterBoneController>();
		m_RightCharHeadPull.GetComponent<xr_rCharControl>().enabled = false;
		m_RightCharHeadPull.animation.enabled = false;
		
		camObj = new GameObject("HEAD_CAMERA");
		camObj.transform.parent = controller.m_Head;
		camObj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		camObj.transform.localEulerAngles = new Vector3(80.0f,343.0f,73.0f);
		m_RightHeadCamPull = (Camera)camObj.AddComponent(typeof(Camera));
		
		if(null == m_RightTexturePull){
			m_RightTexturePull = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
		    m_RightTexturePull.Create();
		}
		
		m_RightHeadCamPull.fieldOfView = 45.0f;
		m_RightHeadCamPull.nearClipPlane = 0.001f;
		m_RightHeadCamPull.cullingMask = -2147483648;
		m_RightHeadCamPull.targetTexture = m_RightTexturePull;
		
		m_RightHeadCamPull.clearFlags = CameraClearFlags.Color;
		m_RightHeadCamPull.backgroundColor = new Color(0.0f,0.0f,0.0f,0.0f);
		
		m_CreateHeadImageRight = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Single-side path: handles only the left copies and returns as soon as that side is done.
		if(cGlobalManager.instance.ActiveUserIndex==2){

			if(m_CreateHeadImageLeft){
				return;
			}

			// Nothing happens while the screen width is anything other than 480, so the copies
			// stay alive until that width is reached.
			if(Screen.width!=480){
				return;
			}
			
			// With a hat equipped no expression textures are applied; the copies are still
			// destroyed after 0.1 seconds, leaving the textures with whatever the cameras drew
			// until then.
			if(m_LeftHasHelmet){
				m_LeftCharHead.animation.enabled=false;
				m_LeftCharHeadHit.animation.enabled=false;
				m_LeftCharHeadPull.animation.enabled=false;
				Destroy( m_LeftCharHead.gameObject,0.1f);
				Destroy( m_LeftCharHeadHit.gameObject,0.1f);
				Destroy( m_LeftCharHeadPull.gameObject,0.1f);
				
				m_CreateHeadImageLeft = true;
				return;
			}
			
			cCommonAnimationEvents eLeft = m_LeftCharHeadHit.GetComponent<cCommonAnimationEvents>();
			cCommonAnimationEvents pLeft = m_LeftCharHeadPull.GetComponent<cCommonAnimationEvents>();
			
			// The swap waits until both the Hit and Pull copies report their eye and mouth
			// materials initialised; until then this check repeats every frame.
			if(eLeft.initEyeMat && eLeft.initMouthMat && pLeft.initEyeMat && pLeft.initMouthMat){
				eLeft.changeEye(m_HitEyeTexture[m_LeftBabyWho]);
				eLeft.changeMouth(m_HitMouthTexture[m_LeftBabyWho]);
				pLeft.changeEye(m_PullTexture[m_LeftBabyWho]);
				pLeft.changeMouth(m_PullTexture[m_LeftBabyWho]);
				m_LeftCharHead.animation.enabled=false;
				m_LeftCharHeadHit.animation.enabled=false;
				m_LeftCharHeadPull.animation.enabled=false;
				// The 0.1-second delay keeps the head cameras rendering the changed faces into the
				// textures before they go away with their copies. The textures themselves are not
				// destroyed here.
				Destroy( m_LeftCharHead.gameObject,0.1f);
				Destroy( m_LeftCharHeadHit.gameObject,0.1f);
				Destroy( m_LeftCharHeadPull.gameObject,0.1f);
				
				m_CreateHeadImageLeft = true;
				return;
			}

		} else {

			// Two-side path: left and right are handled independently in the same frame, each
			// guarded by its own done flag, and the method exits early only when both are done.
			if(m_CreateHeadImageLeft && m_CreateHeadImageRight){
				return;
			}

			if(Screen.width!=480){
				return;
			}
			
			if(!m_CreateHeadImageLeft && m_LeftHasHelmet){
				m_LeftCharHead.animation.enabled=false;
				m_LeftCharHeadHit.animation.enabled=false;
				m_LeftCharHeadPull.animation.enabled=false;
				Destroy( m_LeftCharHead.gameObject,0.1f);
				Destroy( m_LeftCharHeadHit.gameObject,0.1f);
				Destroy( m_LeftCharHeadPull.gameObject,0.1f);
				
				m_CreateHeadImageLeft = true;
			} else if(!m_CreateHeadImageLeft) {
				cCommonAnimationEvents eLeft = m_LeftCharHeadHit.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents pLeft = m_LeftCharHeadPull.GetComponent<cCommonAnimationEvents>();
				
				if(eLeft.initEyeMat && eLeft.initMouthMat && pLeft.initEyeMat && pLeft.initMouthMat){
					eLeft.changeEye(m_HitEyeTexture[m_LeftBabyWho]);
					eLeft.changeMouth(m_HitMouthTexture[m_LeftBabyWho]);
					pLeft.changeEye(m_PullTexture[m_LeftBabyWho]);
					pLeft.changeMouth(m_PullTexture[m_LeftBabyWho]);
					m_LeftCharHead.animation.enabled=false;
					m_LeftCharHeadHit.animation.enabled=false;
					m_LeftCharHeadPull.animation.enabled=false;
					Destroy( m_LeftCharHead.gameObject,0.1f);
					Destroy( m_LeftCharHeadHit.gameObject,0.1f);
					Destroy( m_LeftCharHeadPull.gameObject,0.1f);
					
					m_CreateHeadImageLeft = true;
				}
			}
			
			// The right side follows the same rules as the left, using m_RightBabyWho to pick the
			// textures.
			if(!m_CreateHeadImageRight && m_RightHasHelmet){
				m_RightCharHead.animation.enabled=false;
				m_RightCharHeadHit.animation.enabled=false;
				m_RightCharHeadPull.animation.enabled=false;
				Destroy( m_RightCharHead.gameObject,0.1f);
				Destroy( m_RightCharHeadHit.gameObject,0.1f);
				Destroy( m_RightCharHeadPull.gameObject,0.1f);
				
				m_CreateHeadImageRight = true;
			} else if(!m_CreateHeadImageRight) {
				cCommonAnimationEvents eRight = m_RightCharHeadHit.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents pRight = m_RightCharHeadPull.GetComponent<cCommonAnimationEvents>();
				
				if(eRight.initEyeMat && eRight.initMouthMat && pRight.initEyeMat && pRight.initMouthMat){
					eRight.changeEye(m_HitEyeTexture[m_RightBabyWho]);
					eRight.changeMouth(m_HitMouthTexture[m_RightBabyWho]);
					pRight.changeEye(m_PullTexture[m_RightBabyWho]);
					pRight.changeMouth(m_PullTexture[m_RightBabyWho]);
					m_RightCharHead.animation.enabled=false;
					m_RightCharHeadHit.animation.enabled=false;
					m_RightCharHeadPull.animation.enabled=false;
					Destroy( m_RightCharHead.gameObject,0.1f);
					Destroy( m_RightCharHeadHit.gameObject,0.1f);
					Destroy( m_RightCharHeadPull.gameObject,0.1f);
					
					m_CreateHeadImageRight = true;
				}
				
			}
		}
	}

	/// <summary>
	/// Unity calls this when the application pauses or resumes; with an empty body, pausing changes
	/// nothing set up here.
	/// </summary>
	void OnApplicationPause(bool pasue)
	{
	}
}
