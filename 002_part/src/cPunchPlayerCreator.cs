/*
 * Builds the local player's character from the equipped parts, then renders three head-only copies
 * of it into render textures for a plain, a hit and a taunt face. Start collects the parts and
 * their bone-name holders and splits out the head parts at matching indexes. CreateFaceLeft makes
 * the copies and their cameras. Update waits until the hit and taunt copies report their eye and
 * mouth materials, swaps in expression textures, then stops and destroys all three copies, once.
 */
using UnityEngine;
using System.Collections.Generic;

public class cPunchPlayerCreator : MonoBehaviour
{
	// 캐릭터 프리팹. 6개짜리 pno 사용할 것.
	public GameObject[] m_CobChar;
	
	// 보여질/만들어질 플레이어.
	public GameObject m_LeftPlayer;
	
	
	// 만들어진 캐릭터.
	Transform m_LeftChar;
	
	
	// 만들어질 얼굴
	Transform m_LeftCharHead;
	Transform m_LeftCharHeadHit;
	Transform m_LeftCharHeadTaunt;
	
	// 얼굴을 그리는 카메라
	Camera m_LeftHeadCam;
	Camera m_LeftHeadHitCam;
	Camera m_LeftHeadTauntCam;
	
	
	// 완성된 얼굴
	public RenderTexture m_LeftTexture;
	/// <summary>
	/// Created in CreateFaceLeft only when left unassigned, so a texture set in the inspector is
	/// reused as the camera target.
	/// </summary>
	public RenderTexture m_LeftTextureHit;
	public RenderTexture m_LeftTextureTaunt;
	
	
	/// <summary>
	/// Indexed by the character number m_LeftBabyWho, so each array needs one entry per character
	/// prefab; m_TauntTexture feeds both eye and mouth.
	/// </summary>
	public Texture2D[] m_HitEyeTexture;
	public Texture2D[] m_HitMouthTexture;
	public Texture2D[] m_TauntTexture;
	
	
	public int m_LeftBabyWho;
	
	
	/// <summary>
	/// Set when a HAT part is equipped; lets Update finish without waiting for the eye and mouth
	/// materials.
	/// </summary>
	bool m_HasHelmet;
	
	
	// 얼굴을 만들기 위한 파츠와 본 정보.
	GameObject[] m_LeftPartsHead;
	/// <summary>
	/// Same length as the equip list; entries for non-head parts stay null, which CreateCharacter
	/// skips, so part i and holder i keep the same index as in the full-body arrays.
	/// </summary>
	cStringHolder[] m_LeftHolderHead;
	
	int m_FrameCnt;
	
	/// <summary>
	/// False after CreateFaceLeft; Update sets it true once the copies are scheduled for
	/// destruction, so that work runs only once.
	/// </summary>
	bool m_CreateHeadImage;
	
	
	void Start()
	{
		// 현재 개인의 캐릭터. 예를 들어 1.
		int babyWho = cClientInfo.instance.BabyWho;
		
		// 개인의 캐릭터의 모든 파츠를 가져온다.
		List<int> parts = cClientInfo.instance.Equip[babyWho];
		
		
		// 파츠의 모양을 담음. 메쉬
		GameObject[] partsObj = new GameObject[parts.Count];
		
		// 파츠의 본을 담음.
		cStringHolder[] partsHolder = new cStringHolder[parts.Count];
		
		
		// 파츠들 중에서 얼굴의 정보만 따로 담음.
		m_LeftPartsHead = new GameObject[parts.Count];
		m_LeftHolderHead = new cStringHolder[parts.Count];
		
		
		// 파츠 갯수 만큼.
		for( int i = 0; i < parts.Count; ++i )
		{
			// 몸체와 파츠의 정보를 찾고
			partsObj[i] = cShopItem.instance.GetPartsObject( babyWho, parts[i] );
			partsHolder[i] = cShopItem.instance.GetPartsBoneHolder( babyWho, parts[i] );
			
			// 파츠가 머리에 붙을거면 따로 추출
			partsType_e type = cShopItem.instance.GetPartsInfo( babyWho, parts[i] ).type;
			
			// 바가지
			// 헤드셋
			// 캡
			// 안대
			// 안경
			if( type == partsType_e.HAIR ||
				type == partsType_e.HAT ||
				type == partsType_e.FACE ||
				type == partsType_e.EYES ||
				type == partsType_e.GLASSES )
			{
				m_LeftPartsHead[i] = partsObj[i];
				m_LeftHolderHead[i] = partsHolder[i];
				
				// 헤드셋이면 표정 변경을 기다리지 않는다.
				if( type == partsType_e.HAT )
					m_HasHelmet = true;
			}
		}
		
		// 플레이어 A 생성
		m_LeftChar = cCharacterGenerator.CreateCharacter( m_CobChar[babyWho], partsObj, partsHolder ).transform;
		// 플레이어 A를 보이도록 설정.
		m_LeftChar.transform.parent = m_LeftPlayer.transform;
		// Resetting local position and rotation after parenting puts the character at the
		// m_LeftPlayer pivot; the uniform scale of 3.8 enlarges it in that space.
		m_LeftChar.transform.localPosition = Vector3.zero;
		m_LeftChar.transform.localRotation = Quaternion.identity;
		m_LeftChar.transform.localScale = Vector3.one*3.8f;
		
		// 빅헤드 아이템을 장착했다면 Head의 크기를 키운다.
		if( cClientInfo.instance.isEquippedItem(ItemType.big_head) )
		{
			// cCharacterBoneController applies m_HeadScale to the head bone in every LateUpdate,
			// after animation, so the enlarged head holds in each animated pose.
			m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
		}
		
		
		m_LeftBabyWho = babyWho;
		
		// 얼굴을 그리기
		CreateFaceLeft();
		
	}
	
	
	void CreateFaceLeft()
	{
		// 얼굴을 그림. 에니메이션을 이용해서
		m_LeftCharHead = cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		// Each head copy gets its own position so the three copies stand apart from each other and
		// from the player.
		m_LeftCharHead.position = new Vector3( -300.0f, 0.0f, -300.0f );
		// The controller's Awake runs during instantiation and has already found the head bone by
		// name, so m_Head can serve as the camera's parent.
		cCharacterBoneController boneController = m_LeftCharHead.GetComponent<cCharacterBoneController>();
		m_LeftCharHead.GetComponent<cPunchPlayerAnimation>().enabled = false;
		
		GameObject cameraObject = new GameObject( "HEAD_CAMERA" );
		
		// Parenting to the head bone makes the camera follow the head as the copy moves, keeping a
		// fixed view of it from the given local offset and angles.
		cameraObject.transform.parent = boneController.m_Head;
		cameraObject.transform.localPosition = new Vector3( -0.013f, 0.13f, -0.025f );
		cameraObject.transform.localEulerAngles = new Vector3( 80.0f, 343.0f, 73.0f );
		
		m_LeftHeadCam = (Camera)cameraObject.AddComponent( typeof(Camera) );
		
		if( null == m_LeftTexture )
		{
			// 512 by 512 with a 24-bit depth buffer in ARGB32, so the alpha channel is kept.
			m_LeftTexture = new RenderTexture( 512, 512, 24, RenderTextureFormat.ARGB32 );
			m_LeftTexture.Create();
		}
		m_LeftHeadCam.fov = 45.0f;
		m_LeftHeadCam.nearClipPlane = 0.001f;
		// Bitmask with only bit 8 set, so this camera draws only objects on layer 8.
		m_LeftHeadCam.cullingMask = 1<<8;
		m_LeftHeadCam.targetTexture = m_LeftTexture;
		
		m_LeftHeadCam.clearFlags = CameraClearFlags.SolidColor;
		// Clearing to fully transparent black leaves everything outside the drawn objects with
		// zero alpha in the texture.
		m_LeftHeadCam.backgroundColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		
		// 피격모션 얼굴 그림
		m_LeftCharHeadHit = cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		m_LeftCharHeadHit.position = new Vector3( -500.0f, 0.0f, -500.0f );
		boneController = m_LeftCharHeadHit.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadHit.GetComponent<cPunchPlayerAnimation>().enabled = false;
		
		cameraObject = new GameObject( "HEAD_CAMERA" );
		
		cameraObject.transform.parent = boneController.m_Head;
		cameraObject.transform.localPosition = new Vector3( -0.013f, 0.13f, -0.025f );
		cameraObject.transform.localEulerAngles = new Vector3( 80.0f, 343.0f, 73.0f );
		
		m_LeftHeadHitCam = (Camera)cameraObject.AddComponent( typeof(Camera) );
		
		if( null == m_LeftTextureHit )
		{
			m_LeftTextureHit = new RenderTexture( 512, 512, 24, RenderTextureFormat.ARGB32 );
			m_LeftTextureHit.Create();
		}
		m_LeftHeadHitCam.fov = 45.0f;
		m_LeftHeadHitCam.nearClipPlane = 0.001f;
		m_LeftHeadHitCam.cullingMask = 1<<8;
		m_LeftHeadHitCam.targetTexture = m_LeftTextureHit;
		
		m_LeftHeadHitCam.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadHitCam.backgroundColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		
		// 공격모션 얼굴 그림
		m_LeftCharHeadTaunt = cCharacterGenerator.CreateCharacter( m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead ).transform;
		m_LeftCharHeadTaunt.position = new Vector3( -700.0f, 0.0f, -700.0f );
		boneController = m_LeftCharHeadTaunt.GetComponent<cCharacterBoneController>();
		m_LeftCharHeadTaunt.GetComponent<cPunchPlayerAnimation>().enabled = false;
		
		cameraObject = new GameObject( "HEAD_CAMERA" );
		
		cameraObject.transform.parent = boneController.m_Head;
		cameraObject.transform.localPosition = new Vector3( -0.013f, 0.13f, -0.025f );
		cameraObject.transform.localEulerAngles = new Vector3( 80.0f, 343.0f, 73.0f );
		
		m_LeftHeadTauntCam = (Camera)cameraObject.AddComponent( typeof(Camera) );
		
		if( null == m_LeftTextureTaunt )
		{
			m_LeftTextureTaunt = new RenderTexture( 512, 512, 24, RenderTextureFormat.ARGB32 );
			m_LeftTextureTaunt.Create();
		}
		m_LeftHeadTauntCam.fov = 45.0f;
		m_LeftHeadTauntCam.nearClipPlane = 0.001f;
		m_LeftHeadTauntCam.cullingMask = 1<<8;
		m_LeftHeadTauntCam.targetTexture = m_LeftTextureTaunt;
		
		m_LeftHeadTauntCam.clearFlags = CameraClearFlags.SolidColor;
		m_LeftHeadTauntCam.backgroundColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		
		
		
		m_CreateHeadImage = false;
		
	}
	
	
	void Update()
	{
		if( m_CreateHeadImage )
			return;
			
		// Both copies carry cCommonAnimationEvents, whose Start finds the eye and mouth materials
		// by name and sets the init flags read below.
		cCommonAnimationEvents hitHoder = m_LeftCharHeadHit.GetComponent<cCommonAnimationEvents>();
		cCommonAnimationEvents tauntHolder = m_LeftCharHeadTaunt.GetComponent<cCommonAnimationEvents>();
		
		
		// 에니메이션 값을 전달 받고.
		if( hitHoder.initEyeMat && hitHoder.initMouthMat &&
			tauntHolder.initEyeMat && tauntHolder.initMouthMat )
		{
			// changeEye and changeMouth write mainTexture on the renderer's instanced materials,
			// so only this copy's face changes.
			hitHoder.changeEye( m_HitEyeTexture[m_LeftBabyWho] );
			hitHoder.changeMouth( m_HitMouthTexture[m_LeftBabyWho] );
			
			tauntHolder.changeEye( m_TauntTexture[m_LeftBabyWho] );
			tauntHolder.changeMouth( m_TauntTexture[m_LeftBabyWho] );
			
			// 에니메이션 끄고.
			m_LeftCharHead.animation.enabled = false;
			// Animation is stopped first so the copies hold their pose while the 0.1 s destroy
			// delay lets the cameras keep rendering them with the new textures.
			m_LeftCharHeadHit.animation.enabled = false;
			m_LeftCharHeadTaunt.animation.enabled = false;
			
			// 캐릭터 삭제한다.
			GameObject.DestroyObject( m_LeftCharHead.gameObject, 0.1f );
			GameObject.DestroyObject( m_LeftCharHeadHit.gameObject, 0.1f );
			GameObject.DestroyObject( m_LeftCharHeadTaunt.gameObject, 0.1f );
			
			m_CreateHeadImage = true;
		}
		// 근데 헤드셋을 끼고 있을거면 wait할 필요없어.
		else if( m_HasHelmet )
		{
			// 에니메이션 끄고.
			m_LeftCharHead.animation.enabled = false;
			m_LeftCharHeadHit.animation.enabled = false;
			m_LeftCharHeadTaunt.animation.enabled = false;
			
			// 캐릭터 삭제한다.
			GameObject.DestroyObject( m_LeftCharHead.gameObject, 0.1f );
			GameObject.DestroyObject( m_LeftCharHeadHit.gameObject, 0.1f );
			GameObject.DestroyObject( m_LeftCharHeadTaunt.gameObject, 0.1f );
			
			m_CreateHeadImage = true;
		}
		
	}
	
	void OnApplicationPause( bool pasue )
	{
	}
}
