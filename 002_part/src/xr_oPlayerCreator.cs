/*
 * Builds the in-game player characters from equipment lists, and for each one builds four
 * head-only copies whose head-mounted cameras draw into render textures. Start builds one centre
 * character when ActiveUserIndex is 2, and a left and a right character otherwise. Each side's
 * model index and equipment come from the local client, the network opponent or the CPU, and Start
 * then calls the matching CreateFace method. Each CreateFace method builds the neutral, stuck, win
 * and move copies with their cameras and clears that side's done flag. Update waits for a screen
 * width of 480, then swaps the face textures on the expression copies, freezes all four copies and
 * destroys them after a delay, once per side.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_oPlayerCreator: MonoBehaviour
{
	/// <summary>
	/// Indexed by the model index (babyWho), so it needs an entry for every index that the client,
	/// network or CPU data can supply.
	/// </summary>
	public GameObject[]   m_CobChar;	// プレイヤーモデル

	/// <summary>
	/// Start parents the built character of each side under the matching object and zeroes its
	/// local transform. Each CreateFace method copies this object's world rotation onto its
	/// head-only copies.
	/// </summary>
	public GameObject	m_LeftPlayer;	// プレイヤー親
	public GameObject	m_RightPlayer;	// プレイヤー親
	public GameObject	m_CenterPlayer;	// プレイヤー親

	/// <summary>
	/// Full-body characters built in Start. Left and right are set only in two-sided mode; centre
	/// is set only when ActiveUserIndex is 2.
	/// </summary>
	Transform			m_LeftChar;
	Transform			m_RightChar;
	Transform			m_CenterChar;

	/// <summary>
	/// Neutral head-only copies. Update gives them no face texture swap, unlike the Stuck, Win and
	/// Move copies below, and all four are destroyed together.
	/// </summary>
	Transform			m_LeftCharHead;
	Transform			m_RightCharHead;
	Transform			m_CenterCharHead;

	/// <summary>
	/// Copies that Update gives the stuck eye and mouth textures before the delayed destroy.
	/// </summary>
	Transform			m_LeftCharHeadStuck;
	Transform			m_RightCharHeadStuck;
	Transform			m_CenterCharHeadStuck;

	Transform			m_LeftCharHeadWin;
	Transform			m_RightCharHeadWin;
	Transform			m_CenterCharHeadWin;

	Transform			m_LeftCharHeadMove;
	Transform			m_RightCharHeadMove;
	Transform			m_CenterCharHeadMove;

	/// <summary>
	/// Cameras parented to each copy's head bone. Each one draws only layer 31 into its side's
	/// matching render texture.
	/// </summary>
	Camera				m_LeftHeadCam;
	Camera				m_RightHeadCam;
	Camera				m_CenterHeadCam;
	
	Camera				m_LeftHeadCamStuck;
	Camera				m_RightHeadCamStuck;
	Camera				m_CenterHeadCamStuck;

	Camera				m_LeftHeadCamWin;
	Camera				m_RightHeadCamWin;
	Camera				m_CenterHeadCamWin;

	Camera				m_LeftHeadCamMove;
	Camera				m_RightHeadCamMove;
	Camera				m_CenterHeadCamMove;

	/// <summary>
	/// If a slot is left empty in the inspector, the CreateFace method makes a 512x512 ARGB32
	/// texture with a 24-bit depth buffer in its place. A texture already assigned is reused as the
	/// camera target.
	/// </summary>
	public RenderTexture	m_LeftTexture;
	public RenderTexture	m_RightTexture;
	public RenderTexture	m_CenterTexture;

	public RenderTexture	m_LeftTextureStuck;
	public RenderTexture	m_RightTextureStuck;
	public RenderTexture	m_CenterTextureStuck;

	public RenderTexture	m_LeftTextureWin;
	public RenderTexture	m_RightTextureWin;
	public RenderTexture	m_CenterTextureWin;

	public RenderTexture	m_LeftTextureMove;
	public RenderTexture	m_RightTextureMove;
	public RenderTexture	m_CenterTextureMove;

	/// <summary>
	/// Indexed by model index. Update passes entry babyWho of each Eye array to changeEye and of
	/// each Mouth array to changeMouth on the Stuck, Win and Move copies.
	/// </summary>
	public Texture2D[] m_StuckTextureEye;
	public Texture2D[] m_StuckTextureMouth;
	
	public Texture2D[] m_WinTextureEye;
	public Texture2D[] m_WinTextureMouth;
	
	public Texture2D[] m_MoveTextureEye;
	public Texture2D[] m_MoveTextureMouth;

	/// <summary>
	/// Model index of each side, set in Start. CreateFace uses it to pick from m_CobChar, and
	/// Update uses it to pick the face textures.
	/// </summary>
	public int			m_LeftBabyWho;
	public int			m_RightBabyWho;
	public int			m_CenterBabyWho;

	/// <summary>
	/// Same length as the side's equipment list. Only entries whose part type is HAT, HAIR, FACE,
	/// GLASSES or EYES are filled, and every other slot stays null. Every head copy is built from
	/// these two arrays.
	/// </summary>
	GameObject[]		m_LeftPartsHead;
	cStringHolder[]		m_LeftHolderHead;

	GameObject[]		m_RightPartsHead;
	cStringHolder[]		m_RightHolderHead;

	GameObject[]		m_CenterPartsHead;
	cStringHolder[]		m_CenterHolderHead;

	/// <summary>
	/// Set in Start when any equipped part of that side is a HAT. Update then skips the face
	/// texture swap for that side and only freezes and destroys its copies.
	/// </summary>
	bool				m_LeftHasHelmet;
	bool				m_RightHasHelmet;
	bool				m_CenterHasHelmet;

	/// <summary>
	/// Scratch value handed to each full-body character's xr_oCharControl.isLeft. It is true for
	/// the side played by the local user and false for the network or CPU side.
	/// </summary>
	bool				isLeft;

	/// <summary>
	/// Read only in Start's early branch, where it is written into
	/// cGlobalManager.instance.ActiveUserIndex.
	/// </summary>
	public int 			SC_ActiveUserIndex = 2;
 	public GameObject	SC_GlobalManager;

	int				m_FrameCnt;
	/// <summary>
	/// Per-side done flags. Each CreateFace method clears its flag, and Update sets it once that
	/// side's head copies have been handled.
	/// </summary>
	bool				m_CreateHeadImageLeft;
	bool				m_CreateHeadImageRight;
	bool				m_CreateHeadImageCenter;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		// シーン単体起動時用.
		if( Time.realtimeSinceStartup < 5.0f ){
// ﾌﾟﾚﾊﾌﾞ
			Instantiate(SC_GlobalManager);
//ユーザーヘッドショットをつくるためにとりあえず
cGlobalManager.instance.ActiveUserIndex = SC_ActiveUserIndex;
// Comes last in the early branch, after the global manager prefab is instantiated and given
// SC_ActiveUserIndex. The branch runs only when less than five real seconds have passed since
// startup.
cArcadeManager.instance.StartLastGameSetting();
		}


		// Reused for every side built below. For each equipment entry, the two arrays receive one
		// part object and one bone holder for CreateCharacter.
		int					babyWho;
		List<int>			equip;
		GameObject[]		objects;
		cStringHolder[] holders;

		// An index of 2 builds a single centre character from the local client's data. Any other
		// index builds a left and a right character.
		if( cGlobalManager.instance.ActiveUserIndex == 2 ){
					babyWho 	= cClientInfo.instance.BabyWho;
					// Equipment list of the chosen model. Each entry is passed together with
					// babyWho to the cShopItem lookups below.
					equip		= cClientInfo.instance.Equip[babyWho];

					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_CenterPartsHead 	= new GameObject[equip.Count];
					m_CenterHolderHead 	= new cStringHolder[equip.Count];

					// Every part goes into objects and holders for the full body. Head parts are
					// also copied into the centre head arrays at the same index.
					for(int partsIndex=0; partsIndex<equip.Count; partsIndex++)
					{
						objects[partsIndex]	= cShopItem.instance.GetPartsObject( babyWho,  equip[partsIndex] );
						holders[partsIndex]	= cShopItem.instance.GetPartsBoneHolder( babyWho, equip[partsIndex] );

						partsType_e type = cShopItem.instance.GetPartsInfo( babyWho, equip[partsIndex] ).type;

						if( type == partsType_e.HAT 
						|| type == partsType_e.HAIR
						|| type == partsType_e.FACE
						|| type == partsType_e.GLASSES
						|| type == partsType_e.EYES ){
							m_CenterPartsHead[partsIndex]	= objects[partsIndex];
							m_CenterHolderHead[partsIndex]	= holders[partsIndex];

							// A single HAT anywhere in the list sets the flag, and nothing in
							// Start clears it again.
							if(  type == partsType_e.HAT ){
								m_CenterHasHelmet = true;
							}
						}

					}
					
					// m_CobChar is indexed by babyWho, so it must hold an entry for that index.
					m_CenterChar					= cCharacterGenerator.CreateCharacter( m_CobChar[babyWho], objects, holders ).transform;
					// The parent is set first and the local transform is zeroed after it, so the
					// character sits exactly on the parent whatever world position CreateCharacter
					// gave it.
					m_CenterChar.transform.parent	= m_CenterPlayer.transform;
					m_CenterChar.transform.localPosition = Vector3.zero;
					m_CenterChar.transform.localRotation = Quaternion.identity;
					m_CenterChar.transform.localScale	= Vector3.one;

					if(   cGlobalManager.instance.ActiveUserIndex == 2 
					   && cClientInfo.instance.isEquippedItem( ItemType.big_head ) ){
						// Writes cShopItem.BIG_HEAD_SCALE into the bone controller's head scale
						// when the local client has the big_head item equipped.
						m_CenterChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
					}

					// The centre character belongs to the local user, so isLeft is true.
					m_CenterChar.GetComponent<xr_oCharControl>().isLeft = true;
					m_CenterBabyWho = babyWho;

				// Reads m_CenterBabyWho and the head arrays filled above, so it has to stay after
				// them.
				CreateFaceCenter();

		}else{
			// Left side source: the local client when ActiveUserIndex is 0, otherwise the network
			// opponent in MultiPlay, otherwise the CPU. For example, index 0 without MultiPlay
			// gives a client-driven left (isLeft true) and a CPU right (isLeft false).
			if( cGlobalManager.instance.ActiveUserIndex == 0 ){
					babyWho 	= cClientInfo.instance.BabyWho;
					equip		= cClientInfo.instance.Equip[babyWho];

					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_LeftPartsHead 	= new GameObject[equip.Count];
					m_LeftHolderHead 	= new cStringHolder[equip.Count];

					isLeft = true;
			}else{
				if( cGlobalManager.instance.MultiPlay ){
					babyWho 	= cNetworkClient.instance.m_NetworkBabyWho;
					equip		= cNetworkClient.instance.m_NetworkEquip;
					
					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_LeftPartsHead 	= new GameObject[equip.Count];
					m_LeftHolderHead 	= new cStringHolder[equip.Count];

				}else{
					// CpuBabyWho is cast to int so it can index m_CobChar and the texture arrays.
					babyWho 	= (int)cArcadeManager.instance.CpuBabyWho;
					equip		= cArcadeManager.instance.CpuEquip;
					
					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_LeftPartsHead 	= new GameObject[equip.Count];
					m_LeftHolderHead 	= new cStringHolder[equip.Count];
				}
				isLeft = false;
			}

					// Same split as the centre loop, writing into the left head arrays. The arrays
					// created above are sized from the same equip list, so the indices line up.
					for(int partsIndex=0; partsIndex<equip.Count; partsIndex++)
					{
						objects[partsIndex]	= cShopItem.instance.GetPartsObject( babyWho,  equip[partsIndex] );
						holders[partsIndex]	= cShopItem.instance.GetPartsBoneHolder( babyWho, equip[partsIndex] );

						partsType_e type = cShopItem.instance.GetPartsInfo( babyWho, equip[partsIndex] ).type;

						if( type == partsType_e.HAT 
						|| type == partsType_e.HAIR
						|| type == partsType_e.FACE
						|| type == partsType_e.GLASSES
						|| type == partsType_e.EYES ){
							m_LeftPartsHead[partsIndex]	= objects[partsIndex];
							m_LeftHolderHead[partsIndex]	= holders[partsIndex];

							if(  type == partsType_e.HAT ){
								m_LeftHasHelmet = true;
							}
						}

					}
					
					// Built, parented and zeroed like the centre character. isLeft is true only
					// when the local user plays this side.
					m_LeftChar					= cCharacterGenerator.CreateCharacter( m_CobChar[babyWho], objects, holders ).transform;
					m_LeftChar.transform.parent	= m_LeftPlayer.transform;
					m_LeftChar.transform.localPosition = Vector3.zero;
					m_LeftChar.transform.localRotation = Quaternion.identity;
					m_LeftChar.transform.localScale	= Vector3.one;
					m_LeftChar.GetComponent<xr_oCharControl>().isLeft = isLeft;

			// Big head on the left follows the local client's item when the user plays the left
			// side. Otherwise it applies only in MultiPlay with the network flag, so a CPU left
			// side never gets it.
			if( 0 == cGlobalManager.instance.ActiveUserIndex ){
				if( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ){
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}else{
				if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead ){
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}

					// Stored here because babyWho is overwritten for the right side next, and
					// CreateFaceLeft and Update both read this value later.
					m_LeftBabyWho = babyWho;

			// Right side source mirrors the left: the local client when ActiveUserIndex is 1,
			// otherwise network or CPU data. For example, index 1 in MultiPlay gives a network
			// left and a client right.
			if( 1 == cGlobalManager.instance.ActiveUserIndex ){
					babyWho 	= cClientInfo.instance.BabyWho;
					equip		= cClientInfo.instance.Equip[babyWho];

					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_RightPartsHead 	= new GameObject[equip.Count];
					m_RightHolderHead 	= new cStringHolder[equip.Count];
					isLeft = true;
			}else{
				if( cGlobalManager.instance.MultiPlay ){
					babyWho 	= cNetworkClient.instance.m_NetworkBabyWho;
					equip		= cNetworkClient.instance.m_NetworkEquip;
					
					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_RightPartsHead 	= new GameObject[equip.Count];
					m_RightHolderHead 	= new cStringHolder[equip.Count];
				}else{
					babyWho 	= (int)cArcadeManager.instance.CpuBabyWho;
					equip		= cArcadeManager.instance.CpuEquip;
					
					objects 	= new GameObject[equip.Count];
					holders 	= new cStringHolder[equip.Count];
					
					m_RightPartsHead 	= new GameObject[equip.Count];
					m_RightHolderHead 	= new cStringHolder[equip.Count];
				}
				isLeft = false;
			}

					// Fills the right head arrays, and m_RightHasHelmet follows the same HAT rule.
					for(int partsIndex=0; partsIndex<equip.Count; partsIndex++)
					{
						objects[partsIndex]	= cShopItem.instance.GetPartsObject( babyWho,  equip[partsIndex] );
						holders[partsIndex]	= cShopItem.instance.GetPartsBoneHolder( babyWho, equip[partsIndex] );

						partsType_e type = cShopItem.instance.GetPartsInfo( babyWho, equip[partsIndex] ).type;

						if( type == partsType_e.HAT 
						|| type == partsType_e.HAIR
						|| type == partsType_e.FACE
						|| type == partsType_e.GLASSES
						|| type == partsType_e.EYES ){
							m_RightPartsHead[partsIndex]	= objects[partsIndex];
							m_RightHolderHead[partsIndex]	= holders[partsIndex];

							if(  type == partsType_e.HAT ){
								m_RightHasHelmet = true;
							}
						}

					}
					
					m_RightChar						= cCharacterGenerator.CreateCharacter( m_CobChar[babyWho], objects, holders ).transform;
					m_RightChar.transform.parent	= m_RightPlayer.transform;
					m_RightChar.transform.localPosition = Vector3.zero;
					m_RightChar.transform.localRotation = Quaternion.identity;
					m_RightChar.transform.localScale	= Vector3.one;
					// As on the left, isLeft is true only when the local user plays this side.
					m_RightChar.GetComponent<xr_oCharControl>().isLeft = isLeft;
					
			// Same big-head rule as the left, with index 1 marking the local side.
			if( 1 == cGlobalManager.instance.ActiveUserIndex ){
				if( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ){
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}else{
				if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead ){
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}

			
					// Read later by CreateFaceRight and by Update's texture lookups.
					m_RightBabyWho = babyWho;


				// Both face builders run only after both full-body characters exist and their
				// model indices and head arrays are stored.
				CreateFaceLeft();
				CreateFaceRight();
		}			
	}

	/// <summary>
	/// 顔だけつくる
	/// </summary>
	void CreateFaceLeft()
	{
 		// Builds four head-only copies of the left character, each from the left head arrays. Each
 		// copy has its own distant position and takes the left parent's rotation. Each gets a
 		// camera on its head bone that renders into its own texture.
 		m_LeftCharHead 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		// The four left copies sit at -300, -400, -500 and -600 on both x and z, apart from each
		// other and from the right side's positive positions.
		m_LeftCharHead.position = new Vector3(-300,0, -300);
		m_LeftCharHead.rotation = m_LeftPlayer.transform.rotation;
		cCharacterBoneController	bc = m_LeftCharHead.GetComponent<cCharacterBoneController>();
		// The control script and its meshRendererOcto renderer are switched off on every copy, so
		// the script no longer updates and that renderer no longer draws.
		m_LeftCharHead.GetComponent<xr_oCharControl>().enabled 			= false;
		m_LeftCharHead.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		// The camera object is parented to the head bone with a fixed local offset and angle, so
		// it moves with the head. The right side uses z +0.015 and different angles.
		GameObject obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCam = (Camera)obj.AddComponent(typeof(Camera));
		// A texture assigned in the inspector is kept. Only an empty slot gets a new texture, and
		// Create allocates it immediately.
		if(null == m_LeftTexture)
		{	m_LeftTexture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTexture.Create();
		}
		m_LeftHeadCam.fov					= 45;
		m_LeftHeadCam.nearClipPlane			= 0.001f;
		// 1 << 31 is the mask for layer 31 alone, so the camera draws only objects on that layer.
		m_LeftHeadCam.cullingMask			= 1 << 31;
		m_LeftHeadCam.targetTexture			= m_LeftTexture;
		// Clearing to the colour (0,0,0,0) leaves the background fully transparent in the ARGB32
		// texture.
		m_LeftHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCam.backgroundColor = new Color(0, 0, 0, 0);


 		// Stuck copy, built with the same steps as the neutral copy but its own position, camera
 		// and texture.
 		m_LeftCharHeadStuck 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		m_LeftCharHeadStuck.position = new Vector3(-400,0, -400);
		m_LeftCharHeadStuck.rotation = m_LeftPlayer.transform.rotation;
		bc = m_LeftCharHeadStuck.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadStuck.GetComponent<xr_oCharControl>().enabled 			= false;
		m_LeftCharHeadStuck.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCamStuck = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_LeftTextureStuck)
		{	m_LeftTextureStuck = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTextureStuck.Create();
		}
		m_LeftHeadCamStuck.fov					= 45;
		m_LeftHeadCamStuck.nearClipPlane			= 0.001f;
		m_LeftHeadCamStuck.cullingMask			= 1 << 31;
		m_LeftHeadCamStuck.targetTexture			= m_LeftTextureStuck;
		m_LeftHeadCamStuck.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamStuck.backgroundColor = new Color(0, 0, 0, 0);



 		// Win copy: same steps, placed at -500 and rendering into m_LeftTextureWin.
 		m_LeftCharHeadWin 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		m_LeftCharHeadWin.position = new Vector3(-500,0, -500);
		m_LeftCharHeadWin.rotation = m_LeftPlayer.transform.rotation;
		bc = m_LeftCharHeadWin.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadWin.GetComponent<xr_oCharControl>().enabled 			= false;
		m_LeftCharHeadWin.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCamWin = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_LeftTextureWin)
		{	m_LeftTextureWin = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTextureWin.Create();
		}
		m_LeftHeadCamWin.fov					= 45;
		m_LeftHeadCamWin.nearClipPlane			= 0.001f;
		m_LeftHeadCamWin.cullingMask			= 1 << 31;
		m_LeftHeadCamWin.targetTexture			= m_LeftTextureWin;
		m_LeftHeadCamWin.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamWin.backgroundColor = new Color(0, 0, 0, 0);
		

 		// Move copy: same steps, placed at -600 and rendering into m_LeftTextureMove.
 		m_LeftCharHeadMove 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		m_LeftCharHeadMove.position = new Vector3(-600,0, -600);
		m_LeftCharHeadMove.rotation = m_LeftPlayer.transform.rotation;
		bc = m_LeftCharHeadMove.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadMove.GetComponent<xr_oCharControl>().enabled 			= false;
		m_LeftCharHeadMove.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_LeftHeadCamMove = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_LeftTextureMove)
		{	m_LeftTextureMove = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_LeftTextureMove.Create();
		}
		m_LeftHeadCamMove.fov					= 45;
		m_LeftHeadCamMove.nearClipPlane			= 0.001f;
		m_LeftHeadCamMove.cullingMask			= 1 << 31;
		m_LeftHeadCamMove.targetTexture			= m_LeftTextureMove;
		m_LeftHeadCamMove.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamMove.backgroundColor = new Color(0, 0, 0, 0);


		// Clearing the flag lets Update process the left copies. Unity runs Start before the first
		// Update, so the copies exist by the time Update reads them.
		m_CreateHeadImageLeft = false;
	}

	void CreateFaceRight()
	{
 		// Mirrors CreateFaceLeft for the right character. The copies sit at +300 to +600 on x and
 		// z, and each head camera uses z +0.015 with angles (80, 197, 286) instead of -0.015 and
 		// (80, 343, 73).
 		m_RightCharHead 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead ).transform;
		m_RightCharHead.position = new Vector3(300,0, 300);
		m_RightCharHead.rotation = m_RightPlayer.transform.rotation;
		cCharacterBoneController	bc = m_RightCharHead.GetComponent<cCharacterBoneController>();
		m_RightCharHead.GetComponent<xr_oCharControl>().enabled 			= false;
		m_RightCharHead.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		GameObject obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCam = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_RightTexture)
		{	m_RightTexture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTexture.Create();
		}
		m_RightHeadCam.fov					= 45;
		m_RightHeadCam.nearClipPlane			= 0.001f;
		m_RightHeadCam.cullingMask			= 1 << 31;
		m_RightHeadCam.targetTexture			= m_RightTexture;
		m_RightHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCam.backgroundColor = new Color(0, 0, 0, 0);


 		// Stuck copy for the right side, placed at +400.
 		m_RightCharHeadStuck 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead ).transform;
		m_RightCharHeadStuck.position = new Vector3(400,0, 400);
		m_RightCharHeadStuck.rotation = m_RightPlayer.transform.rotation;
		bc = m_RightCharHeadStuck.GetComponent<cCharacterBoneController>();
		m_RightCharHeadStuck.GetComponent<xr_oCharControl>().enabled 			= false;
		m_RightCharHeadStuck.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCamStuck = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_RightTextureStuck)
		{	m_RightTextureStuck = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTextureStuck.Create();
		}
		m_RightHeadCamStuck.fov					= 45;
		m_RightHeadCamStuck.nearClipPlane			= 0.001f;
		m_RightHeadCamStuck.cullingMask			= 1 << 31;
		m_RightHeadCamStuck.targetTexture			= m_RightTextureStuck;
		m_RightHeadCamStuck.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamStuck.backgroundColor = new Color(0, 0, 0, 0);



 		// Win copy for the right side, placed at +500.
 		m_RightCharHeadWin 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead ).transform;
		m_RightCharHeadWin.position = new Vector3(500,0, 500);
		m_RightCharHeadWin.rotation = m_RightPlayer.transform.rotation;
		bc = m_RightCharHeadWin.GetComponent<cCharacterBoneController>();
		m_RightCharHeadWin.GetComponent<xr_oCharControl>().enabled 			= false;
		m_RightCharHeadWin.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCamWin = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_RightTextureWin)
		{	m_RightTextureWin = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTextureWin.Create();
		}
		m_RightHeadCamWin.fov					= 45;
		m_RightHeadCamWin.nearClipPlane			= 0.001f;
		m_RightHeadCamWin.cullingMask			= 1 << 31;
		m_RightHeadCamWin.targetTexture			= m_RightTextureWin;
		m_RightHeadCamWin.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamWin.backgroundColor = new Color(0, 0, 0, 0);
		

 		// Move copy for the right side, placed at +600.
 		m_RightCharHeadMove 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead ).transform;
		m_RightCharHeadMove.position = new Vector3(600,0, 600);
		m_RightCharHeadMove.rotation = m_RightPlayer.transform.rotation;
		bc = m_RightCharHeadMove.GetComponent<cCharacterBoneController>();
		m_RightCharHeadMove.GetComponent<xr_oCharControl>().enabled 			= false;
		m_RightCharHeadMove.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 197.0f, 286.0f);
		m_RightHeadCamMove = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_RightTextureMove)
		{	m_RightTextureMove = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_RightTextureMove.Create();
		}
		m_RightHeadCamMove.fov					= 45;
		m_RightHeadCamMove.nearClipPlane			= 0.001f;
		m_RightHeadCamMove.cullingMask			= 1 << 31;
		m_RightHeadCamMove.targetTexture			= m_RightTextureMove;
		m_RightHeadCamMove.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamMove.backgroundColor = new Color(0, 0, 0, 0);
		
		// Lets Update start handling the right copies.
		m_CreateHeadImageRight = false;
	}

	void CreateFaceCenter()
	{
 		// Builds the same four copies for the centre character. It uses the left side's camera
 		// offset and angles, with positions +300 to +600.
 		m_CenterCharHead 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead ).transform;
		m_CenterCharHead.position = new Vector3(300,0, 300);
		m_CenterCharHead.rotation = m_CenterPlayer.transform.rotation;
		cCharacterBoneController	bc = m_CenterCharHead.GetComponent<cCharacterBoneController>();
		m_CenterCharHead.GetComponent<xr_oCharControl>().enabled 			= false;
		m_CenterCharHead.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		GameObject obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_CenterHeadCam = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_CenterTexture)
		{	m_CenterTexture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTexture.Create();
		}
		m_CenterHeadCam.fov					= 45;
		m_CenterHeadCam.nearClipPlane			= 0.001f;
		m_CenterHeadCam.cullingMask			= 1 << 31;
		m_CenterHeadCam.targetTexture			= m_CenterTexture;
		m_CenterHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCam.backgroundColor = new Color(0, 0, 0, 0);


 		// Stuck copy, rendering into m_CenterTextureStuck.
 		m_CenterCharHeadStuck 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead ).transform;
		m_CenterCharHeadStuck.position = new Vector3(400,0, 400);
		m_CenterCharHeadStuck.rotation = m_CenterPlayer.transform.rotation;
		bc = m_CenterCharHeadStuck.GetComponent<cCharacterBoneController>();
		m_CenterCharHeadStuck.GetComponent<xr_oCharControl>().enabled 			= false;
		m_CenterCharHeadStuck.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_CenterHeadCamStuck = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_CenterTextureStuck)
		{	m_CenterTextureStuck = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTextureStuck.Create();
		}
		m_CenterHeadCamStuck.fov					= 45;
		m_CenterHeadCamStuck.nearClipPlane			= 0.001f;
		m_CenterHeadCamStuck.cullingMask			= 1 << 31;
		m_CenterHeadCamStuck.targetTexture			= m_CenterTextureStuck;
		m_CenterHeadCamStuck.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamStuck.backgroundColor = new Color(0, 0, 0, 0);



 		// Win copy, rendering into m_CenterTextureWin.
 		m_CenterCharHeadWin 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead ).transform;
		m_CenterCharHeadWin.position = new Vector3(500,0, 500);
		m_CenterCharHeadWin.rotation = m_CenterPlayer.transform.rotation;
		bc = m_CenterCharHeadWin.GetComponent<cCharacterBoneController>();
		m_CenterCharHeadWin.GetComponent<xr_oCharControl>().enabled 			= false;
		m_CenterCharHeadWin.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_CenterHeadCamWin = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_CenterTextureWin)
		{	m_CenterTextureWin = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTextureWin.Create();
		}
		m_CenterHeadCamWin.fov					= 45;
		m_CenterHeadCamWin.nearClipPlane			= 0.001f;
		m_CenterHeadCamWin.cullingMask			= 1 << 31;
		m_CenterHeadCamWin.targetTexture			= m_CenterTextureWin;
		m_CenterHeadCamWin.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamWin.backgroundColor = new Color(0, 0, 0, 0);
		

 		// Move copy, rendering into m_CenterTextureMove.
 		m_CenterCharHeadMove 		= cCharacterGenerator.CreateCharacter( m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead ).transform;
		m_CenterCharHeadMove.position = new Vector3(600,0, 600);
		m_CenterCharHeadMove.rotation = m_CenterPlayer.transform.rotation;
		bc = m_CenterCharHeadMove.GetComponent<cCharacterBoneController>();
		m_CenterCharHeadMove.GetComponent<xr_oCharControl>().enabled 			= false;
		m_CenterCharHeadMove.GetComponent<xr_oCharControl>().meshRendererOcto.enabled = false;
 		
		obj	   = new GameObject("HEAD_CAMERA");
		obj.transform.parent		= bc.m_Head;
		obj.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		obj.transform.localEulerAngles = new Vector3(80.0f, 343.0f, 73.0f);
		m_CenterHeadCamMove = (Camera)obj.AddComponent(typeof(Camera));
		if(null == m_CenterTextureMove)
		{	m_CenterTextureMove = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
			m_CenterTextureMove.Create();
		}
		m_CenterHeadCamMove.fov					= 45;
		m_CenterHeadCamMove.nearClipPlane			= 0.001f;
		m_CenterHeadCamMove.cullingMask			= 1 << 31;
		m_CenterHeadCamMove.targetTexture			= m_CenterTextureMove;
		m_CenterHeadCamMove.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamMove.backgroundColor = new Color(0, 0, 0, 0);


		// Lets Update start handling the centre copies.
		m_CreateHeadImageCenter = false;
	}
	
	void Update()
	{

		// Centre mode handles the centre copies once. After that, every frame returns at the flag
		// check.
		if(cGlobalManager.instance.ActiveUserIndex == 2){
			if(m_CreateHeadImageCenter){
				return;
			}
			
			// Nothing is done until Screen.width equals 480. Until then the copies keep animating
			// and their cameras keep rendering.
			if(Screen.width != 480){
				return;
			}
			
			// With a HAT the face swap is skipped, and the copies are only frozen and destroyed.
			if( m_CenterHasHelmet ){
				// Stopping animation first keeps the pose fixed during the 0.1 seconds before the
				// delayed destroy.
				m_CenterCharHead.animation.enabled	= false;
				m_CenterCharHeadStuck.animation.enabled	= false;
				m_CenterCharHeadWin.animation.enabled	= false;
				m_CenterCharHeadMove.animation.enabled	= false;

				// The 0.1 delay leaves each copy in the scene for another 0.1 seconds before Unity
				// removes it.
				DestroyObject ( m_CenterCharHead.gameObject, 0.1f );
				DestroyObject ( m_CenterCharHeadStuck.gameObject, 0.1f );
				DestroyObject ( m_CenterCharHeadWin.gameObject, 0.1f );
				DestroyObject ( m_CenterCharHeadMove.gameObject, 0.1f );

					m_CreateHeadImageCenter = true;

			}else{

				// The swap waits until all six initEyeMat and initMouthMat flags are true. If any
				// is false, nothing is changed and the check repeats on the next frame.
				cCommonAnimationEvents  eventcontrolStuck = m_CenterCharHeadStuck.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolWin = m_CenterCharHeadWin.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolMove = m_CenterCharHeadMove.gameObject.GetComponent<cCommonAnimationEvents>();

				if( eventcontrolStuck.initEyeMat == true  
				  && eventcontrolStuck.initMouthMat == true
				  && eventcontrolWin.initEyeMat == true
				  && eventcontrolWin.initMouthMat == true
				  && eventcontrolMove.initEyeMat == true
				  && eventcontrolMove.initMouthMat == true
				  ){

					// Each expression copy gets the texture pair for its own state, picked by
					// m_CenterBabyWho. The neutral copy keeps its face.
					eventcontrolStuck.changeEye (m_StuckTextureEye[m_CenterBabyWho]);
					eventcontrolStuck.changeMouth (m_StuckTextureMouth[m_CenterBabyWho]);
					
					eventcontrolWin.changeEye (m_WinTextureEye[m_CenterBabyWho]);
					eventcontrolWin.changeMouth (m_WinTextureMouth[m_CenterBabyWho]);
					
					eventcontrolMove.changeEye (m_MoveTextureEye[m_CenterBabyWho]);
					eventcontrolMove.changeMouth (m_MoveTextureMouth[m_CenterBabyWho]);
					
					m_CenterCharHead.animation.enabled		= false;
					m_CenterCharHeadStuck.animation.enabled	= false;
					m_CenterCharHeadWin.animation.enabled	= false;
					m_CenterCharHeadMove.animation.enabled	= false;
	
					DestroyObject ( m_CenterCharHead.gameObject, 0.1f );
					DestroyObject ( m_CenterCharHeadStuck.gameObject, 0.1f );
					DestroyObject ( m_CenterCharHeadWin.gameObject, 0.1f );
					DestroyObject ( m_CenterCharHeadMove.gameObject, 0.1f );
					
					// Set only inside the ready branch, so a side whose materials were not yet
					// ready is retried on the next frame.
					m_CreateHeadImageCenter = true;

				}
			}

		}else{

			// In two-sided mode this keeps running until both sides are done. A side that is
			// already done is skipped while the other one waits.
			if(m_CreateHeadImageLeft && m_CreateHeadImageRight){
				return;
			}
	
			// Same width gate as centre mode, applied to both sides at once.
			if(Screen.width != 480){
				return;
			}
	
			// Left and right finish independently within the same frame. For example, a helmeted
			// left finishes on the first frame at width 480, while the right may still be waiting
			// for its materials.
			if( m_CreateHeadImageLeft ){
			}else if( m_LeftHasHelmet ){
				m_LeftCharHead.animation.enabled		= false;
				m_LeftCharHeadStuck.animation.enabled	= false;
				m_LeftCharHeadWin.animation.enabled		= false;
				m_LeftCharHeadMove.animation.enabled	= false;

				DestroyObject ( m_LeftCharHead.gameObject, 0.1f );
				DestroyObject ( m_LeftCharHeadStuck.gameObject, 0.1f );
				DestroyObject ( m_LeftCharHeadWin.gameObject, 0.1f );
				DestroyObject ( m_LeftCharHeadMove.gameObject, 0.1f );

					m_CreateHeadImageLeft = true;

			}else{

				// Same readiness check as the centre branch, using the left copies' components.
				cCommonAnimationEvents  eventcontrolStuck = m_LeftCharHeadStuck.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolWin = m_LeftCharHeadWin.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolMove = m_LeftCharHeadMove.gameObject.GetComponent<cCommonAnimationEvents>();

				if( eventcontrolStuck.initEyeMat == true  
				  && eventcontrolStuck.initMouthMat == true
				  && eventcontrolWin.initEyeMat == true
				  && eventcontrolWin.initMouthMat == true
				  && eventcontrolMove.initEyeMat == true
				  && eventcontrolMove.initMouthMat == true
				  ){
	
					// Texture pairs are picked by m_LeftBabyWho, so each texture array needs an
					// entry at that index.
					eventcontrolStuck.changeEye (m_StuckTextureEye[m_LeftBabyWho]);
					eventcontrolStuck.changeMouth (m_StuckTextureMouth[m_LeftBabyWho]);
					
					eventcontrolWin.changeEye (m_WinTextureEye[m_LeftBabyWho]);
					eventcontrolWin.changeMouth (m_WinTextureMouth[m_LeftBabyWho]);
					
					eventcontrolMove.changeEye (m_MoveTextureEye[m_LeftBabyWho]);
					eventcontrolMove.changeMouth (m_MoveTextureMouth[m_LeftBabyWho]);
					
					m_LeftCharHead.animation.enabled		= false;
					m_LeftCharHeadStuck.animation.enabled	= false;
					m_LeftCharHeadWin.animation.enabled		= false;
					m_LeftCharHeadMove.animation.enabled	= false;
	
					DestroyObject ( m_LeftCharHead.gameObject, 0.1f );
					DestroyObject ( m_LeftCharHeadStuck.gameObject, 0.1f );
					DestroyObject ( m_LeftCharHeadWin.gameObject, 0.1f );
					DestroyObject ( m_LeftCharHeadMove.gameObject, 0.1f );
					
					// Marks the left side done, so the empty branch above skips it on later
					// frames.
					m_CreateHeadImageLeft = true;

				}
			}

			// Right side, handled exactly like the left with its own flag and copies.
			if( m_CreateHeadImageRight ){
			}else if( m_RightHasHelmet ){
				m_RightCharHead.animation.enabled		= false;
				m_RightCharHeadStuck.animation.enabled	= false;
				m_RightCharHeadWin.animation.enabled		= false;
				m_RightCharHeadMove.animation.enabled	= false;

				DestroyObject ( m_RightCharHead.gameObject, 0.1f );
				DestroyObject ( m_RightCharHeadStuck.gameObject, 0.1f );
				DestroyObject ( m_RightCharHeadWin.gameObject, 0.1f );
				DestroyObject ( m_RightCharHeadMove.gameObject, 0.1f );

					m_CreateHeadImageRight = true;

			}else{

				// Same six-flag readiness check for the right copies.
				cCommonAnimationEvents  eventcontrolStuck = m_RightCharHeadStuck.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolWin = m_RightCharHeadWin.gameObject.GetComponent<cCommonAnimationEvents>();
				cCommonAnimationEvents  eventcontrolMove = m_RightCharHeadMove.gameObject.GetComponent<cCommonAnimationEvents>();

				if( eventcontrolStuck.initEyeMat == true  
				  && eventcontrolStuck.initMouthMat == true
				  && eventcontrolWin.initEyeMat == true
				  && eventcontrolWin.initMouthMat == true
				  && eventcontrolMove.initEyeMat == true
				  && eventcontrolMove.initMouthMat == true
				  ){
	
					// Texture pairs are picked by m_RightBabyWho.
					eventcontrolStuck.changeEye (m_StuckTextureEye[m_RightBabyWho]);
					eventcontrolStuck.changeMouth (m_StuckTextureMouth[m_RightBabyWho]);
					
					eventcontrolWin.changeEye (m_WinTextureEye[m_RightBabyWho]);
					eventcontrolWin.changeMouth (m_WinTextureMouth[m_RightBabyWho]);
					
					eventcontrolMove.changeEye (m_MoveTextureEye[m_RightBabyWho]);
					eventcontrolMove.changeMouth (m_MoveTextureMouth[m_RightBabyWho]);
					
					
					m_RightCharHead.animation.enabled		= false;
					m_RightCharHeadStuck.animation.enabled	= false;
					m_RightCharHeadWin.animation.enabled		= false;
					m_RightCharHeadMove.animation.enabled	= false;
	
					DestroyObject ( m_RightCharHead.gameObject, 0.1f );
					DestroyObject ( m_RightCharHeadStuck.gameObject, 0.1f );
					DestroyObject ( m_RightCharHeadWin.gameObject, 0.1f );
					DestroyObject ( m_RightCharHeadMove.gameObject, 0.1f );
					
					// Once both flags are true, the early return at the top of this branch ends
					// all further work.
					m_CreateHeadImageRight = true;

				}
			}

		}

	}

	void OnApplicationPause( bool pasue )
	{
		if( !pasue ){
			if( cGlobalManager.instance.ActiveUserIndex == 2 ){
			}
		}
	}

}
