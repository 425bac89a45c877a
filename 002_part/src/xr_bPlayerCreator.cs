/*
 * Builds the racer characters for the current mode and renders head-only portraits of each one
 * into render textures. Start reads cGlobalManager.instance.ActiveUserIndex. At 2 it builds one
 * centre character from the local user's data; at any other index it builds a left and a right
 * character from local, network or CPU data. It then calls the matching CreateFace methods, which
 * build three head-only copies per character, each with a camera on its head bone drawing into its
 * own texture. Over later frames, Update waits until each side's face materials are ready, swaps
 * the run and fall faces, freezes the copies and destroys them, then sets a per-side flag so the
 * side is not touched again.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_bPlayerCreator : MonoBehaviour
{
	/// <summary>
	/// Character prefabs indexed by baby value. Every baby value Start reads, whether from the
	/// local user, the network or the CPU, must be a valid index here, because it picks both the
	/// gameplay body and the three portrait copies.
	/// </summary>
	public GameObject[] m_CobChar	= null;

	/// <summary>
	/// Parents for the gameplay characters. Each character is seated at its parent's origin, and
	/// the matching CreateFace method copies the parent's rotation for its portrait copies.
	/// </summary>
	public GameObject m_LeftPlayer		= null;
	public GameObject m_RightPlayer		= null;
	public GameObject m_CenterPlayer	= null;

	/// <summary>
	/// Full-body gameplay characters returned by cCharacterGenerator.CreateCharacter, kept as
	/// transforms.
	/// </summary>
	private Transform m_LeftChar;
	private Transform m_RightChar;
	private Transform m_CenterChar;

	/// <summary>
	/// Base portrait copies built from head parts only. Update destroys them, along with the Run
	/// and Fall copies below, once their side is finished, so nothing may rely on these references
	/// after that.
	/// </summary>
	private Transform m_LeftCharHead;
	private Transform m_RightCharHead;
	private Transform m_CenterCharHead;

	/// <summary>
	/// Copies whose eye and mouth textures Update swaps to the run set, unless that side has a
	/// helmet.
	/// </summary>
	private Transform m_LeftCharHeadRun;
	private Transform m_RightCharHeadRun;
	private Transform m_CenterCharHeadRun;

	/// <summary>
	/// Copies whose eye and mouth textures Update swaps to the fall set, unless that side has a
	/// helmet.
	/// </summary>
	private Transform m_LeftCharHeadFall;
	private Transform m_RightCharHeadFall;
	private Transform m_CenterCharHeadFall;

	/// <summary>
	/// Cameras added by the CreateFace methods as children of each copy's head bone. They are
	/// destroyed together with their copy.
	/// </summary>
	private Camera m_LeftHeadCam;
	private Camera m_RightHeadCam;
	private Camera m_CenterHeadCam;

	private Camera m_LeftHeadCamRun;
	private Camera m_RightHeadCamRun;
	private Camera m_CenterHeadCamRun;

	private Camera m_LeftHeadCamFall;
	private Camera m_RightHeadCamFall;
	private Camera m_CenterHeadCamFall;


	/// <summary>
	/// Targets for the head cameras. A texture assigned in the inspector is reused as is; a null
	/// one is created at 512x512 inside the CreateFace method, so code reading these fields must
	/// wait until Start has run.
	/// </summary>
	public RenderTexture m_LeftTexture		= null;
	public RenderTexture m_RightTexture		= null;
	public RenderTexture m_CenterTexture		= null;

	public RenderTexture m_LeftTextureRun	= null;
	public RenderTexture m_RightTextureRun	= null;
	public RenderTexture m_CenterTextureRun	= null;

	public RenderTexture m_LeftTextureFall	= null;
	public RenderTexture m_RightTextureFall	= null;
	public RenderTexture m_CenterTextureFall	= null;

	/// <summary>
	/// Face textures for the run and fall copies, indexed by baby value, so each array needs an
	/// entry for every baby value that can occur.
	/// </summary>
	public Texture2D[] m_RunTextureEye			= null;
	public Texture2D[] m_RunTextureMouth			= null;

	public Texture2D[] m_FallTextureEye			= null;
	public Texture2D[] m_FallTextureMouth			= null;


	/// <summary>
	/// Baby values chosen in Start and stored so that the CreateFace methods and Update can index
	/// m_CobChar and the face-texture arrays.
	/// </summary>
	public int m_LeftBabyWho		= 0;
	public int m_RightBabyWho		= 0;
	public int m_CenterBabyWho		= 0;

	/// <summary>
	/// Head-part arrays are sized to the full equip list but only head-type slots are filled; the
	/// rest stay null. This keeps each part aligned at the same index as its bone holder.
	/// </summary>
	private GameObject[] m_LeftPartsHead		= null;
	private cStringHolder[] m_LeftHolderHead		= null;

	private GameObject[] m_RightPartsHead		= null;
	private cStringHolder[] m_RightHolderHead	= null;

	private GameObject[] m_CenterPartsHead		= null;
	private cStringHolder[] m_CenterHolderHead	= null;

	/// <summary>
	/// Set in Start when any equipped part of that side is a HAT. Update then skips the
	/// face-texture swap for that side.
	/// </summary>
	private bool	m_LeftHasHelmet		= false;
	private bool	m_RightHasHelmet		= false;
	private bool	m_CenterHasHelmet		= false;

	/// <summary>
	/// Scratch flag reused for each side in Start. It is true for a character built from
	/// cClientInfo and false for a network or CPU character, and it is copied into that character's
	/// xr_bCharControl.isLeft.
	/// </summary>
	private bool	isLeft = false;

	/// <summary>
	/// Prefab instantiated only in Start's early-start branch. SC_ActiveUserIndex is written to the
	/// new manager only in that case; otherwise the existing ActiveUserIndex is used.
	/// </summary>
	public GameObject SC_GlobalManager = null;
	public int	SC_ActiveUserIndex	= 2;

	/// <summary>
	/// Given to every gameplay character's xr_bCharControl.floor. Portrait copies never receive it,
	/// since their controller is disabled.
	/// </summary>
	public GameObject Floor = null;

	// Use this for initialization.
	void Start () {

		// Time.realtimeSinceStartup counts from application start, so this branch runs only during
		// the first five seconds. After that, Start instantiates no manager and uses whatever
		// cGlobalManager.instance already holds.
		if(Time.realtimeSinceStartup < 5.0f){
			Instantiate(SC_GlobalManager);
			cGlobalManager.instance.ActiveUserIndex = SC_ActiveUserIndex;
			cArcadeManager.instance.StartLastGameSetting();
		}

		int baby;
		List<int> equip;
		GameObject[] parts;
		cStringHolder[] holderParts;


		// Index 2 builds a single centre character from the local user's data; any other index
		// builds a left and right pair.
		if(cGlobalManager.instance.ActiveUserIndex == 2)
		{	

			baby = cClientInfo.instance.BabyWho;
			equip = cClientInfo.instance.Equip[baby];

			// parts and holderParts receive every equipped item for the full body, in equip order.
			parts		= new GameObject[ equip.Count ];
			holderParts	= new cStringHolder[ equip.Count ];
	

			m_CenterPartsHead	= new GameObject[equip.Count];
			m_CenterHolderHead	= new cStringHolder[equip.Count];

			// Example: if the equip types are HAIR, a non-head type, then HAT, the full arrays get
			// three entries, m_CenterPartsHead becomes {hair, null, hat} and m_CenterHasHelmet
			// becomes true.
			for(int i=0; i < equip.Count; ++i)
			{
				parts[i]		= cShopItem.instance.GetPartsObject(baby, equip[i]);
				holderParts[i]	= cShopItem.instance.GetPartsBoneHolder(baby, equip[i]);

				partsType_e type = cShopItem.instance.GetPartsInfo(baby,equip[i]).type;
			
				// HAT, HAIR, FACE, EYES and GLASSES parts also go into the head set, so each
				// portrait model carries the racer's headwear.
				if(type == partsType_e.HAT	|| type == partsType_e.HAIR
				   || type == partsType_e.GLASSES	|| type == partsType_e.FACE
				   || type == partsType_e.EYES)
				{
					//head
					m_CenterPartsHead[i]		= parts[i];
					m_CenterHolderHead[i]	= holderParts[i];

					if(type == partsType_e.HAT)
					{
						m_CenterHasHelmet = true;
					}
				}
		
			}

			// Builds the full-body character from this baby's prefab and all its parts, then seats
			// it at the player's origin, turned 180 degrees about Y, at unit scale.
			m_CenterChar = cCharacterGenerator.CreateCharacter(m_CobChar[baby], parts, holderParts).transform;
			m_CenterChar.transform.parent		= m_CenterPlayer.transform;
			m_CenterChar.transform.localPosition		= Vector3.zero;
			m_CenterChar.transform.localEulerAngles	= new Vector3(0f,180f,0f);
			m_CenterChar.transform.localScale		= Vector3.one;

			if(cGlobalManager.instance.ActiveUserIndex == 2) 
			{

				// Big head applies only when the local user has the big_head item equipped. It
				// sets the bone controller's head scale to cShopItem.BIG_HEAD_SCALE.
				if(cClientInfo.instance.isEquippedItem(ItemType.big_head)) 
				{
					m_CenterChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
		    }	

			// In this mode the single character is always flagged true, as is any character built
			// from cClientInfo.
			m_CenterChar.GetComponent<xr_bCharControl>().isLeft = true;
			m_CenterChar.GetComponent<xr_bCharControl>().floor = Floor.transform;

			// Stored before CreateFaceCenter runs, because that method reads m_CenterBabyWho and
			// the head arrays filled above.
			m_CenterBabyWho = baby;

			CreateFaceCenter();

		}
		else
		{
			// Index 0 puts the local user on the left. Any other index fills the left side from
			// the network opponent when MultiPlay is set, or from the CPU otherwise.
			if(cGlobalManager.instance.ActiveUserIndex == 0 )
			{

				baby = cClientInfo.instance.BabyWho;
				equip = cClientInfo.instance.Equip[baby];

				parts		= new GameObject[ equip.Count ];
				holderParts	= new cStringHolder[ equip.Count ];
	

				m_LeftPartsHead	= new GameObject[equip.Count];
				m_LeftHolderHead	= new cStringHolder[equip.Count];

				isLeft = true;
			}
			else
			{
				if(cGlobalManager.instance.MultiPlay)
				{
					baby = cNetworkClient.instance.m_NetworkBabyWho;
					equip = cNetworkClient.instance.m_NetworkEquip;

					parts		= new GameObject[ equip.Count ];
					holderParts	= new cStringHolder[ equip.Count ];

	
					m_LeftPartsHead	= new GameObject[equip.Count];
					m_LeftHolderHead	= new cStringHolder[equip.Count];
				}
				else
				{
					// The CPU baby value is cast to int so it can index m_CobChar and the face
					// arrays.
					baby = (int)cArcadeManager.instance.CpuBabyWho;
					equip = cArcadeManager.instance.CpuEquip;

					parts		= new GameObject[ equip.Count ];
					holderParts	= new cStringHolder[ equip.Count ];
	
					m_LeftPartsHead	= new GameObject[equip.Count];
					m_LeftHolderHead	= new cStringHolder[equip.Count];
				}
				isLeft = false;
			}
		
			// Splits head parts the same way as the centre branch, filling the left head arrays
			// and m_LeftHasHelmet.
			for(int i=0; i < equip.Count; ++i)
			{
				parts[i]		= cShopItem.instance.GetPartsObject(baby, equip[i]);
				holderParts[i]	= cShopItem.instance.GetPartsBoneHolder(baby, equip[i]);

				partsType_e type = cShopItem.instance.GetPartsInfo(baby,equip[i]).type;
			
				if(type == partsType_e.HAT	|| type == partsType_e.HAIR
				   || type == partsType_e.GLASSES	|| type == partsType_e.FACE
				   || type == partsType_e.EYES)
				{
					//head
					m_LeftPartsHead[i]		= parts[i];
					m_LeftHolderHead[i]	= holderParts[i];

					if(type == partsType_e.HAT)
					{
						m_LeftHasHelmet = true;
					}
				}
		
			}

			// This character uses only this side's parts and holderParts. Both arrays are
			// reallocated for the right side below, so the two sides share nothing.
			m_LeftChar = cCharacterGenerator.CreateCharacter(m_CobChar[baby], parts, holderParts).transform;
			m_LeftChar.transform.parent		= m_LeftPlayer.transform;
			m_LeftChar.transform.localPosition		= Vector3.zero;
			m_LeftChar.transform.localEulerAngles	= new Vector3(0f,180f,0f);
			m_LeftChar.transform.localScale		= Vector3.one;
			m_LeftChar.GetComponent<xr_bCharControl>().isLeft = isLeft;
			m_LeftChar.GetComponent<xr_bCharControl>().floor = Floor.transform;



			// Left big head comes from the local user's item at index 0, or from the network flag
			// under MultiPlay. A CPU character never gets it here.
			if(cGlobalManager.instance.ActiveUserIndex == 0) 
			{

				if(cClientInfo.instance.isEquippedItem(ItemType.big_head)) 
				{
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
		    }	
			else	if(cGlobalManager.instance.MultiPlay)
			{
				if(cNetworkClient.instance.m_NetworkHasBigHead)
				{
					m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}

			// On the right side, index 1 puts the local user here; otherwise it is the network
			// opponent under MultiPlay, or the CPU. So under MultiPlay, index 0 gives local-left
			// and network-right, and index 1 gives the reverse.
			m_LeftBabyWho = baby;
		
			// right player


			if(cGlobalManager.instance.ActiveUserIndex == 1)
			{

				baby = cClientInfo.instance.BabyWho;
				equip = cClientInfo.instance.Equip[baby];

				parts		= new GameObject[ equip.Count ];
				holderParts	= new cStringHolder[ equip.Count ];
	

				m_RightPartsHead	= new GameObject[equip.Count];
				m_RightHolderHead	= new cStringHolder[equip.Count];

				isLeft = true;
			}
			else
			{

				if(cGlobalManager.instance.MultiPlay)
				{
					baby = cNetworkClient.instance.m_NetworkBabyWho;
					equip = cNetworkClient.instance.m_NetworkEquip;

					parts		= new GameObject[ equip.Count ];
					holderParts	= new cStringHolder[ equip.Count ];
	

					m_RightPartsHead	= new GameObject[equip.Count];
					m_RightHolderHead	= new cStringHolder[equip.Count];
				}
				else
				{
					baby = (int)cArcadeManager.instance.CpuBabyWho;
					equip = cArcadeManager.instance.CpuEquip;

					parts		= new GameObject[ equip.Count ];
					holderParts	= new cStringHolder[ equip.Count ];
	

					m_RightPartsHead	= new GameObject[equip.Count];
					m_RightHolderHead	= new cStringHolder[equip.Count];
				}
				isLeft = false;
			}
		
			// Fills the right head arrays and m_RightHasHelmet the same way as the left loop.
			for(int i=0; i < equip.Count; ++i)
			{
				parts[i]		= cShopItem.instance.GetPartsObject(baby, equip[i]);
				holderParts[i]	= cShopItem.instance.GetPartsBoneHolder(baby, equip[i]);

				partsType_e type = cShopItem.instance.GetPartsInfo(baby,equip[i]).type;
			
				if(type == partsType_e.HAT	|| type == partsType_e.HAIR
				   || type == partsType_e.GLASSES	|| type == partsType_e.FACE
				   || type == partsType_e.EYES)
				{
					//head
					m_RightPartsHead[i]		= parts[i];
					m_RightHolderHead[i]	= holderParts[i];

					if(type == partsType_e.HAT)
					{
						m_RightHasHelmet = true;
					}
				}
		
			}

			m_RightChar = cCharacterGenerator.CreateCharacter(m_CobChar[baby], parts, holderParts).transform;
			m_RightChar.transform.parent		= m_RightPlayer.transform;
			m_RightChar.transform.localPosition		= Vector3.zero;
			m_RightChar.transform.localEulerAngles	= new Vector3(0f,180f,0f);
			m_RightChar.transform.localScale		= Vector3.one;
			m_RightChar.GetComponent<xr_bCharControl>().isLeft = isLeft;
			m_RightChar.GetComponent<xr_bCharControl>().floor = Floor.transform;



			// The right big-head rule mirrors the left one but is keyed on index 1.
			if(cGlobalManager.instance.ActiveUserIndex == 1) 
			{

				if(cClientInfo.instance.isEquippedItem(ItemType.big_head)) 
				{
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
		    }	
			else if(  cGlobalManager.instance.MultiPlay)
			{
				if(cNetworkClient.instance.m_NetworkHasBigHead)
				{
					m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
				}
			}

			m_RightBabyWho = baby;
		
			// Both face builders run only after both gameplay characters exist, because each reads
			// its player's rotation, stored baby value and head arrays.
			CreateFaceLeft();
			CreateFaceRight();
		}
	}

	/// <summary>
	/// Builds the three left portrait copies and their cameras. All three get the same head parts
	/// and differ only in position and target texture, so changing one setup means changing all
	/// three in step.
	/// </summary>
	void CreateFaceLeft()
	{
		m_LeftCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
	
		// Left copies sit at -300, -400 and -500 on x and z; right and centre copies sit at +300,
		// +400 and +500. This keeps consecutive copies 100 units apart on both axes.
		m_LeftCharHead.position = new Vector3(-300,0,-300);
		m_LeftCharHead.rotation = m_LeftPlayer.transform.rotation;
		// Rotate works in local space after the player's rotation has been copied. It tilts the
		// copy -45 degrees about X and turns it 180 degrees about Y.
		m_LeftCharHead.Rotate(-45,180,0);

		cCharacterBoneController bone = m_LeftCharHead.GetComponent<cCharacterBoneController>();

		// Disabling the controller stops Unity from calling its update methods on this copy. The
		// copy is also never given a floor or isLeft value.
		m_LeftCharHead.GetComponent<xr_bCharControl>().enabled = false;

		// The camera object is parented to the head bone, so it follows the head and is destroyed
		// along with the copy in Update.
		GameObject headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		// Left and centre cameras use z -0.015 and angles (80, 343, 73); right cameras use z 0.015
		// and (80, 197, 286), which places them on the mirrored side of the head.
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_LeftHeadCam = (Camera)headCamera.AddComponent(typeof(Camera));

		// A null target is created as a 512x512 ARGB32 texture with a 24-bit depth buffer, and
		// Create allocates it immediately.
		if(null == m_LeftTexture){

			m_LeftTexture = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_LeftTexture.Create();
		}
	
		// The 0.001 near clip stops geometry only a few hundredths of a unit from the camera from
		// being clipped away.
		m_LeftHeadCam.fieldOfView = 45;
		m_LeftHeadCam.nearClipPlane = 0.001f;
		// 1 << 31 sets only bit 31, so the camera draws only objects on layer 31.
		m_LeftHeadCam.cullingMask = 1 << 31;
		m_LeftHeadCam.targetTexture = m_LeftTexture;
		// Clearing to (0,0,0,0) leaves alpha at zero wherever nothing is drawn, so the portrait's
		// background is transparent.
		m_LeftHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCam.backgroundColor = new Color(0,0,0,0);

		// for run

		m_LeftCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
	
		// Run copy: same setup as the base copy, placed 100 units further out and drawing into
		// m_LeftTextureRun.
		m_LeftCharHeadRun.position = new Vector3(-400,0,-400);
		m_LeftCharHeadRun.rotation = m_LeftPlayer.transform.rotation;
		m_LeftCharHeadRun.Rotate(-45,180,0);

		bone = m_LeftCharHeadRun.GetComponent<cCharacterBoneController>();

		m_LeftCharHeadRun.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_LeftHeadCamRun = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_LeftTextureRun){

			m_LeftTextureRun = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_LeftTextureRun.Create();
		}
	
		m_LeftHeadCamRun.fieldOfView = 45;
		m_LeftHeadCamRun.nearClipPlane = 0.001f;
		m_LeftHeadCamRun.cullingMask = 1 << 31;
		m_LeftHeadCamRun.targetTexture = m_LeftTextureRun;
		m_LeftHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamRun.backgroundColor = new Color(0,0,0,0);

		// for fall

		m_LeftCharHeadFall = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
	
		// Fall copy: same setup again, placed 100 units further out and drawing into
		// m_LeftTextureFall.
		m_LeftCharHeadFall.position = new Vector3(-500,0,-500);
		m_LeftCharHeadFall.rotation = m_LeftPlayer.transform.rotation;
		m_LeftCharHeadFall.Rotate(-45,180,0);

		bone = m_LeftCharHeadFall.GetComponent<cCharacterBoneController>();

		m_LeftCharHeadFall.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_LeftHeadCamFall = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_LeftTextureFall){

			m_LeftTextureFall = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_LeftTextureFall.Create();
		}
	
		m_LeftHeadCamFall.fieldOfView = 45;
		m_LeftHeadCamFall.nearClipPlane = 0.001f;
		m_LeftHeadCamFall.cullingMask = 1 << 31;
		m_LeftHeadCamFall.targetTexture = m_LeftTextureFall;
		m_LeftHeadCamFall.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadCamFall.backgroundColor = new Color(0,0,0,0);

		// Clearing the done flag lets Update begin processing this side.
		m_CreateHeadImageLeft = false;

	}

	/// <summary>
	/// Mirror of CreateFaceLeft for the right player, at positive x and z, with the camera on the
	/// other side of the head.
	/// </summary>
	void CreateFaceRight()
	{
		m_RightCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
	
		m_RightCharHead.position = new Vector3(300,0,300);
		m_RightCharHead.rotation = m_RightPlayer.transform.rotation;
		m_RightCharHead.Rotate(-45,180,0);

		cCharacterBoneController bone = m_RightCharHead.GetComponent<cCharacterBoneController>();

		m_RightCharHead.GetComponent<xr_bCharControl>().enabled = false;

		GameObject headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,197,286);

		m_RightHeadCam = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_RightTexture){

			m_RightTexture = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_RightTexture.Create();
		}
	
		m_RightHeadCam.fieldOfView = 45;
		m_RightHeadCam.nearClipPlane = 0.001f;
		m_RightHeadCam.cullingMask = 1 << 31;
		m_RightHeadCam.targetTexture = m_RightTexture;
		m_RightHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCam.backgroundColor = new Color(0,0,0,0);

		m_RightCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
	
		m_RightCharHeadRun.position = new Vector3(400,0,400);
		m_RightCharHeadRun.rotation = m_RightPlayer.transform.rotation;
		m_RightCharHeadRun.Rotate(-45,180,0);

		bone = m_RightCharHeadRun.GetComponent<cCharacterBoneController>();

		m_RightCharHeadRun.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,197,286);

		m_RightHeadCamRun = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_RightTextureRun){

			m_RightTextureRun = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_RightTextureRun.Create();
		}
	
		m_RightHeadCamRun.fieldOfView = 45;
		m_RightHeadCamRun.nearClipPlane = 0.001f;
		m_RightHeadCamRun.cullingMask = 1 << 31;
		m_RightHeadCamRun.targetTexture = m_RightTextureRun;
		m_RightHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamRun.backgroundColor = new Color(0,0,0,0);

		m_RightCharHeadFall = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
	
		m_RightCharHeadFall.position = new Vector3(500,0,500);
		m_RightCharHeadFall.rotation = m_RightPlayer.transform.rotation;
		m_RightCharHeadFall.Rotate(-45,180,0);

		bone = m_RightCharHeadFall.GetComponent<cCharacterBoneController>();

		m_RightCharHeadFall.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,197,286);

		m_RightHeadCamFall = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_RightTextureFall){

			m_RightTextureFall = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_RightTextureFall.Create();
		}
	
		m_RightHeadCamFall.fieldOfView = 45;
		m_RightHeadCamFall.nearClipPlane = 0.001f;
		m_RightHeadCamFall.cullingMask = 1 << 31;
		m_RightHeadCamFall.targetTexture = m_RightTextureFall;
		m_RightHeadCamFall.clearFlags = CameraClearFlags.SolidColor;
		m_RightHeadCamFall.backgroundColor = new Color(0,0,0,0);

		m_CreateHeadImageRight = false;

	}

	/// <summary>
	/// Same steps as CreateFaceLeft for the single centre character. It uses the left camera offset
	/// and angles, with the positive positions 300, 400 and 500.
	/// </summary>
	void CreateFaceCenter()
	{
		m_CenterCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
	
		m_CenterCharHead.position = new Vector3(300,0,300);
		m_CenterCharHead.rotation = m_CenterPlayer.transform.rotation;
		m_CenterCharHead.Rotate(-45,180,0);

		cCharacterBoneController bone = m_CenterCharHead.GetComponent<cCharacterBoneController>();

		m_CenterCharHead.GetComponent<xr_bCharControl>().enabled = false;

		GameObject headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_CenterHeadCam = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_CenterTexture){

			m_CenterTexture = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_CenterTexture.Create();
		}
	
		m_CenterHeadCam.fieldOfView = 45;
		m_CenterHeadCam.nearClipPlane = 0.001f;
		m_CenterHeadCam.cullingMask = 1 << 31;
		m_CenterHeadCam.targetTexture = m_CenterTexture;
		m_CenterHeadCam.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCam.backgroundColor = new Color(0,0,0,0);

		m_CenterCharHeadRun = cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
	
		m_CenterCharHeadRun.position = new Vector3(400,0,400);
		m_CenterCharHeadRun.rotation = m_CenterPlayer.transform.rotation;
		m_CenterCharHeadRun.Rotate(-45,180,0);

		bone = m_CenterCharHeadRun.GetComponent<cCharacterBoneController>();

		m_CenterCharHeadRun.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_CenterHeadCamRun = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_CenterTextureRun){

			m_CenterTextureRun = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_CenterTextureRun.Create();
		}
	
		m_CenterHeadCamRun.fieldOfView = 45;
		m_CenterHeadCamRun.nearClipPlane = 0.001f;
		m_CenterHeadCamRun.cullingMask = 1 << 31;
		m_CenterHeadCamRun.targetTexture = m_CenterTextureRun;
		m_CenterHeadCamRun.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamRun.backgroundColor = new Color(0,0,0,0);

		m_CenterCharHeadFall = cCharacterGenerator.CreateCharacter(m_CobChar[m_CenterBabyWho], m_CenterPartsHead, m_CenterHolderHead).transform;
	
		m_CenterCharHeadFall.position = new Vector3(500,0,500);
		m_CenterCharHeadFall.rotation = m_CenterPlayer.transform.rotation;
		m_CenterCharHeadFall.Rotate(-45,180,0);

		bone = m_CenterCharHeadFall.GetComponent<cCharacterBoneController>();

		m_CenterCharHeadFall.GetComponent<xr_bCharControl>().enabled = false;

		headCamera = new GameObject("HEAD_CAMERA");
		headCamera.transform.parent = bone.m_Head;
		headCamera.transform.localPosition = new Vector3(-0.016f,0.07f,-0.015f);
		headCamera.transform.localEulerAngles = new Vector3(80,343,73);

		m_CenterHeadCamFall = (Camera)headCamera.AddComponent(typeof(Camera));

		if(null == m_CenterTextureFall){

			m_CenterTextureFall = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
			m_CenterTextureFall.Create();
		}
	
		m_CenterHeadCamFall.fieldOfView = 45;
		m_CenterHeadCamFall.nearClipPlane = 0.001f;
		m_CenterHeadCamFall.cullingMask = 1 << 31;
		m_CenterHeadCamFall.targetTexture = m_CenterTextureFall;
		m_CenterHeadCamFall.clearFlags = CameraClearFlags.SolidColor;
		m_CenterHeadCamFall.backgroundColor = new Color(0,0,0,0);
	
		m_CreateHeadImageCenter = false;

	}

	int m_FrameCnt = 0;

	/// <summary>
	/// Per-side done flags. They are false after CreateFace and set true by Update once that side's
	/// copies are frozen and scheduled for destruction; a true flag stops all further work on that
	/// side.
	/// </summary>
	bool	m_CreateHeadImageLeft = false;
	bool	m_CreateHeadImageRight = false;
	bool	m_CreateHeadImageCenter = false;

	// Update is called once per frame.
	void Update () {
	
	// Centre mode handles one side only. The else branch handles left and right independently, and
	// both can finish in the same frame.
	if(cGlobalManager.instance.ActiveUserIndex == 2)
	{
		if(m_CreateHeadImageCenter) return;
		// Nothing is processed while the screen width is anything other than 480 pixels; the
		// method keeps returning each frame until it is.
		if(Screen.width != 480) return;

		// A HAT part counts as a helmet, and for it the face textures are not swapped; the
		// heads are only frozen and scheduled for removal.
		if(m_CenterHasHelmet)
		{
			m_CenterCharHead.animation.enabled = false;
			m_CenterCharHeadRun.animation.enabled = false;
			m_CenterCharHeadFall.animation.enabled = false;

			DestroyObject(m_CenterCharHead.gameObject , 0.1f);
			DestroyObject(m_CenterCharHeadRun.gameObject , 0.1f);
			DestroyObject(m_CenterCharHeadFall.gameObject , 0.1f);

			m_CreateHeadImageCenter = true;
		}

		else
		{
			// The swap waits until both the run and fall copies report their eye and mouth
			// materials ready. Until then nothing changes and the check repeats next frame.
			cCommonAnimationEvents commonEventRun = m_CenterCharHeadRun.GetComponent<cCommonAnimationEvents>();
			cCommonAnimationEvents commonEventFall = m_CenterCharHeadFall.GetComponent<cCommonAnimationEvents>();

			if(commonEventRun.initEyeMat && commonEventRun.initMouthMat && commonEventFall.initEyeMat && commonEventFall.initMouthMat){

				// Textures are picked by baby value: for example, m_CenterBabyWho 2 uses
				// m_RunTextureEye[2] and m_FallTextureEye[2]. The base copy keeps its default
				// face.
				commonEventRun.changeEye(m_RunTextureEye[m_CenterBabyWho]);
				commonEventRun.changeMouth(m_RunTextureMouth[m_CenterBabyWho]);


				commonEventFall.changeEye(m_FallTextureEye[m_CenterBabyWho]);
				commonEventFall.changeMouth(m_FallTextureMouth[m_CenterBabyWho]);

				// Animation is switched off on all three copies so each holds its current pose for
				// its remaining frames.
				m_CenterCharHead.animation.enabled = false;
				m_CenterCharHeadRun.animation.enabled = false;
				m_CenterCharHeadFall.animation.enabled = false;


				// Destruction after 0.1 s also removes the head cameras parented to these copies.
				// The done flag set next keeps Update from touching the destroyed copies again.
				DestroyObject(m_CenterCharHead.gameObject , 0.1f);
				DestroyObject(m_CenterCharHeadRun.gameObject , 0.1f);
				DestroyObject(m_CenterCharHeadFall.gameObject , 0.1f);

				m_CreateHeadImageCenter = true;
			}
		}
	}
	else
	{
			// Returns only once both sides are done. After the left side finishes, its block is
			// skipped on later frames.
			if(m_CreateHeadImageLeft && m_CreateHeadImageRight) return;
			// The same 480-pixel width gate as the centre branch, applied to both sides.
			if(Screen.width != 480) return;
	
			// The left side finishes at once on the helmet path, or on the swap path only once its
			// materials are ready.
			if(!m_CreateHeadImageLeft && m_LeftHasHelmet)
			{
				m_LeftCharHead.animation.enabled = false;
				m_LeftCharHeadRun.animation.enabled = false;
				m_LeftCharHeadFall.animation.enabled = false;

				DestroyObject(m_LeftCharHead.gameObject , 0.1f);
				DestroyObject(m_LeftCharHeadRun.gameObject , 0.1f);
				DestroyObject(m_LeftCharHeadFall.gameObject , 0.1f);

				m_CreateHeadImageLeft = true;
			}

			else if(!m_CreateHeadImageLeft)
			{
			// Same readiness check and swap as the centre branch, using m_LeftBabyWho.
			cCommonAnimationEvents commonEventRun = m_LeftCharHeadRun.GetComponent<cCommonAnimationEvents>();
			cCommonAnimationEvents commonEventFall = m_LeftCharHeadFall.GetComponent<cCommonAnimationEvents>();

			if(commonEventRun.initEyeMat && commonEventRun.initMouthMat && commonEventFall.initEyeMat && commonEventFall.initMouthMat){

				commonEventRun.changeEye(m_RunTextureEye[m_LeftBabyWho]);
				commonEventRun.changeMouth(m_RunTextureMouth[m_LeftBabyWho]);


				commonEventFall.changeEye(m_FallTextureEye[m_LeftBabyWho]);
				commonEventFall.changeMouth(m_FallTextureMouth[m_LeftBabyWho]);

				m_LeftCharHead.animation.enabled = false;
				m_LeftCharHeadRun.animation.enabled = false;
				m_LeftCharHeadFall.animation.enabled = false;


				DestroyObject(m_LeftCharHead.gameObject , 0.1f);
				DestroyObject(m_LeftCharHeadRun.gameObject , 0.1f);
				DestroyObject(m_LeftCharHeadFall.gameObject , 0.1f);

				m_CreateHeadImageLeft = true;
			}
		}

		// Each side finishes on its own frame; a finished side is skipped.
		if(!m_CreateHeadImageRight && m_RightHasHelmet)
		{
			// Right helmet path: freeze and destroy without a face swap, as on the left.
			m_RightCharHead.animation.enabled = false;
			m_RightCharHeadRun.animation.enabled = false;
			m_RightCharHeadFall.animation.enabled = false;

			DestroyObject(m_RightCharHead.gameObject , 0.1f);
			DestroyObject(m_RightCharHeadRun.gameObject , 0.1f);
			DestroyObject(m_RightCharHeadFall.gameObject , 0.1f);
			m_CreateHeadImageRight = true;
		}

		else if(!m_CreateHeadImageRight)
		{
		// Same readiness check and swap as the left side, using m_RightBabyWho for the texture
		// lookup.
		cCommonAnimationEvents commonEventRunR = m_RightCharHeadRun.GetComponent<cCommonAnimationEvents>();
		cCommonAnimationEvents commonEventFallR = m_RightCharHeadFall.GetComponent<cCommonAnimationEvents>();

		if(commonEventRunR.initEyeMat && commonEventRunR.initMouthMat && commonEventFallR.initEyeMat && commonEventFallR.initMouthMat){

			commonEventRunR.changeEye(m_RunTextureEye[m_RightBabyWho]);
			commonEventRunR.changeMouth(m_RunTextureMouth[m_RightBabyWho]);

			commonEventFallR.changeEye(m_FallTextureEye[m_RightBabyWho]);
			commonEventFallR.changeMouth(m_FallTextureMouth[m_RightBabyWho]);

			m_RightCharHead.animation.enabled = false;
			m_RightCharHeadRun.animation.enabled = false;
			m_RightCharHeadFall.animation.enabled = false;

			DestroyObject(m_RightCharHead.gameObject , 0.1f);
			DestroyObject(m_RightCharHeadRun.gameObject , 0.1f);
			DestroyObject(m_RightCharHeadFall.gameObject , 0.1f);
				// Once this flag is set and the left flag is already true, the next Update returns
				// at its first check.
				m_CreateHeadImageRight = true;
		}
	}
	}
	
	}
	
	void	OnApplicationPause(bool pasue)
	{
	}
}
