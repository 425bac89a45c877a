/*
 * Builds in-game character models for one training player or a left/right pair, plus hidden head
 * copies whose head-bone cameras render into RenderTextures. Start picks each side's character
 * index and equipment list from the local client, the network peer or the CPU. It resolves each
 * entry to a part and a bone holder, assembles the body under that side's anchor, and keeps the
 * head parts. The CreateFace methods then build a normal and a hit head copy per side. Update
 * waits for a 480-pixel screen width and ready face materials, swaps the hit copy's eyes and
 * mouth, then destroys both copies once per side.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Start must run before Update, because Update dereferences the head copies that Start and the
/// CreateFace methods create.
/// </summary>
public class xr_jPlayerCreator : MonoBehaviour
{
	/// <summary>
	/// Base character prefabs indexed by the character index. Every value BabyWho, m_NetworkBabyWho
	/// or CpuBabyWho can take must be a valid index here, and likewise in m_HitEyeTexture and
	/// m_HitMouthTexture.
	/// </summary>
	public GameObject[]	m_CobChar;
	/// <summary>
	/// Anchors the assembled bodies are parented to. Left and right are used outside training,
	/// center only in training. Their rotation is also copied onto the head copies.
	/// </summary>
	public GameObject	m_LeftPlayer;
	public GameObject	m_RightPlayer;
	public GameObject	m_CenterPlayer;
	
	/// <summary>
	/// Assembled full bodies, each parented to its anchor with zero local offset, identity rotation
	/// and a local scale of 100.
	/// </summary>
	private Transform	m_LeftChar		= null;
	private Transform	m_RightChar		= null;
	private Transform	m_CenterChar	= null;

	/// <summary>
	/// Head-only copies built from the head parts, one per side. Update destroys them 0.1 seconds
	/// after it finishes that side.
	/// </summary>
	private Transform	m_LeftCharHead		= null;
	private Transform	m_RightCharHead		= null;
	private Transform	m_CenterCharHead	= null;
	/// <summary>
	/// Second head copy per side; Update gives it the hit eye and mouth textures before it is
	/// destroyed.
	/// </summary>
	private Transform	m_LeftCharHeadHit	= null;
	private Transform	m_RightCharHeadHit	= null;
	private Transform	m_CenterCharHeadHit	= null;

	/// <summary>
	/// Cameras parented to each head copy's head bone. Each renders into the matching RenderTexture
	/// below.
	/// </summary>
	private Camera		m_LeftHeadCam		= null;
	private Camera		m_RightHeadCam		= null;
	private Camera		m_CenterHeadCam		= null;
	private Camera		m_LeftHeadCamHit	= null;
	private Camera		m_RightHeadCamHit	= null;
	private Camera		m_CenterHeadCamHit	= null;

	/// <summary>
	/// Targets of the head cameras. Any left null is created in the CreateFace methods as 512 by
	/// 512 with a 24-bit depth buffer. These are not destroyed when the head copies are.
	/// </summary>
	public RenderTexture	m_LeftTexture		= null;
	public RenderTexture	m_RightTexture		= null;
	public RenderTexture	m_CenterTexture		= null;
	public RenderTexture	m_LeftTextureHit	= null;
	public RenderTexture	m_RightTextureHit	= null;
	public RenderTexture	m_CenterTextureHit	= null;

	/// <summary>
	/// Character index used for each side, kept so that CreateFace and Update can index m_CobChar
	/// and the hit texture arrays.
	/// </summary>
	public int		m_LeftBabyWho;
	public int		m_RightBabyWho;
	public int		m_CenterBabyWho;

	/// <summary>
	/// Same length as the side's equipment list. Slots for parts that are not HAT, EYES, GLASSES,
	/// FACE or HAIR stay null, and these arrays go to CreateCharacter as they are.
	/// </summary>
	private GameObject[]	m_LeftPartsHead;
	private cStringHolder[]	m_LeftHolderHead;
	private GameObject[]	m_RightPartsHead;
	private cStringHolder[]	m_RightHolderHead;
	private GameObject[]	m_CenterPartsHead;
	private cStringHolder[]	m_CenterHolderHead;

	/// <summary>
	/// Set when a HAT part is equipped on that side. Update then skips the eye and mouth swap and
	/// destroys the head copies at once. Nothing here resets it to false.
	/// </summary>
	private bool	m_LeftHasHelmet;
	private bool	m_RightHasHelmet;
	private bool	m_CenterHasHelmet;

	/// <summary>
	/// Indexed by character index, not by side.
	/// </summary>
	public Texture2D[] m_HitEyeTexture;
	public Texture2D[] m_HitMouthTexture;

	/// <summary>
	/// Prefab that Start instantiates only during the first five seconds after startup;
	/// SC_ActiveUserIndex is then written into cGlobalManager.instance.
	/// </summary>
	public GameObject	SC_GlobalManager;
	public int	SC_ActiveUserIndex	= (int)ePacketUserIndex.ePU_TRAINING;

	/// <summary>
	/// Scratch value passed to xr_jCharControl.isLeft. It is true for the body of the local client
	/// (player 1 on the left, player 2 on the right) and false for the network or CPU opponent.
	/// </summary>
	private bool	isLeft;


	// Use this for initialization
	void Start ()
	{
		// Within the first five real-time seconds, Start creates the global manager itself, sets
		// its user index and starts the last game setting. Later loads use the existing
		// cGlobalManager.instance unchanged.
		if(Time.realtimeSinceStartup < 5.0f)
		{
			GameObject	temp = (GameObject)Instantiate(SC_GlobalManager);

			cGlobalManager.instance.ActiveUserIndex		= SC_ActiveUserIndex;

			cArcadeManager.instance.StartLastGameSetting();
		}

		int			who;
		List<int> 	equipList;
		GameObject[] partsObjects;
		cStringHolder[]	boneHolders;

		// Training builds one body from the local client's character under the center anchor.
		// Every other user index builds both a left and a right body.
		if( cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING )
		{
			who = cClientInfo.instance.BabyWho;
			equipList = cClientInfo.instance.Equip[who];
			// Populate our array with all the body parts we need to add to the character
			partsObjects = new GameObject[equipList.Count];
			boneHolders = new cStringHolder[equipList.Count];

			// Initialize our head array
			m_CenterPartsHead = new GameObject[equipList.Count];
			m_CenterHolderHead = new cStringHolder[equipList.Count];

			for (int i = 0 ; i < equipList.Count ; i++)
			{
				partsObjects[i]	=	cShopItem.instance.GetPartsObject( who, equipList[i] );
				boneHolders[i]	=	cShopItem.instance.GetPartsBoneHolder( who, equipList[i] );

				// Only the part type decides whether an entry also goes to the head copies, at the
				// same index as in the body arrays.
				partsType_e	type	= cShopItem.instance.GetPartsInfo(who, equipList[i]).type;

				if(type == partsType_e.HAT
				   || type == partsType_e.EYES
				   || type == partsType_e.GLASSES
				   || type == partsType_e.FACE
				   || type == partsType_e.HAIR
				   )
				{
					m_CenterPartsHead[i]	= partsObjects[i];
					m_CenterHolderHead[i]	= boneHolders[i];

					// Any HAT among the entries sets the flag; a second HAT just sets it again.
					if(type == partsType_e.HAT)
					{
						m_CenterHasHelmet	= true;
					}
				}
			}

			// The body uses the full part list, while CreateFaceCenter later reuses only the head
			// subset.
			m_CenterChar	= cCharacterGenerator.CreateCharacter(m_CobChar[who], partsObjects, boneHolders).transform;
			m_CenterChar.transform.parent	= m_CenterPlayer.transform;
			m_CenterChar.transform.localPosition	= Vector3.zero;
			m_CenterChar.transform.localRotation	= Quaternion.identity;
			m_CenterChar.transform.localScale = Vector3.one*100.0f;

			// The training body gets BIG_HEAD_SCALE when the local client has the big_head item
			// equipped.
			if( cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING
				&& cClientInfo.instance.isEquippedItem( ItemType.big_head ) )
			{
				m_CenterChar.GetComponent<cCharacterBoneController>().m_HeadScale	= cShopItem.BIG_HEAD_SCALE;
			}

			// The training body always counts as the local one.
			m_CenterChar.GetComponent<xr_jCharControl>().isLeft		= true;

			m_CenterBabyWho	= who;

			// Must follow the loop and the m_CenterBabyWho assignment, since CreateFaceCenter
			// reads both.
			CreateFaceCenter();
		}
		else
		{
			// Left side: player 1 puts the local client on the left. Otherwise the left body comes
			// from the network peer in multiplay or from the CPU in single play.
			if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER1)		// INPUT_GAME_1
			{
				who	= cClientInfo.instance.BabyWho;
				equipList	= cClientInfo.instance.Equip[who];
				partsObjects 	= new GameObject[equipList.Count];
				boneHolders	= new cStringHolder[equipList.Count];

				m_LeftPartsHead		= new GameObject[equipList.Count];
				m_LeftHolderHead	= new cStringHolder[equipList.Count];
				isLeft = true;
			}
			else
			{
				// In multiplay the opponent's index and equipment come from cNetworkClient,
				// whichever side the opponent is on.
				if(cGlobalManager.instance.MultiPlay)
				{
					who	= cNetworkClient.instance.m_NetworkBabyWho;
					equipList	= cNetworkClient.instance.m_NetworkEquip;
					partsObjects	= new GameObject[equipList.Count];
					boneHolders	= new cStringHolder[equipList.Count];

					m_LeftPartsHead		= new GameObject[equipList.Count];
					m_LeftHolderHead	= new cStringHolder[equipList.Count];
				}
				else // single Play
				{
					// CpuBabyWho is cast to int so that it can index m_CobChar.
					who = (int)cArcadeManager.instance.CpuBabyWho;
					equipList = cArcadeManager.instance.CpuEquip;

					partsObjects 	= new GameObject[equipList.Count];
					boneHolders	= new cStringHolder[equipList.Count];

					m_LeftPartsHead		= new GameObject[equipList.Count];
					m_LeftHolderHead	= new cStringHolder[equipList.Count];
				}
				
				isLeft = false;
			}

			// Same head classification as in training, written into the left head arrays.
			for (int i = 0 ; i < equipList.Count ; i++)
			{
				partsObjects[i]	=	cShopItem.instance.GetPartsObject( who,  equipList[i] ) ;
				boneHolders[i]	=	cShopItem.instance.GetPartsBoneHolder( who,  equipList[i] ) ;

				partsType_e	type	= cShopItem.instance.GetPartsInfo(who, equipList[i]).type;

				if(type == partsType_e.HAT
				   || type == partsType_e.EYES
				   || type == partsType_e.GLASSES
				   || type == partsType_e.FACE
				   || type == partsType_e.HAIR
				   )
				{
					m_LeftPartsHead[i]	= partsObjects[i];
					m_LeftHolderHead[i]	= boneHolders[i];

					if(type == partsType_e.HAT)
					{
						m_LeftHasHelmet		= true;
					}
				}
			}

			// Example: with the local user as player 2 in single play, who here is the CPU index,
			// so the left body is the CPU's.
			m_LeftChar	= cCharacterGenerator.CreateCharacter(m_CobChar[who], partsObjects, boneHolders).transform;
			m_LeftChar.transform.parent	= m_LeftPlayer.transform;
			m_LeftChar.transform.localPosition	= Vector3.zero;
			m_LeftChar.transform.localRotation	= Quaternion.identity;
			m_LeftChar.transform.localScale = Vector3.one*100.0f;
			m_LeftChar.GetComponent<xr_jCharControl>().isLeft	= isLeft;

			// Left big head comes from the local item when the local user is player 1, or from
			// m_NetworkHasBigHead in multiplay. A CPU body never gets it.
			if( cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER1 )
			{
				if( cClientInfo.instance.isEquippedItem( ItemType.big_head )  )
				{
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale	= cShopItem.BIG_HEAD_SCALE;
				}
			}
			else if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead )
			{
				m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale	= cShopItem.BIG_HEAD_SCALE;
			}

			// Stored before who is overwritten for the right side.
			m_LeftBabyWho	= who;

			// Mirror of the left-side choice: player 2 puts the local client on the right, and
			// otherwise the network peer or the CPU fills it.
			if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER2)		// INPUT_GAME_2
			{
				who	= cClientInfo.instance.BabyWho;
				equipList	= cClientInfo.instance.Equip[who];
				partsObjects 	= new GameObject[equipList.Count];
				boneHolders	= new cStringHolder[equipList.Count];

				m_RightPartsHead	= new GameObject[equipList.Count];
				m_RightHolderHead	= new cStringHolder[equipList.Count];

				isLeft = true;
			}
			else
			{
				if(cGlobalManager.instance.MultiPlay)
				{
					who	= cNetworkClient.instance.m_NetworkBabyWho;
					equipList	= cNetworkClient.instance.m_NetworkEquip;
					partsObjects	= new GameObject[equipList.Count];
					boneHolders	= new cStringHolder[equipList.Count];

					m_RightPartsHead	= new GameObject[equipList.Count];
					m_RightHolderHead	= new cStringHolder[equipList.Count];
				}
				else // single Play
				{
					who = (int)cArcadeManager.instance.CpuBabyWho;
					equipList = cArcadeManager.instance.CpuEquip;

					partsObjects 	= new GameObject[equipList.Count];
					boneHolders	= new cStringHolder[equipList.Count];

					m_RightPartsHead	= new GameObject[equipList.Count];
					m_RightHolderHead	= new cStringHolder[equipList.Count];
					}

				isLeft = false;
			}

			for (int i = 0 ; i < equipList.Count ; i++)
			{
				partsObjects[i]	=	cShopItem.instance.GetPartsObject( who, equipList[i] ) ;
				boneHolders[i]	=	cShopItem.instance.GetPartsBoneHolder( who, equipList[i] ) ;

				partsType_e	type	= cShopItem.instance.GetPartsInfo(who, equipList[i]).type;

				if(type == partsType_e.HAT
				   || type == partsType_e.EYES
				   || type == partsType_e.GLASSES
				   || type == partsType_e.FACE
				   || type == partsType_e.HAIR
				   )
				{
					m_RightPartsHead[i]		= partsObjects[i];
					m_RightHolderHead[i]	= boneHolders[i];

					if(type == partsType_e.HAT)
					{
						m_RightHasHelmet	= true;
					}
				}
			}

			// Right body, assembled and placed exactly like the left one.
			m_RightChar		= cCharacterGenerator.CreateCharacter(m_CobChar[who], partsObjects, boneHolders).transform;
			m_RightChar.transform.parent	= m_RightPlayer.transform;
			m_RightChar.transform.localPosition	= Vector3.zero;
			m_RightChar.transform.localRotation	= Quaternion.identity;
			m_RightChar.transform.localScale = Vector3.one*100.0f;
			m_RightChar.GetComponent<xr_jCharControl>().isLeft	= isLeft;

			if( cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_PLAYER2 )
			{
				if( cClientInfo.instance.isEquippedItem( ItemType.big_head )  )
				{
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale	= cShopItem.BIG_HEAD_SCALE;
				}
			}
			else if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead )
			{
				m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale	= cShopItem.BIG_HEAD_SCALE;
			}

			m_RightBabyWho	= who;

			// Both sides' character indices and head arrays must be set before the face copies are
			// built.
			CreateFaceLeft();
			CreateFaceRight();
		}
	}

	/// <summary>
	/// Builds the left side's two head copies with xr_jCharControl, voltMan, effect and smoke
	/// switched off, then attaches a camera to each head bone. It also clears m_CreateHeadImageLeft
	/// so that Update handles this side.
	/// </summary>
	private void CreateFaceLeft()
	{
		m_LeftCharHead		= cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
		// The normal copy sits at (-300, 0, -300) and the hit copy at (-400, 0, -400). The right
		// copies use the positive values, so left and right copies never share a position.
		m_LeftCharHead.position 		= new Vector3( -300.0f, 0.0f, -300.0f);
		m_LeftCharHead.rotation 		= m_LeftPlayer.transform.rotation;
		cCharacterBoneController temp	= m_LeftCharHead.GetComponent<cCharacterBoneController>();
		m_LeftCharHead.GetComponent<xr_jCharControl>().enabled	= false;
		m_LeftCharHead.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_LeftCharHead.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_LeftCharHead.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		// The camera object is a child of the head bone, so it follows the head and is destroyed
		// with the copy.
		GameObject head_cam = new GameObject("HEAD_CAMERA");
		head_cam.transform.parent				= temp.m_Head ;
		// Offset and angles are local to the head bone. The right side mirrors the z offset and
		// uses different angles.
		head_cam.transform.localPosition 		= new Vector3( -0.016f, 0.070f, -0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 343.0f, 73.0f);
		m_LeftHeadCam 							= head_cam.AddComponent(typeof(Camera)) as Camera;
		// A texture assigned in the inspector is used as it is; only a missing one is created
		// here.
		if (null == m_LeftTexture)
		{
			m_LeftTexture = new RenderTexture(512, 512, 24);
			m_LeftTexture.Create();
		}
		m_LeftHeadCam.fov						= 45.0f;
		m_LeftHeadCam.nearClipPlane 			= 0.001f;
		// Restricts this camera to the layers set in this mask.
		m_LeftHeadCam.cullingMask				= unchecked((int)0x80000000) ;
		m_LeftHeadCam.targetTexture			= m_LeftTexture;
		// Clearing to transparent black leaves every pixel the head does not cover with zero
		// alpha.
		m_LeftHeadCam.clearFlags				= CameraClearFlags.SolidColor;
		m_LeftHeadCam.backgroundColor			= new Color(0f, 0f, 0f, 0f );

		// Same steps for the hit copy, which Update later gives the hit eye and mouth textures.
		m_LeftCharHeadHit	= cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
		m_LeftCharHeadHit.position		= new Vector3( -400.0f, 0.0f, -400.0f);
		m_LeftCharHeadHit.rotation		= m_LeftPlayer.transform.rotation;
		temp					= m_LeftCharHeadHit.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadHit.GetComponent<xr_jCharControl>().enabled	= false;
		m_LeftCharHeadHit.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_LeftCharHeadHit.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_LeftCharHeadHit.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		head_cam								= new GameObject("HEAD_CAMERA");
		head_cam.transform.parent				= temp.m_Head ;
		head_cam.transform.localPosition 		= new Vector3( -0.016f, 0.070f, -0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 343.0f, 73.0f);
		m_LeftHeadCamHit 						= head_cam.AddComponent(typeof(Camera)) as Camera;
		if (null == m_LeftTextureHit)
		{
			m_LeftTextureHit = new RenderTexture(512, 512, 24);
			m_LeftTextureHit.Create();
		}
		m_LeftHeadCamHit.fov					= 45.0f;
		m_LeftHeadCamHit.nearClipPlane 			= 0.001f;
		m_LeftHeadCamHit.cullingMask			= unchecked((int)0x80000000) ;
		m_LeftHeadCamHit.targetTexture			= m_LeftTextureHit;
		m_LeftHeadCamHit.clearFlags				= CameraClearFlags.SolidColor;
		m_LeftHeadCamHit.backgroundColor		= new Color(0f, 0f, 0f, 0f );

		m_CreateHeadImageLeft = false;
	}

	/// <summary>
	/// Right-side counterpart of CreateFaceLeft, with positive world positions and mirrored camera
	/// placement.
	/// </summary>
	private void CreateFaceRight()
	{
		m_RightCharHead	= cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
		m_RightCharHead.position	= new Vector3( 300.0f, 0.0f, 300.0f);
		m_RightCharHead.rotation	= m_RightPlayer.transform.rotation;
		cCharacterBoneController temp			= m_RightCharHead.GetComponent<cCharacterBoneController>();
		m_RightCharHead.GetComponent<xr_jCharControl>().enabled	= false;
		m_RightCharHead.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_RightCharHead.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_RightCharHead.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		GameObject head_cam					= new GameObject("HEAD_CAMERA");
		head_cam.transform.parent			= temp.m_Head ;
		// z is +0.015 here against -0.015 on the left, with yaw 197 and roll 286 instead of 343
		// and 73.
		head_cam.transform.localPosition	= new Vector3( -0.016f, 0.070f, 0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 197.0f, 286.0f);
		m_RightHeadCam 						= head_cam.AddComponent(typeof(Camera)) as Camera;
		if (null == m_RightTexture)
		{
			m_RightTexture = new RenderTexture(512, 512, 24);
			m_RightTexture.Create();
		}
		m_RightHeadCam.fov						= 45.0f;
		m_RightHeadCam.nearClipPlane 			= 0.001f;
		m_RightHeadCam.cullingMask				= unchecked((int)0x80000000) ;
		m_RightHeadCam.targetTexture			= m_RightTexture;
		m_RightHeadCam.clearFlags				= CameraClearFlags.SolidColor;
		m_RightHeadCam.backgroundColor			= new Color(0f, 0f, 0f, 0f );

		m_RightCharHeadHit	= cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
		m_RightCharHeadHit.position			= new Vector3( 400.0f, 0.0f, 400.0f);
		m_RightCharHeadHit.rotation			= m_RightPlayer.transform.rotation;
		temp						= m_RightCharHeadHit.GetComponent<cCharacterBoneController>();
		m_RightCharHeadHit.GetComponent<xr_jCharControl>().enabled	= false;
		m_RightCharHeadHit.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_RightCharHeadHit.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_RightCharHeadHit.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		head_cam							= new GameObject("HEAD_CAMERA");
		head_cam.transform.parent			= temp.m_Head ;
		head_cam.transform.localPosition	= new Vector3( -0.016f, 0.070f, 0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 197.0f, 286.0f);
		m_RightHeadCamHit 					= head_cam.AddComponent(typeof(Camera)) as Camera;
		if (null == m_RightTextureHit)
		{
			m_RightTextureHit = new RenderTexture(512, 512, 24);
			m_RightTextureHit.Create();
		}
		m_RightHeadCamHit.fov					= 45.0f;
		m_RightHeadCamHit.nearClipPlane 		= 0.001f;
		m_RightHeadCamHit.cullingMask			= unchecked((int)0x80000000) ;
		m_RightHeadCamHit.targetTexture			= m_RightTextureHit;
		m_RightHeadCamHit.clearFlags			= CameraClearFlags.SolidColor;
		m_RightHeadCamHit.backgroundColor		= new Color(0f, 0f, 0f, 0f );

		m_CreateHeadImageRight	= false;
	}

	/// <summary>
	/// Training counterpart: it uses the left-side camera placement and the right side's world
	/// positions. Center and right copies are never built in the same run, so they cannot collide.
	/// </summary>
	private void CreateFaceCenter()
	{
		m_CenterCharHead	= cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
		m_CenterCharHead.position	= new Vector3( 300.0f, 0.0f, 300.0f);
		m_CenterCharHead.rotation	= m_CenterPlayer.transform.rotation;
		cCharacterBoneController temp			= m_CenterCharHead.GetComponent<cCharacterBoneController>();
		m_CenterCharHead.GetComponent<xr_jCharControl>().enabled	= false;
		m_CenterCharHead.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_CenterCharHead.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_CenterCharHead.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		GameObject head_cam					= new GameObject("HEAD_CAMERA");
		head_cam.transform.parent			= temp.m_Head ;
		head_cam.transform.localPosition	= new Vector3( -0.016f, 0.070f, -0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 343.0f, 73.0f);
		m_CenterHeadCam 						= head_cam.AddComponent(typeof(Camera)) as Camera;
		if (null == m_CenterTexture)
		{
			m_CenterTexture = new RenderTexture(512, 512, 24);
			m_CenterTexture.Create();
		}
		m_CenterHeadCam.fov						= 45.0f;
		m_CenterHeadCam.nearClipPlane 			= 0.001f;
		m_CenterHeadCam.cullingMask				= unchecked((int)0x80000000) ;
		m_CenterHeadCam.targetTexture			= m_CenterTexture;
		m_CenterHeadCam.clearFlags				= CameraClearFlags.SolidColor;
		m_CenterHeadCam.backgroundColor			= new Color(0f, 0f, 0f, 0f );

		m_CenterCharHeadHit	= cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
		m_CenterCharHeadHit.position			= new Vector3( 400.0f, 0.0f, 400.0f);
		m_CenterCharHeadHit.rotation			= m_CenterPlayer.transform.rotation;
		temp						= m_CenterCharHeadHit.GetComponent<cCharacterBoneController>();
		m_CenterCharHeadHit.GetComponent<xr_jCharControl>().enabled	= false;
		m_CenterCharHeadHit.GetComponent<xr_jCharControl>().voltMan.enabled	= false;
		m_CenterCharHeadHit.GetComponent<xr_jCharControl>().effect.SetActiveRecursively(false);
		m_CenterCharHeadHit.GetComponent<xr_jCharControl>().smoke.transform.gameObject.SetActiveRecursively(false);

		head_cam							= new GameObject("HEAD_CAMERA");
		head_cam.transform.parent			= temp.m_Head ;
		head_cam.transform.localPosition	= new Vector3( -0.016f, 0.070f, -0.015f);
		head_cam.transform.localEulerAngles	= new Vector3( 80.0f, 343.0f, 73.0f);
		m_CenterHeadCamHit 					= head_cam.AddComponent(typeof(Camera)) as Camera;
		if (null == m_CenterTextureHit)
		{
			m_CenterTextureHit = new RenderTexture(512, 512, 24);
			m_CenterTextureHit.Create();
		}
		m_CenterHeadCamHit.fov					= 45.0f;
		m_CenterHeadCamHit.nearClipPlane 		= 0.001f;
		m_CenterHeadCamHit.cullingMask			= unchecked((int)0x80000000) ;
		m_CenterHeadCamHit.targetTexture		= m_CenterTextureHit;
		m_CenterHeadCamHit.clearFlags			= CameraClearFlags.SolidColor;
		m_CenterHeadCamHit.backgroundColor		= new Color(0f, 0f, 0f, 0f );

		m_CreateHeadImageCenter	= false;
	}


	/// <summary>
	/// Per-side done flags: true once Update has scheduled that side's head copies for destruction.
	/// The CreateFace methods set them to false.
	/// </summary>
	bool	m_CreateHeadImageLeft;
	bool	m_CreateHeadImageRight;
	bool	m_CreateHeadImageCenter;
	int		m_FrameCnt	= 0;

	// Update is called once per frame
	void Update ()
	{
		// Training checks only the center side. Otherwise left and right are handled independently
		// within the same frame.
		if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
		{
			if(m_CreateHeadImageCenter == true)
			{
				return;
			}

			// Nothing happens while Screen.width is anything but 480, so the head copies stay
			// alive until that width is reached.
			if(Screen.width != 480)
			{
				return;
			}

			// With a helmet, the copies are destroyed without the eye and mouth swap and without
			// waiting for the face materials.
			if(m_CenterHasHelmet)
			{
				// 헷모속 얼굴 손상방지
				m_CenterCharHead.animation.enabled		= false;
				m_CenterCharHeadHit.animation.enabled	= false;
				GameObject.DestroyObject(m_CenterCharHead.gameObject, 0.1f);
				GameObject.DestroyObject(m_CenterCharHeadHit.gameObject, 0.1f);
				m_CreateHeadImageCenter	= true;
			}
			else
			{
				// The hit copy's cCommonAnimationEvents owns its eye and mouth materials.
				cCommonAnimationEvents	eyemanager0	= m_CenterCharHeadHit.GetComponent<cCommonAnimationEvents>();

				// Until both materials report initialized, this branch does nothing and the same
				// check repeats next frame.
				if(eyemanager0.initEyeMat && eyemanager0.initMouthMat)
				{
					// Hit textures are chosen by character index; for example, center index 2 uses
					// m_HitEyeTexture[2] and m_HitMouthTexture[2].
					eyemanager0.changeEye(m_HitEyeTexture[m_CenterBabyWho]);
					eyemanager0.changeMouth(m_HitMouthTexture[m_CenterBabyWho]);

					// Animation is stopped before the delayed destroy, so the heads hold their
					// pose for the remaining 0.1 seconds.
					m_CenterCharHead.animation.enabled		= false;
					m_CenterCharHeadHit.animation.enabled	= false;
					GameObject.DestroyObject(m_CenterCharHead.gameObject, 0.1f);
					GameObject.DestroyObject(m_CenterCharHeadHit.gameObject, 0.1f);
					m_CreateHeadImageCenter	= true;
				}
			}
		}
		else
		{
			// Returns only when both sides are done. A finished side falls into its empty branch
			// below while the other keeps waiting.
			if(m_CreateHeadImageLeft == true && m_CreateHeadImageRight == true)
			{
				return;
			}

			if(Screen.width != 480)
			{
				return;
			}

			// Empty branch: a finished left side needs no more work.
			if(m_CreateHeadImageLeft)
			{
			}
			else if(m_LeftHasHelmet)
			{
				// 헷모속 얼굴 손상방지
				m_LeftCharHead.animation.enabled		= false;
				m_LeftCharHeadHit.animation.enabled		= false;
				GameObject.DestroyObject(m_LeftCharHead.gameObject, 0.1f);
				GameObject.DestroyObject(m_LeftCharHeadHit.gameObject, 0.1f);
				m_CreateHeadImageLeft	= true;
			}
			else
			{
				cCommonAnimationEvents	eyemanager0	= m_LeftCharHeadHit.GetComponent<cCommonAnimationEvents>();

				if(eyemanager0.initEyeMat && eyemanager0.initMouthMat)
				{
					eyemanager0.changeEye(m_HitEyeTexture[m_LeftBabyWho]);
					eyemanager0.changeMouth(m_HitMouthTexture[m_LeftBabyWho]);

					m_LeftCharHead.animation.enabled		= false;
					m_LeftCharHeadHit.animation.enabled		= false;
					GameObject.DestroyObject(m_LeftCharHead.gameObject, 0.1f);
					GameObject.DestroyObject(m_LeftCharHeadHit.gameObject, 0.1f);
					m_CreateHeadImageLeft	= true;
				}
			}

			// Same per-side logic for the right copies, using eyemanager1 and m_RightBabyWho.
			if(m_CreateHeadImageRight)
			{
			}
			else if(m_RightHasHelmet)
			{
				// 헷모속 얼굴 손상방지
				m_RightCharHead.animation.enabled		= false;
				m_RightCharHeadHit.animation.enabled	= false;
				GameObject.DestroyObject(m_RightCharHead.gameObject, 0.1f);
				GameObject.DestroyObject(m_RightCharHeadHit.gameObject, 0.1f);
				m_CreateHeadImageRight	= true;
			}
			else
			{
				cCommonAnimationEvents	eyemanager1	= m_RightCharHeadHit.GetComponent<cCommonAnimationEvents>();

				if(eyemanager1.initEyeMat && eyemanager1.initMouthMat)
				{
					eyemanager1.changeEye(m_HitEyeTexture[m_RightBabyWho]);
					eyemanager1.changeMouth(m_HitMouthTexture[m_RightBabyWho]);

					m_RightCharHead.animation.enabled		= false;
					m_RightCharHeadHit.animation.enabled	= false;
					GameObject.DestroyObject(m_RightCharHead.gameObject, 0.1f);
					GameObject.DestroyObject(m_RightCharHeadHit.gameObject, 0.1f);
					m_CreateHeadImageRight	= true;
				}
			}
		}
	}

	void	OnApplicationPause(bool	pasue)
	{
	}
}
